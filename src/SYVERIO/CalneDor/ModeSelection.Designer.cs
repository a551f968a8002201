namespace SYVERIO.CalneDor
{
    partial class ModeSelection
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.GroupBox grpModes;
        private System.Windows.Forms.RadioButton rbMode0;
        private System.Windows.Forms.RadioButton rbMode1;
        private System.Windows.Forms.RadioButton rbMode2;
        private System.Windows.Forms.RadioButton rbMode3;
        private System.Windows.Forms.RadioButton rbMode4;
        private System.Windows.Forms.Button btnOk;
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
            this.lblPrompt = new System.Windows.Forms.Label();
            this.grpModes = new System.Windows.Forms.GroupBox();
            this.rbMode0 = new System.Windows.Forms.RadioButton();
            this.rbMode1 = new System.Windows.Forms.RadioButton();
            this.rbMode2 = new System.Windows.Forms.RadioButton();
            this.rbMode3 = new System.Windows.Forms.RadioButton();
            this.rbMode4 = new System.Windows.Forms.RadioButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpModes.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblPrompt
            // 
            this.lblPrompt.Location = new System.Drawing.Point(12, 9);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(256, 30);
            this.lblPrompt.TabIndex = 0;
            this.lblPrompt.Text = "Choose the bike model that the tuning screens are labelled for.";
            // 
            // grpModes
            // 
            this.grpModes.Controls.Add(this.rbMode0);
            this.grpModes.Controls.Add(this.rbMode1);
            this.grpModes.Controls.Add(this.rbMode2);
            this.grpModes.Controls.Add(this.rbMode3);
            this.grpModes.Controls.Add(this.rbMode4);
            this.grpModes.Location = new System.Drawing.Point(12, 42);
            this.grpModes.Name = "grpModes";
            this.grpModes.Size = new System.Drawing.Size(256, 158);
            this.grpModes.TabIndex = 1;
            this.grpModes.TabStop = false;
            this.grpModes.Text = "Tuning mode";
            // 
            // rbMode0
            // 
            this.rbMode0.AutoSize = true;
            this.rbMode0.Location = new System.Drawing.Point(16, 24);
            this.rbMode0.Name = "rbMode0";
            this.rbMode0.Size = new System.Drawing.Size(200, 17);
            this.rbMode0.TabIndex = 0;
            this.rbMode0.TabStop = true;
            this.rbMode0.UseVisualStyleBackColor = true;
            // 
            // rbMode1
            // 
            this.rbMode1.AutoSize = true;
            this.rbMode1.Location = new System.Drawing.Point(16, 50);
            this.rbMode1.Name = "rbMode1";
            this.rbMode1.Size = new System.Drawing.Size(200, 17);
            this.rbMode1.TabIndex = 1;
            this.rbMode1.TabStop = true;
            this.rbMode1.UseVisualStyleBackColor = true;
            // 
            // rbMode2
            // 
            this.rbMode2.AutoSize = true;
            this.rbMode2.Location = new System.Drawing.Point(16, 76);
            this.rbMode2.Name = "rbMode2";
            this.rbMode2.Size = new System.Drawing.Size(200, 17);
            this.rbMode2.TabIndex = 2;
            this.rbMode2.TabStop = true;
            this.rbMode2.UseVisualStyleBackColor = true;
            // 
            // rbMode3
            // 
            this.rbMode3.AutoSize = true;
            this.rbMode3.Location = new System.Drawing.Point(16, 102);
            this.rbMode3.Name = "rbMode3";
            this.rbMode3.Size = new System.Drawing.Size(200, 17);
            this.rbMode3.TabIndex = 3;
            this.rbMode3.TabStop = true;
            this.rbMode3.UseVisualStyleBackColor = true;
            // 
            // rbMode4
            // 
            this.rbMode4.AutoSize = true;
            this.rbMode4.Location = new System.Drawing.Point(16, 128);
            this.rbMode4.Name = "rbMode4";
            this.rbMode4.Size = new System.Drawing.Size(200, 17);
            this.rbMode4.TabIndex = 4;
            this.rbMode4.TabStop = true;
            this.rbMode4.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(112, 210);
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
            this.btnCancel.Location = new System.Drawing.Point(193, 210);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ModeSelection
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(280, 245);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.grpModes);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModeSelection";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Tuning mode";
            this.grpModes.ResumeLayout(false);
            this.grpModes.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
