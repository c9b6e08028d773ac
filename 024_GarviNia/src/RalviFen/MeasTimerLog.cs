/*
 * Queues text lines in a fixed ring of 1024 slots, and a below-normal-priority thread writes them
 * to a CSV file, each prefixed with its sequence number. Push and Pop share the indices and the
 * ring under LockObject. Init opens the file and starts the writer only while static LogEnable is
 * true. Close clears the run flag and then waits until the writer has drained the queue, closed
 * the file and cleared Thread.
 */
namespace RalviFen
{
    class MeasTimerLog
    {
        const int Buffsize = 1024;
        static bool LogEnable = false;

        System.IO.StreamWriter sw = null;
        System.Threading.Thread Thread = null;
        bool ThreadRunEnable = false;
        /// <summary>
        /// Both indices only grow, and their difference is the number of pending lines. For
        /// example, PushIndex 1030 and PopIndex 1000 leave 30 lines pending, and the next push goes
        /// to slot 1030 % 1024 = 6.
        /// </summary>
        int PushIndex = 0;
        int PopIndex = 0;
        sTimeBuffItem[] theBuff = new sTimeBuffItem[Buffsize];
        object LockObject = new object();

        struct sTimeBuffItem
        {
            public string Text;
            public int Idx;
        }

        public MeasTimerLog()
        {
            Init();
        }

        public void Init()
        {
            lock (LockObject)
            {
                if (LogEnable)
                {
                    theBuff.Initialize();
                    // FileMode.Create truncates any existing file of that name.
                    if (this.sw == null) sw = new System.IO.StreamWriter(new System.IO.FileStream(AlnoTo.Common.Path.Config+"\\CNCSimData\\MeasTime.csv", System.IO.FileMode.Create, System.IO.FileAccess.Write));
                    if (this.Thread == null)
                    {
                        this.Thread = new System.Threading.Thread(LogWriterMain);
                        this.Thread.Priority = System.Threading.ThreadPriority.BelowNormal;
                        ThreadRunEnable = true;
                        this.Thread.Start();
                    }
                }
            }
        }

        public void Close()
        {
            lock (LockObject) // required to set enable as false; the wait for thread exit runs outside the lock
            {
                ThreadRunEnable = false;
            }
            while (Thread != null) System.Threading.Thread.Sleep(5);
        }



        ~MeasTimerLog()
        {
            Close();
        }

        /// <summary>
        /// While running, the writer polls every 10 ms when the queue is empty. After the run flag
        /// clears, it writes what is left and then closes the file.
        /// </summary>
        private void LogWriterMain()
        {
            try
            {
                if (LogEnable)
                {
                    while (ThreadRunEnable)
                    {
                        if (sw != null)
                        {
                            string text = null;
                            if (this.Pop(ref text)) sw.WriteLine(text);
                            else System.Threading.Thread.Sleep(10);
                        }
                    }
                    // Lines queued before Close are still written out.
                    string rest = null;
                    while (sw != null && this.Pop(ref rest)) sw.WriteLine(rest);
                }

                if (sw != null) { sw.Flush(); sw.Close(); }
                sw = null;
            }
            catch
            {
                // The writer stops here, so release the file and refuse later lines.
                try { if (sw != null) sw.Dispose(); } catch { }
                sw = null;
            }
            // Clearing Thread here is what lets the wait loop in Close end.
            this.Thread = null;
        }

        /// <summary>
        /// Returns false when no file is open, logging is disabled or 1024 lines are already
        /// pending. The line is dropped in those cases.
        /// </summary>
        public bool WriteToLog(string iLine)
        {
            if (sw != null)
            {
                return Push(iLine);
            }
            else return false;
        }

        private bool Push(string iLine)
        {
            lock (LockObject)
            {
                if (LogEnable)
                    if (this.PushIndex - this.PopIndex < Buffsize)
                    {
                        sTimeBuffItem it;
                        it = new sTimeBuffItem();
                        it.Text = iLine;
                        it.Idx = PushIndex;
                        theBuff[PushIndex % Buffsize] = it;
                        this.PushIndex++;
                        return true;
                    }
                return false;
            }
        }

        private bool Pop(ref string iLine)
        {
            lock (LockObject)
            {
                if (this.PopIndex < this.PushIndex)
                {
                    int index = PopIndex % Buffsize;
                    sTimeBuffItem it = theBuff[index];
                    // A null Text marks a slot that holds no line to write.
                    if (it.Text != null)
                    {
                        // For Idx 5 and text "abc", the written line is "5;abc".
                        iLine = it.Idx.ToString() + ";" + it.Text;
                        theBuff[index].Text = null;
                        this.PopIndex++;
                        return true;
                    }
                }
            }
            return false;
        }

    }
}
