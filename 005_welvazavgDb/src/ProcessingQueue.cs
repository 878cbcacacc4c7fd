using System;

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
}
