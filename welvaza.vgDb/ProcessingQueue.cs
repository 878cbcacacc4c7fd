using System;
using System.Collections.Generic;
using System.Threading;

namespace welvaza.vgDb
{
    /// <summary>
    /// Carries one work item to a queue handler. Work can only be set in the constructor.
    /// </summary>
    public class ProcessingQueueEventArgs<T> : EventArgs
    {
        protected T work;
        public T Work
        {
            get { return work; }
        }

        public ProcessingQueueEventArgs(T work)
        {
            this.work = work;
        }
    }

    /// <summary>
    /// Carries an exception raised while a queue item was being processed.
    /// </summary>
    public class ProcessingQueueExceptionEventArgs : EventArgs
    {
        protected Exception exception;
        public Exception Exception
        {
            get { return exception; }
        }

        public ProcessingQueueExceptionEventArgs(Exception e)
        {
            exception = e;
        }
    }

    /// <summary>
    /// Runs queued work items one at a time, in the order they were queued, on one background
    /// consumer thread that the constructor starts. A handler's exception goes to
    /// event_WorkException and the next item runs.
    /// </summary>
    public class CProcessingQueue<T>
    {
        public delegate int delegate_DoWork(object sender, ProcessingQueueEventArgs<T> args);
        public delegate void delegate_WorkException(object sender, ProcessingQueueExceptionEventArgs args);

        public event delegate_DoWork event_DoWork;
        public event delegate_WorkException event_WorkException;

        private readonly Queue<T> workQueue = new Queue<T>();
        private readonly Thread consumerThread;
        private bool bStopping = false;

        public CProcessingQueue()
        {
            consumerThread = new Thread(ConsumeWorkQueue);
            consumerThread.IsBackground = true;
            consumerThread.Start();
        }

        public void QueueForWork(T work)
        {
            lock (workQueue)
            {
                workQueue.Enqueue(work);
                Monitor.Pulse(workQueue);
            }
        }

        public int ItemsInWorkQueue()
        {
            lock (workQueue)
            {
                return workQueue.Count;
            }
        }

        /// <summary>
        /// Ends the consumer thread after the item it is running; items still queued are not run.
        /// It may be called more than once, and from the consumer thread itself it does not wait.
        /// </summary>
        public void StopProcessingQueue()
        {
            lock (workQueue)
            {
                bStopping = true;
                Monitor.PulseAll(workQueue);
            }
            if (Thread.CurrentThread != consumerThread)
            {
                consumerThread.Join();
            }
        }

        private void ConsumeWorkQueue()
        {
            while (true)
            {
                T work;
                lock (workQueue)
                {
                    while (workQueue.Count == 0 && !bStopping)
                    {
                        Monitor.Wait(workQueue);
                    }
                    if (bStopping)
                    {
                        return;
                    }
                    work = workQueue.Dequeue();
                }

                try
                {
                    if (event_DoWork != null)
                    {
                        event_DoWork(this, new ProcessingQueueEventArgs<T>(work));
                    }
                }
                catch (Exception ex)
                {
                    if (event_WorkException != null)
                    {
                        event_WorkException(this, new ProcessingQueueExceptionEventArgs(ex));
                    }
                }
            }
        }
    }
}
