// Stand-in for the outside ECU library Dx.SDK, written from the program's callers in src/: the
// frames of its serial wire format (see ECUManager.cs), shared with the device stand-in.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dx.SDK
{
    internal static class Wire
    {
        public static byte[] Frame(byte command, byte[] payload)
        {
            byte[] frame = new byte[payload.Length + 7];
            frame[0] = 0x02;
            frame[1] = command;
            BitConverter.GetBytes(payload.Length).CopyTo(frame, 2);
            payload.CopyTo(frame, 6);
            frame[frame.Length - 1] = Sum(frame, payload.Length + 5);
            return frame;
        }

        public static byte Sum(IList<byte> frame, int count)
        {
            int sum = 0;
            for (int i = 1; i <= count; i++)
            {
                sum += frame[i];
            }
            return (byte)sum;
        }

        /// <summary>
        /// Removes the first complete frame from the buffer and returns its command and payload,
        /// or null while none is complete; bytes before a frame and frames with a wrong sum are
        /// skipped.
        /// </summary>
        public static byte[] TakeFrame(List<byte> data)
        {
            while (true)
            {
                int start = data.IndexOf(0x02);
                data.RemoveRange(0, start < 0 ? data.Count : start);
                if (data.Count < 7)
                {
                    return null;
                }
                int length = BitConverter.ToInt32(data.GetRange(2, 4).ToArray(), 0);
                if (length >= 0 && length < 1 << 24 && data.Count < length + 7)
                {
                    return null;
                }
                if (length >= 0 && length < 1 << 24 && Sum(data, length + 5) == data[length + 6])
                {
                    byte[] frame = new[] { data[1] }.Concat(data.GetRange(6, length)).ToArray();
                    data.RemoveRange(0, length + 7);
                    return frame;
                }
                data.RemoveAt(0);
            }
        }
    }
}
