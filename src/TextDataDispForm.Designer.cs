namespace PPProLib_02
{
    partial class TextDataDispForm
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

        private void InitializeComponent()
        {
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.textDataDisp_UserControl1 = new PPProLib_02.TextDataDisp_UserControl();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Margin = new System.Windows.Forms.Padding(0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(501, 298);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Child = this.textDataDisp_UserControl1;
            // 
            // TextDataDispForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(501, 298);
            this.Controls.Add(this.elementHost1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "TextDataDispForm";
            this.Text = "PPPro抽出文";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TextDataDispForm_FormClosing);
            this.ResumeLayout(false);

        }

        public System.Windows.Forms.Integration.ElementHost elementHost1;
        public TextDataDisp_UserControl textDataDisp_UserControl1;
    }
}
