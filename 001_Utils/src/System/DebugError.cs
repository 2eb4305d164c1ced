/*
 * Exception type that carries only a message and adds nothing else.
 */
using System;

namespace System
{
    public class DebugError : Exception
    {
        public DebugError(string message)
            : base(message)
        { }
    }
}
