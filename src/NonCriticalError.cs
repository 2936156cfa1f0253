/*
 * Exception type whose message is a code, such as ERROR_READING_CONFIG, which Settings throws when
 * reading or writing its file fails.
 */
using System;

namespace Darkest_Hour_Launcher
{
    public class NonCriticalError : Exception
    {
        public NonCriticalError(string message)
            : base(message)
        { }    
    }
}
