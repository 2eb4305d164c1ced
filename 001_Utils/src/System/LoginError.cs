/*
 * Exception type that carries only a message and adds nothing else.
 */
using System;

namespace System
{
    public class LoginError : Exception
    {
        public LoginError(string message)
            : base(message) { }
    }
}
