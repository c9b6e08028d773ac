/*
 * One channel to the kernel (query, status, graph, service or collision): the common shape of
 * TransferHandlerLinux and TransferHandlerINtime, through which Interface sends every request.
 */
using System;

namespace AlnoTo
{
    internal abstract class TransferHandlerBase : IDisposable
    {
        /// <summary>Opens the channel; iRtProcess is the INtime RT process (unused on UNIX).</summary>
        public abstract bool Init(IntPtr iRtProcess);

        public abstract void Close();

        public abstract void Dispose();

        /// <summary>Raw form: only a handler with a shared buffer of its own supports it.</summary>
        public virtual bool TransferData(IntPtr iStructData, IntPtr oStructData, Int32 iStructSize, Int32 oStructSize)
        {
            return false;
        }

        /// <summary>Several requests of one type in one exchange.</summary>
        public abstract bool TransferData<T>(ref T[] MultiData);

        public abstract bool TransferData<Ti, To>(Ti iStructData, ref To oStructData, bool iCheckConnection, Int32 iWaitTimeout, int iResponseTimeout);

        public abstract double TimMin { get; set; }

        public abstract double TimMax { get; set; }

        public abstract double TimAvg { get; set; }

        public abstract bool MeasureEnabled { get; set; }

        public abstract bool Connected { get; }
    }
}
