// The battle's shared random source: the same sequence as java.util.Random, so every side that
// gets the same seed draws the same numbers.
public class RandomFactory
{
    public long seed;

    public RandomFactory(int seed) : this((long)seed)
    {
    }

    public RandomFactory(long seed)
    {
        this.seed = (seed ^ 0x5DEECE66DL) & ((1L << 48) - 1);
    }

    int Next(int bits)
    {
        seed = (seed * 0x5DEECE66DL + 0xBL) & ((1L << 48) - 1);
        return (int)((ulong)seed >> (48 - bits));
    }

    public int NextInt(int bound)
    {
        int r = Next(31);
        int m = bound - 1;
        if ((bound & m) == 0)
        {
            return (int)((bound * (long)r) >> 31);
        }
        for (int u = r; u - (r = u % bound) + m < 0; u = Next(31))
        {
        }
        return r;
    }
}
