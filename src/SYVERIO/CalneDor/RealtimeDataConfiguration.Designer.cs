namespace SYVERIO.CalneDor
{
    partial class RealtimeDataConfiguration
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.txtInjectorDutyFunction = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtInjectionCorrFunction = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtIgnitionFinalFunction = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtEngineTempFunction = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtAirTempFunction = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtMapFunction = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtTpsFunction = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbEnableFunctions);
            this.groupBox1.Controls.Add(this.btnCancel);
            this.groupBox1.Controls.Add(this.btnSave);
            this.groupBox1.Controls.Add(this.txtInjectorDutyFunction);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.txtInjectionCorrFunction);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.txtIgnitionFinalFunction);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtEngineTempFunction);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtAirTempFunction);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtMapFunction);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtTpsFunction);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(432, 382);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // cbEnableFunctions
            // 
            this.cbEnableFunctions.AutoSize = true;
            this.cbEnableFunctions.Location = new System.Drawing.Point(12, 12);
            this.cbEnableFunctions.Name = "cbEnableFunctions";
            this.cbEnableFunctions.Size = new System.Drawing.Size(146, 17);
            this.cbEnableFunctions.TabIndex = 15;
            this.cbEnableFunctions.Text = "Enable Custom Functions";
            this.cbEnableFunctions.UseVisualStyleBackColor = true;
            this.cbEnableFunctions.CheckedChanged += new System.EventHandler(this.cbEnableFunctions_CheckedChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(197, 338);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(116, 338);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // txtInjectorDutyFunction
            // 
            this.txtInjectorDutyFunction.Location = new System.Drawing.Point(177, 271);
            this.txtInjectorDutyFunction.Name = "txtInjectorDutyFunction";
            this.txtInjectorDutyFunction.Size = new System.Drawing.Size(227, 20);
            this.txtInjectorDutyFunction.TabIndex = 13;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(38, 274);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(111, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = "Injector Duty Function";
            // 
            // txtInjectionCorrFunction
            // 
            this.txtInjectionCorrFunction.Location = new System.Drawing.Point(177, 234);
            this.txtInjectionCorrFunction.Name = "txtInjectionCorrFunction";
            this.txtInjectionCorrFunction.Size = new System.Drawing.Size(227, 20);
            this.txtInjectionCorrFunction.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 237);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(140, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "Injection Corrected Function";
            // 
            // txtIgnitionFinalFunction
            // 
            this.txtIgnitionFinalFunction.Location = new System.Drawing.Point(177, 198);
            this.txtIgnitionFinalFunction.Name = "txtIgnitionFinalFunction";
            this.txtIgnitionFinalFunction.Size = new System.Drawing.Size(227, 20);
            this.txtIgnitionFinalFunction.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(39, 201);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(110, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Ignition Final Function";
            // 
            // txtEngineTempFunction
            // 
            this.txtEngineTempFunction.Location = new System.Drawing.Point(177, 157);
            this.txtEngineTempFunction.Name = "txtEngineTempFunction";
            this.txtEngineTempFunction.Size = new System.Drawing.Size(227, 20);
            this.txtEngineTempFunction.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(32, 160);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(117, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Engine Temp. Function";
            // 
            // txtAirTempFunction
            // 
            this.txtAirTempFunction.Location = new System.Drawing.Point(177, 116);
            this.txtAirTempFunction.Name = "txtAirTempFunction";
            this.txtAirTempFunction.Size = new System.Drawing.Size(227, 20);
            this.txtAirTempFunction.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(53, 119);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Air Temp. Function";
            // 
            // txtMapFunction
            // 
            this.txtMapFunction.Location = new System.Drawing.Point(177, 77);
            this.txtMapFunction.Name = "txtMapFunction";
            this.txtMapFunction.Size = new System.Drawing.Size(227, 20);
            this.txtMapFunction.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(75, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "MAP Function";
            // 
            // txtTpsFunction
            // 
            this.txtTpsFunction.Location = new System.Drawing.Point(177, 39);
            this.txtTpsFunction.Name = "txtTpsFunction";
            this.txtTpsFunction.Size = new System.Drawing.Size(227, 20);
            this.txtTpsFunction.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(77, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "TPS Function";
            // 
            // RealtimeDataConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 382);
            this.Controls.Add(this.groupBox1);
            this.Name = "RealtimeDataConfiguration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Realtime Configuration";
            this.Load += new System.EventHandler(this.RealtimeDataConfiguration_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtInjectorDutyFunction;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtInjectionCorrFunction;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtIgnitionFinalFunction;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtEngineTempFunction;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtAirTempFunction;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtMapFunction;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtTpsFunction;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.CheckBox cbEnableFunctions;
    }
}
