namespace SYVERIO.CalneDor.resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class R15_resources_en {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal R15_resources_en() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SYVERIO.CalneDor.resources.R15_resources_en", typeof(R15_resources_en).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string chkReadLock_label {
            get {
                return ResourceManager.GetString("chkReadLock_label", resourceCulture);
            }
        }
        
        internal static string dgAirTempIgnitionComp_column1_header {
            get {
                return ResourceManager.GetString("dgAirTempIgnitionComp_column1_header", resourceCulture);
            }
        }
        
        internal static string dgAirTempIgnitionComp_column10_header {
            get {
                return ResourceManager.GetString("dgAirTempIgnitionComp_column10_header", resourceCulture);
            }
        }
        
        internal static string dgAirTempIgnitionComp_column2_header {
            get {
                return ResourceManager.GetString("dgAirTempIgnitionComp_column2_header", resourceCulture);
            }
        }
        
        internal static string dgAirTempIgnitionComp_column3_header {
            get {
                return ResourceManager.GetString("dgAirTempIgnitionComp_column3_header", resourceCulture);
            }
        }
        
        internal static string dgAirTempIgnitionComp_column4_header {
            get {
                return ResourceManager.GetString("dgAirTempIgnitionComp_column4_header", resourceCulture);
            }
        }
        
        internal static string dgAirTempIgnitionComp_column5_header {
            get {
                return ResourceManager.GetString("dgAirTempIgnitionComp_column5_header", resourceCulture);
            }
        }
        
        internal static string dgAirTempIgnitionComp_column6_header {
            get {
                return ResourceManager.GetString("dgAirTempIgnitionComp_column6_header", resourceCulture);
            }
        }
        
        internal static string dgAirTempIgnitionComp_column7_header {
            get {
                return ResourceManager.GetString("dgAirTempIgnitionComp_column7_header", resourceCulture);
            }
        }
        
        internal static string dgAirTempIgnitionComp_column8_header {
            get {
                return ResourceManager.GetString("dgAirTempIgnitionComp_column8_header", resourceCulture);
            }
        }
        
        internal static string dgAirTempIgnitionComp_column9_header {
            get {
                return ResourceManager.GetString("dgAirTempIgnitionComp_column9_header", resourceCulture);
            }
        }
        
        internal static string dgAirTempInjection_column1_header {
            get {
                return ResourceManager.GetString("dgAirTempInjection_column1_header", resourceCulture);
            }
        }
        
        internal static string dgAirTempInjection_column10_header {
            get {
                return ResourceManager.GetString("dgAirTempInjection_column10_header", resourceCulture);
            }
        }
        
        internal static string dgAirTempInjection_column2_header {
            get {
                return ResourceManager.GetString("dgAirTempInjection_column2_header", resourceCulture);
            }
        }
        
        internal static string dgAirTempInjection_column3_header {
            get {
                return ResourceManager.GetString("dgAirTempInjection_column3_header", resourceCulture);
            }
        }
        
        internal static string dgAirTempInjection_column4_header {
            get {
                return ResourceManager.GetString("dgAirTempInjection_column4_header", resourceCulture);
            }
        }
        
        internal static string dgAirTempInjection_column5_header {
            get {
                return ResourceManager.GetString("dgAirTempInjection_column5_header", resourceCulture);
            }
        }
        
        internal static string dgAirTempInjection_column6_header {
            get {
                return ResourceManager.GetString("dgAirTempInjection_column6_header", resourceCulture);
            }
        }
        
        internal static string dgAirTempInjection_column7_header {
            get {
                return ResourceManager.GetString("dgAirTempInjection_column7_header", resourceCulture);
            }
        }
        
        internal static string dgAirTempInjection_column8_header {
            get {
                return ResourceManager.GetString("dgAirTempInjection_column8_header", resourceCulture);
            }
        }
        
        internal static string dgAirTempInjection_column9_header {
            get {
                return ResourceManager.GetString("dgAirTempInjection_column9_header", resourceCulture);
            }
        }
        
        internal static string dgCoolantIgnitionComp_column1_header {
            get {
                return ResourceManager.GetString("dgCoolantIgnitionComp_column1_header", resourceCulture);
            }
        }
        
        internal static string dgCoolantIgnitionComp_column10_header {
            get {
                return ResourceManager.GetString("dgCoolantIgnitionComp_column10_header", resourceCulture);
            }
        }
        
        internal static string dgCoolantIgnitionComp_column2_header {
            get {
                return ResourceManager.GetString("dgCoolantIgnitionComp_column2_header", resourceCulture);
            }
        }
        
        internal static string dgCoolantIgnitionComp_column3_header {
            get {
                return ResourceManager.GetString("dgCoolantIgnitionComp_column3_header", resourceCulture);
            }
        }
        
        internal static string dgCoolantIgnitionComp_column4_header {
            get {
                return ResourceManager.GetString("dgCoolantIgnitionComp_column4_header", resourceCulture);
            }
        }
        
        internal static string dgCoolantIgnitionComp_column5_header {
            get {
                return ResourceManager.GetString("dgCoolantIgnitionComp_column5_header", resourceCulture);
            }
        }
        
        internal static string dgCoolantIgnitionComp_column6_header {
            get {
                return ResourceManager.GetString("dgCoolantIgnitionComp_column6_header", resourceCulture);
            }
        }
        
        internal static string dgCoolantIgnitionComp_column7_header {
            get {
                return ResourceManager.GetString("dgCoolantIgnitionComp_column7_header", resourceCulture);
            }
        }
        
        internal static string dgCoolantIgnitionComp_column8_header {
            get {
                return ResourceManager.GetString("dgCoolantIgnitionComp_column8_header", resourceCulture);
            }
        }
        
        internal static string dgCoolantIgnitionComp_column9_header {
            get {
                return ResourceManager.GetString("dgCoolantIgnitionComp_column9_header", resourceCulture);
            }
        }
        
        internal static string dgCoolantInjectionEnrich_column1_header {
            get {
                return ResourceManager.GetString("dgCoolantInjectionEnrich_column1_header", resourceCulture);
            }
        }
        
        internal static string dgCoolantInjectionEnrich_column10_header {
            get {
                return ResourceManager.GetString("dgCoolantInjectionEnrich_column10_header", resourceCulture);
            }
        }
        
        internal static string dgCoolantInjectionEnrich_column2_header {
            get {
                return ResourceManager.GetString("dgCoolantInjectionEnrich_column2_header", resourceCulture);
            }
        }
        
        internal static string dgCoolantInjectionEnrich_column3_header {
            get {
                return ResourceManager.GetString("dgCoolantInjectionEnrich_column3_header", resourceCulture);
            }
        }
        
        internal static string dgCoolantInjectionEnrich_column4_header {
            get {
                return ResourceManager.GetString("dgCoolantInjectionEnrich_column4_header", resourceCulture);
            }
        }
        
        internal static string dgCoolantInjectionEnrich_column5_header {
            get {
                return ResourceManager.GetString("dgCoolantInjectionEnrich_column5_header", resourceCulture);
            }
        }
        
        internal static string dgCoolantInjectionEnrich_column6_header {
            get {
                return ResourceManager.GetString("dgCoolantInjectionEnrich_column6_header", resourceCulture);
            }
        }
        
        internal static string dgCoolantInjectionEnrich_column7_header {
            get {
                return ResourceManager.GetString("dgCoolantInjectionEnrich_column7_header", resourceCulture);
            }
        }
        
        internal static string dgCoolantInjectionEnrich_column8_header {
            get {
                return ResourceManager.GetString("dgCoolantInjectionEnrich_column8_header", resourceCulture);
            }
        }
        
        internal static string dgCoolantInjectionEnrich_column9_header {
            get {
                return ResourceManager.GetString("dgCoolantInjectionEnrich_column9_header", resourceCulture);
            }
        }
        
        internal static string dgFuel1Grid_column1_header {
            get {
                return ResourceManager.GetString("dgFuel1Grid_column1_header", resourceCulture);
            }
        }
        
        internal static string dgFuel1Grid_column10_header {
            get {
                return ResourceManager.GetString("dgFuel1Grid_column10_header", resourceCulture);
            }
        }
        
        internal static string dgFuel1Grid_column11_header {
            get {
                return ResourceManager.GetString("dgFuel1Grid_column11_header", resourceCulture);
            }
        }
        
        internal static string dgFuel1Grid_column12_header {
            get {
                return ResourceManager.GetString("dgFuel1Grid_column12_header", resourceCulture);
            }
        }
        
        internal static string dgFuel1Grid_column13_header {
            get {
                return ResourceManager.GetString("dgFuel1Grid_column13_header", resourceCulture);
            }
        }
        
        internal static string dgFuel1Grid_column14_header {
            get {
                return ResourceManager.GetString("dgFuel1Grid_column14_header", resourceCulture);
            }
        }
        
        internal static string dgFuel1Grid_column15_header {
            get {
                return ResourceManager.GetString("dgFuel1Grid_column15_header", resourceCulture);
            }
        }
        
        internal static string dgFuel1Grid_column16_header {
            get {
                return ResourceManager.GetString("dgFuel1Grid_column16_header", resourceCulture);
            }
        }
        
        internal static string dgFuel1Grid_column17_header {
            get {
                return ResourceManager.GetString("dgFuel1Grid_column17_header", resourceCulture);
            }
        }
        
        internal static string dgFuel1Grid_column18_header {
            get {
                return ResourceManager.GetString("dgFuel1Grid_column18_header", resourceCulture);
            }
        }
        
        internal static string dgFuel1Grid_column19_header {
            get {
                return ResourceManager.GetString("dgFuel1Grid_column19_header", resourceCulture);
            }
        }
        
        internal static string dgFuel1Grid_column2_header {
            get {
                return ResourceManager.GetString("dgFuel1Grid_column2_header", resourceCulture);
            }
        }
        
        internal static string dgFuel1Grid_column20_header {
            get {
                return ResourceManager.GetString("dgFuel1Grid_column20_header", resourceCulture);
            }
        }
        
        internal static string dgFuel1Grid_column3_header {
            get {
                return ResourceManager.GetString("dgFuel1Grid_column3_header", resourceCulture);
            }
        }
        
        internal static string dgFuel1Grid_column4_header {
            get {
                return ResourceManager.GetString("dgFuel1Grid_column4_header", resourceCulture);
            }
        }
        
        internal static string dgFuel1Grid_column5_header {
            get {
                return ResourceManager.GetString("dgFuel1Grid_column5_header", resourceCulture);
            }
        }
        
        internal static string dgFuel1Grid_column6_header {
            get {
                return ResourceManager.GetString("dgFuel1Grid_column6_header", resourceCulture);
            }
        }
        
        internal static string dgFuel1Grid_column7_header {
            get {
                return ResourceManager.GetString("dgFuel1Grid_column7_header", resourceCulture);
            }
        }
        
        internal static string dgFuel1Grid_column8_header {
            get {
                return ResourceManager.GetString("dgFuel1Grid_column8_header", resourceCulture);
            }
        }
        
        internal static string dgFuel1Grid_column9_header {
            get {
                return ResourceManager.GetString("dgFuel1Grid_column9_header", resourceCulture);
            }
        }
        
        internal static string dgIgnition1grid_column1_header {
            get {
                return ResourceManager.GetString("dgIgnition1grid_column1_header", resourceCulture);
            }
        }
        
        internal static string dgIgnition1grid_column10_header {
            get {
                return ResourceManager.GetString("dgIgnition1grid_column10_header", resourceCulture);
            }
        }
        
        internal static string dgIgnition1grid_column11_header {
            get {
                return ResourceManager.GetString("dgIgnition1grid_column11_header", resourceCulture);
            }
        }
        
        internal static string dgIgnition1grid_column12_header {
            get {
                return ResourceManager.GetString("dgIgnition1grid_column12_header", resourceCulture);
            }
        }
        
        internal static string dgIgnition1grid_column13_header {
            get {
                return ResourceManager.GetString("dgIgnition1grid_column13_header", resourceCulture);
            }
        }
        
        internal static string dgIgnition1grid_column14_header {
            get {
                return ResourceManager.GetString("dgIgnition1grid_column14_header", resourceCulture);
            }
        }
        
        internal static string dgIgnition1grid_column15_header {
            get {
                return ResourceManager.GetString("dgIgnition1grid_column15_header", resourceCulture);
            }
        }
        
        internal static string dgIgnition1grid_column16_header {
            get {
                return ResourceManager.GetString("dgIgnition1grid_column16_header", resourceCulture);
            }
        }
        
        internal static string dgIgnition1grid_column17_header {
            get {
                return ResourceManager.GetString("dgIgnition1grid_column17_header", resourceCulture);
            }
        }
        
        internal static string dgIgnition1grid_column18_header {
            get {
                return ResourceManager.GetString("dgIgnition1grid_column18_header", resourceCulture);
            }
        }
        
        internal static string dgIgnition1grid_column19_header {
            get {
                return ResourceManager.GetString("dgIgnition1grid_column19_header", resourceCulture);
            }
        }
        
        internal static string dgIgnition1grid_column2_header {
            get {
                return ResourceManager.GetString("dgIgnition1grid_column2_header", resourceCulture);
            }
        }
        
        internal static string dgIgnition1grid_column20_header {
            get {
                return ResourceManager.GetString("dgIgnition1grid_column20_header", resourceCulture);
            }
        }
        
        internal static string dgIgnition1grid_column3_header {
            get {
                return ResourceManager.GetString("dgIgnition1grid_column3_header", resourceCulture);
            }
        }
        
        internal static string dgIgnition1grid_column4_header {
            get {
                return ResourceManager.GetString("dgIgnition1grid_column4_header", resourceCulture);
            }
        }
        
        internal static string dgIgnition1grid_column5_header {
            get {
                return ResourceManager.GetString("dgIgnition1grid_column5_header", resourceCulture);
            }
        }
        
        internal static string dgIgnition1grid_column6_header {
            get {
                return ResourceManager.GetString("dgIgnition1grid_column6_header", resourceCulture);
            }
        }
        
        internal static string dgIgnition1grid_column7_header {
            get {
                return ResourceManager.GetString("dgIgnition1grid_column7_header", resourceCulture);
            }
        }
        
        internal static string dgIgnition1grid_column8_header {
            get {
                return ResourceManager.GetString("dgIgnition1grid_column8_header", resourceCulture);
            }
        }
        
        internal static string dgIgnition1grid_column9_header {
            get {
                return ResourceManager.GetString("dgIgnition1grid_column9_header", resourceCulture);
            }
        }
        
        internal static string lblAccelEnrich_label {
            get {
                return ResourceManager.GetString("lblAccelEnrich_label", resourceCulture);
            }
        }
        
        internal static string lblAcOnIdleIncrease_label {
            get {
                return ResourceManager.GetString("lblAcOnIdleIncrease_label", resourceCulture);
            }
        }
        
        internal static string lblAcOnIdleIncreaseSuffix {
            get {
                return ResourceManager.GetString("lblAcOnIdleIncreaseSuffix", resourceCulture);
            }
        }
        
        internal static string lblAcOnIgnitionTrim_label {
            get {
                return ResourceManager.GetString("lblAcOnIgnitionTrim_label", resourceCulture);
            }
        }
        
        internal static string lblAcOnIgnitionTrimSuffix {
            get {
                return ResourceManager.GetString("lblAcOnIgnitionTrimSuffix", resourceCulture);
            }
        }
        
        internal static string lblAcOnIjectionTrimSuffix {
            get {
                return ResourceManager.GetString("lblAcOnIjectionTrimSuffix", resourceCulture);
            }
        }
        
        internal static string lblAcOnInjectionTrim_label {
            get {
                return ResourceManager.GetString("lblAcOnInjectionTrim_label", resourceCulture);
            }
        }
        
        internal static string lblAfr_label {
            get {
                return ResourceManager.GetString("lblAfr_label", resourceCulture);
            }
        }
        
        internal static string lblAirTempIgnitionComp_label {
            get {
                return ResourceManager.GetString("lblAirTempIgnitionComp_label", resourceCulture);
            }
        }
        
        internal static string lblAirTempInjectionEnrich_label {
            get {
                return ResourceManager.GetString("lblAirTempInjectionEnrich_label", resourceCulture);
            }
        }
        
        internal static string lblAltBasedIgnitionCorr_label {
            get {
                return ResourceManager.GetString("lblAltBasedIgnitionCorr_label", resourceCulture);
            }
        }
        
        internal static string lblAltBasedInjectionCorr_label {
            get {
                return ResourceManager.GetString("lblAltBasedInjectionCorr_label", resourceCulture);
            }
        }
        
        internal static string lblBattDepIgnition_label {
            get {
                return ResourceManager.GetString("lblBattDepIgnition_label", resourceCulture);
            }
        }
        
        internal static string lblBattDepInjector_label {
            get {
                return ResourceManager.GetString("lblBattDepInjector_label", resourceCulture);
            }
        }
        
        internal static string lblConfigMode_label {
            get {
                return ResourceManager.GetString("lblConfigMode_label", resourceCulture);
            }
        }
        
        internal static string lblCoolantTempIgnitionCom_label {
            get {
                return ResourceManager.GetString("lblCoolantTempIgnitionCom_label", resourceCulture);
            }
        }
        
        internal static string lblCoolantTempInjectionEnrich_label {
            get {
                return ResourceManager.GetString("lblCoolantTempInjectionEnrich_label", resourceCulture);
            }
        }
        
        internal static string lblDriver1TriggerRpm_label {
            get {
                return ResourceManager.GetString("lblDriver1TriggerRpm_label", resourceCulture);
            }
        }
        
        internal static string lblDriver2TriggerRpm_label {
            get {
                return ResourceManager.GetString("lblDriver2TriggerRpm_label", resourceCulture);
            }
        }
        
        internal static string lblDriver3TriggerRpm_label {
            get {
                return ResourceManager.GetString("lblDriver3TriggerRpm_label", resourceCulture);
            }
        }
        
        internal static string lblIdleBase_label {
            get {
                return ResourceManager.GetString("lblIdleBase_label", resourceCulture);
            }
        }
        
        internal static string lblIdleClkP_label {
            get {
                return ResourceManager.GetString("lblIdleClkP_label", resourceCulture);
            }
        }
        
        internal static string lblIdleClkS_label {
            get {
                return ResourceManager.GetString("lblIdleClkS_label", resourceCulture);
            }
        }
        
        internal static string lblIdleControl_label {
            get {
                return ResourceManager.GetString("lblIdleControl_label", resourceCulture);
            }
        }
        
        internal static string lblIdleCrankingDelta_label {
            get {
                return ResourceManager.GetString("lblIdleCrankingDelta_label", resourceCulture);
            }
        }
        
        internal static string lblIdlePeriod_label {
            get {
                return ResourceManager.GetString("lblIdlePeriod_label", resourceCulture);
            }
        }
        
        internal static string lblIgnitionOverallTrim_label {
            get {
                return ResourceManager.GetString("lblIgnitionOverallTrim_label", resourceCulture);
            }
        }
        
        internal static string lblInjectionOverallTrim_label {
            get {
                return ResourceManager.GetString("lblInjectionOverallTrim_label", resourceCulture);
            }
        }
        
        internal static string lblLambda_label {
            get {
                return ResourceManager.GetString("lblLambda_label", resourceCulture);
            }
        }
        
        internal static string lblLaunchRpm_label {
            get {
                return ResourceManager.GetString("lblLaunchRpm_label", resourceCulture);
            }
        }
        
        internal static string lblLiftOffIdleIncrease_label {
            get {
                return ResourceManager.GetString("lblLiftOffIdleIncrease_label", resourceCulture);
            }
        }
        
        internal static string lblLimiterMode_label {
            get {
                return ResourceManager.GetString("lblLimiterMode_label", resourceCulture);
            }
        }
        
        internal static string lblLimiterRpm_label {
            get {
                return ResourceManager.GetString("lblLimiterRpm_label", resourceCulture);
            }
        }
        
        internal static string lblRtAirTemp_label {
            get {
                return ResourceManager.GetString("lblRtAirTemp_label", resourceCulture);
            }
        }
        
        internal static string lblRtEngineTemp_label {
            get {
                return ResourceManager.GetString("lblRtEngineTemp_label", resourceCulture);
            }
        }
        
        internal static string lblRtIgnitionFinal_label {
            get {
                return ResourceManager.GetString("lblRtIgnitionFinal_label", resourceCulture);
            }
        }
        
        internal static string lblRtInjectionCorr_label {
            get {
                return ResourceManager.GetString("lblRtInjectionCorr_label", resourceCulture);
            }
        }
        
        internal static string lblRtInjectorDuty_label {
            get {
                return ResourceManager.GetString("lblRtInjectorDuty_label", resourceCulture);
            }
        }
        
        internal static string lblRtMap_label {
            get {
                return ResourceManager.GetString("lblRtMap_label", resourceCulture);
            }
        }
        
        internal static string lblRtRpm_label {
            get {
                return ResourceManager.GetString("lblRtRpm_label", resourceCulture);
            }
        }
        
        internal static string lblRtTps_label {
            get {
                return ResourceManager.GetString("lblRtTps_label", resourceCulture);
            }
        }
        
        internal static string lblThrottleIdleIncrease_label {
            get {
                return ResourceManager.GetString("lblThrottleIdleIncrease_label", resourceCulture);
            }
        }
        
        internal static string lblVtecRpm_label {
            get {
                return ResourceManager.GetString("lblVtecRpm_label", resourceCulture);
            }
        }
        
        internal static string MainForm_header {
            get {
                return ResourceManager.GetString("MainForm_header", resourceCulture);
            }
        }
        
        internal static string tabCorrection1_label {
            get {
                return ResourceManager.GetString("tabCorrection1_label", resourceCulture);
            }
        }
        
        internal static string tabCorrection2_label {
            get {
                return ResourceManager.GetString("tabCorrection2_label", resourceCulture);
            }
        }
        
        internal static string tabDials_label {
            get {
                return ResourceManager.GetString("tabDials_label", resourceCulture);
            }
        }
        
        internal static string tabFuel1_label {
            get {
                return ResourceManager.GetString("tabFuel1_label", resourceCulture);
            }
        }
        
        internal static string tabGraph_label {
            get {
                return ResourceManager.GetString("tabGraph_label", resourceCulture);
            }
        }
        
        internal static string tabIgnition1_label {
            get {
                return ResourceManager.GetString("tabIgnition1_label", resourceCulture);
            }
        }
    }
}
