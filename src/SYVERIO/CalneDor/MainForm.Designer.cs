namespace CalneDor
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView dgIgnition1grid;
        private System.Windows.Forms.DataGridView dgFuel3Grid;
        private System.Windows.Forms.DataGridView dgIgnition2grid;
        private System.Windows.Forms.DataGridView dgIgnition3grid;
        private System.Windows.Forms.DataGridView dgFuel2Grid;
        private System.Windows.Forms.DataGridView dgFuel11Grid;
        private System.Windows.Forms.ToolTip toolTipCalibData;
        private System.Windows.Forms.ToolTip toolTipRealTimeData;
        private System.Windows.Forms.ToolStripMenuItem enableToolTipToolStripMenuItem;
        private System.Windows.Forms.TextBox txtIdleControl5;
        private System.Windows.Forms.Label lblSensorOutputMax;
        private System.Windows.Forms.NumericUpDown nmTriggerValue;
        private System.Windows.Forms.TextBox txtDeviceID1;
        private System.Windows.Forms.TextBox txtDeviceID6;
        private System.Windows.Forms.TextBox txtDeviceID5;
        private System.Windows.Forms.TextBox txtDeviceID4;
        private System.Windows.Forms.TextBox txtDeviceID3;
        private System.Windows.Forms.TextBox txtDeviceID2;
        private System.Windows.Forms.TextBox txtDeviceID14;
        private System.Windows.Forms.TextBox txtDeviceID13;
        private System.Windows.Forms.TextBox txtDeviceID12;
        private System.Windows.Forms.TextBox txtDeviceID11;
        private System.Windows.Forms.TextBox txtDeviceID10;
        private System.Windows.Forms.TextBox txtDeviceID9;
        private System.Windows.Forms.TextBox txtDeviceID8;
        private System.Windows.Forms.TextBox txtDeviceID7;
    }
}
