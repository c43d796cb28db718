namespace AcRVTDWGCoordsSyncAcadClient
{
    partial class FrmUnits
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.GrpUnits = new System.Windows.Forms.GroupBox();
            this.RadIN = new System.Windows.Forms.RadioButton();
            this.RadFT = new System.Windows.Forms.RadioButton();
            this.RadM = new System.Windows.Forms.RadioButton();
            this.RadCM = new System.Windows.Forms.RadioButton();
            this.RadMM = new System.Windows.Forms.RadioButton();
            this.TxtCoords = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.BtnOK = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.GrpUnits.SuspendLayout();
            this.SuspendLayout();
            // 
            // GrpUnits
            // 
            this.GrpUnits.Controls.Add(this.RadIN);
            this.GrpUnits.Controls.Add(this.RadFT);
            this.GrpUnits.Controls.Add(this.RadM);
            this.GrpUnits.Controls.Add(this.RadCM);
            this.GrpUnits.Controls.Add(this.RadMM);
            this.GrpUnits.Location = new System.Drawing.Point(17, 187);
            this.GrpUnits.Name = "GrpUnits";
            this.GrpUnits.Size = new System.Drawing.Size(287, 128);
            this.GrpUnits.TabIndex = 0;
            this.GrpUnits.TabStop = false;
            this.GrpUnits.Text = "Select DWG Units:";
            // 
            // RadIN
            // 
            this.RadIN.AutoSize = true;
            this.RadIN.Location = new System.Drawing.Point(158, 60);
            this.RadIN.Name = "RadIN";
            this.RadIN.Size = new System.Drawing.Size(97, 21);
            this.RadIN.TabIndex = 4;
            this.RadIN.Text = "Inches (IN)";
            this.RadIN.UseVisualStyleBackColor = true;
            // 
            // RadFT
            // 
            this.RadFT.AutoSize = true;
            this.RadFT.Location = new System.Drawing.Point(158, 33);
            this.RadFT.Name = "RadFT";
            this.RadFT.Size = new System.Drawing.Size(88, 21);
            this.RadFT.TabIndex = 3;
            this.RadFT.Text = "Feet (FT)";
            this.RadFT.UseVisualStyleBackColor = true;
            // 
            // RadM
            // 
            this.RadM.AutoSize = true;
            this.RadM.Checked = true;
            this.RadM.Location = new System.Drawing.Point(6, 87);
            this.RadM.Name = "RadM";
            this.RadM.Size = new System.Drawing.Size(97, 21);
            this.RadM.TabIndex = 2;
            this.RadM.TabStop = true;
            this.RadM.Text = "Meters (M)";
            this.RadM.UseVisualStyleBackColor = true;
            // 
            // RadCM
            // 
            this.RadCM.AutoSize = true;
            this.RadCM.Location = new System.Drawing.Point(6, 60);
            this.RadCM.Name = "RadCM";
            this.RadCM.Size = new System.Drawing.Size(138, 21);
            this.RadCM.TabIndex = 1;
            this.RadCM.Text = "Centimeters (CM)";
            this.RadCM.UseVisualStyleBackColor = true;
            // 
            // RadMM
            // 
            this.RadMM.AutoSize = true;
            this.RadMM.Location = new System.Drawing.Point(6, 33);
            this.RadMM.Name = "RadMM";
            this.RadMM.Size = new System.Drawing.Size(131, 21);
            this.RadMM.TabIndex = 0;
            this.RadMM.Text = "Millimeters (MM)";
            this.RadMM.UseVisualStyleBackColor = true;
            // 
            // TxtCoords
            // 
            this.TxtCoords.Location = new System.Drawing.Point(17, 38);
            this.TxtCoords.Multiline = true;
            this.TxtCoords.Name = "TxtCoords";
            this.TxtCoords.ReadOnly = true;
            this.TxtCoords.Size = new System.Drawing.Size(287, 132);
            this.TxtCoords.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(197, 17);
            this.label1.TabIndex = 2;
            this.label1.Text = "Selected Coordinates in WCS:";
            // 
            // BtnOK
            // 
            this.BtnOK.Location = new System.Drawing.Point(43, 334);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(106, 29);
            this.BtnOK.TabIndex = 3;
            this.BtnOK.Text = "OK";
            this.BtnOK.UseVisualStyleBackColor = true;
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(174, 334);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(106, 29);
            this.BtnCancel.TabIndex = 4;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // FrmUnits
            // 
            this.AcceptButton = this.BtnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(323, 376);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TxtCoords);
            this.Controls.Add(this.GrpUnits);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmUnits";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Units and Confirm";
            this.GrpUnits.ResumeLayout(false);
            this.GrpUnits.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox GrpUnits;
        private System.Windows.Forms.RadioButton RadMM;
        private System.Windows.Forms.TextBox TxtCoords;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton RadIN;
        private System.Windows.Forms.RadioButton RadFT;
        private System.Windows.Forms.RadioButton RadM;
        private System.Windows.Forms.RadioButton RadCM;
        private System.Windows.Forms.Button BtnOK;
        private System.Windows.Forms.Button BtnCancel;
    }
}
