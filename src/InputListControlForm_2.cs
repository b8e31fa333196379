/*
 * Shows an editable list of lines and returns the checked text to the caller through the callback
 * given to the constructor. Each line is a row with a check box and a text box inside the hosted
 * list control. setInputLine and setInputList fill the list with blank or prefilled rows, and
 * typing in the last row appends another blank row so there is always room for one more entry. Up
 * and Down move the selection with wrap-around, and Ctrl+C toggles the current row's check box. OK
 * builds the result according to the input mode, calls the callback and closes, while Cancel just
 * closes.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Drawing;
using System;

namespace PPProLib_02;
public partial class InputListControlForm_2 : Form
{
    public InputListControl inpListCtrl;
    /// <summary>
    /// Receives the collected lines when OK is pressed; it is not called on Cancel or when the
    /// window is closed.
    /// </summary>
    Action<List<string>> inpStringList;
    InputMode inputmode;
    InputPositionName inputpos;

    /// <summary>
    /// The position defaults to appending; it is stored and passed on when the mode is Lines.
    /// </summary>
    public InputListControlForm_2(Action<List<string>> iSList, InputMode imode,   InputPositionName ipos = InputPositionName.末尾に追加)
    {
        InitializeComponent();

        inpStringList = iSList;
        inputmode = imode;
        inputpos = ipos;
        
    }

    /// <summary>
    /// Replaces all rows with addLineCounter blank, checked rows under the given title, then puts
    /// the caret in the first row; a count of zero or less leaves the list empty.
    /// </summary>
    public void setInputLine(string title, int addLineCounter = 1)
    {
        inpListCtrl.inputListBox.Items.Clear();
        inpListCtrl.inputListLabel.Content = title;
        for (int ins = 0; ins < addLineCounter; ins++)
        {
            inpListCtrl.inputListBox.Items.Add(makeOneStackPanel(true, System.Windows.Media.Brushes.LightBlue));      // 行追加
        }
        cursorPositionInListBox();
    }

    /// <summary>
    /// Adds one checked green-yellow row per item, showing its textOfTextBlock, then addCounter
    /// blank light-blue rows. A null list leaves only the title and an empty list box.
    /// </summary>
    public void setInputList(List<myTreeviewItem>? tviList, string title, int addCounter = 0)
    {
        inpListCtrl.inputListBox.Items.Clear();
        inpListCtrl.inputListLabel.Content = title;
        if (tviList == null)
        {
            cursorPositionInListBox();
            return;
        }

        foreach (var mtvi in tviList)
        {
            inpListCtrl.inputListBox.Items.Add(setMytviOnStackPanel(mtvi, true));       // チェック付き
        }
        for (int ins = 0; ins < addCounter; ins++)          // 行追加（addCounter引数　初期値０）
        {
            var boxItem = makeOneStackPanel(true, System.Windows.Media.Brushes.LightBlue);
            inpListCtrl.inputListBox.Items.Add(boxItem);
        }
        cursorPositionInListBox();
    }

    public void ptxb_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
    {
        // Walks from TextBox to StackPanel to ListBox through Parent links, so it only works for a
        // text box whose row has already been added to the list box.
        var lb = (((sender as System.Windows.Controls.TextBox)!).Parent as StackPanel)!.Parent as System.Windows.Controls.ListBox;     //　ボックスリストバー
        var sps = ((sender as System.Windows.Controls.TextBox)!).Parent as StackPanel;                              // スタックパネル
        int ind = lb!.Items.IndexOf(sps);
        int ed = lb.Items.Count;
        // Only an edit in the last row appends a new blank row: with 3 rows, typing in index 2
        // makes 4 rows, while typing in index 0 adds none.
        if (ind == ed - 1)          // 最終行が変更された。
        {
            inpListCtrl.inputListBox.Items.Add(makeOneStackPanel(true, System.Windows.Media.Brushes.LightBlue));      // 行追加
        }
    }
    private StackPanel setMytviOnStackPanel(myTreeviewItem mtvi, bool chckFlag = false)
    {
        System.Windows.Controls.TextBox? txbResult = null;
        var retstps = makeOneStackPanel(chckFlag, System.Windows.Media.Brushes.GreenYellow);        // スタックパネルにテキストボックス、チェックボックス作成
        foreach (var rt in retstps.Children)        // 作られテキストボックスを取得
        {
            if (rt is System.Windows.Controls.TextBox)
            {
                txbResult = rt as System.Windows.Controls.TextBox;
            }
        }

        if (txbResult != null)                      // テキストボックスセット
        {
            // The handler is detached while the text is set because the panel is not yet in the
            // list box, and ptxb_TextChanged needs the panel's list box parent.
            txbResult.TextChanged -= ptxb_TextChanged;                                // テキストボックスのイベント削除
            txbResult.Text = mtvi.textOfTextBlock;
            txbResult.TextChanged += ptxb_TextChanged;                                // テキストボックスのイベント付加
        }
        return retstps;
    }
    /// <summary>
    /// Builds one row with a check box followed by a text box; the helper methods find these by
    /// type. Each text box gets the key, mouse and text-change handlers that drive navigation and
    /// row appending.
    /// </summary>
    private StackPanel makeOneStackPanel(bool chckFlag, System.Windows.Media.Brush stackColor)
    {
        // チェックボックス作成
        var stps = new StackPanel();
        stps.Orientation = System.Windows.Controls.Orientation.Horizontal;
        var chBox = new System.Windows.Controls.CheckBox();
        chBox.Margin = new Thickness(4, 6, 4, 4);       // left, top,  right, bottom 
        chBox.IsChecked = chckFlag;
        stps.Children.Add(chBox);

        // テキストボックス作成、追加
        var txb = new System.Windows.Controls.TextBox();
        txb.FontSize = 14;
        txb.Height = 20;
        txb.Width = 248;
        txb.PreviewKeyDown += InputListControlFormTextBox_KeyDown;
        txb.PreviewMouseDown += InputListControlFormTextBox_MouseDown;
        txb.TextChanged += ptxb_TextChanged;
        stps.Children.Add(txb);


        stps.Background = stackColor;
        return stps;
    }

    private void InputListControlFormTextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
        // Up from the first row wraps to the last (with 4 rows, index 0 becomes 3), and Down from
        // the last row wraps to 0.
        if (e.Key == System.Windows.Input.Key.Up)
        {
            if (inpListCtrl.inputListBox.SelectedIndex > 0)
            {
                inpListCtrl.inputListBox.SelectedIndex -= 1;
            }
            else if (inpListCtrl.inputListBox.SelectedIndex == 0)
            {
                inpListCtrl.inputListBox.SelectedIndex = inpListCtrl.inputListBox.Items.Count - 1;
            }
            setTextBoxFocus();
        }
        else if (e.Key == System.Windows.Input.Key.Down)
        {
            if (inpListCtrl.inputListBox.SelectedIndex >= inpListCtrl.inputListBox.Items.Count - 1)
            {
                inpListCtrl.inputListBox.SelectedIndex = 0;
            }
            else
            {
                inpListCtrl.inputListBox.SelectedIndex += 1;
            }
            setTextBoxFocus();
        }
        else if (e.Key == System.Windows.Input.Key.C && Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control)
        {
            // Ctrl+C flips the check box of the selected row.
            toggleCheckBox();
            return;
        }
    }

    /// <summary>
    /// Moves keyboard focus into the text box of the selected row and relies on SelectedIndex
    /// pointing at a row.
    /// </summary>
    private void setTextBoxFocus()
    {
        var txbResult = getTextBoxFromStackPanel(inpListCtrl.inputListBox.Items[inpListCtrl.inputListBox.SelectedIndex]
            as System.Windows.Controls.StackPanel);
        txbResult!.Focus();

    }

    private void toggleCheckBox()
    {
        var chbResult = getCheckBoxFromStackPanel(inpListCtrl.inputListBox.Items[inpListCtrl.inputListBox.SelectedIndex]
            as System.Windows.Controls.StackPanel);
        chbResult!.IsChecked = !chbResult.IsChecked;

    }
    
    [ComVisible(true)]
    public System.Windows.Controls.TextBox? getTextBoxFromStackPanel(StackPanel pstackPanel)
    {
        System.Windows.Controls.TextBox? retResult = null;
        if ((pstackPanel == null) || (pstackPanel.Children == null) || (pstackPanel.Children.Count < 1))
        {
            return retResult;
        }
        foreach (var rt in pstackPanel.Children)        // 作られテキストボックスを取得
        {
            if (rt is System.Windows.Controls.TextBox)
            {
                retResult = rt as System.Windows.Controls.TextBox;
                break;
            }
        }
        return retResult;
    }
    [ComVisible(true)]
    public System.Windows.Controls.CheckBox? getCheckBoxFromStackPanel(StackPanel pstackPanel)
    {
        System.Windows.Controls.CheckBox? chbResult = null;
        if ((pstackPanel == null) || (pstackPanel.Children == null) || (pstackPanel.Children.Count < 1))
        {
            return chbResult;
        }
        foreach (var rt in pstackPanel.Children)        // 作られチェックボックスを取得
        {
            if (rt is System.Windows.Controls.CheckBox)
            {
                chbResult = rt as System.Windows.Controls.CheckBox;
                break;
            }
        }
        return chbResult;
    }
    private void InputListControlFormTextBox_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // Clicking a text box selects its row, so the arrow-key handler starts from the clicked
        // row.
        var stps = ((sender as System.Windows.Controls.TextBox)!).Parent as StackPanel;
        int ind = inpListCtrl.inputListBox.Items.IndexOf(stps);
        inpListCtrl.inputListBox.SelectedIndex = ind;
        (sender as System.Windows.Controls.TextBox)!.Focus();
    }
    private void InputListControlForm_Load(object sender, EventArgs e)
    {
        // Connects the hosted control's buttons, list box and title label to this form; the two
        // label handlers let the window be dragged by its title label.
        inpListCtrl.CancelButton.Click += CancelButton_Click;
        inpListCtrl.OkButton.Click += OkButton_Click;
        inpListCtrl.inputListBox.Loaded += inputListBox_Loaded;
        inpListCtrl.inputListLabel.MouseLeftButtonDown += inputListLabel_MouseLeftButtonDown;
        inpListCtrl.inputListLabel.MouseMove += inputListLabel_MouseMove;
        cursorPositionInListBox();
    }

    /// <summary>
    /// Gives the first row focus and, when nothing was selected yet, selects that row and sets the
    /// caret at the start of its text. Exceptions from a row without a text box are swallowed.
    /// </summary>
    private void cursorPositionInListBox()
    {
        if (inpListCtrl.inputListBox.Items.Count > 0)
        {
            var stps = (inpListCtrl.inputListBox.Items[0] as StackPanel);
            bool selCheck = false;
            if (inpListCtrl.inputListBox.SelectedIndex < 0) { selCheck = true; inpListCtrl.inputListBox.SelectedIndex = 0; }
            else selCheck = false;
            try
            {
                var tbxObj = getTextBoxFromStackPanel(stps!);
                stps!.Focus();
                tbxObj!.Focus();
                if (selCheck)
                    tbxObj.Select(0, 0);    // 始めからリスボ操作しても、文字列直接指定した後でないと、選択モードにならない。
                tbxObj!.Focus();
            }
            catch (Exception) { }
            // テキストボックスに入るキーボード操作を、複数の項目指定が出来る様にした。

            System.Windows.Forms.SendKeys.Send("{DOWN}");      // 一度カーソルをダウンアップする事で、始めからテキストボックスの内容をフォーカスした状態になる。
            System.Windows.Forms.SendKeys.Send("{UP}");

        }

    }

    private void OkButton_Click(object? sender, System.Windows.RoutedEventArgs e)
    {
        // The input mode chosen in the constructor decides how the rows become the callback's
        // list; an unrecognised mode calls nothing, and the window closes in every case.
        switch (inputmode)
        {
            case InputMode.List_Add_OneLine:
                addTreeViewFromListAndOneLine();
                break;
            case InputMode.Lines:
                addTreeViewFromInsertLines(inputpos);
                break;
            case InputMode.ChangeOneLine:        // 一行だけの編集
                changeTreeViewFromOneLine();
                break;
            default:
                break;
        }

        this.Close();
    }

    /// <summary>
    /// Uses only the first row: the callback gets a one-item list only when that row's text is
    /// non-empty and its box is checked; otherwise it is not called.
    /// </summary>
    private void changeTreeViewFromOneLine()
    {
        string txbResult = getTextBoxFromStackPanel(inpListCtrl.inputListBox.Items[0] as StackPanel)!.Text;
        bool chbResult = getCheckBoxFromStackPanel(inpListCtrl.inputListBox.Items[0] as StackPanel)!.IsChecked!.Value;
        if ((txbResult != null) && txbResult != "")
        {
            if (chbResult)
            {
                var stringList = new List<string>();
                stringList.Add(txbResult);
                inpStringList(stringList);                                   // コールバック
            }
        }

    }

    private void addTreeViewFromInsertLines(InputPositionName ipos)
    {
        addTreeViewFromListAndOneLine();
    }
    
    /// <summary>
    /// Produces one entry per row in list order: a checked row gives its text, and an unchecked row
    /// gives an empty string. For rows checked "a", unchecked "b" and checked "c", the callback
    /// receives ["a", "", "c"].
    /// </summary>
    private void addTreeViewFromListAndOneLine()
    {
        List<string> outputList = new List<string>();
        foreach ( System.Windows.Controls.StackPanel item in inpListCtrl.inputListBox.Items)
        {
            string txb = "";
            foreach (var item1 in item.Children)        // 各ラインから
            {
               if(item1 is System.Windows.Controls.CheckBox)
               {
                    // The check box is the first child, so leaving the loop here happens before
                    // the text is read and leaves txb empty.
                    if ((item1 as System.Windows.Controls.CheckBox)!.IsChecked != true)
                        break;
                    foreach (var item2 in item.Children)
                    {
                        if (item2 is System.Windows.Controls.TextBox)
                        {
                            txb = (item2 as System.Windows.Controls.TextBox)!.Text;
                        }
                    }
               }
            }
            outputList.Add(txb);                // 各行のテキストをリストに入れる。
        }
        inpStringList(outputList);                                   // コールバック
    }


    /// <summary>
    /// Screen position of the cursor at the previous drag step, used to work out how far the window
    /// should move.
    /// </summary>
    private System.Drawing.Point mousePoint;              // マウスの位置
    private void inputListLabel_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
    {
        // Moves the window by the cursor's travel since the last event: going from (100,100) to
        // (110,95) shifts the window 10 right and 5 up, and that new position becomes the
        // reference.
        if (e.LeftButton == MouseButtonState.Pressed)
        {
            // ウィンドウの位置をオフセット分ずらす
            this.Left = this.Left + (System.Windows.Forms.Cursor.Position.X - mousePoint.X);
            this.Top = this.Top + (System.Windows.Forms.Cursor.Position.Y - mousePoint.Y);
            mousePoint = new System.Drawing.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);        // マウス位置保存

        }
    }

    private void inputListLabel_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // Records where the press happened so the first MouseMove delta is measured from it.
        mousePoint = new System.Drawing.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);      // マウスポインターの上で左クリック

    }

    private void inputListBox_Loaded(object sender, System.Windows.RoutedEventArgs e)
    {
        // Hooks the list box's own KeyDown and places the initial focus once the list box has
        // loaded.
        inpListCtrl.inputListBox.KeyDown += inputListBox_KeyDown;
        cursorPositionInListBox();

    }

    private void inputListBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
        // Any key that reaches the list box itself sends focus back into the selected row's text
        // box; an empty list is skipped.
        if (inpListCtrl.inputListBox.Items.Count > 0)
        {
            setTextBoxFocus();
        }
    }

    private void CancelButton_Click(object? sender, System.Windows.RoutedEventArgs e)
    {
        this.Close();
    }

    public InputListControlForm_2()
    {
        InitializeComponent();
    }
}
