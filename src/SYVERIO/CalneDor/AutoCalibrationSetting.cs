/*
 * TPS auto-calibration. While open it samples the live load input (MainForm.SensorOutputValue,
 * updated by each live data frame) with a timer and shows the current value and the minimum and
 * maximum seen. OK stores them in TpsSetting.minLoad and maxLoad and sets autoCalibInput, so the
 * next send writes them as IdleControl1 and IdleControl2; Cancel changes nothing.
 * TpsSetting.ChannelInputLoadSelector names the input: 0 Throttle Position, 1 Injector Pulse.
 */
using System;
using System.Windows.Forms;

namespace SYVERIO.CalneDor
{
    public partial class AutoCalibrationSetting : Form
    {
        private int minSeen = int.MaxValue;
        private int maxSeen = int.MinValue;

        public AutoCalibrationSetting()
        {
            InitializeComponent();
            string input = TpsSetting.ChannelInputLoadSelector == 0 ? "Throttle Position"
                : TpsSetting.ChannelInputLoadSelector == 1 ? "Injector Pulse" : "Load input";
            this.Text = "Auto Calibration - " + input;
            grpValues.Text = input;
        }

        private void sample()
        {
            int value = global::CalneDor.MainForm.SensorOutputValue;
            minSeen = Math.Min(minSeen, value);
            maxSeen = Math.Max(maxSeen, value);
            lblCurrent.Text = value.ToString();
            lblMin.Text = minSeen.ToString();
            lblMax.Text = maxSeen.ToString();
        }

        private void AutoCalibrationSetting_Load(object sender, EventArgs e)
        {
            sample();
            timerSample.Start();
        }

        private void timerSample_Tick(object sender, EventArgs e)
        {
            sample();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            timerSample.Stop();
            sample();
            TpsSetting.minLoad = minSeen;
            TpsSetting.maxLoad = maxSeen;
            TpsSetting.autoCalibInput = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void AutoCalibrationSetting_FormClosed(object sender, FormClosedEventArgs e)
        {
            timerSample.Stop();
        }
    }
}
