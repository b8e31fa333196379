/*
 * Displays text data in a flow document beside a tree view and offers two ways to take it out: a
 * click copies it to the clipboard, and a right click opens it in a new Notepad window. Both add a
 * header built from the selected tree item's parent and the file name shown in the button's row.
 * The window position, size and splitter width are loaded from and saved to
 * ETextDataDispDesign.xml under PPProDataClass.allPath, and the previous file is kept as a .Bak
 * copy.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System;
using System.Xml.Linq;
using System.IO;

namespace PPProLib_02;
/// <summary>
/// TextDataDisp_UserControl.xaml の相互作用ロジック
/// </summary>
public partial class TextDataDisp_UserControl : UserControl
{
    [DllImport("user32.dll")]
    public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string? lpszClass, string? lpszWindow);
    [DllImport("User32.dll")]
    public static extern int SendMessage(IntPtr hWnd, int uMsg, int wParam, string? lParam);

    const int WM_SETTEXT = 0x000C;

    /// <summary>
    /// Header placed before the exported text; it keeps its last value, so a button outside a
    /// StackPanel reuses the previous header.
    /// </summary>
    string? textDataHeader = "";
    public TextDataDisp_UserControl()
    {
        InitializeComponent();
    }

    private void ViewItem_Button_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        if ((sender as System.Windows.Controls.Button)!.Parent is StackPanel)
        {
            // The header comes from the parent of the selected tree item, so a tree item must be
            // selected when the button is clicked.
            setTextDataHeader((sender as System.Windows.Controls.Button)!.Parent as StackPanel, (TextDataTreeView.SelectedItem as TreeViewItem)!.Parent as TreeViewItem);
        }

        // Passing true keeps the text on the clipboard after the application exits; the button
        // then turns yellow with black text.
        System.Windows.Forms.Clipboard.SetDataObject(TotalTextDataAtItem, true);

        ((sender as System.Windows.Controls.Button)!.Background) = System.Windows.Media.Brushes.Yellow;
        ((sender as System.Windows.Controls.Button)!.Foreground) = System.Windows.Media.Brushes.Black;
    }

    public static void DoSendMessage(string? message)
    {
        using (var process = Process.Start(new ProcessStartInfo("notepad.exe")))
        {
            process.WaitForInputIdle();
            if (process != null)
            {
                // Notepad's text area is the child window of class Edit under its main window, and
                // WM_SETTEXT replaces its whole content with the message.
                IntPtr editControl = FindWindowEx(process.MainWindowHandle, IntPtr.Zero, "Edit", null);
                SendMessage(editControl, WM_SETTEXT, 0, message);
            }
        }
    }

    private void Button_MouseRightButtonDown(object sender, System.Windows.RoutedEventArgs e)
    {
        if ((sender as System.Windows.Controls.Button)!.Parent is StackPanel)
        {
            setTextDataHeader((sender as System.Windows.Controls.Button)!.Parent as StackPanel, (TextDataTreeView.SelectedItem as TreeViewItem)!.Parent as TreeViewItem);
        }

        DoSendMessage(TotalTextDataAtItem + "");

    }
    private void setTextDataHeader(StackPanel? spObj, TreeViewItem? tvItemObj)
    {
        // The file name is read from the TextBlock inside the Border that is the first child of
        // the button's row.
        string? filename = ((spObj!.Children[0] as Border)!.Child as TextBlock)!.Text;
        // For a tree header "Docs" and a file "a.txt", the header is the line " [Docs]", then "
        // [a.txt]", then a blank line.
        textDataHeader = " [" + tvItemObj!.Header + "]" + Environment.NewLine +
            " [" + filename + "]" + Environment.NewLine + Environment.NewLine;
    }

    private string? TotalTextDataAtItem
    {
        get
        {
            // Joins the header with every Run of every paragraph and adds two line breaks after
            // each paragraph; a block that is not a Paragraph, or an inline that is not a Run,
            // throws at the cast.
            string? t = textDataHeader;

            foreach (var block in this.TextDataFlowDocument.Blocks)
            {
                foreach (var x in (block as Paragraph)!.Inlines)
                {
                    t += ((Run)x).Text;
                }
                t = t + Environment.NewLine + Environment.NewLine;
            }
            return t;
        }
    }


    public void TextDataDispDesignSetFromXML(out System.Windows.Point formPosition, out int formHeight, out int formWidth)
    {
        // The defaults of position (0,0), height 300 and width 500 are what the caller gets when
        // the file or its elements are missing.
        string filePathName = PPProDataClass.allPath + "\\ETextDataDispDesign.xml";

        //  default
        formPosition = new System.Windows.Point(0, 0); formHeight = 300; formWidth = 500;

        if (!System.IO.File.Exists(filePathName)) return;
        
        XDocument xdoc = XDocument.Load(filePathName);

        double xpos = 0;
        double ypos = 0;

        foreach (var element in xdoc.Root!.Elements())
        {
            if (element.Name == "TextDataDispDesign")
            {
                foreach (var xe_child in element.Elements())
                {
                    switch (xe_child.Name.ToString())
                    {
                        case "FormXPosition":
                            xpos = double.Parse(xe_child.Value);
                            break;
                        case "FormYPosition":
                            ypos = double.Parse(xe_child.Value);
                            break;
                        case "FormHeight":
                            formHeight = int.Parse(xe_child.Value);
                            break;
                        case "FormWidth":
                            formWidth = int.Parse(xe_child.Value);
                            break;
                        case "SplitterPosition":
                            // The splitter width is applied directly to the first grid column
                            // instead of being returned to the caller.
                            this.BaseGrid.ColumnDefinitions[0].Width = new System.Windows.GridLength(
                                double.Parse(xe_child.Value, System.Globalization.CultureInfo.InvariantCulture));
                            break;
                    }
                }
            }
            // The position is used only when both coordinates are greater than -1; a saved X of
            // -8, for example, keeps the (0,0) default.
            if ((xpos > -1) && (ypos > -1)) formPosition = new System.Windows.Point(xpos, ypos);
        }
    }

    public void TextDataDispDesignSaveToXML(System.Windows.Point formPosition, int formHeight, int formWidth)
    {
        XNamespace ns_PPro = "PuPnProLib";

        // The root element is named with the namespace string itself and holds the single
        // TextDataDispDesign element that the loader reads.
        XElement xd = new XElement(ns_PPro.ToString());

        var textDataDispDesign = 
        new XElement("TextDataDispDesign",
            new XElement("FormXPosition", formPosition.X.ToString()),
            new XElement("FormYPosition", formPosition.Y.ToString()),
            new XElement("FormHeight", formHeight),
            new XElement("FormWidth", formWidth),
            new XElement("SplitterPosition", this.BaseGrid.ColumnDefinitions[0].ActualWidth));

        xd.Add(textDataDispDesign);
        var externalFileListPath = PPProDataClass.allPath + "\\ETextDataDispDesign.xml";

        try
        {
            if (System.IO.Directory.Exists(PPProDataClass.allPath))          // directoryがあるか
            {
                if (System.IO.File.Exists(externalFileListPath))                      // fileがあるか
                {
                    // File.Copy without overwrite fails when the target exists, so any old .Bak is
                    // deleted before the current file is copied to it.
                    if (System.IO.File.Exists(externalFileListPath + ".Bak"))          // .bakファイルを消して良いか
                        File.Delete(externalFileListPath + ".Bak");
                    System.IO.File.Copy(
                        externalFileListPath, externalFileListPath + ".Bak");                          // .bakファイル作る
                }
            }
            else
            {
                Directory.CreateDirectory(PPProDataClass.allPath);
            }
            xd.Save(externalFileListPath);

        }
        catch (Exception e)
        {
            // Any failure while backing up or saving is shown in a message box instead of being
            // thrown to the caller.
            System.Windows.Forms.MessageBox.Show(e.Message, "予期しないエラー");
        }
    }

}
