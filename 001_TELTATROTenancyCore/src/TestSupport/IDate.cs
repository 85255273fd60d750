using System;

namespace TELTATRO.Tenancy.Core.TestSupport
{
    /// <summary>
    /// Abstracts the clock so tests can supply a fixed time instead of the system clock.
    /// </summary>
    public interface IDate
    {
        /// <summary>
        /// The current date/time in Coordinated Universal Time (UTC) - compatible with
        /// DateTime.UtcNow in .NET Core
        /// </summary>
        DateTime UtcNow { get; }
    }
}
