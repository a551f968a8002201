// Stand-in for the outside ECU library Dx.SDK (its manager), written from the program's callers
// in src/ (MainForm.Communication.cs and the MainForm handlers). The device stand-in in
// stubs/EcuDevice speaks the same wire format.
//
// Wire format (serial line, both directions):
//   frame = 0x02, command, length (4 bytes, little endian), payload (length bytes), sum
//   sum   = low byte of the sum of the command byte, the 4 length bytes and the payload bytes.
//   The device answers each request with one frame carrying the same command byte; a frame with a
//   wrong sum is skipped. Texts are ASCII. "status" is one byte: 1 done, 0 failed. "proc" is the
//   processor a bootloader step works on: 0 = processor 1, 1 = processor 2 (Serial.fileIndex).
//
//   cmd   request payload               reply payload
//   0xF7  connect: kind, proc           bootloader flag of proc (1 = in bootloader mode), then the
//                                       version block: kind 0 (normal, upgrade) 1048 bytes =
//                                       0x02, HW1 SW1 HW2 SW2 (8 chars each), device ID (14 chars),
//                                       free text lines ('\n', space padded), 0x03;
//                                       kind 1 (recovery) 34 bytes = 0x02, HW1 SW1 HW2 SW2, 0x03
//   0xFA  read map                      map text (ECUData own format); LimiterMode 0 when locked
//   0xFB  write map: map text           status; LimiterMode != 0 in the map unlocks
//   0xFC  burn: map text or nothing     status; a given map is written first
//   0xFE  lock and burn: as burn        status; the ECU is read-locked afterwards
//   0xF9  device ID: up to 14 chars     status
//   0xFD  real time                     "Name=value" lines, raw RealTimeData members
//   'E'   enter bootloader: proc        status
//   'A'   erase: proc                   status (proc in bootloader mode)
//   'B'   program: proc, S-record text  status (after erase; every line S1 or S9, valid checksum)
//   'D'   finish and reboot: proc       status (after program; proc leaves bootloader mode)
//   'P'   go to processor 2: proc       status (processor 2 enters bootloader mode)
//
// Threads: each request returns at once. A link thread per open port sends the requests one at a
// time and polls real time every 100 ms in between; a reader thread per port collects reply
// frames; one dispatcher thread calls the handlers in order. A port that cannot be opened or no
// reply within the timeout (2 s, programming 10 s) publishes SDK_ERROR with a message; a port that
// was open and broke (device gone, cable pulled) publishes CONNECTION_ERROR with a message, once.
// Either way a request in flight gets a failed reply on its own topic.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Dx.SDK
{
    public class ECUManager : IDisposable
    {
        private static readonly ECUManager instance = new ECUManager();

        public static bool enableRealTime;

        private readonly List<ECUSubscription> subscriptions = new List<ECUSubscription>();
        private readonly BlockingCollection<Action> events = new BlockingCollection<Action>();
        private readonly object sync = new object();
        private Link link;
        private volatile bool realTime;

        private ECUManager()
        {
            ConfigHandler = new RealTimeConfigHandler();
            new Thread(Dispatch) { IsBackground = true, Name = "Dx.SDK events" }.Start();
        }

        public static ECUManager Instance
        {
            get { return instance; }
        }

        public RealTimeConfigHandler ConfigHandler { get; private set; }

        public void AddHandler(ECUSubscription subscription)
        {
            lock (subscriptions)
            {
                subscriptions.Add(subscription);
            }
        }

        public void ECUConnect(string portName)
        {
            Open(portName, new Request(0xF7, new byte[] { 0, 0 }, Connected("ECU_CONNECT_RESPONSE")));
        }

        public void Disconnect()
        {
            lock (sync)
            {
                realTime = false;
                if (link != null)
                {
                    link.Close();
                }
                link = null;
            }
        }

        /// <summary>
        /// Closes the port and drops every subscription; the instance stays usable.
        /// </summary>
        public void Dispose()
        {
            Disconnect();
            lock (subscriptions)
            {
                subscriptions.Clear();
            }
        }

        public void StartRealTime()
        {
            realTime = true;
        }

        public void PauseRealTime()
        {
            realTime = false;
        }

        public void ECURead()
        {
            Send(new Request(0xFA, null, MapReply("ECU_READ_DATA")));
        }

        public void GetDataFromECU(ECUData data)
        {
            Send(new Request(0xFA, null, MapReply("ECU_MAP_READ_DATA")));
        }

        public void ECUWrite(ECUData data)
        {
            Send(new Request(0xFB, Encoding.ASCII.GetBytes(data.ToText()), Status("ECU_WRITE_RESPONSE")));
        }

        public void ECUBurn(ECUData data)
        {
            Send(new Request(0xFC, data == null ? null : Encoding.ASCII.GetBytes(data.ToText()), Status("ECU_BURN_RESPONSE")));
        }

        public void ECULockBurn(ECUData data)
        {
            Send(new Request(0xFE, data == null ? null : Encoding.ASCII.GetBytes(data.ToText()), Status("ECU_LOCK_BURN_RESPONSE_TOPIC")));
        }

        public void WriteDeviceID(byte[] id)
        {
            Send(new Request(0xF9, id, Status("ECU_WRITE_DEVICE_DATA")));
        }

        public void BootLoaderConnect(string portName)
        {
            Open(portName, new Request(0xF7, new byte[] { 0, (byte)Serial.fileIndex }, Connected("ECU_CONNECT_BOOTLOADER_RESPONSE")));
        }

        public void BLMConnect()
        {
            Boot('E', null, "ECU_UPGRADE_FIRMWARE_STEP_1_RESPONSE");
        }

        public void SendingCharA()
        {
            Boot('A', null, "ECU_UPGRADE_FIRMWARE_STEP_2_RESPONSE");
        }

        public void BLMConnectStep3(List<byte[]> images)
        {
            Boot('B', images, "ECU_UPGRADE_FIRMWARE_STEP_3_RESPONSE");
        }

        public void BLMConnectStep4()
        {
            Boot('D', null, "ECU_UPGRADE_FIRMWARE_STEP_4_RESPONSE");
        }

        public void PTBLMConnect()
        {
            Serial.fileIndex = 1;
            Boot('P', null, "ECU_UPGRADE_FIRMWARE_PROC_2_STEP_1_RESPONSE");
        }

        public void BootLoaderConnectForRecovery(string portName)
        {
            Open(portName, new Request(0xF7, new byte[] { 1, (byte)Serial.fileIndex }, Connected("ECU_CONNECT_BOOTLOADER_RECOVERY_RESPONSE")));
        }

        public void RecBLMEnter()
        {
            Boot('E', null, "ECU_FIRMWARE_UPGRADE_REC_BLM_ENTER_TOPIC_RESPONSE");
        }

        public void RecSendCharA()
        {
            Boot('A', null, "ECU_FIRMWARE_UPGRADE_SEND_CHAR_A_TOPIC_RESPONSE");
        }

        public void RecSendCharB(List<byte[]> images)
        {
            Boot('B', images, "ECU_FIRMWARE_UPGRADE_SEND_CHAR_B_TOPIC_RESPONSE");
        }

        public void RecSendCharD()
        {
            Boot('D', null, "ECU_FIRMWARE_UPGRADE_SEND_CHAR_D_TOPIC_RESPONSE");
        }

        public void RecStartProcTwo()
        {
            Serial.fileIndex = 1;
            Boot('P', null, "ECU_FIRMWARE_UPGRADE_REC_PROC_2_TOPIC_RESPONSE");
        }

        public void BootLoaderConnectForProcSecRecovery()
        {
            Send(new Request(0xF7, new byte[] { 1, (byte)Serial.fileIndex }, Connected("ECU_CONNECT_BOOTLOADER_RECOVERY_RESPONSE")));
        }

        private void Open(string portName, Request first)
        {
            lock (sync)
            {
                realTime = false;
                if (link != null)
                {
                    link.Close();
                }
                link = new Link(this, portName, first);
            }
        }

        private void Send(Request request)
        {
            Link current = link;
            if (current == null || !current.Enqueue(request))
            {
                Fail(request, "Not connected to the ECU");
            }
        }

        /// <summary>
        /// Sends a bootloader step for the processor of Serial.fileIndex; programming carries that
        /// processor's image.
        /// </summary>
        private void Boot(char command, List<byte[]> images, string topic)
        {
            int proc = Serial.fileIndex;
            byte[] image = images != null && proc < images.Count ? images[proc] : new byte[0];
            Send(new Request((byte)command, new[] { (byte)proc }.Concat(image).ToArray(), Status(topic)) { Timeout = command == 'B' ? 10000 : 2000 });
        }

        private void Fail(Request request, string message)
        {
            request.Done(null);
            Publish("SDK_ERROR", message);
        }

        private Action<byte[]> Connected(string topic)
        {
            return reply => Publish(topic, new SimpleCommandResponsetData
            {
                Success = reply != null && reply.Length > 1,
                isInBootloaderMode = reply != null && reply.Length > 0 && reply[0] == 1,
                logData = reply == null ? new byte[0] : reply.Skip(1).ToArray()
            });
        }

        private Action<byte[]> Status(string topic)
        {
            return reply => Publish(topic, new SimpleCommandResponsetData
            {
                Success = reply != null && reply.Length > 0 && reply[0] == 1,
                logData = reply ?? new byte[0]
            });
        }

        private Action<byte[]> MapReply(string topic)
        {
            return reply =>
            {
                ECUData data = new ECUData();
                if (reply != null && data.FromText(Encoding.ASCII.GetString(reply)))
                {
                    Publish(topic, data);
                }
                else if (reply != null)
                {
                    Publish("SDK_ERROR", "Bad map data from the ECU");
                }
            };
        }

        private Request RealTimeRequest()
        {
            return new Request(0xFD, null, reply =>
            {
                if (reply == null)
                {
                    realTime = false;
                    return;
                }
                RealTimeData data = RealTimeData.FromText(Encoding.ASCII.GetString(reply));
                ConfigHandler.Apply(data);
                Publish("ECU_REAL_TIME_DATA", data);
            });
        }

        private void Publish(string topic, object payload)
        {
            lock (subscriptions)
            {
                foreach (ECUSubscription subscription in subscriptions.Where(s => s.Topic == topic && s.Method != null))
                {
                    Action<object> method = subscription.Method;
                    events.Add(() => method(payload));
                }
            }
        }

        private void Dispatch()
        {
            foreach (Action handler in events.GetConsumingEnumerable())
            {
                try
                {
                    handler();
                }
                catch (Exception)
                {
                    // A failing handler must not stop the others.
                }
            }
        }

        private class Request
        {
            public Request(byte command, byte[] payload, Action<byte[]> done)
            {
                Command = command;
                Payload = payload ?? new byte[0];
                Done = done;
                Timeout = 2000;
            }

            public byte Command { get; private set; }
            public byte[] Payload { get; private set; }
            public Action<byte[]> Done { get; private set; }
            public int Timeout { get; set; }
        }

        /// <summary>
        /// One open port. A pseudo-terminal or device node that exists as a file is opened as two
        /// file streams (Mono's SerialPort cannot open a pseudo-terminal); anything else through
        /// SerialPort. Close only flags the link: its threads end by themselves within 100 ms (a
        /// write blocked on a port nobody drains stays blocked), and the reader closes the port.
        /// </summary>
        private class Link
        {
            private readonly ECUManager owner;
            private readonly string portName;
            private readonly BlockingCollection<Request> requests = new BlockingCollection<Request>();
            private readonly BlockingCollection<byte[]> replies = new BlockingCollection<byte[]>();
            private FileStream reader;
            private FileStream writer;
            private SerialPort serial;
            private volatile bool closed;

            public Link(ECUManager owner, string portName, Request first)
            {
                this.owner = owner;
                this.portName = portName;
                requests.Add(first);
                new Thread(Run) { IsBackground = true, Name = "Dx.SDK link" }.Start();
            }

            public bool Enqueue(Request request)
            {
                if (!closed)
                {
                    requests.Add(request);
                }
                return !closed;
            }

            public void Close()
            {
                closed = true;
            }

            private void Run()
            {
                try
                {
                    if (File.Exists(portName))
                    {
                        reader = new FileStream(portName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
                        writer = new FileStream(portName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
                    }
                    else
                    {
                        serial = new SerialPort(portName, 115200) { ReadTimeout = 100 };
                        serial.Open();
                    }
                }
                catch (Exception ex)
                {
                    closed = true;
                    owner.Fail(requests.Take(), "Cannot open port " + portName + ": " + ex.Message);
                    return;
                }
                new Thread(ReadLoop) { IsBackground = true, Name = "Dx.SDK reader" }.Start();
                DateTime nextPoll = DateTime.UtcNow;
                while (!closed)
                {
                    bool polling = owner.realTime && enableRealTime;
                    int wait = polling ? Math.Max(0, (int)(nextPoll - DateTime.UtcNow).TotalMilliseconds) : 100;
                    Request request;
                    if (requests.TryTake(out request, wait))
                    {
                        Execute(request);
                    }
                    else if (polling)
                    {
                        nextPoll = DateTime.UtcNow.AddMilliseconds(100);
                        Execute(owner.RealTimeRequest());
                    }
                }
            }

            private void Execute(Request request)
            {
                byte[] reply = null;
                try
                {
                    byte[] frame;
                    while (replies.TryTake(out frame))
                    {
                    }
                    frame = Wire.Frame(request.Command, request.Payload);
                    if (serial != null)
                    {
                        serial.Write(frame, 0, frame.Length);
                    }
                    else
                    {
                        writer.Write(frame, 0, frame.Length);
                        writer.Flush();
                    }
                    DateTime end = DateTime.UtcNow.AddMilliseconds(request.Timeout);
                    while (reply == null && replies.TryTake(out frame, Math.Max(0, (int)(end - DateTime.UtcNow).TotalMilliseconds)))
                    {
                        if (frame[0] == request.Command)
                        {
                            reply = frame.Skip(1).ToArray();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Lost(request, "ECU link error on " + portName + ": " + ex.Message);
                    return;
                }
                if (closed)
                {
                    return;
                }
                if (reply != null)
                {
                    request.Done(reply);
                    return;
                }
                // A connect nobody answers leaves the port closed.
                closed = request.Command == 0xF7;
                owner.Fail(request, "No answer from the ECU on " + portName);
            }

            private void Lost(Request request, string message)
            {
                if (!closed)
                {
                    closed = true;
                    if (request != null)
                    {
                        request.Done(null);
                    }
                    owner.Publish("CONNECTION_ERROR", message);
                }
            }

            private void ReadLoop()
            {
                List<byte> data = new List<byte>();
                byte[] buffer = new byte[65536];
                try
                {
                    while (!closed)
                    {
                        int count = ReadSome(buffer);
                        data.AddRange(buffer.Take(count));
                        byte[] frame;
                        while ((frame = Wire.TakeFrame(data)) != null)
                        {
                            replies.Add(frame);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Lost(null, "ECU link lost on " + portName + ": " + ex.Message);
                }
                finally
                {
                    closed = true;
                    // A port that went away (device unplugged) may fail its close too; the link is
                    // gone either way.
                    foreach (IDisposable port in new IDisposable[] { reader, writer, serial })
                    {
                        try
                        {
                            if (port != null)
                            {
                                port.Dispose();
                            }
                        }
                        catch (IOException)
                        {
                        }
                    }
                }
            }

            /// <summary>
            /// Waits up to 100 ms for bytes and reads what has arrived (0 = nothing yet).
            /// </summary>
            private int ReadSome(byte[] buffer)
            {
                if (serial != null)
                {
                    try
                    {
                        return serial.Read(buffer, 0, buffer.Length);
                    }
                    catch (TimeoutException)
                    {
                        return 0;
                    }
                }
                PollFd poll = new PollFd { fd = reader.SafeFileHandle.DangerousGetHandle().ToInt32(), events = 1 };
                if (Poll(ref poll, 1, 100) <= 0 || closed)
                {
                    return 0;
                }
                int count = reader.Read(buffer, 0, buffer.Length);
                if (count == 0)
                {
                    throw new IOException("port closed");
                }
                return count;
            }

            [StructLayout(LayoutKind.Sequential)]
            private struct PollFd
            {
                public int fd;
                public short events;
                public short revents;
            }

            [DllImport("libc", EntryPoint = "poll")]
            private static extern int Poll(ref PollFd fds, uint count, int timeout);
        }
    }
}
