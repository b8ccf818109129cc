/*
 * Lets any result type carry a time span that callers can read and overwrite.
 */
using System;

namespace SiedlerSim.Common
{
    public interface IResultDuration
    {
        TimeSpan Duration { get; set; }
    }
}
