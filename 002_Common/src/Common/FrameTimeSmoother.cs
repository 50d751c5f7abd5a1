/*
 * Averages the most recent frame times, held in a 16-slot ring buffer.
 */
namespace Common
{
    using UnityEngine;

    public class FrameTimeSmoother
    {
        private const int MaxSampleNum = 15;
        private int size;
        private int cur;
        private float[] samples = new float[MaxSampleNum + 1];

        public FrameTimeSmoother()
        {
        }

        public FrameTimeSmoother Add(float dt)
        {
            // At most 15 samples count toward the average, although the buffer has 16 slots.
            if (this.size < 15)
            {
                this.size++;
            }
            this.samples[this.cur++] = dt;
            this.cur &= 15;
            return this;
        }

        public void Clear()
        {
            this.cur = 0;
            this.size = 0;
        }

        public float Get()
        {
            float num2 = 0f;
            // This may be negative, and the mask maps it back into range: cur 2 with size 15
            // starts at slot 3. With no samples the result is 0/0, which is NaN.
            int cur = this.cur - this.size;
            int size = this.size;
            while (size > 0)
            {
                num2 += this.samples[cur & 15];
                size--;
                cur++;
            }
            return (num2 / ((float) this.size));
        }
    }
}
