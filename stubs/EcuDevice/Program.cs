// Stand-in for the ECU device, written from the program's callers in src/: it sits on the far end
// of a socat pseudo-terminal pair (stubs/ecu-device.sh) and answers the wire format written at
// the top of stubs/Dx.SDK/ECUManager.cs. It holds an ECU image (version block, maps, tables,
// scalars, device ID, read lock, a burned copy) and two processors with bootloaders, and computes
// every real-time frame from its maps and a clock.
//
// Usage: mono EcuDevice.exe <pty path>. With ECU_DEVICE_STATUS=<file> it writes its status there
// as "key=value" lines at start and after every request other than real time: connects, deviceId,
// writes, burns, lockBurns, locked, burnedIsCurrent and, for N = 1, 2, procN.bootloader,
// procN.images, procN.records, procN.rejected. Each such request is also logged on stdout.
// Version block: HW1 1A000100, SW1 5B010203, HW2 1A000200, SW2 5B020105 (hex digits only, so a
// test firmware image can carry it inside its S-records).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Dx.SDK;

namespace EcuDevice
{
    public class Program
    {
        private const string Version = "1A0001005B0102031A0002005B020105";

        private static readonly string[] lists =
        {
            "Fuel1DataArray", "Ignition1DataArray", "Fuel2DataArray", "Ignition2DataArray", "Fuel3DataArray",
            "Ignition3DataArray", "Ignition4DataArray", "CoolantTempInjectionArray", "CoolantTempIgnitionArray",
            "AirTempInjectionArray", "AirTempIgnitionArray", "BatteryInjectorOpeningTimeArray", "AccelerationEnrichArray",
            "AltitudeInjectionCorrectionArray", "AltitudeIgnitionCorrectionArray", "CalibDataArray1", "CalibDataArray2"
        };

        private static readonly string[] scalars =
        {
            "LimiterRpm=11500", "LaunchRpm=6000", "VtecRpm=7000", "InjectionOverallTrim=0", "LimiterMode=1",
            "IgnitionOverallTrim=0", "IdleControl1=12", "IdleControl2=85", "IdleControl3=1200", "IdleControl4=1400",
            "IdleControl5=150", "IdleControl6=10", "IdleControl7=2", "IdleControl8=1", "IdleControl9=20",
            "IdleControl10=40", "ConfigurationMode=5", "Driver1TriggerRpm=4000", "Driver2TriggerRpm=6000",
            "Driver3TriggerRpm=8000", "IdleBase=2", "IdleCrankingDelta=3", "ThrottleIdleIncrease=150",
            "AcIdleIncrease=200", "LiftOffIdleIncrease=0", "IdleClkp=1", "IdlePeriod=50", "IdleClks=8",
            "AcInjectionTrim=1", "AcIgnitionTrim=20", "SpMap1=10", "SpMap2=20", "SpMap3=30", "SpMap4=40",
            "SpMap5=50", "SpMap6=60", "SpMap7=70", "SpMap8=80"
        };

        private readonly Dictionary<string, double[]> image = new Dictionary<string, double[]>();
        private readonly Stopwatch clock = Stopwatch.StartNew();
        private readonly string statusPath;
        private readonly bool[] boot = new bool[2], erased = new bool[2], programmed = new bool[2];
        private readonly int[] images = new int[2], records = new int[2], rejected = new int[2];
        private Dictionary<string, double[]> burned;
        private string deviceId = "00000000000001";
        private int connects, writes, burns, lockBurns;

        private Program(string statusPath)
        {
            this.statusPath = statusPath;
            foreach (string name in lists)
            {
                int count = name.StartsWith("Fuel") || name.StartsWith("Ignition") ? 320 : name.StartsWith("Battery") ? 20 : 10;
                image[name] = Enumerable.Range(0, count).Select(i => Initial(name, i / 20, i % 20, i)).ToArray();
            }
            foreach (string scalar in scalars)
            {
                image[scalar.Split('=')[0]] = new[] { double.Parse(scalar.Split('=')[1], CultureInfo.InvariantCulture) };
            }
            image["MapDecr"] = Encoding.ASCII.GetBytes("Stock map").Select(b => (double)b).ToArray();
            burned = Copy(image);
        }

