/*
 * Shows extraction results in a tool window: a WPF tree whose root holds one child per
 * NameUnitClass entry, beside a rich text box. For the selected entry, the text box lists its
 * texts with a highlighted run, as long as the name, at each stored position. textDataDispOnForm
 * chooses the inputs, stores the text list and fills the tree through treeViewItem_TextDisp.
 * Selecting the first child there raises SelectedItemChanged, which renders that entry. The root's
 * context menu re-sorts the static nameUnitQueryList or shows its names as text, and each sort
 * rebuilds the tree and stores the new order back. The window closes when it loses focus and hands
 * its position and size to a save method on closing.
 */
using static PPProLib_02.NameWorkClass;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace PPProLib_02
{
    public partial class TextDataDispForm : Form
    {
        /// <summary>
        /// Filled by the Loaded handler and used only to place and size the window.
        /// </summary>
        Point initialPoint;
        int initialHeight;
        int initialWidth;

        public string pickupMark;
        public NameUnitClass nameUnit; // 検索等をするときの Unitクラス

        readonly HatchForm hatchForm;

        LinkedList<NameUnitClass> textDispPartsNameLinkedList;

        /// <summary>
        /// Static, so it is shared by every instance: a later form that finds it non-empty shows
        /// this list instead of the one passed in. It holds the order last shown by
        /// treeViewItem_TextDisp.
        /// </summary>
        public static List<NameUnitClass> nameUnitQueryList = null; // Sort 等で使用するリスト

        /// <summary>
        /// When non-null, these three fields take the place of the matching textDataDispOnForm
        /// arguments for a redisplay.
        /// </summary>
        public LinkedList<NameUnitClass> LastPartsNameLinkedList = null;
        public List<NameUnitClass.TargetTextDataClass> LastAllTargetTextDataList = null;
        /// <summary>
        /// Indexed by TextIndexOfTextList in SelectedItemChanged, so it must be set by
        /// textDataDispOnForm before a child item is selected.
        /// </summary>
        List<NameUnitClass.TargetTextDataClass> pAllTargetTextDataList;

        public string LastTargetMark = null;


        public TextDataDispForm(HatchForm htform, LinkedList<NameUnitClass> partsNameLinkedList)
        {
            InitializeComponent();

            // 自動成形の最初に Tree の最初(項目別に分けた形)を選択したことにを探索反応
            textDataDisp_UserControl1.TextDataTreeView.SelectedItemChanged += TextDataTreeView_SelectedItemChanged;

            // 初期化
            textDataDisp_UserControl1.Loaded += textDataDisp_UserControl1_Loaded;

            // Any loss of focus closes the form, which also raises FormClosing and saves the
            // window layout.
            Deactivate += TextDataDispForm_Deactivate;


            textDataDisp_UserControl1.TextDataTreeView.PreviewKeyDown += TextDataTreeView_PreviewKeyDown;

            this.hatchForm = htform;

            this.textDispPartsNameLinkedList = partsNameLinkedList;
        }

        /// <summary>
        /// Up and Down move the selection only among the siblings of the selected item and mark the
        /// key as handled. This keeps the TreeView's own navigation from stepping into or out of
        /// the root. At the first or last sibling, the key is swallowed without moving. Any
        /// failure, such as nothing being selected, is ignored.
        /// </summary>
        private void TextDataTreeView_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // キーボード入力時の Tree の制御
                TextDataTreeViewItem selecteAreadyItem = textDataDisp_UserControl1.TextDataTreeView.SelectedItem as TextDataTreeViewItem;

                ItemsControl itemsControl = System.Windows.Controls.ItemsControl.ItemsControlFromItemContainer(selecteAreadyItem);
                int index = itemsControl.Items.IndexOf(selecteAreadyItem);

                switch (e.Key)
                {
                    case System.Windows.Input.Key.Up:
                        if (index > 0) (itemsControl.Items[index - 1] as TextDataTreeViewItem).IsSelected = true;
                        e.Handled = true;
                        break;
                    case System.Windows.Input.Key.Down:
                        if (index < itemsControl.Items.Count - 1) (itemsControl.Items[index + 1] as TextDataTreeViewItem).IsSelected = true;
                        e.Handled = true;
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Form からのフォーカスがはずれたときの処理
        /// </summary>
        private void TextDataDispForm_Deactivate(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Form 初期化時処理
        /// </summary>
        private void textDataDisp_UserControl1_Loaded(object sender, RoutedEventArgs e)
        {
            // Point here is System.Windows.Point with double coordinates, hence the Int32 casts
            // below, which drop any fraction.
            textDataDisp_UserControl1.TextDataDispDesignSetFromXML(out initialPoint, out initialHeight, out initialWidth);

            this.Left = (Int32)initialPoint.X;
            this.Top = (Int32)initialPoint.Y;

            this.Height = initialHeight;
            this.Width = initialWidth;
        }

        /// <summary>
        /// Tree 部分の選択を変更したときのイベント
        /// 選択情報を一致させながら進める
        /// </summary>
        private void TextDataTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Selecting the root item makes the cast to TextDataTreeViewItem yield null, so the
            // catch leaves the document empty. The finally block then gives the root its menu.
            try
            {
                textDataDisp_UserControl1.TextDataFlowDocument.Blocks.Clear();


                var textIndexAndNameIndexList = (textDataDisp_UserControl1.TextDataTreeView.SelectedItem as TextDataTreeViewItem).TextDataNUC.TextIndexAndNameIndexList;

                string befFileTitle = null;
                string befPath = null;
                string fileTitle;
                string path;
                string viewPath;

                // A heading paragraph is written only when the file title or path differs from the
                // previous entry's, so consecutive hits from one file share one heading. For
                // entries pointing into files A, A, B, the output is heading A, text, text,
                // heading B, text.
                foreach (NameUnitClass.TextIndexAndNameIndexClass p in textIndexAndNameIndexList)
                {
                    fileTitle = pAllTargetTextDataList[p.TextIndexOfTextList].fileTitle;
                    path = pAllTargetTextDataList[p.TextIndexOfTextList].fileAllPath ?? "";
                    viewPath = "";

                    if (befFileTitle != fileTitle || befPath != path)
                    {
                        // A null or empty path, read above as "", marks text without a file and is
                        // shown as {内部}.
                        if (path == "")
                        {
                            viewPath = "{内部}";
                        }
                        else
                        {
                            viewPath = fileTitle + Environment.NewLine + "[" + path + "]";
                        }

                        Paragraph pPara = new Paragraph();
                        pPara.Background = new SolidColorBrush(System.Windows.Media.Colors.LightBlue);
                        pPara.FontSize = 20;
                        pPara.Inlines.Add(viewPath);
                        textDataDisp_UserControl1.TextDataFlowDocument.Blocks.Add(pPara);
                    }

                    befFileTitle = fileTitle;
                    befPath = path;

                    // Highlighted runs use font size 20 and the rest of the text uses 18. The
                    // highlight length is the selected name's character count.
                    textDataDisp_UserControl1.TextDataFlowDocument.Blocks.Add(setPartsColor(pAllTargetTextDataList[p.TextIndexOfTextList].pickUpText, p.NameIndexGroupOfText, (textDataDisp_UserControl1.TextDataTreeView.SelectedItem as TextDataTreeViewItem).TextDataNUC.NameStr.Length, Brushes.LightGreen, 20, 18));
                }

                textDataDisp_UserControl1.TextDataRichTextBox.ScrollToHome();

            }
            catch (Exception)
            {
                textDataDisp_UserControl1.TextDataFlowDocument.Blocks.Clear();
            }
            finally
            {
                // The sort menu lives on the root only while the root is selected. Choosing a
                // child clears its parent's menu, and selecting the root again builds a new one.
                if (textDataDisp_UserControl1.TextDataTreeView.SelectedItem is TextDataTreeViewItem)
                {
                    TextDataTreeViewItem sl = textDataDisp_UserControl1.TextDataTreeView.SelectedItem as TextDataTreeViewItem;
                    (sl.Parent as TreeViewItem).ContextMenu = null;
                }
                else
                {
                    // 第一階層で 右クリックした時のコンテキストメニュー設定
                    TreeViewItem sl = textDataDisp_UserControl1.TextDataTreeView.SelectedItem as TreeViewItem;
                    if (sl.ContextMenu == null)
                    {
                        sl.ContextMenu = setContextMenuOfRootItem();
                    }
                }
            }
        }


        /// <summary>
        /// 表示色を、対象のマッチした文字に割り当てる。
        /// 色を変更する文字列を含む entire 文字列を配列群にしてパラグラフにして返す
        /// </summary>
        /// <param name="pStr">色変更する entire 文字列</param>
        /// <param name="pIntGroup">変更する文字列を、entire 内の位置情報</param>
        /// <param name="pColorLen">対象文字列の長さ</param>
        /// <param name="pColor">色</param>
        System.Windows.Documents.Paragraph setPartsColor(string pStr, IEnumerable<int> pIntGroup, int pColorLen, Brush pColor, int pColorFontSize, int pAllFontSize)
        {
            // Requires pIntGroup to be ascending and non-overlapping, each index plus pColorLen
            // inside pStr. Otherwise Substring throws, and the caller's catch clears the document.
            // For "abcXYdefXYg" with positions {3, 8} and length 2, the runs are "abc", "XY"
            // (colored), "def", "XY" (colored), "g".
            Paragraph pPara = new Paragraph();
            pPara.FontFamily = new System.Windows.Media.FontFamily("ＭＳ Ｐ明朝"); // パラグラフ表示モードのためにフォントが崩れないように設定
            // Line height is the body size plus 4, so 22 for the 18 passed by the caller.
            pPara.LineHeight = pAllFontSize + 4;
            pPara.FontSize = pAllFontSize; // パラグラフ表示モードのためにフォントサイズは大きめに


            int nextIndex = 0;
            string strBeforeParts;
            string str3Parts;

            // パラグラフ表示モードで処理
            // （３）全ての対象文字列を処理し終えたときに対象文字の後半を出力する
            //          前半 + 対象文字列 + 後半 => まとめて Paragraph
            // （２）色を付ける文字列までを出力する
            //          前半
            // （１）対象文字列を出力する
            foreach (int indexOfpStr in pIntGroup)
            {
                // （２）
                strBeforeParts = pStr.Substring(nextIndex, indexOfpStr - nextIndex);

                // （１）
                str3Parts = pStr.Substring(indexOfpStr, pColorLen);

                pPara.Inlines.Add(new Run(strBeforeParts));
                pPara.Inlines.Add(new Run(str3Parts) { Background = pColor, FontSize = pColorFontSize }); // 色の設定
                // The next plain run starts right after the colored part, so text between hits is
                // neither repeated nor skipped.
                nextIndex = indexOfpStr + pColorLen;
            }

            // （３）
            pPara.Inlines.Add(new Run(pStr.Substring(nextIndex, pStr.Length - nextIndex)));

            return pPara;
        }

        /// <param name="targetMark">タイトル部分を変更する場合に入力</param>
        public void textDataDispOnForm(string targetMark, LinkedList<NameUnitClass> partsNameLinkedList, List<NameUnitClass.TargetTextDataClass> allTargetTextDataList)
        {
            try
            {
                // pickupMark keeps the argument unless LastTargetMark replaces it below.
                pickupMark = targetMark;

                // 再表示用の検索式 / 対象文字データあるならば
                if (LastPartsNameLinkedList != null)
                {
                    partsNameLinkedList = LastPartsNameLinkedList;
                }

                if (LastAllTargetTextDataList != null)
                {
                    allTargetTextDataList = LastAllTargetTextDataList;
                }

                if (LastTargetMark != null)
                {
                    targetMark = LastTargetMark;

                    pickupMark = LastTargetMark;
                }


                // SelectedItemChanged イベント内でも使いたいから、メンバ変数に挿入 2017/04/30
                pAllTargetTextDataList = allTargetTextDataList;


                // 左端が抜き出し要素の文字数。右下のタブ部分は抜きだした件数
                TreeViewItem rootTreeViewItem = textDataDisp_UserControl1.TextDataTreeView.Items[0] as TreeViewItem;
                // The root header shows the mark actually used, which is LastTargetMark whenever
                // that is set.
                rootTreeViewItem.Header = targetMark; // 2017/04/24 引数よりさらに前に処理されたものかどうか調査。つまり、ターゲットワードが書き換わったかどうか

                // ソート後（ソートしていないならソート前）のリストが存在すれば
                if ((nameUnitQueryList == null) || (nameUnitQueryList.Count < 1))
                {
                    // ソートされていないとき（抽出直後）
                    treeViewItem_TextDisp(rootTreeViewItem, partsNameLinkedList);
                }
                else
                {
                    // ソートリストが存在するときはそちらを使う
                    treeViewItem_TextDisp(rootTreeViewItem, nameUnitQueryList);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds a fresh menu each time. Six items re-sort the tree by name text, by count or by
        /// name length, in each direction. After a separator, two items output the names, with or
        /// without counts, one per line.
        /// </summary>
        System.Windows.Controls.ContextMenu setContextMenuOfRootItem()
        {
            System.Windows.Controls.ContextMenu addControlsContextMenu = new System.Windows.Controls.ContextMenu();

            // 名称　昇順ソート
            System.Windows.Controls.MenuItem pmi1 = new System.Windows.Controls.MenuItem();
            pmi1.Header = "名称－昇順ソート";
            pmi1.Click += Pmi1_Click;
            addControlsContextMenu.Items.Add(pmi1);

            // 名称　降順ソート
            System.Windows.Controls.MenuItem pmi2 = new System.Windows.Controls.MenuItem();
            pmi2.Header = "名称－降順ソート";
            pmi2.Click += Pmi2_Click;
            addControlsContextMenu.Items.Add(pmi2);

            // 重複数　昇順ソート
            System.Windows.Controls.MenuItem pmi3 = new System.Windows.Controls.MenuItem();
            pmi3.Header = "名称カウント数－昇順ソート";
            pmi3.Click += Pmi3_Click;
            addControlsContextMenu.Items.Add(pmi3);

            // 重複数　降順ソート
            System.Windows.Controls.MenuItem pmi4 = new System.Windows.Controls.MenuItem();
            pmi4.Header = "名称カウント数－降順ソート";
            pmi4.Click += Pmi4_Click;
            addControlsContextMenu.Items.Add(pmi4);

            // 文字数　昇順ソート
            System.Windows.Controls.MenuItem pmi7 = new System.Windows.Controls.MenuItem();
            pmi7.Header = "名称文字数－昇順ソート";
            pmi7.Click += pmi7_Click;
            addControlsContextMenu.Items.Add(pmi7);

            // 文字数　降順ソート
            System.Windows.Controls.MenuItem pmi8 = new System.Windows.Controls.MenuItem();
            pmi8.Header = "名称文字数－降順ソート";
            pmi8.Click += pmi8_Click;
            addControlsContextMenu.Items.Add(pmi8);

            addControlsContextMenu.Items.Add(new Separator());

            // 抽出文字列を改行区切りして出力する
            System.Windows.Controls.MenuItem pmi5 = new System.Windows.Controls.MenuItem();
            pmi5.Header = "抽出名称：リスト出力";
            pmi5.Click += Pmi5_Click;
            addControlsContextMenu.Items.Add(pmi5);

            // 抽出文字列と重複数を改行区切りして出力する
            System.Windows.Controls.MenuItem pmi6 = new System.Windows.Controls.MenuItem();
            pmi6.Header = "抽出名称＋カウント数：リスト出力";
            pmi6.Click += Pmi6_Click;
            addControlsContextMenu.Items.Add(pmi6);

            return addControlsContextMenu;
        }

        /// <summary>
        /// Each sort starts from nameUnitQueryList as last displayed, and OrderBy is stable.
        /// Sorting by count after sorting by name therefore keeps equal-count names in name order.
        /// </summary>
        private void pmi8_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TreeViewItem rootTreeViewItem = textDataDisp_UserControl1.TextDataTreeView.Items[0] as TreeViewItem;

                // The deferred query is enumerated inside treeViewItem_TextDisp before that method
                // replaces nameUnitQueryList, so it reads the old order.
                var quary = from NameUnitClass pNUC in nameUnitQueryList
                            orderby pNUC.NameStr.Length descending
                            select pNUC;

                treeViewItem_TextDisp(rootTreeViewItem, quary);
            }
            catch (Exception)
            {
            }
        }

        private void pmi7_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TreeViewItem rootTreeViewItem = textDataDisp_UserControl1.TextDataTreeView.Items[0] as TreeViewItem;

                var quary = from NameUnitClass pNUC in nameUnitQueryList
                            orderby pNUC.NameStr.Length ascending
                            select pNUC;

                treeViewItem_TextDisp(rootTreeViewItem, quary);
            }
            catch (Exception)
            {
            }
        }

        private void Pmi6_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string str = "";
                foreach (var pNUC in nameUnitQueryList)
                {
                    // Each line is the name parts joined by spaces, a tab, then the count, such as
                    // "a b\t3".
                    str = str + String.Join(" ", pNUC.NameStr) + "\t" + pNUC.NameCount + System.Environment.NewLine;
                }

                // ダイアログで結果表示
                TextDataDisp_UserControl.DoSendMessage(str);
            }
            catch (Exception)
            {
            }
        }

        private void Pmi5_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string str = "";
                foreach (var pNUC in nameUnitQueryList)
                {
                    // Same output as the counted list, but without the tab and count.
                    str = str + String.Join(" ", pNUC.NameStr) + System.Environment.NewLine;
                }

                // ダイアログで結果表示
                TextDataDisp_UserControl.DoSendMessage(str);
            }
            catch (Exception)
            {
            }
        }

        private void Pmi4_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TreeViewItem rootTreeViewItem = textDataDisp_UserControl1.TextDataTreeView.Items[0] as TreeViewItem;

                var quary = from NameUnitClass pNUC in nameUnitQueryList
                            orderby pNUC.NameCount descending
                            select pNUC;

                treeViewItem_TextDisp(rootTreeViewItem, quary);
            }
            catch (Exception)
            {
            }
        }

        private void Pmi3_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TreeViewItem rootTreeViewItem = textDataDisp_UserControl1.TextDataTreeView.Items[0] as TreeViewItem;

                var quary = from NameUnitClass pNUC in nameUnitQueryList
                            orderby pNUC.NameCount ascending
                            select pNUC;

                treeViewItem_TextDisp(rootTreeViewItem, quary);
            }
            catch (Exception)
            {
            }
        }

        private void Pmi2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TreeViewItem rootTreeViewItem = textDataDisp_UserControl1.TextDataTreeView.Items[0] as TreeViewItem;

                // Names are compared as the space-joined string shown in the tree header, not part
                // by part.
                var quary = from NameUnitClass pNUC in nameUnitQueryList
                            orderby String.Join(" ", pNUC.NameStr) descending
                            select pNUC;

                treeViewItem_TextDisp(rootTreeViewItem, quary);
            }
            catch (Exception)
            {
            }
        }

        private void Pmi1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TreeViewItem rootTreeViewItem = textDataDisp_UserControl1.TextDataTreeView.Items[0] as TreeViewItem;

                var quary = from NameUnitClass pNUC in nameUnitQueryList
                            orderby String.Join(" ", pNUC.NameStr) ascending
                            select pNUC;

                treeViewItem_TextDisp(rootTreeViewItem, quary);
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Rebuilds the root's children in the order given, with headers such as "a b {3}". It then
        /// selects the first child, which raises SelectedItemChanged and renders its texts. With an
        /// empty sequence, the first-child lookup throws before nameUnitQueryList is replaced, so
        /// the previous order stays.
        /// </summary>
        void treeViewItem_TextDisp(TreeViewItem topTreeViewItem, IEnumerable<NameUnitClass> sortQuery)
        {
            topTreeViewItem.Items.Clear();

            List<NameUnitClass> afterNUCList = new List<NameUnitClass>();

            foreach (var pNUC in sortQuery)
            {
                string head = String.Join(" ", pNUC.NameStr);
                string headAndNameCount = head + " {" + pNUC.NameCount + "}";

                TextDataTreeViewItem item1 = new TextDataTreeViewItem(pNUC);

                item1.Header = headAndNameCount;
                topTreeViewItem.Items.Add(item1);

                // The order is collected here because the incoming sequence may be a deferred
                // query over the list being replaced.
                afterNUCList.Add(pNUC);
            }

            topTreeViewItem.IsExpanded = true;
            (topTreeViewItem.Items[0] as TextDataTreeViewItem).IsSelected = true;

            // メニューによるソートを行ったとき
            nameUnitQueryList = afterNUCList;
        }

        private void TextDataDispForm_FormClosing(object sender, FormClosingEventArgs e)
        {
                // Passes the current position and size to TextDataDispDesignSaveToXML, the
                // counterpart of the call in the Loaded handler.
                textDataDisp_UserControl1.TextDataDispDesignSaveToXML(new Point(this.Left, this.Top), this.Height, this.Width);
        }
    }

    /// <summary>
    /// Tree item that carries the NameUnitClass it shows, so selection handlers can reach the
    /// entry's texts and positions.
    /// </summary>
    public class TextDataTreeViewItem : System.Windows.Controls.TreeViewItem
    {
        public NameUnitClass TextDataNUC;

        public TextDataTreeViewItem(NameUnitClass nuc)
        {
            TextDataNUC = nuc;
        }
    }


    public partial class UserControl_AboutBox : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UserControl_AboutBox()
        {
            InitializeComponent();
        }
    }

    public partial class UserControl_AboutBox_Form : Form
    {
        public UserControl_AboutBox_Form()
        {
            InitializeComponent();

            // バージョン取得
            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName assemblyName = myAssembly.GetName();
            // The version comes from the executing assembly's name, not from a version attribute.
            userControl_AboutBox1.versionLabel.Content = assemblyName.Version.ToString();

            // 製品名を取り出す
            object[] atts = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false);
            // Each literal default is used only when the executing assembly has no matching
            // attribute.
            string product = "ＰＰＰｒｏＬｉｂｒａｒｙ";
            if ((atts != null) && (atts.Length > 0))
                product = ((System.Reflection.AssemblyProductAttribute)atts[0]).Product;
            userControl_AboutBox1.appliNameLabel.Content = product;

            // 製品に付けられた著作権情報を取り出す
            atts = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), false);
            string copyright = "A.Sample";
            if ((atts != null) && (atts.Length > 0))
                copyright = ((System.Reflection.AssemblyCopyrightAttribute)atts[0]).Copyright;
            userControl_AboutBox1.copyrightLabel.Content = copyright;

            // 製品の会社名を取り出す
            atts = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCompanyAttribute), false);
            string company = "Example Works";
            if ((atts != null) && (atts.Length > 0))
                company = ((System.Reflection.AssemblyCompanyAttribute)atts[0]).Company;
            userControl_AboutBox1.orgNameLabel.Content = company;

            // 製品の説明を取り出す
            System.Reflection.AssemblyDescriptionAttribute aDescript = (System.Reflection.AssemblyDescriptionAttribute)System.Reflection.AssemblyDescriptionAttribute.GetCustomAttribute(System.Reflection.Assembly.GetExecutingAssembly(), typeof(System.Reflection.AssemblyDescriptionAttribute));
            // Read through the static Attribute.GetCustomAttribute, which returns one instance
            // rather than an array as the calls above do.
            userControl_AboutBox1.appliNoteText.Text = aDescript.Description;

        }
    }
}
