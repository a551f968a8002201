namespace SYVERIO.CalneDor
{
    partial class Settings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox grpTheme;
        private System.Windows.Forms.Label lblThemeColor;
        private System.Windows.Forms.Button btnThemeColor;
        private System.Windows.Forms.Label lblThemeForeColor;
        private System.Windows.Forms.Button btnThemeForeColor;
        private System.Windows.Forms.CheckBox chkControlsWhite;
        private System.Windows.Forms.CheckBox chkEnableToolTip;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ColorDialog colorDialog;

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
            this.grpTheme = new System.Windows.Forms.GroupBox();
            this.lblThemeColor = new System.Windows.Forms.Label();
            this.btnThemeColor = new System.Windows.Forms.Button();
            this.lblThemeForeColor = new System.Windows.Forms.Label();
            this.btnThemeForeColor = new System.Windows.Forms.Button();
            this.chkControlsWhite = new System.Windows.Forms.CheckBox();
            this.chkEnableToolTip = new System.Windows.Forms.CheckBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.grpTheme.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpTheme
            // 
            this.grpTheme.Controls.Add(this.lblThemeColor);
            this.grpTheme.Controls.Add(this.btnThemeColor);
            this.grpTheme.Controls.Add(this.lblThemeForeColor);
            this.grpTheme.Controls.Add(this.btnThemeForeColor);
            this.grpTheme.Controls.Add(this.chkControlsWhite);
            this.grpTheme.Location = new System.Drawing.Point(12, 12);
            this.grpTheme.Name = "grpTheme";
            this.grpTheme.Size = new System.Drawing.Size(296, 118);
            this.grpTheme.TabIndex = 0;
            this.grpTheme.TabStop = false;
            this.grpTheme.Text = "Theme";
            // 
            // lblThemeColor
            // 
            this.lblThemeColor.AutoSize = true;
            this.lblThemeColor.Location = new System.Drawing.Point(12, 27);
            this.lblThemeColor.Name = "lblThemeColor";
            this.lblThemeColor.Size = new System.Drawing.Size(98, 13);
            this.lblThemeColor.TabIndex = 0;
            this.lblThemeColor.Text = "Background colour";
            // 
            // btnThemeColor
            // 
            this.btnThemeColor.Location = new System.Drawing.Point(140, 22);
            this.btnThemeColor.Name = "btnThemeColor";
            this.btnThemeColor.Size = new System.Drawing.Size(140, 23);
            this.btnThemeColor.TabIndex = 1;
            this.btnThemeColor.UseVisualStyleBackColor = false;
            this.btnThemeColor.Click += new System.EventHandler(this.btnThemeColor_Click);
            // 
            // lblThemeForeColor
            // 
            this.lblThemeForeColor.AutoSize = true;
            this.lblThemeForeColor.Location = new System.Drawing.Point(12, 56);
            this.lblThemeForeColor.Name = "lblThemeForeColor";
            this.lblThemeForeColor.Size = new System.Drawing.Size(61, 13);
            this.lblThemeForeColor.TabIndex = 2;
            this.lblThemeForeColor.Text = "Text colour";
            // 
            // btnThemeForeColor
            // 
            this.btnThemeForeColor.Location = new System.Drawing.Point(140, 51);
            this.btnThemeForeColor.Name = "btnThemeForeColor";
            this.btnThemeForeColor.Size = new System.Drawing.Size(140, 23);
            this.btnThemeForeColor.TabIndex = 3;
            this.btnThemeForeColor.UseVisualStyleBackColor = false;
            this.btnThemeForeColor.Click += new System.EventHandler(this.btnThemeForeColor_Click);
            // 
            // chkControlsWhite
            // 
            this.chkControlsWhite.AutoSize = true;
            this.chkControlsWhite.Location = new System.Drawing.Point(15, 87);
            this.chkControlsWhite.Name = "chkControlsWhite";
            this.chkControlsWhite.Size = new System.Drawing.Size(220, 17);
            this.chkControlsWhite.TabIndex = 4;
            this.chkControlsWhite.Text = "Light style for tabs and progress bars";
            this.chkControlsWhite.UseVisualStyleBackColor = true;
            // 
            // chkEnableToolTip
            // 
            this.chkEnableToolTip.AutoSize = true;
            this.chkEnableToolTip.Location = new System.Drawing.Point(27, 142);
            this.chkEnableToolTip.Name = "chkEnableToolTip";
            this.chkEnableToolTip.Size = new System.Drawing.Size(96, 17);
            this.chkEnableToolTip.TabIndex = 1;
            this.chkEnableToolTip.Text = "Show tool tips";
            this.chkEnableToolTip.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(152, 176);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(233, 176);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // colorDialog
            // 
            this.colorDialog.FullOpen = true;
            // 
            // Settings
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(320, 211);
            this.Controls.Add(this.grpTheme);
            this.Controls.Add(this.chkEnableToolTip);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Settings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Application settings";
            this.grpTheme.ResumeLayout(false);
            this.grpTheme.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
