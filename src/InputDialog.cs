/*
 * Shows a topmost Windows Forms window that hosts a WPF InputListControl through an ElementHost,
 * where the user edits rows that each pair a CheckBox with a TextBox. The constructor only stores
 * the callback and mode, and the hosted control is created in the Load handler, so setInputLine
 * and setInputList work only after the form has loaded. Typing in the last row appends a new blank
 * row, and forFormFit resizes the list, host and form after each change. On OK the rows are read
 * according to the InputMode and passed to the callback as strings. ListInputControl is a separate
 * user control with a label over a CheckedListBox.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using TextBox = System.Windows.Controls.TextBox;
using CheckBox = System.Windows.Controls.CheckBox;
using ListBox = System.Windows.Controls.ListBox;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using MouseEventHandler = System.Windows.Input.MouseEventHandler;

namespace PPProLib_02
{
    #region Input list transfer class

    /// <summary>
    /// COM-visible form whose handlers share four fields: inpListCtrl (the hosted control),
    /// inpStringList (the result callback), inputmode and inputpos.
    /// </summary>
    [ComVisible(true)]
    public class InputListControlForm : Form
    {
        /// <summary>
        /// iSList receives the collected strings when OK is pressed, imode selects which collection
        /// routine OkButton_Click runs, and ipos is kept in inputpos and passed on in
        /// InputMode.Lines.
        /// </summary>
        public InputListControlForm(Action<List<string>> iSList, InputMode imode, InputPositionName ipos = InputPositionName.末尾に追加)
        {
            InitializeComponent();
            inpStringList = iSList;
            inputmode = imode;
            inputpos = ipos;
        }

        /// <summary>
        /// 入力枠、一行分の準備
        /// </summary>
        /// <param name="title"></param>
        /// <param name="addLineCounter"></param>
        [ComVisible(true)]
        public void setInputLine(string title, int addLineCounter = 1)
        {
            // Clearing first makes each call replace the rows rather than add to them; with
            // addLineCounter 0 the list stays empty and cursorPositionInListBox then does nothing.
            inpListCtrl.inputListBox.Items.Clear();
            this.inpListCtrl.inputListLabel.Content = title;
            for (int cnt = 0; cnt < addLineCounter; cnt++)
            {
                // Blank rows are light blue and start checked, so their text is collected on OK
                // unless the user unchecks them.
                this.inpListCtrl.inputListBox.Items.Add(makeOneStackPanel(true, Brushes.LightBlue));
            }
            // Sizing runs once after all rows exist, so the height is computed from the final
            // count at 23 px per row.
            forFormFit();
            cursorPositionInListBox();
        }

        /// <summary>
        ///  入力枠、リスト爻の準備, 入力枠一行分の追加
        /// </summary>
        /// <param name="tviList"></param>
        /// <param name="title"></param>
        /// <param name="addCounter"></param>
        [ComVisible(true)]
        public void setInputList(List<myTreeviewItem> tviList, string title, int addCounter = 0)
        {
            inpListCtrl.inputListBox.Items.Clear();
            this.inpListCtrl.inputListLabel.Content = title;
            // With a null list only the addCounter blank rows are added.
            if (tviList == null)
            {
                //追加行のみ
                for (int cnt = 0; cnt < addCounter; cnt++)
                {
                    inpListCtrl.inputListBox.Items.Add(makeOneStackPanel(true, Brushes.LightBlue));
                }
                forFormFit();
                cursorPositionInListBox();
                return;
            }
            // Each given item becomes a green-yellow, checked row showing its textOfTextBlock, and
            // the addCounter blank rows follow after them.
            foreach (myTreeviewItem mtvi in tviList)
            {
                inpListCtrl.inputListBox.Items.Add(setMytviOnStackPanel(mtvi, true));
            }
            for (int cnt = 0; cnt < addCounter; cnt++) // add the one string line
            {
                System.Windows.Controls.StackPanel ostkp = makeOneStackPanel(true, Brushes.LightBlue);
                inpListCtrl.inputListBox.Items.Add(ostkp);
            }
            forFormFit();
            cursorPositionInListBox();
        }

        /// <summary>
        /// Attached as PreviewKeyDown to every row TextBox, so it runs before the TextBox's own key
        /// handling; Up and Down wrap around, e.g. with 3 rows Up on row 0 selects row 2 and Down
        /// on row 2 selects row 0.
        /// </summary>
        private void InputListControlFormTextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Up)
            {
                if (inpListCtrl.inputListBox.SelectedIndex > 0)     // 一番上より
                {
                    inpListCtrl.inputListBox.SelectedIndex--;
                }
                else if (inpListCtrl.inputListBox.SelectedIndex == 0)   // 一番上の時、一番下へ
                {
                    inpListCtrl.inputListBox.SelectedIndex = inpListCtrl.inputListBox.Items.Count - 1;
                }
                setTextBoxFocus();  // 変更行にフォーカスを取る
                return;
            }
            if (e.Key == Key.Down)
            {
                // With nothing selected (SelectedIndex -1) and at least one row, the else branch
                // increments to row 0.
                if (inpListCtrl.inputListBox.SelectedIndex >= inpListCtrl.inputListBox.Items.Count - 1)   // 一番下の時、一番上へ
                {
                    inpListCtrl.inputListBox.SelectedIndex = 0;
                }
                else
                {
                    inpListCtrl.inputListBox.SelectedIndex++;   // 一番下より
                }
                setTextBoxFocus();  // 変更行にフォーカスを取る
                return;
            }
            // Ctrl+C toggles the check box of the selected row.
            if (e.Key == Key.C && Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control)
            {
                toggleCheckBox();
                return;
            }
        }

        // CheckBoxの反転
        private void toggleCheckBox()
        {
            // Acts on the row at SelectedIndex, which the click and arrow handlers keep equal to
            // the edited row; an indeterminate (null) state stays null.
            CheckBox ckb = getCheckBoxFromStackPanel(inpListCtrl.inputListBox.Items[inpListCtrl.inputListBox.SelectedIndex] as StackPanel);
            ckb.IsChecked = (ckb.IsChecked == null) ? null : !ckb.IsChecked;
        }
        // 入力欄への移動
        private void setTextBoxFocus()
        {
            // Moves keyboard focus to the TextBox of the selected row, so the caret follows the
            // selection changed by the arrow keys.
            TextBox atxb = getTextBoxFromStackPanel(inpListCtrl.inputListBox.Items[inpListCtrl.inputListBox.SelectedIndex] as StackPanel);
            atxb.Focus();
        }

        // 入力欄で左クリック
        private void InputListControlFormTextBox_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The TextBox's parent StackPanel is the ListBox item itself, so its index in Items is
            // the row number; selecting it keeps SelectedIndex in step with the row being edited.
            StackPanel atp = (sender as TextBox).Parent as StackPanel;
            int cidx = inpListCtrl.inputListBox.Items.IndexOf(atp); //自分のインデックスを取得
            inpListCtrl.inputListBox.SelectedIndex = cidx;  //その行を選択行にする
            (sender as TextBox).Focus();  // 入力位置を取る
        }
        /// <summary>
        /// StackPanelによる入力枠ブロックを作る
        /// </summary>
        /// <param name="chckFlag"></param>
        /// <param name="stackColor"></param>
        /// <returns></returns>
        private System.Windows.Controls.StackPanel makeOneStackPanel(bool chckFlag, Brush stackColor)
        {
            // Builds one row with the CheckBox added before the TextBox; the get...FromStackPanel
            // helpers find them by type, not position. Every row TextBox gets the same three
            // handlers, which is how new rows join arrow navigation, click selection and automatic
            // growth.
            System.Windows.Controls.StackPanel stkp = new System.Windows.Controls.StackPanel();
            stkp.Orientation = System.Windows.Controls.Orientation.Horizontal;
            System.Windows.Controls.CheckBox ckb = new System.Windows.Controls.CheckBox();
            ckb.Margin = new System.Windows.Thickness(4, 6, 4, 4);
            ckb.IsChecked = chckFlag;
            stkp.Children.Add(ckb);
            System.Windows.Controls.TextBox atxb = new System.Windows.Controls.TextBox();
            atxb.FontSize = 14;
            atxb.Height = 20;
            atxb.Width = 248;
            atxb.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(InputListControlFormTextBox_KeyDown);
            atxb.PreviewMouseDown += new MouseButtonEventHandler(InputListControlFormTextBox_MouseDown);
            atxb.TextChanged += new TextChangedEventHandler(ptxb_TextChanged);
            stkp.Children.Add(atxb);
            stkp.Background = stackColor;

            return stkp;
        }
        /// <summary>
        /// myTreeviewItem型を入力欄にセットする
        /// </summary>
        /// <param name="mtvi"></param>
        /// <param name="chckFlag"></param>
        /// <returns></returns>
        private System.Windows.Controls.StackPanel setMytviOnStackPanel(myTreeviewItem mtvi, bool chckFlag = false)
        {
            System.Windows.Controls.TextBox atxb = null;

            System.Windows.Controls.StackPanel stkp = makeOneStackPanel(chckFlag, Brushes.GreenYellow);
            foreach (var itm in stkp.Children)
            {
                if (itm is System.Windows.Controls.TextBox)
                {
                    atxb = itm as System.Windows.Controls.TextBox;
                }
            }
            if (atxb != null)
            {
                // The row is not yet in the ListBox here, so ptxb_TextChanged could not find its
                // parent list or index; detaching the handler skips it for this one assignment.
                atxb.TextChanged -= ptxb_TextChanged;
                atxb.Text = mtvi.textOfTextBlock;
                atxb.TextChanged += ptxb_TextChanged;
            }

            return stkp;
        }

        /// <summary>
        /// Grows the list: any text change in the last row appends a fresh blank row. Example: with
        /// 3 rows, typing in row index 2 (2 == 3 - 1) adds row 3, while typing in row 0 adds
        /// nothing.
        /// </summary>
        [ComVisible(true)]
        public void ptxb_TextChanged(object sender, TextChangedEventArgs e)
        {
            // 画面を広げる処理
            ListBox lb = ((sender as TextBox).Parent as StackPanel).Parent as ListBox;
            StackPanel lbi = (sender as TextBox).Parent as StackPanel;
            int idx = lb.Items.IndexOf(lbi);
            int lcnt = lb.Items.Count;
            if (idx == lcnt-1 ) // idx = 0から始まる。
            {
                inpListCtrl.inputListBox.Items.Add(makeOneStackPanel(true, Brushes.LightBlue)); //入力枠を開く
                forFormFit();   // フォーム表示サイズ変更
            };

        }

        // フォーム表示
        private void InputListControlForm_Load(object sender, EventArgs e)
        {
            // The WPF control and its button handlers are created here, not in the constructor, so
            // inpListCtrl stays null until the form loads.
            inpListCtrl = new InputListControl();
            inpListCtrl.CancelButton.Click += new System.Windows.RoutedEventHandler(this.CancelButton_Click);
            inpListCtrl.OkButton.Click += new System.Windows.RoutedEventHandler(OkButton_Click);

            // Create an ElementHost control and add it to the form.
            inputListBoxSettingElementHost = new System.Windows.Forms.Integration.ElementHost();
            inputListBoxSettingElementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            inputListBoxSettingElementHost.Location = new System.Drawing.Point(0, 0);
            //ここで調整 staticにするとVsはうまく出すがほかが出なくなる
            inputListBoxSettingElementHost.Size = new System.Drawing.Size(284, 262);
            inputListBoxSettingElementHost.TabIndex = 0;
            inputListBoxSettingElementHost.Child = inpListCtrl;
            Controls.Add(this.inputListBoxSettingElementHost);
            TopMost = true;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            // イベント追加
            inpListCtrl.inputListBox.Loaded += new System.Windows.RoutedEventHandler(inputListBox_Loaded);
            // Pressing on the title label records a start point, and moving with the left button
            // held then drags the whole form.
            inpListCtrl.inputListLabel.MouseLeftButtonDown += new MouseButtonEventHandler(inputListLabel_MouseLeftButtonDown);
            inpListCtrl.inputListLabel.MouseMove += new MouseEventHandler(inputListLabel_MouseMove);
            forFormFit();   // フォーム表示サイズ変更
            cursorPositionInListBox();
        }

        // OKボタンが押されたら読み字オブジェクトを編集する
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            // List_Add_OneLine and Lines both send one string per row, empty for unchecked rows,
            // while ChangeOneLine sends at most one string from row 0; any other mode sends
            // nothing, and the form closes in every case.
            switch (inputmode)
            {
                case InputMode.List_Add_OneLine:
                    addTreeViewFromListAndOneLine();
                    break;
                case InputMode.Lines:
                    addTreeViewFromInsertLines(inputpos);
                    break;
                case InputMode.ChangeOneLine:
                    changeTreeViewFromOneLine();
                    break;
            }
            Close();
        }

        // StackPanelから入力欄TextBoxを取り出す
        [ComVisible(true)]
        public System.Windows.Controls.TextBox getTextBoxFromStackPanel(System.Windows.Controls.StackPanel pstackPanel)
        {
            // Returns the first TextBox child, or null when the panel is null, has no children or
            // holds no TextBox.
            System.Windows.Controls.TextBox ptxb = null;
            if (pstackPanel == null || pstackPanel.Children == null || pstackPanel.Children.Count < 1) return ptxb;
            foreach (var itm in pstackPanel.Children)
            {
                if (itm is System.Windows.Controls.TextBox)
                {
                    ptxb = itm as System.Windows.Controls.TextBox;
                    break;
                }
            }
            return ptxb;
        }
        // StackPanelから入力欄CheckBoxを取り出す
        [ComVisible(true)]
        public System.Windows.Controls.CheckBox getCheckBoxFromStackPanel(System.Windows.Controls.StackPanel pstackPanel)
        {
            // Returns the first CheckBox child, or null when the panel is null, has no children or
            // holds no CheckBox.
            System.Windows.Controls.CheckBox pckb = null;
            if (pstackPanel == null || pstackPanel.Children == null || pstackPanel.Children.Count < 1) return pckb;
            foreach (var itm in pstackPanel.Children)
            {
                if (itm is System.Windows.Controls.CheckBox)
                {
                    pckb = itm as System.Windows.Controls.CheckBox;
                    break;
                }
            }
            return pckb;
        }
        // 置き換え機能 inputListBox の0番より
        private void changeTreeViewFromOneLine()
        {
            // Reads row 0 only; row 0 must exist and its check box must be checked or unchecked,
            // since IsChecked.Value throws when it is null.
            string chstr = getTextBoxFromStackPanel(inpListCtrl.inputListBox.Items[0] as System.Windows.Controls.StackPanel).Text;
            bool chkflag = getCheckBoxFromStackPanel(inpListCtrl.inputListBox.Items[0] as System.Windows.Controls.StackPanel).IsChecked.Value;
            // An empty or unchecked row 0 leaves the callback uncalled, so the caller receives no
            // list at all in that case.
            if (chstr != null && chstr != "" && chkflag)
            {
                List<string> nlst = new List<string>();
                nlst.Add(chstr);
                this.inpStringList(nlst);
            }
        }

        // リスト追加機能 inputListBox からの追加
        private void addTreeViewFromInsertLines(InputPositionName ipos)
        {
            addTreeViewFromListAndOneLine();
        }

        // リスト追加機能 inputListBox からの追加
        private void addTreeViewFromListAndOneLine()
        {
            // 読み字編集へ
            List<String> nlst = new List<string>();
            // Every row adds exactly one entry so list positions match row positions. Example:
            // rows (checked "a"), (unchecked "b"), (checked "") give ["a", "", ""].
            foreach (System.Windows.Controls.StackPanel litm in inpListCtrl.inputListBox.Items)
            {
                string wk = "";
                foreach (var itmck in litm.Children)
                {
                    if (itmck is System.Windows.Controls.CheckBox)
                    {
                        if ((itmck as System.Windows.Controls.CheckBox).IsChecked == true)
                        {
                            foreach (var itm in litm.Children)
                            {
                                if (itm is System.Windows.Controls.TextBox)
                                {
                                    wk = (itm as System.Windows.Controls.TextBox).Text;
                                }
                            }
                        }
                    }
                }
                nlst.Add(wk);
            }
            this.inpStringList(nlst);
        }

        // FormをMouseで移動
        private void inputListLabel_MouseMove(object sender, MouseEventArgs e)
        {
            // Each move shifts the form by the cursor delta since the last recorded point and then
            // records the current point, so deltas never add up twice. Example: start (100,100),
            // cursor now at (110,95) moves the form 10 right and 5 up.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // 位置を移動する
                this.Left += System.Windows.Forms.Cursor.Position.X - mousePoint.X;
                this.Top += System.Windows.Forms.Cursor.Position.Y - mousePoint.Y;
                mousePoint = new System.Drawing.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
            }
        }
        // Formを移動する場合にマウスのドラッグ開始位置を取得
        private void inputListLabel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Screen coordinates from Cursor.Position are used, so the form moving under the
            // cursor does not distort the next delta.
            mousePoint = new System.Drawing.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
        }

        // インプットリストボックスのロード時イベント
        private void inputListBox_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // A key pressed while the ListBox itself has focus sends focus back to the selected
            // row's TextBox.
            inpListCtrl.inputListBox.KeyDown += inputListBox_KeyDown;
            forFormFit();
            cursorPositionInListBox();
        }
        private void inputListBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (inpListCtrl.inputListBox.Items.Count > 0)
            {
                setTextBoxFocus();  // 変更行にフォーカスを取る
            }
        }
        /// <summary>
        /// Closes without calling the callback, so the caller gets no list on cancel.
        /// </summary>
        private void CancelButton_Click(object sender = null, System.Windows.RoutedEventArgs e = null)
        {
            Close();
        }

        // row100
        // display form size setting 
        private void forFormFit()
        {

            // Rows are counted at 23 px each, and 50 is kept only when the ListBox is null.
            // Example: 10 rows give 230, under FormHeightMax 460, so the list is 260 high with the
            // scroll bar hidden; 25 rows give 575, so the list is capped at 490 and the scroll bar
            // shown.
            int inpListLnCnt = 50;   //ここでspListBoxの高さとsubmitボタンの設置について調整、子窓の縦幅決定に必要とされています。
            if (inpListCtrl.inputListBox != null)
            {
                inpListLnCnt = this.inpListCtrl.inputListBox.Items.Count * 23; // 高さはitemの行数から算定
            }
            //  inputListBoxのスクロールバー調整
            Border bdr = VisualTreeHelper.GetChild(this.inpListCtrl.inputListBox, 0) as System.Windows.Controls.Border;
            // The template's first visual child is taken as a Border wrapping the ScrollViewer; if
            // either cast fails, the scroll bar setting is simply skipped.
            if (bdr != null)
            {
                System.Windows.Controls.ScrollViewer scvr = bdr.Child as System.Windows.Controls.ScrollViewer;
                if (scvr != null)
                {
                    scvr.VerticalScrollBarVisibility = (inpListLnCnt > FormHeightMax) ? System.Windows.Controls.ScrollBarVisibility.Visible : System.Windows.Controls.ScrollBarVisibility.Hidden;
                }
            }
            inpListCtrl.inputListBox.Height = (inpListLnCnt > FormHeightMax) ? FormHeightMax + 30 : inpListLnCnt + 30; // もし高さなのであれば画面いっぱいにするために
            int apWd = (int)inpListCtrl.inputListStackPanel.ActualWidth;
            // The host width follows the WPF stack panel's measured width and its height grows
            // with the rows plus 210, while the form height stays fixed at FormHeightMax + 140,
            // i.e. 600.
            inputListBoxSettingElementHost.SetBounds(0, 0, apWd, inpListLnCnt + 210, System.Windows.Forms.BoundsSpecified.Size);

            int wformWd = apWd + 20;
            this.Width = wformWd;
            this.Height = FormHeightMax + 140;
            this.Text = "基本設定編集";
        }

        // selected row and cursor to the end of text in the TextBox
        private void cursorPositionInListBox()
        {
            // Only when nothing is selected does this select row 0 and put the caret at its start;
            // later calls keep the current selection so the caret is not moved. Focus goes to row
            // 0's TextBox first.
            if (inpListCtrl.inputListBox.Items.Count > 0)
            {
                System.Windows.Controls.StackPanel ptk = inpListCtrl.inputListBox.Items[0] as StackPanel;
                // get value SelectedIndex to keep the cursor position in TextBox
                bool firstFlag = false;
                if (inpListCtrl.inputListBox.SelectedIndex < 0)
                {
                    // set value SelectedIndex
                    firstFlag = true;
                    inpListCtrl.inputListBox.SelectedIndex = 0;
                }
                else
                {
                    // !! keep the cursor position in TextBox
                    // don't set value SelectedIndex
                    firstFlag = false;
                }
                // Any exception while focusing is caught and dropped so the key presses below
                // still run.
                try
                {
                    TextBox ptxb = getTextBoxFromStackPanel(ptk);
                    ptk.Focus();
                    ptxb.Focus();
                    if (firstFlag)
                    {
                        ptxb.Select(0, 0);
                    }
                    ptxb.Focus();
                }
                catch (Exception ex)
                {
                    string strc = ex.Message; // 無理やりVS2013対応
                }
                // Down then Up are queued to the active window; through the row key handler the
                // pair moves the selection away and back, leaving it unchanged while refocusing
                // the selected row's TextBox.
                System.Windows.Forms.SendKeys.Send("{DOWN}");// カーソルを一時的に下げて
                System.Windows.Forms.SendKeys.Send("{UP}");// 戻す
            }
        }
        #region Windows Form Designer generated code


        /// <summary>
        /// Created in the Load handler; forFormFit resets its size on each change.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost inputListBoxSettingElementHost;
        [ComVisible(true)]
        public InputListControl inpListCtrl;
        private Action<List<string>> inpStringList; // コールバック用関数名を入れるためのdelegate
        InputMode inputmode;  // InputMode 列挙型を格納
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private InputListControl inputListControl1;

        private InputPositionName inputpos;
        /// <summary>
        /// Height in px beyond which the list stops growing and scrolls; forFormFit also derives
        /// the fixed form height from it.
        /// </summary>
        private int FormHeightMax = 460;
        /// <summary>
        /// Last cursor position in screen coordinates during a label drag.
        /// </summary>
        private System.Drawing.Point mousePoint;
        #endregion

        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #region Windows フォーム デザイナーで生成されたコード
        /// <summary>
        /// ListControlFormに使われているすべてのリソースを消去する
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)//recover the process before being exited.
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// ListControlFormの初期化する
        /// 警告：このメソッドの内容はコードエディターを使って変更しないでください。
        /// </summary>
        private void InitializeComponent()//makeup the form.
        {
            this.SuspendLayout();
            // 
            // ListControlForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.GreenYellow;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "InputListControlForm";
            this.Text = "InputListControlForm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.InputListControlForm_Load);
            this.ResumeLayout(false);

        }

    }

    #endregion

    #region ListControl側
    /// <summary>
    /// Windows Forms user control that only builds a bold title label docked at the top and a
    /// CheckedListBox docked at the bottom; both are private fields.
    /// </summary>
    [ComVisible(true)] // wpf中で使うコントロール類は必要
    public class ListInputControl : System.Windows.Forms.UserControl
    {
        #region Windows フォーム デザイナーで生成されたコード

        private System.ComponentModel.IContainer components = null;
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.Windows.Forms.CheckedListBox inputCheckedListBox;
        private System.Windows.Forms.Label titleLabel;

        #endregion
        public ListInputControl()
        {
            InitializeComponent();
        }
        /// <summary> 
        /// ListControlFormに使われているすべてのリソースを消去する
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ListControlFormの初期化する
        /// 警告：このメソッドの内容はコードエディターを使って変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.inputCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // inputCheckedListBox
            // 
            this.inputCheckedListBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.inputCheckedListBox.Font = new System.Drawing.Font("ＭＳ 明朝", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.inputCheckedListBox.FormattingEnabled = true;
            this.inputCheckedListBox.Location = new System.Drawing.Point(0, 24);
            this.inputCheckedListBox.Name = "inputCheckedListBox";
            this.inputCheckedListBox.Size = new System.Drawing.Size(234, 130);
            this.inputCheckedListBox.TabIndex = 0;
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleLabel.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.titleLabel.Location = new System.Drawing.Point(0, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(76, 16);
            this.titleLabel.TabIndex = 1;
            this.titleLabel.Text = "タイトル";
            // 
            // ListInputControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.inputCheckedListBox);
            this.Name = "ListInputControl";
            this.Size = new System.Drawing.Size(234, 154);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
    #endregion

}
