namespace SYVERIO.CalneDor
{
    partial class AutoCalibrationSetting
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblHint;
        private System.Windows.Forms.GroupBox grpValues;
        private System.Windows.Forms.Label lblCurrentCaption;
        private System.Windows.Forms.Label lblCurrent;
        private System.Windows.Forms.Label lblMinCaption;
        private System.Windows.Forms.Label lblMin;
        private System.Windows.Forms.Label lblMaxCaption;
        private System.Windows.Forms.Label lblMax;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Timer timerSample;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblHint = new System.Windows.Forms.Label();
            this.grpValues = new System.Windows.Forms.GroupBox();
            this.lblCurrentCaption = new System.Windows.Forms.Label();
            this.lblCurrent = new System.Windows.Forms.Label();
            this.lblMinCaption = new System.Windows.Forms.Label();
            this.lblMin = new System.Windows.Forms.Label();
            this.lblMaxCaption = new System.Windows.Forms.Label();
            this.lblMax = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.timerSample = new System.Windows.Forms.Timer(this.components);
            this.grpValues.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHint
            // 
            this.lblHint.Location = new System.Drawing.Point(12, 9);
            this.lblHint.Name = "lblHint";
            this.lblHint.Size = new System.Drawing.Size(256, 56);
            this.lblHint.TabIndex = 0;
            this.lblHint.Text = "With live data running, move the input through its whole range (for the throttle: closed to fully open) a few times, then press OK to store the minimum and maximum.";
            // 
            // grpValues
            // 
            this.grpValues.Controls.Add(this.lblCurrentCaption);
            this.grpValues.Controls.Add(this.lblCurrent);
            this.grpValues.Controls.Add(this.lblMinCaption);
            this.grpValues.Controls.Add(this.lblMin);
            this.grpValues.Controls.Add(this.lblMaxCaption);
            this.grpValues.Controls.Add(this.lblMax);
            this.grpValues.Location = new System.Drawing.Point(12, 68);
            this.grpValues.Name = "grpValues";
            this.grpValues.Size = new System.Drawing.Size(256, 106);
            this.grpValues.TabIndex = 1;
            this.grpValues.TabStop = false;
            this.grpValues.Text = "Load input";
            // 
            // lblCurrentCaption
            // 
            this.lblCurrentCaption.AutoSize = true;
            this.lblCurrentCaption.Location = new System.Drawing.Point(16, 28);
            this.lblCurrentCaption.Name = "lblCurrentCaption";
            this.lblCurrentCaption.Size = new System.Drawing.Size(48, 13);
            this.lblCurrentCaption.TabIndex = 0;
            this.lblCurrentCaption.Text = "Current";
            // 
            // lblCurrent
            // 
            this.lblCurrent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblCurrent.Location = new System.Drawing.Point(110, 28);
            this.lblCurrent.Name = "lblCurrent";
            this.lblCurrent.Size = new System.Drawing.Size(80, 13);
            this.lblCurrent.TabIndex = 1;
            this.lblCurrent.Text = "-";
            // 
            // lblMinCaption
            // 
            this.lblMinCaption.AutoSize = true;
            this.lblMinCaption.Location = new System.Drawing.Point(16, 54);
            this.lblMinCaption.Name = "lblMinCaption";
            this.lblMinCaption.Size = new System.Drawing.Size(48, 13);
            this.lblMinCaption.TabIndex = 2;
            this.lblMinCaption.Text = "Minimum";
            // 
            // lblMin
            // 
            this.lblMin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblMin.Location = new System.Drawing.Point(110, 54);
            this.lblMin.Name = "lblMin";
            this.lblMin.Size = new System.Drawing.Size(80, 13);
            this.lblMin.TabIndex = 3;
            this.lblMin.Text = "-";
            // 
            // lblMaxCaption
            // 
            this.lblMaxCaption.AutoSize = true;
            this.lblMaxCaption.Location = new System.Drawing.Point(16, 80);
            this.lblMaxCaption.Name = "lblMaxCaption";
            this.lblMaxCaption.Size = new System.Drawing.Size(48, 13);
            this.lblMaxCaption.TabIndex = 4;
            this.lblMaxCaption.Text = "Maximum";
            // 
            // lblMax
            // 
            this.lblMax.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblMax.Location = new System.Drawing.Point(110, 80);
            this.lblMax.Name = "lblMax";
            this.lblMax.Size = new System.Drawing.Size(80, 13);
            this.lblMax.TabIndex = 5;
            this.lblMax.Text = "-";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(112, 186);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(193, 186);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // timerSample
            // 
            this.timerSample.Interval = 100;
            this.timerSample.Tick += new System.EventHandler(this.timerSample_Tick);
            // 
            // AutoCalibrationSetting
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(280, 221);
            this.Controls.Add(this.lblHint);
            this.Controls.Add(this.grpValues);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoCalibrationSetting";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Auto Calibration";
            this.Load += new System.EventHandler(this.AutoCalibrationSetting_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AutoCalibrationSetting_FormClosed);
            this.grpValues.ResumeLayout(false);
            this.grpValues.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
