/*
 * Hosts the WPF fundamentalDataSetControl in a resizable WinForms tool window. On Load a named
 * mutex lets only one form proceed, and a form that finds the mutex already existing closes
 * itself. The form then builds and hosts the control and gives it delegates to read and change the
 * form's position and size. Finally it applies a saved position and size from the XML file, if
 * that file exists. Resize keeps the hosted control matched to the form.
 */
using System;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using System.IO;
using System.Xml.XPath;
using System.Xml.Linq;
using System.Xml.Serialization;

using System.ComponentModel;

using System.Drawing;

using Microsoft.Win32;

using Microsoft.VisualBasic;

using System.Threading;

using System.Windows.Threading;

namespace PPProLib_02
{
    [ComVisible(true)]
    public partial class baseDataSettingForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Passed to the control when Load builds it, so it must be supplied through the
        /// constructor before the form loads.
        /// </summary>
        [ComVisible(true)]
        public Action<System.Windows.Controls.TreeView, bool> setBaseDataAction;

        private ElementHost baseSettingElementHost;

        private fundamentalDataSetControl baseSettingControl;

        private System.Threading.Mutex objMutex;

        private System.ComponentModel.IContainer components;

        public baseDataSettingForm(Action <System.Windows.Controls.TreeView, bool> sbd)
        {
            this.InitializeComponent();
            setBaseDataAction = sbd;
        }

        public baseDataSettingForm()
        {
            this.InitializeComponent();
        }

        private void baseDataSettingForm_Load(object sender, EventArgs e)
        {
            bool createdNew;

            // createdNew is false when a mutex with this name already exists. The form then closes
            // before building anything.
            objMutex = new System.Threading.Mutex(true, "bDSF", out createdNew);

            if (createdNew == false)
            {
                this.Close();
                return;
            }

            this.baseSettingControl = new fundamentalDataSetControl(setBaseDataAction);

            baseSettingElementHost = new System.Windows.Forms.Integration.ElementHost();

            baseSettingElementHost.Child = baseSettingControl;

            this.Controls.Add(baseSettingElementHost);

            this.Activate();//フォーカスを文字列入力画面から移動させる。

            forFormFit();

            // These delegates let the WPF control read and set the form's geometry. Point
            // coordinates are truncated to int.
            baseSettingControl.getFormPosition = () => {
                return new System.Windows.Point(this.Location.X, this.Location.Y);
            };

            baseSettingControl.setFormPosition = (pos) => { this.Location = new System.Drawing.Point((int)pos.X, (int)pos.Y); };

            baseSettingControl.getFormHeight = () => { return this.Height; };

            baseSettingControl.setFormHeight = (h) => { this.Height = h; };

            baseSettingControl.getFormWidth = () => { return this.Width; };

            baseSettingControl.setFormWidth = (w) => { this.Width = w; };

            setFormDesign();
        }

        private void setFormDesign()
        {
            // If the file is absent, the size from InitializeComponent stays.
            if (File.Exists(PPProDataClass.fileAllPath))
            {
                XDocument xdoc = XDocument.Load(PPProDataClass.fileAllPath);

                foreach (XElement ele in xdoc.Root.Elements())
                {
                    if (ele.Name.LocalName == "fundamentalDataSetDesign")
                    {
                        // The explicit int conversions throw if an element is absent or not an
                        // integer.
                        this.Location = new Point((int)ele.Element("FormXPosition"), (int)ele.Element("FormYPosition"));
                        // Setting Height and Width raises Resize, which calls forFormFit again so
                        // the control follows the loaded size.
                        this.Height = (int)ele.Element("FormHeight");
                        this.Width = (int)ele.Element("FormWidth");
                    }
                }
            }
        }
        /// <summary>
        /// フォーム形状の変更時にコントロールの形状も強制的に適合させる。
        /// 
        /// 原因不明だが、フォーム上でマウスカーソルを動かすと１文字分レイアウト内に入力できる文字数が増えてしまう。
        /// 
        /// そのため、この処理を入れて対応
        /// </summary>
        private void baseDataSettingForm_Resize(object sender, EventArgs e)
        {
            // Resize can come before Load has built the control; Load fits it once built.
            if (this.baseSettingControl != null)
                forFormFit();
        }
        /// <summary>
        /// baseSettingControlの形状をサイズに適合させる。
        /// 
        /// baseDataSettingForm_Resizeからの呼出
        /// </summary>
        private void forFormFit()
        {
            // Example: a 300×280 form gives a dock panel of 300×270 and host bounds (0, -6, 300,
            // 280).
            int w = this.Width;
            int h = this.Height;

            this.baseSettingControl.baseDockPanel.Width = w;
            this.baseSettingControl.baseDockPanel.Height = h - 10;

            baseSettingElementHost.SetBounds(0, -6, w, h);
        }

        private void baseDataSettingForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closes this form's handle to the named mutex.
            objMutex.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                objMutex.Close();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ClientSize is set before the Resize handler is attached, and the control is not built
        /// until Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "baseDataSettingForm";
            this.Text = "基本設定";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.baseDataSettingForm_FormClosed);
            this.Load += new System.EventHandler(this.baseDataSettingForm_Load);
            this.Resize += new System.EventHandler(this.baseDataSettingForm_Resize);
            this.ResumeLayout(false);
        }
    }
}
