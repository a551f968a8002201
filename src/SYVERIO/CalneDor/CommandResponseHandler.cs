namespace SYVERIO.CalneDor
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;

    public partial class CommandResponseHandler
    {
        /// <summary>
        /// Command bytes for the requests whose replies this class handles. They are public
        /// constants so senders and this handler use the same values.
        /// </summary>
        public const byte connectCommand = 0xF7;
        public const byte readAllCommand = 0xFA;
        public const byte readRTCommand = 0xFD;
        public const byte writeAllCommand = 0xFB;
        /// <summary>
        /// Each list starts null and holds every subscriber to one notification. It is only changed
        /// through the add and remove accessors below.
        /// </summary>
        private ECUConnected ecuConnectedHandlers;
        private ReceivedECUData ecuDataReceivedHandlers;
        private WriteSuccess writeSuccessHandlers;
        private WriteFailed writeFailedHandlers;
        private ReadRealTime ecuRealtimeReceivedHandlers;
        private BurnSuccess burnSuccessHandlers;
        private BurnFailed burnFailedHandlers;
        /// <summary>
        /// Volatile so a thread that passes the unlocked null check in GetInstance sees a fully
        /// constructed instance, not a half-published reference.
        /// </summary>
        private static volatile CommandResponseHandler _instance = null;
        private static readonly object syncObject = new object();

        /// <summary>
        /// Raised once the connect reply has been handled. Subscribing and unsubscribing can happen
        /// from any thread.
        /// </summary>
        public event ECUConnected ecuConnected
        {
            // Lock-free subscribe: combine onto a snapshot of the list, then publish it only if
            // the field still holds that snapshot. If another thread changed the field in between,
            // CompareExchange returns the newer list and the loop retries on it, so no concurrent
            // add or remove is lost.
            add
            {
                ECUConnected connected;
                ECUConnected handler = this.ecuConnectedHandlers;
                do
                {
                    connected = handler;
                    ECUConnected combined = (ECUConnected) Delegate.Combine(connected, value);
                    handler = Interlocked.CompareExchange<ECUConnected>(ref this.ecuConnectedHandlers, combined, connected);
                }
                while (handler != connected);
            }
            // Same retry loop as add. Removing a handler that is not subscribed leaves the list
            // unchanged, and removing the last one sets the field to null.
            remove
            {
                ECUConnected connected;
                ECUConnected handler = this.ecuConnectedHandlers;
                do
                {
                    connected = handler;
                    ECUConnected combined = (ECUConnected) Delegate.Remove(connected, value);
                    handler = Interlocked.CompareExchange<ECUConnected>(ref this.ecuConnectedHandlers, combined, connected);
                }
                while (handler != connected);
            }
        }

        public event ReceivedECUData ecuDataReceived
        {
            add
            {
                ReceivedECUData data;
                ReceivedECUData current = this.ecuDataReceivedHandlers;
                do
                {
                    data = current;
                    ReceivedECUData combined = (ReceivedECUData) Delegate.Combine(data, value);
                    current = Interlocked.CompareExchange<ReceivedECUData>(ref this.ecuDataReceivedHandlers, combined, data);
                }
                while (current != data);
            }
            remove
            {
                ReceivedECUData data;
                ReceivedECUData current = this.ecuDataReceivedHandlers;
                do
                {
                    data = current;
                    ReceivedECUData combined = (ReceivedECUData) Delegate.Remove(data, value);
                    current = Interlocked.CompareExchange<ReceivedECUData>(ref this.ecuDataReceivedHandlers, combined, data);
                }
                while (current != data);
            }
        }

        public event BurnFailed burnFailed
        {
            add
            {
                BurnFailed failed;
                BurnFailed current = this.burnFailedHandlers;
                do
                {
                    failed = current;
                    BurnFailed combined = (BurnFailed) Delegate.Combine(failed, value);
                    current = Interlocked.CompareExchange<BurnFailed>(ref this.burnFailedHandlers, combined, failed);
                }
                while (current != failed);
            }
            remove
            {
                BurnFailed failed;
                BurnFailed current = this.burnFailedHandlers;
                do
                {
                    failed = current;
                    BurnFailed combined = (BurnFailed) Delegate.Remove(failed, value);
                    current = Interlocked.CompareExchange<BurnFailed>(ref this.burnFailedHandlers, combined, failed);
                }
                while (current != failed);
            }
        }

        public event BurnSuccess burnSuccess
        {
            add
            {
                BurnSuccess success;
                BurnSuccess current = this.burnSuccessHandlers;
                do
                {
                    success = current;
                    BurnSuccess combined = (BurnSuccess) Delegate.Combine(success, value);
                    current = Interlocked.CompareExchange<BurnSuccess>(ref this.burnSuccessHandlers, combined, success);
                }
                while (current != success);
            }
            remove
            {
                BurnSuccess success;
                BurnSuccess current = this.burnSuccessHandlers;
                do
                {
                    success = current;
                    BurnSuccess combined = (BurnSuccess) Delegate.Remove(success, value);
                    current = Interlocked.CompareExchange<BurnSuccess>(ref this.burnSuccessHandlers, combined, success);
                }
                while (current != success);
            }
        }

        public event ReadRealTime ecuRealtimeReceived
        {
            add
            {
                ReadRealTime time;
                ReadRealTime current = this.ecuRealtimeReceivedHandlers;
                do
                {
                    time = current;
                    ReadRealTime combined = (ReadRealTime) Delegate.Combine(time, value);
                    current = Interlocked.CompareExchange<ReadRealTime>(ref this.ecuRealtimeReceivedHandlers, combined, time);
                }
                while (current != time);
            }
            remove
            {
                ReadRealTime time;
                ReadRealTime current = this.ecuRealtimeReceivedHandlers;
                do
                {
                    time = current;
                    ReadRealTime combined = (ReadRealTime) Delegate.Remove(time, value);
                    current = Interlocked.CompareExchange<ReadRealTime>(ref this.ecuRealtimeReceivedHandlers, combined, time);
                }
                while (current != time);
            }
        }

        public event WriteFailed writeFailed
        {
            add
            {
                WriteFailed failed;
                WriteFailed current = this.writeFailedHandlers;
                do
                {
                    failed = current;
                    WriteFailed combined = (WriteFailed) Delegate.Combine(failed, value);
                    current = Interlocked.CompareExchange<WriteFailed>(ref this.writeFailedHandlers, combined, failed);
                }
                while (current != failed);
            }
            remove
            {
                WriteFailed failed;
                WriteFailed current = this.writeFailedHandlers;
                do
                {
                    failed = current;
                    WriteFailed combined = (WriteFailed) Delegate.Remove(failed, value);
                    current = Interlocked.CompareExchange<WriteFailed>(ref this.writeFailedHandlers, combined, failed);
                }
                while (current != failed);
            }
        }

        public event WriteSuccess writeSuccess
        {
            add
            {
                WriteSuccess success;
                WriteSuccess current = this.writeSuccessHandlers;
                do
                {
                    success = current;
                    WriteSuccess combined = (WriteSuccess) Delegate.Combine(success, value);
                    current = Interlocked.CompareExchange<WriteSuccess>(ref this.writeSuccessHandlers, combined, success);
                }
                while (current != success);
            }
            remove
            {
                WriteSuccess success;
                WriteSuccess current = this.writeSuccessHandlers;
                do
                {
                    success = current;
                    WriteSuccess combined = (WriteSuccess) Delegate.Remove(success, value);
                    current = Interlocked.CompareExchange<WriteSuccess>(ref this.writeSuccessHandlers, combined, success);
                }
                while (current != success);
            }
        }

        /// <summary>
        /// Private so GetInstance is the only way to get an instance, and every subscriber shares
        /// one set of handler lists.
        /// </summary>
        private CommandResponseHandler()
        {
        }

        /// <summary>
        /// Returns the one shared handler, creating it on the first call.
        /// </summary>
        public static CommandResponseHandler GetInstance()
        {
            // Unlocked fast path, so after the first call getting the instance takes no lock.
            if (_instance == null)
            {
                // Locks on the shared static object so only one thread can be creating the
                // instance at a time.
                object syncObject = CommandResponseHandler.syncObject;
                lock (syncObject)
                {
                    // Checked again under the lock because another thread may have created the
                    // instance after the unlocked check and before this thread got the lock.
                    // Without it, two instances could be built and events subscribed on one would
                    // never fire from the other.
                    if (_instance == null)
                    {
                        _instance = new CommandResponseHandler();
                    }
                }
            }
            return _instance;
        }

        /// <summary>
        /// Passes a reply to the step for whichever command is running. The caller decides which
        /// command the bytes belong to, because nothing here looks inside the data. A command with
        /// no case below drops the reply without raising anything.
        /// </summary>
        public void readData(byte[] data, Command activeCommand)
        {
            switch (activeCommand)
            {
                case Command.connect:
                    this.connectCommandHandler(data);
                    return;

                case Command.read:
                    this.readCommandHandler(data);
                    return;

                case Command.write:
                    this.writeCommandHandler(data);
                    return;

                case Command.burn:
                    this.burnCommandHandler(data);
                    return;
            }
        }
    }
}
