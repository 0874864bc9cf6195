namespace Alchemy.Helpers
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Simple sample window class, used to <b>smooth-out/normalize</b> the 
    /// incomming signals like mouse input [x,y axis], sensors values.
    /// </summary>
    public class SampleWindow
    {
        private float sum;
        /// <summary>
        /// Samples are kept oldest first, and sum always equals their total, so the moving average
        /// needs no loop.
        /// </summary>
        private List<float> samples = new List<float>();
        private float alpha = 0.7f;
        private int windowSize;

        /// <summary>
        /// Initializes a new instance of the SampleWindow class.
        /// </summary>
        /// <param name="size">The size.</param>
        public SampleWindow(int size)
        {
            if (size <= 0)
            {
                throw new ArgumentOutOfRangeException(InternalErrorMessages.ParameterSize);
            }

            this.windowSize = size;
        }

        /// <summary>
        /// Gets or sets the size of the window.
        /// </summary>
        /// <value>The size of the window.</value>
        public int WindowSize
        {
            get { return this.windowSize; }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException(InternalErrorMessages.ParameterWindowSize);
                }

                this.windowSize = value;

                // When the window shrinks, the oldest samples are dropped. They are subtracted
                // before RemoveRange, while indices 0..sz-1 still point at them, so sum stays in
                // step.
                if (this.samples.Count > this.windowSize)
                {
                    int sz = this.samples.Count - this.windowSize;
                    for (int i = 0; i < sz; i++)
                    {
                        this.sum -= this.samples[i];
                    }

                    this.samples.RemoveRange(0, sz);
                }
            }
        }

        /// <summary>
        /// Alphas value is constant.
        /// Value between 0.6/0.7 seems to be ok.
        /// Needed for the exponential average.
        /// </summary>
        public float Alpha
        {
            get { return this.alpha; }
            set { this.alpha = value; }
        }

        /// <summary>
        /// Adds the sample.
        /// </summary>
        /// <param name="sample">The sample.</param>
        public void AddSample(float sample)
        {
            // At capacity, the oldest sample leaves before the new one enters, so Count never
            // exceeds windowSize.
            if (this.samples.Count >= this.windowSize)
            {
                this.sum -= this.samples[0];
                this.samples.RemoveAt(0);
            }

            this.samples.Add(sample);
            this.sum += sample;
        }

        /// <summary>
        /// Calculates the average.
        /// </summary>
        /// <param name="t">The t.</param>
        /// <returns></returns>
        public float CalculateAverage(AverageType t)
        {
            // An empty window returns 0 and never divides by zero.
            if (this.samples.Count == 0)
            {
                return 0f;
            }

            switch (t)
            {
                case AverageType.Moving:
                    return this.sum / this.samples.Count;

                case AverageType.Weighted:
                    {
                        float sum = 0;
                        // Weights run from 1 for the oldest to n for the newest, and the divisor
                        // is their sum, n(n+1)/2. For example, samples 2, 4, 6 give (2+8+18)/6 ≈
                        // 4.67.
                        float div = ((this.samples.Count * (this.samples.Count + 1)) / 2f);

                        for (int i = 0; i < this.samples.Count; i++)
                        {
                            sum += this.samples[i] * (i + 1);
                        }

                        return sum / div;
                    }

                // Undefined AverageType values yield 0.
                default: return 0f;
            }
        }
    }

    /// <summary>
    /// Supported average types for the sample window class
    /// </summary>
    public enum AverageType
    {
        Moving,
        Weighted
    }
}
