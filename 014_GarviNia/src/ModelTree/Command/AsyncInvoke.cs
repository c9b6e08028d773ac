/*
 * Sends one command to the queue through delegates taken from an AsyncCMD and blocks the calling
 * thread until a result comes back. The call goes in order: check that the queue is idle, add the
 * command, poll until it finishes, then read the result. Any failure along the way returns a
 * fallback value instead.
 */
using System;
using System.Threading;

namespace GarviNia.ModelTree.Command
{
    public class AsyncInvoke
    {
        private AsyncCMD.tAddAsyncCMD pAddAsyncCMD = null;
        private AsyncCMD.tIsAsyncCMDFinished pIsAsyncCMDFinished = null;
        private AsyncCMD.tGetAsyncCMDResult pGetAsyncCMDResult = null;
        private AsyncCMD.tGetAsyncCMDMessage pGetAsyncCMDMessage = null;
        public AsyncInvoke(AsyncCMD iCMD)
        {
            pAddAsyncCMD = iCMD.pAddAsyncCMD;
            pIsAsyncCMDFinished = iCMD.pIsAsyncCMDFinished;
            pGetAsyncCMDResult = iCMD.pGetAsyncCMDResult;
            pGetAsyncCMDMessage = iCMD.pGetAsyncCMDMessage;
        }

        protected T CallAsyncCMD<T>(AsyncCMDBase<T> func)
        {
            object result = null;
            T ret = default(T);
            // For int or double T, the fallback is -1 rather than 0. For other types it stays the
            // default, which is null for reference types.
            if (ret is int || ret is double)
                ret = (T)Convert.ChangeType(-1, typeof(T));

            if (null != pAddAsyncCMD
                && null != pIsAsyncCMDFinished
                && null != pGetAsyncCMDResult)
            {
                // A command that is still running makes this call return the fallback at once.
                // Nothing is queued behind it.
                if (!pIsAsyncCMDFinished())
                {
                    return ret;
                }
                else
                {
                    if (false == pAddAsyncCMD(func))
                    {
                        return ret;
                    }
                }

                // Polls every 10 ms with no timeout, so a command that never finishes holds this
                // thread forever.
                while (pIsAsyncCMDFinished() == false)
                {
                    Thread.Sleep(10);
                }
                result = pGetAsyncCMDResult();
                // A null result gives the fallback. Any other result is cast to T.
                if (null != result)
                    return (T)result;
            }

            return ret;
        }
    }
}
