/*
 * Producer/consumer queue: Enqueue only stores the item and wakes the consumer, so the caller
 * never waits; one background thread per instance hands the items on in FIFO order.
 */
using System;
using System.Collections;
using System.Threading;
using log4net;

namespace CalneDor.Utils
{
    public class QueueHandler
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(QueueHandler));

        /// <summary>
        /// Raised once per item, one at a time, on the consumer thread, not on the UI thread.
        /// </summary>
        public event DequeuHandler QueueDequeued;

        /// <summary>
        /// Kept for the life of the handler: QueueManager.GetQueue returns a new queue on every read.
        /// </summary>
        private readonly Queue queue = QueueManager.GetQueue;
        private readonly object signal = new object();

        public QueueHandler()
        {
            Thread consumer = new Thread(new ThreadStart(consume));
            consumer.Name = "QueueHandler";
            consumer.IsBackground = true;
            consumer.Start();
        }

        public void Enqueue(object item)
        {
            lock (signal)
            {
                queue.Enqueue(item);
                Monitor.Pulse(signal);
            }
        }

        private void consume()
        {
            while (true)
            {
                object item;
                lock (signal)
                {
                    while (queue.Count == 0)
                    {
                        Monitor.Wait(signal);
                    }
                    item = queue.Dequeue();
                }
                // The lock is released before the handlers run, so producers are not held up by
                // them; a failing handler is logged and the next item is still delivered.
                try
                {
                    DequeuHandler handler = QueueDequeued;
                    if (handler != null)
                    {
                        handler(item);
                    }
                }
                catch (Exception ex)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("Error in a QueueDequeued handler", ex);
                    }
                }
            }
        }
    }
}
