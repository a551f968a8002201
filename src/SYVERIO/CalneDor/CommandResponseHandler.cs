/*
 * Routes response bytes to a per-command handler and exposes events for connection, data,
 * real-time, write and burn outcomes. GetInstance creates a single shared instance lazily, so
 * every caller subscribes to the same handler lists. Each event keeps its subscribers in a private
 * delegate field. That field is updated without locks by a compare-and-swap retry loop. readData
 * picks the handler from the command the caller passes in, not from the bytes.
 */
namespace SYVERIO.CalneDor
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;

    public partial class CommandResponseHandler
    {
        /// <summary>
        /// Public byte codes, one per command kind. readData does not consult them; it switches on
        /// the Command value instead.
        /// </summary>
        public const byte connectCommand = 0xF7;
        public const byte readAllCommand = 0xFA;
        public const byte readRTCommand = 0xFD;
        public const byte writeAllCommand = 0xFB;
        /// <summary>
        /// Backing delegate fields for the events below. Each is null until its first subscriber.
        /// Because delegates are immutable, each add or remove replaces the field rather than
        /// changing the list in place.
        /// </summary>
        private ECUConnected ecuConnectedHandlers;
        private ReceivedECUData ecuDataReceivedHandlers;
        private WriteSuccess writeSuccessHandlers;
        private WriteFailed writeFailedHandlers;
        private ReadRealTime ecuRealtimeReceivedHandlers;
        private BurnSuccess burnSuccessHandlers;
        private BurnFailed burnFailedHandlers;
        /// <summary>
        /// volatile, so a thread that sees a non-null reference in the unlocked first check of
        /// GetInstance also sees the fully constructed object.
        /// </summary>
        private static volatile CommandResponseHandler _instance = null;
        /// <summary>
        /// Lock object used only by GetInstance to serialize creation.
        /// </summary>
        private static readonly object syncObject = new object();

        public event ECUConnected ecuConnected
        {
            add
            {
                ECUConnected snapshot;
                ECUConnected current = this.ecuConnectedHandlers;
                // Retry loop: build the combined list from the snapshot, then store it only if the
                // field still holds that snapshot. Example: threads A and B both read null. A
                // stores its delegate. B's CompareExchange then returns A's delegate instead of
                // null, so B loops and recombines onto A, keeping both subscribers.
                do
                {
                    snapshot = current;
                    ECUConnected combined = (ECUConnected) Delegate.Combine(snapshot, value);
                    // CompareExchange returns the field's value from before the call. If that
                    // equals the snapshot, the swap happened and the loop ends.
                    current = Interlocked.CompareExchange<ECUConnected>(ref this.ecuConnectedHandlers, combined, snapshot);
                }
                while (current != snapshot);
            }
            remove
            {
                ECUConnected snapshot;
                ECUConnected current = this.ecuConnectedHandlers;
                do
                {
                    snapshot = current;
                    // Removing a delegate that is not subscribed leaves the list unchanged.
                    // Removing the last subscriber yields null.
                    ECUConnected combined = (ECUConnected) Delegate.Remove(snapshot, value);
                    current = Interlocked.CompareExchange<ECUConnected>(ref this.ecuConnectedHandlers, combined, snapshot);
                }
                while (current != snapshot);
            }
        }

        /// <summary>
        /// Same lock-free add/remove pattern as ecuConnected, applied to ecuDataReceivedHandlers.
        /// </summary>
        public event ReceivedECUData ecuDataReceived
        {
            add
            {
                ReceivedECUData snapshot;
                ReceivedECUData current = this.ecuDataReceivedHandlers;
                do
                {
                    snapshot = current;
                    ReceivedECUData combined = (ReceivedECUData) Delegate.Combine(snapshot, value);
                    current = Interlocked.CompareExchange<ReceivedECUData>(ref this.ecuDataReceivedHandlers, combined, snapshot);
                }
                while (current != snapshot);
            }
            remove
            {
                ReceivedECUData snapshot;
                ReceivedECUData current = this.ecuDataReceivedHandlers;
                do
                {
                    snapshot = current;
                    ReceivedECUData combined = (ReceivedECUData) Delegate.Remove(snapshot, value);
                    current = Interlocked.CompareExchange<ReceivedECUData>(ref this.ecuDataReceivedHandlers, combined, snapshot);
                }
                while (current != snapshot);
            }
        }

        /// <summary>
        /// Same lock-free add/remove pattern as ecuConnected, applied to burnFailedHandlers.
        /// </summary>
        public event BurnFailed burnFailed
        {
            add
            {
                BurnFailed snapshot;
                BurnFailed current = this.burnFailedHandlers;
                do
                {
                    snapshot = current;
                    BurnFailed combined = (BurnFailed) Delegate.Combine(snapshot, value);
                    current = Interlocked.CompareExchange<BurnFailed>(ref this.burnFailedHandlers, combined, snapshot);
                }
                while (current != snapshot);
            }
            remove
            {
                BurnFailed snapshot;
                BurnFailed current = this.burnFailedHandlers;
                do
                {
                    snapshot = current;
                    BurnFailed combined = (BurnFailed) Delegate.Remove(snapshot, value);
                    current = Interlocked.CompareExchange<BurnFailed>(ref this.burnFailedHandlers, combined, snapshot);
                }
                while (current != snapshot);
            }
        }

        /// <summary>
        /// Same lock-free add/remove pattern as ecuConnected, applied to burnSuccessHandlers.
        /// </summary>
        public event BurnSuccess burnSuccess
        {
            add
            {
                BurnSuccess snapshot;
                BurnSuccess current = this.burnSuccessHandlers;
                do
                {
                    snapshot = current;
                    BurnSuccess combined = (BurnSuccess) Delegate.Combine(snapshot, value);
                    current = Interlocked.CompareExchange<BurnSuccess>(ref this.burnSuccessHandlers, combined, snapshot);
                }
                while (current != snapshot);
            }
            remove
            {
                BurnSuccess snapshot;
                BurnSuccess current = this.burnSuccessHandlers;
                do
                {
                    snapshot = current;
                    BurnSuccess combined = (BurnSuccess) Delegate.Remove(snapshot, value);
                    current = Interlocked.CompareExchange<BurnSuccess>(ref this.burnSuccessHandlers, combined, snapshot);
                }
                while (current != snapshot);
            }
        }

        /// <summary>
        /// Same lock-free add/remove pattern as ecuConnected, applied to
        /// ecuRealtimeReceivedHandlers.
        /// </summary>
        public event ReadRealTime ecuRealtimeReceived
        {
            add
            {
                ReadRealTime snapshot;
                ReadRealTime current = this.ecuRealtimeReceivedHandlers;
                do
                {
                    snapshot = current;
                    ReadRealTime combined = (ReadRealTime) Delegate.Combine(snapshot, value);
                    current = Interlocked.CompareExchange<ReadRealTime>(ref this.ecuRealtimeReceivedHandlers, combined, snapshot);
                }
                while (current != snapshot);
            }
            remove
            {
                ReadRealTime snapshot;
                ReadRealTime current = this.ecuRealtimeReceivedHandlers;
                do
                {
                    snapshot = current;
                    ReadRealTime combined = (ReadRealTime) Delegate.Remove(snapshot, value);
                    current = Interlocked.CompareExchange<ReadRealTime>(ref this.ecuRealtimeReceivedHandlers, combined, snapshot);
                }
                while (current != snapshot);
            }
        }

        /// <summary>
        /// Same lock-free add/remove pattern as ecuConnected, applied to writeFailedHandlers.
        /// </summary>
        public event WriteFailed writeFailed
        {
            add
            {
                WriteFailed snapshot;
                WriteFailed current = this.writeFailedHandlers;
                do
                {
                    snapshot = current;
                    WriteFailed combined = (WriteFailed) Delegate.Combine(snapshot, value);
                    current = Interlocked.CompareExchange<WriteFailed>(ref this.writeFailedHandlers, combined, snapshot);
                }
                while (current != snapshot);
            }
            remove
            {
                WriteFailed snapshot;
                WriteFailed current = this.writeFailedHandlers;
                do
                {
                    snapshot = current;
                    WriteFailed combined = (WriteFailed) Delegate.Remove(snapshot, value);
                    current = Interlocked.CompareExchange<WriteFailed>(ref this.writeFailedHandlers, combined, snapshot);
                }
                while (current != snapshot);
            }
        }

        /// <summary>
        /// Same lock-free add/remove pattern as ecuConnected, applied to writeSuccessHandlers.
        /// </summary>
        public event WriteSuccess writeSuccess
        {
            add
            {
                WriteSuccess snapshot;
                WriteSuccess current = this.writeSuccessHandlers;
                do
                {
                    snapshot = current;
                    WriteSuccess combined = (WriteSuccess) Delegate.Combine(snapshot, value);
                    current = Interlocked.CompareExchange<WriteSuccess>(ref this.writeSuccessHandlers, combined, snapshot);
                }
                while (current != snapshot);
            }
            remove
            {
                WriteSuccess snapshot;
                WriteSuccess current = this.writeSuccessHandlers;
                do
                {
                    snapshot = current;
                    WriteSuccess combined = (WriteSuccess) Delegate.Remove(snapshot, value);
                    current = Interlocked.CompareExchange<WriteSuccess>(ref this.writeSuccessHandlers, combined, snapshot);
                }
                while (current != snapshot);
            }
        }

        /// <summary>
        /// Private, so GetInstance is the only way to obtain an instance.
        /// </summary>
        private CommandResponseHandler()
        {
        }

        public static CommandResponseHandler GetInstance()
        {
            // The first check runs without the lock, so calls after creation take no lock at all.
            if (_instance == null)
            {
                lock (syncObject)
                {
                    // The second check inside the lock stops two threads that both passed the
                    // first check from each creating an instance.
                    if (_instance == null)
                    {
                        _instance = new CommandResponseHandler();
                    }
                }
            }
            return _instance;
        }

        /// <summary>
        /// Hands the bytes to the handler for activeCommand. The caller must pass the command that
        /// produced this response, because the bytes are not inspected here to choose the handler.
        /// </summary>
        public void readData(byte[] data, Command activeCommand)
        {
            // A Command value other than these four matches no case and falls out of the switch.
            // Its data is dropped with no handler called and no error.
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
