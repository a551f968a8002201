/*
 * Hands out thread-safe queues: every read of GetQueue builds a new synchronized Queue, so threads
 * that must share one have to keep and pass the same instance.
 */
using System.Collections.Generic;
using System.Collections;

namespace CalneDor.Utils
{
    public sealed class QueueManager
    {
        private QueueManager()
        {
        }

        private static readonly object syncObject = new object();
        
        public static Queue GetQueue
        {
            get
            {
                Queue queue;
                lock (syncObject)
                {
                    queue = Queue.Synchronized(new Queue());
                }
                return queue;
            }
        }
    }
}
