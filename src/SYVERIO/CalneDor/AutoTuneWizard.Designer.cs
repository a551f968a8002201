namespace SYVERIO.CalneDor
{
    partial class AutoTuneWizard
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
            this.grpAFR = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtAfr = new System.Windows.Forms.TextBox();
            this.btnAFRNext = new System.Windows.Forms.Button();
            this.btnAfrCancel = new System.Windows.Forms.Button();
            this.grpTargetAfr = new System.Windows.Forms.GroupBox();
            this.btnTargetCancel = new System.Windows.Forms.Button();
            this.btnTargerNext = new System.Windows.Forms.Button();
            this.txtTargerAfr = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.grpAFR.SuspendLayout();
            this.grpTargetAfr.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpAFR
            // 
            this.grpAFR.Controls.Add(this.btnAfrCancel);
            this.grpAFR.Controls.Add(this.btnAFRNext);
            this.grpAFR.Controls.Add(this.txtAfr);
            this.grpAFR.Controls.Add(this.label1);
            this.grpAFR.Location = new System.Drawing.Point(12, 3);
            this.grpAFR.Name = "grpAFR";
            this.grpAFR.Size = new System.Drawing.Size(276, 100);
            this.grpAFR.TabIndex = 0;
            this.grpAFR.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(19, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(117, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Enter existing AFR";
            // 
            // txtAfr
            // 
            this.txtAfr.Location = new System.Drawing.Point(142, 39);
            this.txtAfr.Name = "txtAfr";
            this.txtAfr.Size = new System.Drawing.Size(100, 20);
            this.txtAfr.TabIndex = 1;
            this.txtAfr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAfr_KeyPress);
            // 
            // btnAFRNext
            // 
            this.btnAFRNext.Location = new System.Drawing.Point(105, 71);
            this.btnAFRNext.Name = "btnAFRNext";
            this.btnAFRNext.Size = new System.Drawing.Size(75, 23);
            this.btnAFRNext.TabIndex = 2;
            this.btnAFRNext.Text = "Next >>";
            this.btnAFRNext.UseVisualStyleBackColor = true;
            this.btnAFRNext.Click += new System.EventHandler(this.btnAFRNext_Click);
            // 
            // btnAfrCancel
            // 
            this.btnAfrCancel.Location = new System.Drawing.Point(186, 71);
            this.btnAfrCancel.Name = "btnAfrCancel";
            this.btnAfrCancel.Size = new System.Drawing.Size(75, 23);
            this.btnAfrCancel.TabIndex = 3;
            this.btnAfrCancel.Text = "Cancel";
            this.btnAfrCancel.UseVisualStyleBackColor = true;
            this.btnAfrCancel.Click += new System.EventHandler(this.btnAfrCancel_Click);
            // 
            // grpTargetAfr
            // 
            this.grpTargetAfr.Controls.Add(this.btnTargetCancel);
            this.grpTargetAfr.Controls.Add(this.btnTargerNext);
            this.grpTargetAfr.Controls.Add(this.txtTargerAfr);
            this.grpTargetAfr.Controls.Add(this.label2);
            this.grpTargetAfr.Location = new System.Drawing.Point(12, 3);
            this.grpTargetAfr.Name = "grpTargetAfr";
            this.grpTargetAfr.Size = new System.Drawing.Size(276, 100);
            this.grpTargetAfr.TabIndex = 1;
            this.grpTargetAfr.TabStop = false;
            // 
            // btnTargetCancel
            // 
            this.btnTargetCancel.Location = new System.Drawing.Point(186, 71);
            this.btnTargetCancel.Name = "btnTargetCancel";
            this.btnTargetCancel.Size = new System.Drawing.Size(75, 23);
            this.btnTargetCancel.TabIndex = 3;
            this.btnTargetCancel.Text = "Cancel";
            this.btnTargetCancel.UseVisualStyleBackColor = true;
            this.btnTargetCancel.Click += new System.EventHandler(this.btnTargetCancel_Click);
            // 
            // btnTargerNext
            // 
            this.btnTargerNext.Location = new System.Drawing.Point(105, 71);
            this.btnTargerNext.Name = "btnTargerNext";
            this.btnTargerNext.Size = new System.Drawing.Size(75, 23);
            this.btnTargerNext.TabIndex = 2;
            this.btnTargerNext.Text = "Finish";
            this.btnTargerNext.UseVisualStyleBackColor = true;
            this.btnTargerNext.Click += new System.EventHandler(this.btnTargerNext_Click);
            // 
            // txtTargerAfr
            // 
            this.txtTargerAfr.Location = new System.Drawing.Point(142, 39);
            this.txtTargerAfr.Name = "txtTargerAfr";
            this.txtTargerAfr.Size = new System.Drawing.Size(100, 20);
            this.txtTargerAfr.TabIndex = 1;
            this.txtTargerAfr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTargerAfr_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(19, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(107, 16);
            this.label2.TabIndex = 0;
            this.label2.Text = "Enter targer AFR";
            // 
            // AutoTuneWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(301, 119);
            this.Controls.Add(this.grpAFR);
            this.Controls.Add(this.grpTargetAfr);
            this.Name = "AutoTuneWizard";
            this.Text = "AutoTuneWizard";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AutoTuneWizard_KeyPress);
            this.grpAFR.ResumeLayout(false);
            this.grpAFR.PerformLayout();
            this.grpTargetAfr.ResumeLayout(false);
            this.grpTargetAfr.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView grid;
        private System.Windows.Forms.GroupBox grpAFR;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtAfr;
        private System.Windows.Forms.Button btnAFRNext;
        private System.Windows.Forms.Button btnAfrCancel;
        private System.Windows.Forms.GroupBox grpTargetAfr;
        private System.Windows.Forms.Button btnTargetCancel;
        private System.Windows.Forms.Button btnTargerNext;
        private System.Windows.Forms.TextBox txtTargerAfr;
        private System.Windows.Forms.Label label2;

        private decimal existingAfr;
        private decimal targetAfr;

        public System.Windows.Forms.DataGridView Grid
        {
            get { return grid; }
            set { grid = value; }
        }

        public decimal ExistingAfr
        {
            get { return existingAfr; }
            set { existingAfr = value; }
        }

        public decimal TargetAfr
        {
            get { return targetAfr; }
            set { targetAfr = value; }
        }
    }
}
