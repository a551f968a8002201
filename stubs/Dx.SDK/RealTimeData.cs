// Stand-in for the live-data and live-data configuration types of the outside ECU library Dx.SDK,
// written from the program's callers in src/ (populateRealTime, the dials and chart, the capture
// import, RealtimeDataConfiguration).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using info.lundin.math;

namespace Dx.SDK
{
    public class RealTimeData
    {
        public int Rpm, rpm1, rpm2, labRPM, ipw1, ipw2, labIPW;
        public int labStdAct, labDutyStock, labDutyPT, labLambda, labMagPr, labThrPos, labIAE, labIndAE;
        public int labIndRPM, labIndLoad, labIgnBase, labInjBase, labFuelCutLim, labLimMod;
        public int labIndECT, labIndIAT, labIndBatt, labIndAlt;
        public int injector1PW1, injector1PW2, injector2PW1, injector2PW2, injector3PW1, injector3PW2, injector4PW1, injector4PW2;
        public float Injector1PW, Injector2PW, Injector3PW, Injector4PW;
        public int Timing1, Timing2, Timing3, Timing4, Duty1, Duty2, Duty3, Duty4;
        public int InjectionDuty1, InjectionDuty2, InjectionDuty3, InjectionDuty4, Skp1Sig, Skp2Sig, Skp3Sig, Skp4Sig;
        public int TractionStatus1, TractionStatus2, TractionStatus3, TractionStatus4;
        public int TractionRPM1, TractionRPM2, TractionRPM3, TractionRPM4, TractionCounter, IndexTraction;
        public int SecondChipPresent, MapNumber, Idle_Temp;
        public int InjectionCorrected, InjectionCorrectedForGraph, IgnitionFinal, IgnitionFinalForGraph;
        public int AirTemp, AirTempForGraph, EngineTemp, EngineTempForGraph, Map, MapForGraph, Tps, TpsForGraph;
        public int MapPositionX, MapPositionY, CoolantTempPos, AirTempPos, AccelerationEnrichPos, BatteryPos, AltitudePos;
        public int Dummy1, Dummy2, Dummy3, Dummy4, Dummy5, Dummy6, Dummy7, Dummy8;
        public int Dummy13, Dummy14, Dummy16, Dummy18, Dummy19, Dummy20, Dummy21;

        /// <summary>
        /// Builds a frame from the device's "Name=value" lines; unknown names are skipped.
        /// </summary>
        internal static RealTimeData FromText(string text)
        {
            RealTimeData data = new RealTimeData();
            foreach (string line in text.Split('\n').Where(l => l.IndexOf('=') > 0))
            {
                FieldInfo f = typeof(RealTimeData).GetField(line.Substring(0, line.IndexOf('=')).Trim());
                if (f != null)
                {
                    f.SetValue(data, Convert.ChangeType(line.Substring(line.IndexOf('=') + 1).Trim(), f.FieldType, CultureInfo.InvariantCulture));
                }
            }
            return data;
        }
    }

    public class RealTimeFunction
    {
        public string Expression { get; set; }
    }

    public class RealTimeConfiguration
    {
        public RealTimeFunction TpsFunction { get; set; }
        public RealTimeFunction MapFunction { get; set; }
        public RealTimeFunction AirTempFunction { get; set; }
        public RealTimeFunction EngineTempFunction { get; set; }
        public RealTimeFunction IgnitionFinalFunction { get; set; }
        public RealTimeFunction InjectionCorrectedFunction { get; set; }
        public RealTimeFunction InjectorDutyFunction { get; set; }
        public bool EnableCustomFunctions { get; set; }
    }

    /// <summary>
    /// Holds the live-data configuration and maps the raw values of each frame into their
    /// ...ForGraph counterparts (the injector duties in place). An expression names the raw value
    /// x, e.g. "x*2+1"; with custom functions off, or an empty or failing expression, the raw
    /// value is kept.
    /// </summary>
    public class RealTimeConfigHandler
    {
        private readonly ExpressionParser parser = new ExpressionParser();

        internal RealTimeConfigHandler()
        {
            parser.Culture = CultureInfo.InvariantCulture;
            parser.Values.Add("x", 0.0);
        }

        public RealTimeConfiguration RealTimeConfig { get; set; }

        internal void Apply(RealTimeData data)
        {
            RealTimeConfiguration config = RealTimeConfig;
            if (config == null || !config.EnableCustomFunctions)
            {
                config = new RealTimeConfiguration();
            }
            data.TpsForGraph = Evaluate(config.TpsFunction, data.Tps);
            data.MapForGraph = Evaluate(config.MapFunction, data.Map);
            data.AirTempForGraph = Evaluate(config.AirTempFunction, data.AirTemp);
            data.EngineTempForGraph = Evaluate(config.EngineTempFunction, data.EngineTemp);
            data.IgnitionFinalForGraph = Evaluate(config.IgnitionFinalFunction, data.IgnitionFinal);
            data.InjectionCorrectedForGraph = Evaluate(config.InjectionCorrectedFunction, data.InjectionCorrected);
            data.InjectionDuty1 = Evaluate(config.InjectorDutyFunction, data.InjectionDuty1);
            data.InjectionDuty2 = Evaluate(config.InjectorDutyFunction, data.InjectionDuty2);
            data.InjectionDuty3 = Evaluate(config.InjectorDutyFunction, data.InjectionDuty3);
            data.InjectionDuty4 = Evaluate(config.InjectorDutyFunction, data.InjectionDuty4);
        }

        private int Evaluate(RealTimeFunction function, int raw)
        {
            if (function == null || string.IsNullOrWhiteSpace(function.Expression))
            {
                return raw;
            }
            try
            {
                parser.Values["x"].SetValue((double)raw);
                return Convert.ToInt32(parser.Parse(function.Expression));
            }
            catch (Exception)
            {
                return raw;
            }
        }
    }
}
