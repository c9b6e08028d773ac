using System.Diagnostics;

namespace TelmeDor
{
    /// <summary>Measures a short time (a swipe on the viewer) in microseconds.</summary>
    public class MicroTimer
    {
        private readonly Stopwatch watch = new Stopwatch();

        public void Start()
        {
            watch.Reset();
            watch.Start();
        }

        public void Stop()
        {
            watch.Stop();
        }

        /// <summary>Microseconds from Start to Stop.</summary>
        public double Duration()
        {
            return watch.Elapsed.Ticks / 10.0;
        }
    }
}
