/*
 * Runs a queued scene command synchronously. It borrows the add, finished-check and result
 * delegates from an AsyncCMD instance. It submits the command only when the queue reports idle. It
 * then blocks the calling thread, polling every 10 ms, until the command finishes and its result
 * can be read.
 */
namespace GarviNia.ModelTree.Command
{
    public class AsyncInvoke
    {
        AsyncCMD.tAddAsyncCMD pAddAsyncCMD = null;
        AsyncCMD.tIsAsyncCMDFinished pIsAsyncCMDFinished = null;
        AsyncCMD.tGetAsyncCMDResult pGetAsyncCMDResult = null;
        AsyncCMD.tGetAsyncCMDMessage pGetAsyncCMDMessage = null;

        public AsyncInvoke(AsyncCMD iCMD)
        {
            this.pAddAsyncCMD = iCMD.pAddAsyncCMD;
            this.pIsAsyncCMDFinished = iCMD.pIsAsyncCMDFinished;
            this.pGetAsyncCMDResult = iCMD.pGetAsyncCMDResult;
            this.pGetAsyncCMDMessage = iCMD.pGetAsyncCMDMessage;
        }

        /// <summary>
        /// In four cases this returns -1 for int and double, or default(T) for other types (false
        /// for bool, null for references): a delegate is missing, the queue is busy, the add is
        /// refused, or the result is null.
        /// </summary>
        protected T CallAsyncCMD<T>(AsyncCMDBase<T> func)
        {
            object result = default(T);

            T retVal = default(T);

            //default value for int and double is -1, as both can NOT be -1 at normal return (length / id)
            if (retVal is int)
                retVal = (T)(object)-1;
            else if (retVal is double)
                retVal = (T)(object)-1.0;

            if (this.pAddAsyncCMD != null && this.pIsAsyncCMDFinished != null && this.pGetAsyncCMDResult != null)
            {
                if (this.pIsAsyncCMDFinished.Invoke())
                {
                    if (!this.pAddAsyncCMD.Invoke(func))
                        return retVal;
                }
                else
                    return retVal;

                // Busy-waits with no timeout, so a command that never reports finished blocks this
                // thread indefinitely.
                while (!this.pIsAsyncCMDFinished.Invoke())
                {
                    System.Threading.Thread.Sleep(10);
                }

                result = this.pGetAsyncCMDResult.Invoke();
                // A null result falls through to the -1/default value. A non-null object that is
                // not a T makes the cast throw InvalidCastException.
                if (result != null)
                    return (T)result;
            }

            return retVal;
        }
    }
}
