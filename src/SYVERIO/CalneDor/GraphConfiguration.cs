using System;
using info.lundin.math;

namespace SYVERIO.CalneDor
{
    /// <summary>
    /// The chart formulas of the GRAPH_* settings. Each formula takes the raw reading as x; the
    /// reading passes unchanged when custom functions are off, the formula is empty or it fails.
    /// </summary>
    public class GraphConfiguration
    {
        public string RpmFunction { get; set; }
        public string TpsFunction { get; set; }
        public string MapFunction { get; set; }
        public string AirTempFunction { get; set; }
        public string EngineTempFunction { get; set; }
        public bool EnableCustomFunction { get; set; }

        public double getRpmFunctionValue(double value)
        {
            return evaluate(RpmFunction, value);
        }

        public double getTpsFunctionValue(double value)
        {
            return evaluate(TpsFunction, value);
        }

        public double getMapFunctionValue(double value)
        {
            return evaluate(MapFunction, value);
        }

        public double getAirTempFunctionValue(double value)
        {
            return evaluate(AirTempFunction, value);
        }

        public double getEngineTempFunctionValue(double value)
        {
            return evaluate(EngineTempFunction, value);
        }

        private double evaluate(string function, double value)
        {
            if (!EnableCustomFunction || String.IsNullOrEmpty(function))
            {
                return value;
            }
            try
            {
                ExpressionParser parser = new ExpressionParser();
                parser.Values.Add("x", value);
                return parser.Parse(function);
            }
            catch (Exception)
            {
                return value;
            }
        }
    }
}
