namespace SYVERIO.CalneDor
{
    partial class GraphFunctionSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox cbEnableFunctions;
        private System.Windows.Forms.Label lblHint;
        private System.Windows.Forms.Label lblRpmFunction;
        private System.Windows.Forms.TextBox txtRpmFunction;
        private System.Windows.Forms.Label lblTpsFunction;
        private System.Windows.Forms.TextBox txtTpsFunction;
        private System.Windows.Forms.Label lblMapFunction;
        private System.Windows.Forms.TextBox txtMapFunction;
        private System.Windows.Forms.Label lblAirTempFunction;
        private System.Windows.Forms.TextBox txtAirTempFunction;
        private System.Windows.Forms.Label lblEngineTempFunction;
        private System.Windows.Forms.TextBox txtEngineTempFunction;
        private System.Windows.Forms.Label lblIgnitionFinalFunction;
        private System.Windows.Forms.TextBox txtIgnitionFinalFunction;
        private System.Windows.Forms.Label lblInjectionCorrFunction;
        private System.Windows.Forms.TextBox txtInjectionCorrFunction;
        private System.Windows.Forms.Label lblInjectorDutyFunction;
        private System.Windows.Forms.TextBox txtInjectorDutyFunction;
        private System.Windows.Forms.Label lblO2Function;
        private System.Windows.Forms.TextBox txtO2Function;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;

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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbEnableFunctions = new System.Windows.Forms.CheckBox();
            this.lblHint = new System.Windows.Forms.Label();
            this.lblRpmFunction = new System.Windows.Forms.Label();
            this.txtRpmFunction = new System.Windows.Forms.TextBox();
            this.lblTpsFunction = new System.Windows.Forms.Label();
            this.txtTpsFunction = new System.Windows.Forms.TextBox();
            this.lblMapFunction = new System.Windows.Forms.Label();
            this.txtMapFunction = new System.Windows.Forms.TextBox();
            this.lblAirTempFunction = new System.Windows.Forms.Label();
            this.txtAirTempFunction = new System.Windows.Forms.TextBox();
            this.lblEngineTempFunction = new System.Windows.Forms.Label();
            this.txtEngineTempFunction = new System.Windows.Forms.TextBox();
            this.lblIgnitionFinalFunction = new System.Windows.Forms.Label();
            this.txtIgnitionFinalFunction = new System.Windows.Forms.TextBox();
            this.lblInjectionCorrFunction = new System.Windows.Forms.Label();
            this.txtInjectionCorrFunction = new System.Windows.Forms.TextBox();
            this.lblInjectorDutyFunction = new System.Windows.Forms.Label();
            this.txtInjectorDutyFunction = new System.Windows.Forms.TextBox();
            this.lblO2Function = new System.Windows.Forms.Label();
            this.txtO2Function = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbEnableFunctions);
            this.groupBox1.Controls.Add(this.lblHint);
            this.groupBox1.Controls.Add(this.lblRpmFunction);
            this.groupBox1.Controls.Add(this.txtRpmFunction);
            this.groupBox1.Controls.Add(this.lblTpsFunction);
            this.groupBox1.Controls.Add(this.txtTpsFunction);
            this.groupBox1.Controls.Add(this.lblMapFunction);
            this.groupBox1.Controls.Add(this.txtMapFunction);
            this.groupBox1.Controls.Add(this.lblAirTempFunction);
            this.groupBox1.Controls.Add(this.txtAirTempFunction);
            this.groupBox1.Controls.Add(this.lblEngineTempFunction);
            this.groupBox1.Controls.Add(this.txtEngineTempFunction);
            this.groupBox1.Controls.Add(this.lblIgnitionFinalFunction);
            this.groupBox1.Controls.Add(this.txtIgnitionFinalFunction);
            this.groupBox1.Controls.Add(this.lblInjectionCorrFunction);
            this.groupBox1.Controls.Add(this.txtInjectionCorrFunction);
            this.groupBox1.Controls.Add(this.lblInjectorDutyFunction);
            this.groupBox1.Controls.Add(this.txtInjectorDutyFunction);
            this.groupBox1.Controls.Add(this.lblO2Function);
            this.groupBox1.Controls.Add(this.txtO2Function);
            this.groupBox1.Controls.Add(this.btnSave);
            this.groupBox1.Controls.Add(this.btnCancel);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(432, 392);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // cbEnableFunctions
            // 
            this.cbEnableFunctions.AutoSize = true;
            this.cbEnableFunctions.Location = new System.Drawing.Point(12, 14);
            this.cbEnableFunctions.Name = "cbEnableFunctions";
            this.cbEnableFunctions.Size = new System.Drawing.Size(146, 17);
            this.cbEnableFunctions.TabIndex = 0;
            this.cbEnableFunctions.Text = "Enable Custom Functions";
            this.cbEnableFunctions.UseVisualStyleBackColor = true;
            this.cbEnableFunctions.CheckedChanged += new System.EventHandler(this.cbEnableFunctions_CheckedChanged);
            // 
            // lblHint
            // 
            this.lblHint.Location = new System.Drawing.Point(12, 36);
            this.lblHint.Name = "lblHint";
            this.lblHint.Size = new System.Drawing.Size(400, 30);
            this.lblHint.TabIndex = 0;
            this.lblHint.Text = "In each formula x is the raw reading, e.g. x*1.8+32. An empty formula leaves the reading unchanged.";
            // 
            // lblRpmFunction
            // 
            this.lblRpmFunction.AutoSize = true;
            this.lblRpmFunction.Location = new System.Drawing.Point(12, 75);
            this.lblRpmFunction.Name = "lblRpmFunction";
            this.lblRpmFunction.Size = new System.Drawing.Size(140, 13);
            this.lblRpmFunction.TabIndex = 1;
            this.lblRpmFunction.Text = "RPM Function";
            // 
            // txtRpmFunction
            // 
            this.txtRpmFunction.Location = new System.Drawing.Point(177, 72);
            this.txtRpmFunction.Name = "txtRpmFunction";
            this.txtRpmFunction.Size = new System.Drawing.Size(227, 20);
            this.txtRpmFunction.TabIndex = 2;
            // 
            // lblTpsFunction
            // 
            this.lblTpsFunction.AutoSize = true;
            this.lblTpsFunction.Location = new System.Drawing.Point(12, 105);
            this.lblTpsFunction.Name = "lblTpsFunction";
            this.lblTpsFunction.Size = new System.Drawing.Size(140, 13);
            this.lblTpsFunction.TabIndex = 3;
            this.lblTpsFunction.Text = "TPS Function";
            // 
            // txtTpsFunction
            // 
            this.txtTpsFunction.Location = new System.Drawing.Point(177, 102);
            this.txtTpsFunction.Name = "txtTpsFunction";
            this.txtTpsFunction.Size = new System.Drawing.Size(227, 20);
            this.txtTpsFunction.TabIndex = 4;
            // 
            // lblMapFunction
            // 
            this.lblMapFunction.AutoSize = true;
            this.lblMapFunction.Location = new System.Drawing.Point(12, 135);
            this.lblMapFunction.Name = "lblMapFunction";
            this.lblMapFunction.Size = new System.Drawing.Size(140, 13);
            this.lblMapFunction.TabIndex = 5;
            this.lblMapFunction.Text = "MAP Function";
            // 
            // txtMapFunction
            // 
            this.txtMapFunction.Location = new System.Drawing.Point(177, 132);
            this.txtMapFunction.Name = "txtMapFunction";
            this.txtMapFunction.Size = new System.Drawing.Size(227, 20);
            this.txtMapFunction.TabIndex = 6;
            // 
            // lblAirTempFunction
            // 
            this.lblAirTempFunction.AutoSize = true;
            this.lblAirTempFunction.Location = new System.Drawing.Point(12, 165);
            this.lblAirTempFunction.Name = "lblAirTempFunction";
            this.lblAirTempFunction.Size = new System.Drawing.Size(140, 13);
            this.lblAirTempFunction.TabIndex = 7;
            this.lblAirTempFunction.Text = "Air Temp Function";
            // 
            // txtAirTempFunction
            // 
            this.txtAirTempFunction.Location = new System.Drawing.Point(177, 162);
            this.txtAirTempFunction.Name = "txtAirTempFunction";
            this.txtAirTempFunction.Size = new System.Drawing.Size(227, 20);
            this.txtAirTempFunction.TabIndex = 8;
            // 
            // lblEngineTempFunction
            // 
            this.lblEngineTempFunction.AutoSize = true;
            this.lblEngineTempFunction.Location = new System.Drawing.Point(12, 195);
            this.lblEngineTempFunction.Name = "lblEngineTempFunction";
            this.lblEngineTempFunction.Size = new System.Drawing.Size(140, 13);
            this.lblEngineTempFunction.TabIndex = 9;
            this.lblEngineTempFunction.Text = "Engine Temp Function";
            // 
            // txtEngineTempFunction
            // 
            this.txtEngineTempFunction.Location = new System.Drawing.Point(177, 192);
            this.txtEngineTempFunction.Name = "txtEngineTempFunction";
            this.txtEngineTempFunction.Size = new System.Drawing.Size(227, 20);
            this.txtEngineTempFunction.TabIndex = 10;
            // 
            // lblIgnitionFinalFunction
            // 
            this.lblIgnitionFinalFunction.AutoSize = true;
            this.lblIgnitionFinalFunction.Location = new System.Drawing.Point(12, 225);
            this.lblIgnitionFinalFunction.Name = "lblIgnitionFinalFunction";
            this.lblIgnitionFinalFunction.Size = new System.Drawing.Size(140, 13);
            this.lblIgnitionFinalFunction.TabIndex = 11;
            this.lblIgnitionFinalFunction.Text = "Ignition Final Function";
            // 
            // txtIgnitionFinalFunction
            // 
            this.txtIgnitionFinalFunction.Location = new System.Drawing.Point(177, 222);
            this.txtIgnitionFinalFunction.Name = "txtIgnitionFinalFunction";
            this.txtIgnitionFinalFunction.Size = new System.Drawing.Size(227, 20);
            this.txtIgnitionFinalFunction.TabIndex = 12;
            // 
            // lblInjectionCorrFunction
            // 
            this.lblInjectionCorrFunction.AutoSize = true;
            this.lblInjectionCorrFunction.Location = new System.Drawing.Point(12, 255);
            this.lblInjectionCorrFunction.Name = "lblInjectionCorrFunction";
            this.lblInjectionCorrFunction.Size = new System.Drawing.Size(140, 13);
            this.lblInjectionCorrFunction.TabIndex = 13;
            this.lblInjectionCorrFunction.Text = "Injection Corrected Function";
            // 
            // txtInjectionCorrFunction
            // 
            this.txtInjectionCorrFunction.Location = new System.Drawing.Point(177, 252);
            this.txtInjectionCorrFunction.Name = "txtInjectionCorrFunction";
            this.txtInjectionCorrFunction.Size = new System.Drawing.Size(227, 20);
            this.txtInjectionCorrFunction.TabIndex = 14;
            // 
            // lblInjectorDutyFunction
            // 
            this.lblInjectorDutyFunction.AutoSize = true;
            this.lblInjectorDutyFunction.Location = new System.Drawing.Point(12, 285);
            this.lblInjectorDutyFunction.Name = "lblInjectorDutyFunction";
            this.lblInjectorDutyFunction.Size = new System.Drawing.Size(140, 13);
            this.lblInjectorDutyFunction.TabIndex = 15;
            this.lblInjectorDutyFunction.Text = "Injector Duty Function";
            // 
            // txtInjectorDutyFunction
            // 
            this.txtInjectorDutyFunction.Location = new System.Drawing.Point(177, 282);
            this.txtInjectorDutyFunction.Name = "txtInjectorDutyFunction";
            this.txtInjectorDutyFunction.Size = new System.Drawing.Size(227, 20);
            this.txtInjectorDutyFunction.TabIndex = 16;
            // 
            // lblO2Function
            // 
            this.lblO2Function.AutoSize = true;
            this.lblO2Function.Location = new System.Drawing.Point(12, 315);
            this.lblO2Function.Name = "lblO2Function";
            this.lblO2Function.Size = new System.Drawing.Size(140, 13);
            this.lblO2Function.TabIndex = 17;
            this.lblO2Function.Text = "O2 Function";
            // 
            // txtO2Function
            // 
            this.txtO2Function.Location = new System.Drawing.Point(177, 312);
            this.txtO2Function.Name = "txtO2Function";
            this.txtO2Function.Size = new System.Drawing.Size(227, 20);
            this.txtO2Function.TabIndex = 18;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(248, 352);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 19;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(329, 352);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 20;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // GraphFunctionSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(432, 392);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GraphFunctionSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Graph Function Settings";
            this.Load += new System.EventHandler(this.GraphFunctionSettings_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
