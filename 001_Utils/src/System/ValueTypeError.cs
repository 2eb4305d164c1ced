/*
 * Exception type that carries only a message and adds nothing else.
 */
using System;

namespace System
{
    public class ValueTypeError : Exception
    {
        public ValueTypeError(string message)
            : base(message) { }
    }
}
