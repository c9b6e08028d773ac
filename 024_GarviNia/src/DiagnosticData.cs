/*
 * Records timing for one vector read: its id, a vector count, and start and end timestamps in
 * 100-nanosecond ticks, all fixed at construction and exposed as TimeSpan values.
 */
using System;

namespace GarviNia {
    class DiagnosticData {
        private long StartTick;
        private long EndTick;

        public int VectorID { get; private set; } = -1;
        public int NumbOfVectors { get; private set; } = 0;
        public DiagnosticData(int iVectorID, int iNumbOfVectors, long iStartTick, long iEndTick) {
            VectorID = iVectorID; NumbOfVectors = iNumbOfVectors; StartTick = iStartTick; EndTick = iEndTick;
        }
        public TimeSpan StartTime {
            get {
                return new TimeSpan(StartTick);
            }
        }
        public TimeSpan EndTime {
            get {
                return new TimeSpan(EndTick);
            }
        }
        /// <summary>
        /// The tick difference as a duration; for example, start 10,000 and end 35,000 gives 25,000
        /// ticks, which is 2.5 ms.
        /// </summary>
        public TimeSpan ReadDuration {
            get {
                return new TimeSpan(EndTick - StartTick);
            }
        }
    }
}