        public static void Main(string[] args)
        {
            Program device = new Program(Environment.GetEnvironmentVariable("ECU_DEVICE_STATUS"));
            using (FileStream input = new FileStream(args[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1))
            using (FileStream output = new FileStream(args[0], FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
            {
                device.WriteStatus();
                Console.WriteLine("EcuDevice ready on " + args[0]);
                List<byte> data = new List<byte>();
                byte[] buffer = new byte[65536];
                int count;
                while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    data.AddRange(buffer.Take(count));
                    byte[] frame;
                    while ((frame = Wire.TakeFrame(data)) != null)
                    {
                        byte[] reply = device.Answer(frame[0], frame.Skip(1).ToArray());
                        byte[] bytes = Wire.Frame(frame[0], reply);
                        output.Write(bytes, 0, bytes.Length);
                        output.Flush();
                    }
                }
            }
        }

        private static double Initial(string name, int row, int column, int i)
        {
            switch (name)
            {
                case "Fuel1DataArray":
                case "Fuel2DataArray":
                    return ((row + column) % 21 - 10) / 2.0;
                case "Fuel3DataArray":
                    return 100 + row * 5 + column * 2;
                case "Ignition1DataArray":
                case "Ignition2DataArray":
                    return (row + 2 * column) % 21 - 10;
                case "Ignition3DataArray":
                    return 10 + (row + column) % 30;
                case "Ignition4DataArray":
                    return row + column;
                case "BatteryInjectorOpeningTimeArray":
                    return 0.5 + i * 0.5;
                case "AccelerationEnrichArray":
                    return i * 10;
                case "CalibDataArray1":
                    return 100 + i * 10;
                case "CalibDataArray2":
                    return 4 + i;
                default:
                    return 20 - 4 * i;
            }
        }

        private static Dictionary<string, double[]> Copy(Dictionary<string, double[]> source)
        {
            return source.ToDictionary(p => p.Key, p => (double[])p.Value.Clone());
        }

        private double Value(string name, int index = 0)
        {
            return image[name][index];
        }

        private byte[] Answer(byte command, byte[] payload)
        {
            if (command == 0xFD)
            {
                return Encoding.ASCII.GetBytes(RealTime());
            }
            int proc = payload.Length > 0 ? payload[0] : 0;
            byte[] reply = Answer(command, payload, Math.Min(proc, 1));
            WriteStatus();
            Console.WriteLine("{0:X2} {1}", command, reply.Length == 1 ? (reply[0] == 1 ? "ok" : "failed") : reply.Length + " bytes");
            return reply;
        }

        private byte[] Answer(byte command, byte[] payload, int proc)
        {
            string text = Encoding.ASCII.GetString(payload);
            bool ok;
            switch (command)
            {
                case 0xF7:
                    connects++;
                    string block = "\u0002" + Version + (payload.Length > 0 && payload[0] == 1 ? "" : deviceId + ExtraText());
                    return new[] { (byte)(payload.Length > 1 && boot[Math.Min((int)payload[1], 1)] ? 1 : 0) }.Concat(Encoding.ASCII.GetBytes(block + "\u0003")).ToArray();
                case 0xFA:
                    return Encoding.ASCII.GetBytes(MapText());
                case 0xFB:
                    ok = Load(text);
                    writes += ok ? 1 : 0;
                    break;
                case 0xFC:
                case 0xFE:
                    ok = payload.Length == 0 || Load(text);
                    if (ok && command == 0xFE)
                    {
                        image["LimiterMode"][0] = 0;
                        lockBurns++;
                    }
                    burns += ok && command == 0xFC ? 1 : 0;
                    burned = ok ? Copy(image) : burned;
                    break;
                case 0xF9:
                    deviceId = text.PadRight(14).Substring(0, 14);
                    ok = true;
                    break;
                case (byte)'E':
                    ok = boot[proc] = true;
                    break;
                case (byte)'A':
                    ok = erased[proc] = boot[proc];
                    programmed[proc] = false;
                    break;
                case (byte)'B':
                    int count = boot[proc] && erased[proc] ? CountRecords(Encoding.ASCII.GetString(payload.Skip(1).ToArray())) : 0;
                    ok = programmed[proc] = count > 0;
                    images[proc] += ok ? 1 : 0;
                    records[proc] += count;
                    rejected[proc] += ok ? 0 : 1;
                    break;
                case (byte)'D':
                    ok = programmed[proc];
                    boot[proc] = boot[proc] && !ok;
                    erased[proc] = programmed[proc] = false;
                    break;
                case (byte)'P':
                    ok = boot[1] = true;
                    break;
                default:
                    ok = false;
                    break;
            }
            return new[] { (byte)(ok ? 1 : 0) };
        }

        private string ExtraText()
        {
            string text = "ECU stand-in\nMaps: 3 fuel, 4 ignition\nBurned map: " + (BurnedIsCurrent() ? "current" : "older") + "\nConnects: " + connects + "\n";
            return text.PadRight(1000).Substring(0, 1000);
        }

        private bool BurnedIsCurrent()
        {
            return image.All(p => burned.ContainsKey(p.Key) && burned[p.Key].SequenceEqual(p.Value));
        }

        /// <summary>
        /// The image in the map text of the wire format; a read-locked ECU (LimiterMode 0) shows
        /// only zeros.
        /// </summary>
        private string MapText()
        {
            bool locked = Value("LimiterMode") == 0;
            StringBuilder sb = new StringBuilder("ECUDATA\n");
            foreach (KeyValuePair<string, double[]> item in image.Where(p => !locked || p.Key != "MapDecr"))
            {
                sb.Append(item.Key).Append('=').Append(string.Join(",", item.Value.Select(v => (locked ? 0 : v).ToString("R", CultureInfo.InvariantCulture)))).Append('\n');
            }
            return sb.ToString();
        }

        /// <summary>
        /// Takes a map text into the image; false, with the image unchanged, when it is not one or a
        /// member has the wrong count.
        /// </summary>
        private bool Load(string text)
        {
            string[] lines = text.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            Dictionary<string, double[]> next = Copy(image);
            try
            {
                foreach (string line in lines.Skip(1).Where(l => l.IndexOf('=') > 0))
                {
                    string name = line.Substring(0, line.IndexOf('='));
                    string values = line.Substring(name.Length + 1);
                    double[] numbers = values.Length == 0 ? new double[0] : values.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                    if (!next.ContainsKey(name) || (numbers.Length != next[name].Length && name != "MapDecr"))
                    {
                        return false;
                    }
                    next[name] = numbers;
                }
            }
            catch (FormatException)
            {
                return false;
            }
            if (lines.Length == 0 || lines[0] != "ECUDATA")
            {
                return false;
            }
            foreach (KeyValuePair<string, double[]> item in next)
            {
                image[item.Key] = item.Value;
            }
            return true;
        }

        /// <summary>
        /// One live frame: the rpm sweeps up to the limiter and back every 10 s, throttle and load
        /// follow it, the map cell they point at gives fuel trim (Duty, centred on 250), ignition
        /// (Timing, centred on 25) and the injector pulse.
        /// </summary>
        private string RealTime()
        {
            double t = clock.Elapsed.TotalSeconds;
            double phase = t % 10 / 5, sweep = phase < 1 ? phase : 2 - phase;
            int limiter = (int)Value("LimiterRpm"), top = Math.Max(2500, Math.Min(limiter, 12000));
            int rpm = (int)(1200 + sweep * (top - 1200)), tps = (int)Math.Round(sweep * 100);
            int x = 1 + (int)(sweep * 18), y = 1 + (int)(sweep * 14), cell = (y - 1) * 20 + x - 1;
            double fuel1 = Value("Fuel1DataArray", cell) + Value("InjectionOverallTrim");
            double fuel2 = Value("Fuel2DataArray", cell) + Value("InjectionOverallTrim");
            int ignition1 = (int)(Value("Ignition1DataArray", cell) + Value("IgnitionOverallTrim"));
            int ignition2 = (int)(Value("Ignition2DataArray", cell) + Value("IgnitionOverallTrim"));
            int battery = Math.Max(0, Math.Min(19, (int)(10 + 4 * Math.Sin(t / 3))));
            double pulse = (1 + tps * 0.06) * (1 + fuel1 / 100) + Value("BatteryInjectorOpeningTimeArray", battery) / 10;
            int injectorDuty = Math.Min(100, (int)(pulse * rpm / 1200));
            int sensor = (int)(90 + 80 * Math.Sin(t * 2));
            int cut = rpm >= limiter ? 1 : 0;
            var values = new Dictionary<string, object>
            {
                { "Rpm", rpm }, { "rpm1", rpm }, { "rpm2", rpm }, { "labRPM", rpm }, { "ipw1", (int)(pulse * 100) },
                { "ipw2", (int)(pulse * 100) }, { "labIPW", (int)(pulse * 100) }, { "labThrPos", tps }, { "Tps", tps },
                { "labMagPr", 30 + tps * 7 / 10 }, { "Map", 30 + tps * 7 / 10 }, { "EngineTemp", tps }, { "labIndRPM", x },
                { "labIndLoad", y }, { "MapPositionX", x }, { "MapPositionY", y }, { "labInjBase", (int)fuel1 },
                { "labIgnBase", ignition1 }, { "labFuelCutLim", limiter }, { "labLimMod", (int)Value("LimiterMode") },
                { "labStdAct", (int)(pulse * 100) }, { "labDutyStock", injectorDuty }, { "labDutyPT", injectorDuty },
                { "labLambda", 100 - (int)fuel1 }, { "Duty1", 250 + (int)Math.Round(fuel1 * 10) },
                { "Duty2", 250 + (int)Math.Round(fuel2 * 10) }, { "Duty3", 250 + (int)Math.Round(fuel1 * 10) },
                { "Duty4", 250 + (int)Math.Round(fuel2 * 10) }, { "Timing1", 25 + ignition1 }, { "Timing2", 25 + ignition2 },
                { "Timing3", 25 + ignition1 }, { "Timing4", 25 + ignition2 }, { "InjectionDuty1", injectorDuty },
                { "InjectionDuty2", injectorDuty }, { "InjectionDuty3", injectorDuty }, { "InjectionDuty4", injectorDuty },
                { "Injector1PW", (float)pulse }, { "Injector2PW", (float)pulse }, { "Injector3PW", (float)pulse },
                { "Injector4PW", (float)pulse }, { "Skp1Sig", 1 }, { "Skp2Sig", 1 }, { "Skp3Sig", 1 }, { "Skp4Sig", 1 },
                { "Dummy13", cut }, { "Dummy14", cut }, { "SecondChipPresent", 1 }, { "MapNumber", 1 }, { "IndexTraction", 24 },
                { "Idle_Temp", sensor }, { "Dummy18", sensor >= Value("IdleControl5") ? 1 : 0 }, { "Dummy19", cut },
                { "InjectionCorrected", (int)Math.Round(fuel1) }, { "IgnitionFinal", (int)Value("IdleControl8") },
                { "AirTemp", (int)Value("ConfigurationMode") }, { "BatteryPos", battery }, { "labIndBatt", battery },
                { "AccelerationEnrichPos", Math.Min(9, tps / 10) }, { "labIndAE", Math.Min(9, tps / 10) },
                { "CoolantTempPos", 5 }, { "labIndECT", 5 }, { "AirTempPos", 3 }, { "labIndIAT", 3 }
            };
            return string.Concat(values.Select(v => v.Key + "=" + Convert.ToString(v.Value, CultureInfo.InvariantCulture) + "\n"));
        }

        /// <summary>
        /// Number of records in an S-record text whose every line is S1 or S9 with a valid count and
        /// checksum; 0 when a line is bad or there is none.
        /// </summary>
        private static int CountRecords(string text)
        {
            string[] lines = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string line in lines)
            {
                if (line.Length < 10 || line.Length % 2 != 0 || (!line.StartsWith("S1") && !line.StartsWith("S9")))
                {
                    return 0;
                }
                byte[] bytes;
                try
                {
                    bytes = Enumerable.Range(1, line.Length / 2 - 1).Select(i => Convert.ToByte(line.Substring(i * 2, 2), 16)).ToArray();
                }
                catch (FormatException)
                {
                    return 0;
                }
                if (bytes[0] != bytes.Length - 1 || (bytes.Sum(b => b) & 0xFF) != 0xFF)
                {
                    return 0;
                }
            }
            return lines.Length;
        }

        private void WriteStatus()
        {
            if (string.IsNullOrEmpty(statusPath))
            {
                return;
            }
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("connects={0}\ndeviceId={1}\nwrites={2}\nburns={3}\nlockBurns={4}\nlocked={5}\nburnedIsCurrent={6}\n",
                connects, deviceId, writes, burns, lockBurns, Value("LimiterMode") == 0 ? 1 : 0, BurnedIsCurrent() ? 1 : 0);
            for (int p = 0; p < 2; p++)
            {
                sb.AppendFormat("proc{0}.bootloader={1}\nproc{0}.images={2}\nproc{0}.records={3}\nproc{0}.rejected={4}\n",
                    p + 1, boot[p] ? 1 : 0, images[p], records[p], rejected[p]);
            }
            File.WriteAllText(statusPath, sb.ToString());
        }
    }
}
