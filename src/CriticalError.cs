/*
 * Exception type that only carries a message, kept separate from NonCriticalError so catch clauses
 * can tell them apart.
 */
using System;

namespace Darkest_Hour_Launcher
{
    public class CriticalError : Exception
    {
        public CriticalError(string message)
            : base(message)
        { }
    }
}
