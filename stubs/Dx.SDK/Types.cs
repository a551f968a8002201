// Stand-in for the small types of the outside ECU library Dx.SDK (subscription, command reply,
// shared serial state), written from the program's callers in src/.
using System;

namespace Dx.SDK
{
    public class ECUSubscription
    {
        public string Topic { get; set; }
        public Action<object> Method { get; set; }
    }

    public class SimpleCommandResponsetData
    {
        public bool Success { get; set; }
        public byte[] logData { get; set; }
        public bool isInBootloaderMode { get; set; }
    }

    public static class Serial
    {
        public static bool isMapLoadedToUI;

        /// <summary>
        /// Index of the firmware image (and processor) the bootloader steps work on: 0 at the start
        /// of a chain, 1 once the chain has moved to processor 2.
        /// </summary>
        public static int fileIndex;
    }
}
