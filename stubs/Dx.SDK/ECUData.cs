// Stand-in for the map image type of the outside ECU library Dx.SDK, written from the program's
// callers in src/ (populateReadData, GetAllDataFromUI, OpenMapMethod, the Save As menu).
//
// Own map format (SaveToFile, LoadFromFile; also the payload of read and write on the wire):
//   line 1      ECUDATA
//   then        Name=v1,v2,...      one line per member below, in any order
//   Numbers use the invariant culture (floats as "R"). Every list must hold its exact count
//   (16x20 maps 320, BatteryInjectorOpeningTimeArray 20, other tables 10) and every scalar one
//   value. MapDecr holds the description as byte values; without its line it stays null.
// Legacy map format (LoadOldSystemFile, files named *.map):
//   no header and no names: one line per member in the declaration order of the fields below
//   (the 17 lists, then the 38 scalars, then optionally MapDecr), values separated by ','.
//   A *.map file written by SaveToFile starts with ECUDATA and is read as the own format.
// A file in neither format gives false.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Dx.SDK
{
    public class ECUData
    {
        public List<float> Fuel1DataArray = new List<float>();
        public List<int> Ignition1DataArray = new List<int>();
        public List<float> Fuel2DataArray = new List<float>();
        public List<int> Ignition2DataArray = new List<int>();
        public List<float> Fuel3DataArray = new List<float>();
        public List<int> Ignition3DataArray = new List<int>();
        public List<int> Ignition4DataArray = new List<int>();
        public List<int> CoolantTempInjectionArray = new List<int>();
        public List<int> CoolantTempIgnitionArray = new List<int>();
        public List<int> AirTempInjectionArray = new List<int>();
        public List<int> AirTempIgnitionArray = new List<int>();
        public List<float> BatteryInjectorOpeningTimeArray = new List<float>();
        public List<int> AccelerationEnrichArray = new List<int>();
        public List<int> AltitudeInjectionCorrectionArray = new List<int>();
        public List<int> AltitudeIgnitionCorrectionArray = new List<int>();
        public List<int> CalibDataArray1 = new List<int>();
        public List<int> CalibDataArray2 = new List<int>();

        public int LimiterRpm, LaunchRpm, VtecRpm, InjectionOverallTrim, LimiterMode, IgnitionOverallTrim;
        public int IdleControl1, IdleControl2, IdleControl3, IdleControl4, IdleControl5;
        public int IdleControl6, IdleControl7, IdleControl8, IdleControl9, IdleControl10;
        public int ConfigurationMode, Driver1TriggerRpm, Driver2TriggerRpm, Driver3TriggerRpm, IdleBase, IdleCrankingDelta;
        public float ThrottleIdleIncrease, AcIdleIncrease;
        public int LiftOffIdleIncrease, IdleClkp, IdlePeriod, IdleClks, AcInjectionTrim, AcIgnitionTrim;
        public float SpMap1, SpMap2, SpMap3, SpMap4;
        public int SpMap5, SpMap6, SpMap7, SpMap8;
        public byte[] MapDecr;

        private const string Header = "ECUDATA";

        private static readonly FieldInfo[] fields = typeof(ECUData).GetFields().OrderBy(f => f.MetadataToken).ToArray();

        public bool LoadOldSystemFile(string path)
        {
            try
            {
                string text = File.ReadAllText(path);
                if (text.StartsWith(Header))
                {
                    return FromText(text);
                }
                string[] lines = SplitLines(text);
                return lines.Length >= fields.Length - 1 && lines.Length <= fields.Length
                    && Fill(fields.Select((f, i) => i < lines.Length ? lines[i] : null).ToArray());
            }
            catch (IOException)
            {
                return false;
            }
        }

        public bool LoadFromFile(string path)
        {
            try
            {
                return FromText(File.ReadAllText(path));
            }
            catch (IOException)
            {
                return false;
            }
        }

        public bool SaveToFile(string path)
        {
            File.WriteAllText(path, ToText());
            return true;
        }

        internal string ToText()
        {
            StringBuilder sb = new StringBuilder(Header).Append('\n');
            foreach (FieldInfo f in fields)
            {
                object value = f.GetValue(this);
                if (value != null)
                {
                    IEnumerable items = value as IEnumerable ?? new[] { value };
                    sb.Append(f.Name).Append('=').Append(string.Join(",", items.Cast<object>().Select(Format))).Append('\n');
                }
            }
            return sb.ToString();
        }

        internal bool FromText(string text)
        {
            string[] lines = SplitLines(text);
            if (lines.Length == 0 || lines[0] != Header || lines.Skip(1).Any(l => l.IndexOf('=') < 0))
            {
                return false;
            }
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string line in lines.Skip(1))
            {
                values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
            }
            return Fill(fields.Select(f => values.ContainsKey(f.Name) ? values[f.Name] : null).ToArray());
        }

        internal static string Format(object value)
        {
            return value is float ? ((float)value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static string[] SplitLines(string text)
        {
            return text.Replace("\r", "").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Sets each member from its comma-separated text (null = line missing, allowed only for
        /// MapDecr); false when a count or a number is wrong.
        /// </summary>
        private bool Fill(string[] texts)
        {
            try
            {
                for (int i = 0; i < fields.Length; i++)
                {
                    FieldInfo f = fields[i];
                    if (texts[i] == null)
                    {
                        if (f.FieldType == typeof(byte[]))
                        {
                            continue;
                        }
                        return false;
                    }
                    string[] parts = texts[i].Trim().Length == 0 ? new string[0] : texts[i].Split(',');
                    Type type = f.FieldType.IsArray ? typeof(byte) : f.FieldType.IsGenericType ? f.FieldType.GetGenericArguments()[0] : f.FieldType;
                    Array items = Array.CreateInstance(type, parts.Length);
                    for (int j = 0; j < parts.Length; j++)
                    {
                        items.SetValue(Convert.ChangeType(parts[j].Trim(), type, CultureInfo.InvariantCulture), j);
                    }
                    int count = f.FieldType.IsArray ? parts.Length : !f.FieldType.IsGenericType ? 1
                        : f.Name.StartsWith("Fuel") || f.Name.StartsWith("Ignition") ? 320 : f.Name.StartsWith("Battery") ? 20 : 10;
                    if (parts.Length != count)
                    {
                        return false;
                    }
                    f.SetValue(this, f.FieldType.IsArray ? items : f.FieldType.IsGenericType ? Activator.CreateInstance(f.FieldType, items) : items.GetValue(0));
                }
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }
    }
}
