/*
 * Kinds of terminal entries, from plain logs to errors and input.
 */
using System;

namespace Foundation.Core
{
    public enum TerminalType
    {
        Log,
        Warning,
        Error,
        Exception,
        Success,
        Important,
        Input
    }
}
