/*
 * Routes each ECU reply to subscriber callbacks: connect and read replies raise their event only
 * when they match the command, while write and burn replies always raise either a success or a
 * failure event.
 */
namespace SYVERIO.CalneDor
{
    /// <summary>
    /// The steps that readData hands each reply to. A reply echoes its command byte first; burn
    /// has no command byte here, so any reply counts as burned.
    /// </summary>
    public partial class CommandResponseHandler
    {
        private void connectCommandHandler(byte[] data)
        {
            // Copying the delegate field into a local before the null check means another thread
            // unsubscribing in between cannot leave a null to invoke.
            ECUConnected handlers = this.ecuConnectedHandlers;
            if (handlers != null && isReplyTo(data, connectCommand))
            {
                handlers();
            }
        }

        private void readCommandHandler(byte[] data)
        {
            ReceivedECUData handlers = this.ecuDataReceivedHandlers;
            if (handlers != null && isReplyTo(data, readAllCommand))
            {
                // Subscribers receive the whole reply, with the echoed command byte still at index
                // 0.
                handlers(data);
            }
        }

        private void writeCommandHandler(byte[] data)
        {
            // A null, empty or mismatched reply raises the failure event.
            if (isReplyTo(data, writeAllCommand))
            {
                WriteSuccess handlers = this.writeSuccessHandlers;
                if (handlers != null)
                {
                    handlers();
                }
            }
            else
            {
                WriteFailed handlers = this.writeFailedHandlers;
                if (handlers != null)
                {
                    handlers();
                }
            }
        }

        private void burnCommandHandler(byte[] data)
        {
            if (data != null && data.Length > 0)
            {
                BurnSuccess handlers = this.burnSuccessHandlers;
                if (handlers != null)
                {
                    handlers();
                }
            }
            else
            {
                BurnFailed handlers = this.burnFailedHandlers;
                if (handlers != null)
                {
                    handlers();
                }
            }
        }

        private static bool isReplyTo(byte[] data, byte command)
        {
            // Short-circuit order keeps data[0] from being read when data is null or empty.
            return data != null && data.Length > 0 && data[0] == command;
        }
    }
}
