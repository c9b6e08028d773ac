/*
 * Records one read of vectors: a vector id, the number of vectors, and start and end tick stamps
 * exposed as TimeSpan values.
 */
using System;
using TelmeDor;

namespace GarviNia
    {
    internal class DiagnosticData
        {

        public int VectorID { get; private set; } = -1;
        public int NumbOfVectors { get; private set; } = 0;

        public DiagnosticData(int iVectorID, int iNumbOfVectors, long iStartTick, long iEndTick)
            {
            VectorID = iVectorID;
            NumbOfVectors = iNumbOfVectors;
            StartTick = iStartTick;
            EndTick = iEndTick;
            }

        public TimeSpan StartTime
            {
            get { return new TimeSpan(this.StartTick);}
            }

        public TimeSpan EndTime
            {
            get { return new TimeSpan(this.EndTick);}
            }

        /// <summary>
        /// Ticks are 100 ns units, so a start of 10,000,000 and an end of 25,000,000 give 1.5
        /// seconds.
        /// </summary>
        public TimeSpan ReadDuration
            {
            get { return new TimeSpan(this.EndTick - this.StartTick);}
            }

        private long StartTick;
        private long EndTick;
        }
    }
