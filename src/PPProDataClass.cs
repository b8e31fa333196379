/*
 * Holds the name-extraction settings: four character-set strings and six string lists, loaded when
 * an instance is built. The default constructor reads an XML file under the user's Personal
 * folder, using its markSetTreeView and nameSetTreeView groups. Settings can be reloaded from a
 * WPF TreeView whose group titles match the XML element names. Every property setter merges new
 * input into the current value and never replaces it, so values only grow. Character strings keep
 * each character once, and lists keep each string once, sorted longest first. propertyAllClear is
 * the only way to shrink a value, and setDataFromTreeView can call it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace PPProLib_02
{
    /// 
    /// 基データファイルから操作データをロードして動作設定を実行するクラスです<br />
    /// 例としてロードファイル名、文字列系プロパティをSetする、表示値をGetするプロパティ処理を行っています
    /// 
    [ComVisible(true)]
    public class PPProDataClass
    {
        #region <保存領域>
        /// <summary>
        /// Each of the four character-set strings grows only through its property setter, which
        /// appends and drops repeated characters. It is null on a fresh instance until a value is
        /// loaded or cleared.
        /// </summary>
        private string _markCharacters;
        private string _markLinkCharacters;
        private string _addCharacters;
        /// <summary>
        /// Each of the six lists is created on its first set by setUniqListItem and is then kept
        /// free of duplicates and sorted longest first.
        /// </summary>
        private List<string> _forcedPickUpStrings;
        private List<string> _kansushiStrings;
        private List<string> _headRemovalStrings;
        private List<string> _removalMatchStrings;
        private List<string> _removalAllSameStrings;
        private string _removalCharacters;
        private List<string> _betweenNameAndMarkPairStrings;
        #endregion
        #region <ロード設定場所の記載>
        /// 
        /// 保存フォルダ名<br />
        /// 
        [ComVisible(true)]
        public static string xmlPath = "PPProLib";
        /// 
        /// 保存ファイル名<br />
        /// 
        [ComVisible(true)]
        public static string xmlFileName = "PPProSettingBaseData.xml";
        /// 
        /// 保存場所のシステムパスを取る<br />
        /// 
        [ComVisible(true)]
        public static string myDocFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        /// 
        /// 保存ファイル名とパスの結合<br />
        /// 
        [ComVisible(true)]
        public static string allPath = myDocFolder + @"\" + xmlPath;
        /// 
        /// 保存ファイル名とパスの結合<br />
        /// 
        [ComVisible(true)]
        public static string fileAllPath = allPath+ @"\" + xmlFileName;
        #endregion

        #region <プロパティ>
        /// 
        /// 全体初期化プロパティです。checkbox、textbox、は空設定をします。<br />
        /// 
        [ComVisible(true)]
        public void propertyAllClear()
        {
            // Strings become empty rather than null, so later setters append to an empty base.
            // Lists that already exist are emptied in place. Lists still null stay null until a
            // setter creates them.
            _markCharacters = "";
            _markLinkCharacters = "";
            _addCharacters = "";
            _removalCharacters = "";
            //
            if (this._forcedPickUpStrings != null)
                this._forcedPickUpStrings.Clear();
            //
            if (this._kansushiStrings != null)
                this._kansushiStrings.Clear();
            //
            if (this._headRemovalStrings != null)
                this._headRemovalStrings.Clear();
            //
            if (this._removalMatchStrings != null)
                this._removalMatchStrings.Clear();
            //
            if (this._removalAllSameStrings != null)
                this._removalAllSameStrings.Clear();
            //
            if (this._betweenNameAndMarkPairStrings != null)
                this._betweenNameAndMarkPairStrings.Clear();
        }
        #endregion

        #region <コンストラクタ・デバグ>
        /// 
        /// デフォルトコンストラクタでXMLからローディング<br />
        /// 
        public PPProDataClass()
        {
            // Loading runs inside the constructor, so every new instance reads the file system and
            // may show message boxes before it returns. Afterwards markCharacters is never null or
            // empty.
            readDataFromXML(fileAllPath);
        }

        /// 
        /// ファイルパスを指定してXMLをロードする<br />
        /// 
        /// 
        [ComVisible(true)]
        public void readDataFromXML(string filePath)
        {
            // Any exception is shown in a message box and swallowed, so the constructor still
            // completes. This covers malformed XML, or an item whose attribute or Text element is
            // absent. Items already applied before the failure stay applied.
            try
            {
                if (!System.IO.File.Exists(filePath))
                {
                    System.Windows.Forms.MessageBox.Show("基本設定ファイルが存在しません。" 
                        + Environment.NewLine
                        + "<基本設定>で「符号文字種」を設定してください。" 
                        + Environment.NewLine
                        + "とりあえず、符号文字種＝「０１２３４５６７８９」として処理します。",
                        "PPProLibrary");
                    // The setter merges, so this appends the ten full-width digits to the current
                    // value. On a fresh instance that value is null, which gives exactly the
                    // digits.
                    markCharacters = "０１２３４５６７８９";
                }
                else
                {
                    // XDocument.Load throws for malformed XML; the catch below handles it.
                    XDocument xdoc = XDocument.Load(filePath);
                    //全てのノードを取得
                    foreach (XElement xs in xdoc.Root.Elements())
                    {
                        // Only these two root children are read, and other root elements are
                        // ignored. Each of their children is one setting group whose element name
                        // picks the property.
                        if (xs.Name.LocalName == "markSetTreeView" || xs.Name.LocalName == "nameSetTreeView")
                        {
                            foreach(XElement xe in xs.Elements())
                            {
                                setItemDataFromXML(xe);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "予期しないエラー");
            }

            // This check runs after the try, so it also covers a file that loads but has no
            // enabled 符号文字種 item, and a load that failed partway.
            if ((markCharacters == null) || (markCharacters.Length < 1))
            {
                System.Windows.Forms.MessageBox.Show("符号文字種が設定されていません。"
                    + Environment.NewLine
                    + "<基本設定>で「符号文字種」を設定してください。"
                    + Environment.NewLine
                    + "とりあえず、符号文字種＝「０１２３４５６７８９」として処理します。",
                    "PPProLibrary");
                markCharacters = "０１２３４５６７８９";
            }
        }

        /// 
        /// デバック用のリストを表示する<br />
        /// 
        /// 
        [Conditional("DEBUG")]
        private void debugListDump(List<string> plStr)
        {
            // Because of Conditional("DEBUG"), calls to this method are removed wherever DEBUG
            // isn't defined, so its message boxes appear only in debug builds.
            if (plStr == null)
            {
                System.Windows.Forms.MessageBox.Show("debugListDump:null");
                return;
            }
            string dumpStr = "";
            foreach (string ss in plStr)
            {
                // Each entry is prefixed with a slash, for example ["a","b"] gives "/a/b".
                dumpStr = dumpStr + "/" + ss;
            }
            System.Windows.Forms.MessageBox.Show("debugListDump:" + dumpStr);
        }
        #endregion

        #region <プロパティをリロードする部分>
        /// 
        /// XMLをロードして各プロパティをセットする
        /// 
        /// 
        private void setItemDataFromXML(XElement xe)
        {
            //イメージ（flagOFF)で書かれてたら何もしない
            if (((string)xe.Attribute("uidOfImage")).Contains("flagOff"))
            {
                // A disabled group applies none of its items, whatever their own flags.
                return;
            }
            //
            foreach (XElement subXe in xe.Elements())
            {
                //イメージ（flagOFF)で書かれてたら何もしない
                if (!((string)(subXe.Attribute("uidOfImage"))).Contains("flagOff"))
                {
                    // The switch uses the group element's name, not the item's name, so every
                    // enabled item in a group feeds the same property. Only the item's child Text
                    // element is read. Unknown group names are ignored.
                    switch (xe.Name.LocalName)
                    {
                        case "符号文字種":
                            // Items are merged, not replaced. For example, two enabled items "０１"
                            // and "１２" leave markCharacters as "０１２".
                            markCharacters = subXe.Element("Text").Value;
                            break;
                        case "符号検索時連結文字種":
                            markLinkCharacters = subXe.Element("Text").Value;
                            break;
                        case "追加文字種":
                            addCharacters = subXe.Element("Text").Value;
                            break;
                        case "排除文字種":
                            removalCharacters = subXe.Element("Text").Value;
                            break;
                        case "強制抽出文字列":
                            // The single value is wrapped in a one-item list because the list
                            // setters merge a whole list into the stored one. Several enabled
                            // items therefore accumulate.
                            List<string> forcedPickUpStrings = new List<string>();
                            forcedPickUpStrings.Add(subXe.Element("Text").Value);
                            this.forcedPickUpStrings = forcedPickUpStrings;
                            break;
                        case "冠数詞文字列":
                            List<string> kansushiStrings = new List<string>();
                            kansushiStrings.Add(subXe.Element("Text").Value);
                            this.kansushiStrings = kansushiStrings;
                            break;
                        case "先頭切離文字列":
                            List<string> headRemovalStrings = new List<string>();
                            headRemovalStrings.Add(subXe.Element("Text").Value);
                            this.headRemovalStrings = headRemovalStrings;
                            break;
                        case "排除文字列":
                            List<string> removalMatchStrings = new List<string>();
                            removalMatchStrings.Add(subXe.Element("Text").Value);
                            this.removalMatchStrings = removalMatchStrings;
                            break;
                        case "完全一致排除文字列":
                            List<string> removalAllSameStrings = new List<string>();
                            removalAllSameStrings.Add(subXe.Element("Text").Value);
                            this.removalAllSameStrings = removalAllSameStrings;
                            break;
                        case "名称符号間ペア文字列":
                            List<string> betweenNameAndMarkPairStrings = new List<string>();
                            betweenNameAndMarkPairStrings.Add(subXe.Element("Text").Value);
                            this.betweenNameAndMarkPairStrings = betweenNameAndMarkPairStrings;
                            break;
                    }
                }
            }
        }

        /// 
        /// TreeViewからListにデータを取り出す<br />
        /// この段階で、指定された項目から、
        /// 文字列(markCharacters/markLinkCharacters/addCharacters/removalCharacters)
        /// 配列(forcedPickUpStrings/kansushiStrings/headRemovalStrings/removalMatchStrings/removalAllSameStrings/betweenNameAndMarkPairStrings)を
        /// ロードしなおします。
        /// ・プロパティを設定するので、繰り返し処理することを前提に用意しています。
        /// ・先にプロパティをクリアしたいときは propertyAllClearメソッドで初期化する
        /// 
        /// 
        [ComVisible(true)]
        public void setDataFromTreeView(TreeView trv, bool clr)
        {
            // With clr true every setting is emptied first. With false the tree's values are
            // merged into the current ones, such as those loaded from the XML. The Cast above
            // throws InvalidCastException if any root item isn't a myTreeviewItem.
            if (clr)
                propertyAllClear();
            //
            List<myTreeviewItem> RootList = trv.Items.Cast<myTreeviewItem>().ToList<myTreeviewItem>();
            foreach (myTreeviewItem mytr in RootList)
            {
                // This follows the same rule as the XML loader: a flagOff group is skipped, and
                // the group's title text chooses the property.
                if (!mytr.uidOfImage.Contains("flagOff"))
                {
                    string titleStr = mytr.textOfTextBlock;
                    switch (titleStr)
                    {
                        case "符号文字種":
                            foreach (myTreeviewItem item in mytr.Items)
                            {
                                if (!item.uidOfImage.Contains("flagOff"))
                                {
                                    // Each enabled child is merged in turn, so several enabled
                                    // children combine their characters instead of the last one
                                    // winning.
                                    this.markCharacters = item.textOfTextBlock;
                                }
                            }
                            break;
                        case "符号検索時連結文字種":
                            foreach (myTreeviewItem item in mytr.Items)
                            {
                                if (!item.uidOfImage.Contains("flagOff"))
                                {
                                    this.markLinkCharacters = item.textOfTextBlock;
                                }
                            }
                            break;
                        case "追加文字種":
                            foreach (myTreeviewItem item in mytr.Items)
                            {
                                if (!item.uidOfImage.Contains("flagOff"))
                                {
                                    this.addCharacters = item.textOfTextBlock;
                                }
                            }
                            break;
                        case "排除文字種":
                            foreach (myTreeviewItem item in mytr.Items)
                            {
                                if (!item.uidOfImage.Contains("flagOff"))
                                {
                                    this.removalCharacters = item.textOfTextBlock;
                                }
                            }
                            break;
                        case "強制抽出文字列":
                            foreach (myTreeviewItem item in mytr.Items)
                            {
                                if (!item.uidOfImage.Contains("flagOff"))
                                {
                                    // A fresh one-item list per enabled child lets the merging
                                    // setter add each child's text to the stored list.
                                    List<string> forcedPickUpStrings = new List<string>();
                                    forcedPickUpStrings.Add(item.textOfTextBlock);
                                    this.forcedPickUpStrings = forcedPickUpStrings;
                                }
                            }
                            break;
                        case "冠数詞文字列":
                            foreach (myTreeviewItem item in mytr.Items)
                            {
                                if (!item.uidOfImage.Contains("flagOff"))
                                {
                                    List<string> kansushiStrings = new List<string>();
                                    kansushiStrings.Add(item.textOfTextBlock);
                                    this.kansushiStrings = kansushiStrings;
                                }
                            }
                            break;
                        case "先頭切離文字列":
                            foreach (myTreeviewItem item in mytr.Items)
                            {
                                if (!item.uidOfImage.Contains("flagOff"))
                                {
                                    List<string> headRemovalStrings = new List<string>();
                                    headRemovalStrings.Add(item.textOfTextBlock);
                                    this.headRemovalStrings = headRemovalStrings;
                                }
                            }
                            break;
                        case "排除文字列":
                            foreach (myTreeviewItem item in mytr.Items)
                            {
                                if (!item.uidOfImage.Contains("flagOff"))
                                {
                                    List<string> removalMatchStrings = new List<string>();
                                    removalMatchStrings.Add(item.textOfTextBlock);
                                    this.removalMatchStrings = removalMatchStrings;
                                }
                            }
                            break;
                        case "完全一致排除文字列":
                            foreach (myTreeviewItem item in mytr.Items)
                            {
                                if (!item.uidOfImage.Contains("flagOff"))
                                {
                                    List<string> removalAllSameStrings = new List<string>();
                                    removalAllSameStrings.Add(item.textOfTextBlock);
                                    this.removalAllSameStrings = removalAllSameStrings;
                                }
                            }
                            break;
                        case "名称符号間ペア文字列":
                            foreach (myTreeviewItem item in mytr.Items)
                            {
                                if (!item.uidOfImage.Contains("flagOff"))
                                {
                                    List<string> betweenNameAndMarkPairStrings = new List<string>();
                                    betweenNameAndMarkPairStrings.Add(item.textOfTextBlock);
                                    this.betweenNameAndMarkPairStrings = betweenNameAndMarkPairStrings;
                                }
                            }
                            break;
                    }
                }
            }
        }
        #endregion
        #region <文字列配列系プロパティ>
        /// 
        /// 括弧と名称を対にして切除する文字列ペアのリストです。
        /// 
        [ComVisible(true)]
        public List<string> betweenNameAndMarkPairStrings
        {
            // Returns the stored list itself, so a caller that edits it bypasses the uniqueness
            // and ordering rules. The value is null until the first load or set.
            get { return _betweenNameAndMarkPairStrings; }
            // Merges value into the stored list rather than replacing it. Assigning null throws
            // inside setUniqListItem.
            set { setUniqListItem(ref _betweenNameAndMarkPairStrings, value); }
        }
        /// 
        /// 名称全体が完全に一致した場合に除外する文字列のリストです。
        /// 
        [ComVisible(true)]
        public List<string> removalAllSameStrings
        {
            // Like the other list properties, this returns the stored list and merges on set.
            get { return _removalAllSameStrings; }
            set { setUniqListItem(ref _removalAllSameStrings, value); }
        }
        /// 
        /// 名称の末尾に一致した場合に除外する文字列のリストです。
        /// 
        [ComVisible(true)]
        public List<string> removalMatchStrings
        {
            get { return _removalMatchStrings; }
            set { setUniqListItem(ref _removalMatchStrings, value); }
        }
        /// 
        /// 名称の先部に一致した場合に切除する文字列のリストです。
        /// 
        [ComVisible(true)]
        public List<string> headRemovalStrings
        {
            get { return _headRemovalStrings; }
            set { setUniqListItem(ref _headRemovalStrings, value); }
        }
        /// 
        /// 名称抽出の対象とする文字列リストです。
        /// 
        [ComVisible(true)]
        public List<string> forcedPickUpStrings
        {
            get { return _forcedPickUpStrings; }
            set { setUniqListItem(ref _forcedPickUpStrings, value); }
        }
        /// 
        /// 数字に続いている場合に切除する文字列のリストです。
        /// 
        [ComVisible(true)]
        public List<string> kansushiStrings
        {
            get { return _kansushiStrings; }
            set { setUniqListItem(ref _kansushiStrings, value); }
        }
        /// 
        /// 重複の無いリストにデータを追加するメソッドです。
        /// 長い順にソートされます<br />
        /// 
        /// <param name="org"></param>
        /// <param name="addList"></param>
        private void setUniqListItem(ref List<string> org, List<string> addList)
        {
            // The ref parameter lets the first call create the list and store it straight into the
            // backing field.
            if (org == null)
            {
                org = new List<string>();
            }
            // addList must not be null, or the foreach throws.
            foreach (string cStr in addList)
            {
                // Comparison is exact and case-sensitive, so a string already stored, from this
                // call or an earlier one, is never added twice.
                if (!org.Contains(cStr))
                {
                    org.Add(cStr);
                }
            }
            if (org.Count > 1)
            {
                // Longest first: ["長","部長","課"] becomes "部長" followed by the two one-character
                // strings. List.Sort is unstable, so the order among equal lengths is not
                // guaranteed. Code walking the list in order meets longer strings before shorter
                // ones.
                org.Sort((a, b) =>
                {
                    return b.Length - a.Length;
                });
            }        
        }
        #endregion
        #region <文字列系プロパティ>
        /// 
        /// 抽出すべき文字列を排除するための文字種です。
        /// 
        [ComVisible(true)]
        public string removalCharacters
        {
            // The setter appends characters that are not yet present and never removes any.
            // Assigning "" leaves a non-null value unchanged.
            get { return _removalCharacters; }
            set { _removalCharacters = setUniqCharacter(_removalCharacters, value);}
        }
        /// 
        /// 抽出すべき文字列を作るための文字種です。
        /// 
        [ComVisible(true)]
        public string addCharacters
        {
            get { return _addCharacters; }
            set { _addCharacters = setUniqCharacter(_addCharacters, value);}
        }
        /// 
        /// 取り出す対象とする文字種です。
        /// 
        [ComVisible(true)]
        public string markCharacters
        {
            // For example, setting "１２" on a current "０１" yields "０１２".
            get { return _markCharacters; }
            set { _markCharacters = setUniqCharacter(_markCharacters, value); }
        }
        /// 
        /// 符号検索時に連結する文字種です。
        /// 
        [ComVisible(true)]
        public string markLinkCharacters
        {
            get { return _markLinkCharacters; }
            set { _markLinkCharacters = setUniqCharacter(_markLinkCharacters, value); }
        }
        /// 
        /// 取り出す対象とする文字種に重複がないように登録し直して返します<br />
        /// 
        /// 
        /// 
        private string setUniqCharacter(string org, string addStr)
        {
            // Concatenating with a null org treats it as empty, so the first set on a fresh
            // instance simply de-duplicates addStr. A null addStr is likewise treated as empty.
            string orgStr = org + addStr;
            List<char> charList = orgStr.ToList<char>();
            // Distinct keeps the first occurrence of each character in order: "ＡＢ" + "ＢＣ" gives
            // "ＡＢＣ". Characters are compared as single UTF-16 units.
            IEnumerable<char> uniqueChars = charList.Distinct();
            string rtStr = "";
            foreach (char cc in uniqueChars)
            {
                rtStr = rtStr + cc;
            }
            return rtStr;
        }
        #endregion

    }
}
