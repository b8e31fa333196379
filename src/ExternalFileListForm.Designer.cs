namespace PPProLib_02;

partial class ExternalFileListForm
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExternalFileListForm));
        this.elementHost2 = new System.Windows.Forms.Integration.ElementHost();
        this.externalFileListControl1 = new ExternalFileListControl();
        this.SuspendLayout();
        // 
        // elementHost2
        // 
        this.elementHost2.Dock = System.Windows.Forms.DockStyle.Fill;
        this.elementHost2.Location = new System.Drawing.Point(0, 0);
        this.elementHost2.Name = "elementHost2";
        this.elementHost2.Size = new System.Drawing.Size(400, 262);
        this.elementHost2.TabIndex = 0;
        this.elementHost2.Text = "elementHost2";
        this.elementHost2.Child = this.externalFileListControl1;
        // 
        // ExternalFileListForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(400, 262);
        this.Controls.Add(this.elementHost2);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "ExternalFileListForm";
        this.Text = "外部ファイル登録";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExternalFileListForm_FormClosing);
        this.Load += new System.EventHandler(this.ExternalFileListForm_Load);
        this.SizeChanged += new System.EventHandler(this.ExternalFileListForm_SizeChanged);
        this.ResumeLayout(false);
    }

    private System.Windows.Forms.Integration.ElementHost elementHost2;
    private ExternalFileListControl externalFileListControl1;
}
