/*
 * Produces pseudo-random doubles in [0, 1) with a two-word xorshift-style step seeded from one
 * 64-bit value; only the low 31 bits of each sum are scaled, and the state mutates without
 * locking.
 */
namespace SiedlerSim.Simulation
{
    internal sealed class XorShiftRandom
    {
        private const double DOUBLE_UNIT = 1.0 / 0x80000000;

        private UInt64 x;
        private UInt64 y;

        public XorShiftRandom(UInt64 seed)
        {
            this.x = seed << 3;
            this.y = seed >> 3;
        }

        public double NextDouble()
        {
            UInt64 t = y;
            x ^= x << 23;
            UInt64 z = x ^ y ^ (x >> 17) ^ (y >> 26);

            UInt64 sum = z + y;
            double result = DOUBLE_UNIT * (int.MaxValue & sum);
            x = t;
            y = z;

            return result;
        }
    }
}
