/*
 * Declares the callback signatures for ECU connection, data, write, burn and real-time results,
 * and an enum naming the kinds of ECU request.
 */
namespace SYVERIO.CalneDor
{
    public delegate void ECUConnected();
    public delegate void ReceivedECUData(byte[] data);
    public delegate void WriteSuccess();
    public delegate void WriteFailed();
    public delegate void BurnSuccess();
    public delegate void BurnFailed();
    public delegate void ReadRealTime(byte[] data);

    public enum Command
    {
        connect,
        read,
        write,
        burn,
        realtime
    }
}
