using System.ComponentModel;
using System.Threading;

namespace ZalbeRel
{
    /// <summary>
    /// A BackgroundWorker whose running work can be stopped at once with Abort. Only work still running is
    /// aborted: once it ends, its pool thread goes on to other work, which Abort must leave alone.
    /// </summary>
    public class AbortableBackgroundWorker : BackgroundWorker
    {
        private readonly object threadLock = new object();
        private Thread workerThread;

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            try
            {
                lock (threadLock)
                {
                    workerThread = Thread.CurrentThread;
                }
                try
                {
                    base.OnDoWork(e);
                }
                finally
                {
                    lock (threadLock)
                    {
                        workerThread = null;
                    }
                }
            }
            catch (ThreadAbortException)
            {
                e.Cancel = true;
                Thread.ResetAbort();
            }
        }

        public void Abort()
        {
            lock (threadLock)
            {
                if (workerThread != null)
                {
                    workerThread.Abort();
                    workerThread = null;
                }
            }
        }
    }
}
