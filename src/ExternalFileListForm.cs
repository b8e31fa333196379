/*
 * Shows the hosted external-file list control in a resizable tool window and connects it to the
 * form. On load, the form gives the control its data object and delegates that read and write the
 * form's location and size, then wires up the control's save and cancel buttons. Any close that
 * did not come through those buttons first asks whether to save.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PPProLib_02;

[System.Runtime.InteropServices.ComVisible(true)]
public partial class ExternalFileListForm : Form
{
    ExternalFileDataClass exFileData;
    /// <summary>
    /// Set just before a button-driven Close so that FormClosing skips its save prompt; without it
    /// the user would be asked a second time.
    /// </summary>
    bool ClosingFlag;

    public ExternalFileListForm(ExternalFileDataClass exfdc)
    {
        InitializeComponent();
        exFileData = exfdc;
    }

    private void ExternalFileListForm_Load(object sender, EventArgs e)
    {
        externalFileListControl1.exFileData = exFileData;

        externalFileListControl1.getFormPosition = () => new System.Windows.Point(Location.X, Location.Y);
        // WPF point coordinates are doubles, so they are truncated to whole pixels for the
        // WinForms Location.
        externalFileListControl1.setFormPosition = pos => Location = new Point((int)pos.X, (int)pos.Y);
        externalFileListControl1.getFormHeight = () => Height;
        externalFileListControl1.setFormHeight = h => Height = h;
        externalFileListControl1.getFormWidth = () => Width;
        externalFileListControl1.setFormWidth = w => Width = w;
        
        externalFileListControl1.CancelButton.Click += CancelButton_Click;
        externalFileListControl1.SaveButton.Click += SaveButton_Click;

        TopMost = true;
    }

    private void externalFileListControl1_Unloaded(object sender, System.Windows.RoutedEventArgs e)
    {

    }

    private void SaveButton_Click(object? sender, System.Windows.RoutedEventArgs e)
    {
        externalFileListControl1.ExternalFileListSaveToXML();
        ClosingFlag = true;
        Close();
    }

    private void CancelButton_Click(object? sender, System.Windows.RoutedEventArgs e)
    {
        var messResult = MessageBox.Show(
                  "更新しないで終了します。いいですか？", "重要",
                  MessageBoxButtons.OKCancel);
        if (messResult == DialogResult.OK)
        {
            ClosingFlag = true;
            Close();
        }
    }

    private void ExternalFileListGrid_Loaded(object sender, System.Windows.RoutedEventArgs e)
    {

    }

    private void ExternalFileListForm_SizeChanged(object sender, EventArgs e)
    {
    }

    private void ExternalFileListForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        
        // Yes saves and closes, No closes without saving, and Cancel sets e.Cancel so the form
        // stays open.
        if (ClosingFlag) { return; }
        var messResult = MessageBox.Show(
                   "更新しますか？", "重要",
                   MessageBoxButtons.YesNoCancel);
        if (messResult == DialogResult.Cancel)
        {
            e.Cancel = true;
            return;
        }
        if (messResult == DialogResult.Yes)
        {
            externalFileListControl1.ExternalFileListSaveToXML();
        }
    }
}
