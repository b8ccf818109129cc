using System.Security.Cryptography;

namespace SiedlerSim.Simulation
{
    /// <summary>
    /// Each thread gets its own generator, so calls need no locking. Every generator is seeded from
    /// the cryptographic generator, so threads do not share one sequence.
    /// </summary>
    internal static class ThreadsafeRandomizer
    {
        private static readonly ThreadLocal<XorShiftRandom> random = new(() => new XorShiftRandom(Seed));

        /// <summary>
        /// Gets a seed between 0 and 2^64-1 from a cryptographic random number generator.
        /// </summary>
        private static ulong Seed => BitConverter.ToUInt64(RandomNumberGenerator.GetBytes(8), 0);

        internal static XorShiftRandom Randomizer
        {
            get { return random.Value; }
        }
    }
}
