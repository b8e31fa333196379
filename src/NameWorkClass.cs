/*
 * Collects the names that stand next to the TargetMark string in the text of TargetInternalText
 * and in external Word or text files, then hands them out one at a time under keyboard control.
 * getName runs listupName on a pool task, which splits each source into lines; pickUpNameFromText
 * finds each mark with getmarkTopIndexInText, lets pickUpNameClass read the name that ends before
 * it, and stores it through the AddName_AllPath_TitleToLast setter into PartsNameLinkedList, where
 * a repeated name only raises its count. poppedName starts that extraction on its first read; on
 * later reads it pumps messages until hatchControl1_PreviewKeyUp sets KeyMode, then moves the
 * shared cursor PartsNameLinkedListNode. threadEndFlag is read both as a stop request and as the
 * sign that extraction has finished, and EndingSet stops and waits for the task, hands the list to
 * the text display form and resets all state for the next run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using System.Reflection;

namespace PPProLib_02
{
    [ComVisible(true)]
    public class NameWorkClass
    {
        /// <summary>
        /// 氏名リストのリンクポインタ
        /// </summary>
        LinkedListNode<NameUnitClass> PartsNameLinkedListNode = null;
        #region プロパティ(NameWorkクラス)
        /// <summary>
        /// 氏名リストのポインタ
        /// </summary>
        public int PartsNameListIndex { get; set; }     //氏名リストのポインタ
        /// <summary>
        /// One node per distinct name, in the order the names were first found. The extraction task
        /// appends to it through AddName_AllPath_TitleToLast while poppedName reads it on the
        /// calling thread, and ClearNameList replaces it with a new instance.
        /// </summary>
        [ComVisible(true)]
        LinkedList<NameUnitClass> PartsNameLinkedList = new LinkedList<NameUnitClass>(); //部品氏名のリスト
        private string _TargetInternalText;
        /// <summary>
        /// Text that pickUpNameFromInternalText splits into lines and searches for the mark.
        /// </summary>
        public string TargetInternalText
        {
            get { return _TargetInternalText; }
            set { _TargetInternalText = value; }
        }
        private List<string> _TargetExternalFileList;
        public List<string> TargetExternalFileList
        {
            set { _TargetExternalFileList = value; }
        }
        private string _TargetMark;
        /// <summary>
        /// The string searched for in every line; getmarkTopIndexInText and the skip arithmetic in
        /// pickUpNameFromText use its Length, so it must be set before extraction starts.
        /// </summary>
        public string TargetMark
        {
            get { return _TargetMark; }
            set
            {
                _TargetMark = value;
            }
        }
        HatchForm hForm;
        /// <summary>
        /// Text display form; it exists only while TextDispSelectCheckBox is checked, and the
        /// AddName_AllPath_TitleToLast setter records source lines in AllTargetTextDataList only
        /// while it is not null.
        /// </summary>
        TextDataDispForm tddForm;
        #endregion

        #region フィールドメンバ(NameWorkクラス)
        #region データファイルより読み込み
        public string markCharacters;         //前後を※□◆と認定する文字
        public string markLinkCharacters;     //__&の前後も□と認定する文字
        public string addCharacters;          //付帯情報として取得する文字
        public List<string> forcedPickUpStrings;  //強制的に□と認定する文字
        public List<string> kansushiStrings;      //付帯情報の記号リスト
        public List<string> headRemovalStrings;   //熟語の頭から字句を抜く
        public List<string> removalMatchStrings;  //熟語のどこにあっても１字句まで削除する
        public List<string> removalAllSameStrings; //熟語のどこにあっても完全一致のみ削除する
        public string removalCharacters; //熟語のどこにあっても１字句まで削除する
        public List<string> betweenNameAndMarkPairStrings; //名前と認識する字句ペア
        #endregion

        /// <summary>
        /// Set on every key release over hatchControl1 and not read here.
        /// </summary>
        public bool LostFocusByKey = false;
        /// <summary>
        /// True only while poppedName is waiting for a key, so hatchControl1_PreviewKeyUp changes
        /// KeyMode only during that wait.
        /// </summary>
        bool KeyCheckFlag = false;
        public KeyModeType KeyMode = KeyModeType.Nothing; //１ならNext、２ならBack、３で先頭部、４で後方端、－１ならFixed、－２ならDelete、そして、－３なら強制end

        /// <summary>
        /// False until the first read of poppedName has started the extraction; EndingSet sets it
        /// back so the next read starts a fresh run.
        /// </summary>
        bool initialSetFinished = false;    // 名前リストの読み込みが終わってる？

        public enum KeyModeType //キー入力の区分
        {
            Nothing = 0,
            NextItem = 1,
            BackItem = 2,
            BottomEdge = 3,
            TopEdge = 4,
            FixedItem = -1,
            DeleteItem = -2,
            ForcedEnd = -3,
            SearchEnd = -4
        }

        /// <summary>
        /// スレッド停止指示：true：停止指示あり、false：停止指示なし
        /// </summary>
        public bool threadEndFlag = false;

        /// <summary>
        /// 実行中の氏名抽出。EndingSetはこれを止めて終わるのを待ち、nullにする。
        /// </summary>
        Task listupTask = null;

        #endregion

        #region コンストラクタ(NameWorkクラス)
        /// <summary>
        /// Takes every mark and removal setting from hForm.hatchControl1.pppBaseData, then hooks
        /// the key and text display events of hatchControl1, so each instance handles keys for the
        /// form it was built with.
        /// </summary>
        public NameWorkClass(HatchForm hForm)
        {
            this.hForm = hForm;
            //データファイルより必要項目を読み込む（記号など）
            markCharacters = hForm.hatchControl1.pppBaseData.markCharacters;
            markLinkCharacters = hForm.hatchControl1.pppBaseData.markLinkCharacters;
            addCharacters = hForm.hatchControl1.pppBaseData.addCharacters;
            forcedPickUpStrings = hForm.hatchControl1.pppBaseData.forcedPickUpStrings;
            kansushiStrings = hForm.hatchControl1.pppBaseData.kansushiStrings;
            headRemovalStrings = hForm.hatchControl1.pppBaseData.headRemovalStrings;
            removalMatchStrings = hForm.hatchControl1.pppBaseData.removalMatchStrings;
            removalAllSameStrings = hForm.hatchControl1.pppBaseData.removalAllSameStrings;
            removalCharacters = hForm.hatchControl1.pppBaseData.removalCharacters;
            betweenNameAndMarkPairStrings = hForm.hatchControl1.pppBaseData.betweenNameAndMarkPairStrings;

            //キーボード入力で画面表示を進めるためのイベント登録
            hForm.hatchControl1.PreviewKeyUp += new KeyEventHandler(hatchControl1_PreviewKeyUp);

            //□テキスト情報表示のための初期設定
            this.hForm.hatchControl1.TextDispButton.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(TextDispButton_PreviewMouseLeftButtonUp);
            this.hForm.hatchControl1.TextDispSelectCheckBox.Checked += new RoutedEventHandler(TextDispSelectCheckBox_Checked);
            this.hForm.hatchControl1.TextDispSelectCheckBox.Unchecked += new RoutedEventHandler(TextDispSelectCheckBox_Unchecked);
            // The display form is created only when the check box is already checked; the Checked
            // and Unchecked handlers below create and drop it later.
            if (this.hForm.hatchControl1.TextDispSelectCheckBox.IsChecked.Value)
            {
                // The form is given the list object that exists now; ClearNameList later replaces
                // PartsNameLinkedList with a new object.
                tddForm = new TextDataDispForm(hForm, PartsNameLinkedList);
            }
            else
            {
                tddForm = null;
            }
        }
        private void TextDispSelectCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            tddForm = null;
        }
        private void TextDispSelectCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            tddForm = new TextDataDispForm(hForm, PartsNameLinkedList);
        }
        /// <summary>
        /// Fills the display form with the current mark, names and source lines and shows it as a
        /// modal dialog; with the check box off the click does nothing.
        /// </summary>
        private void TextDispButton_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (tddForm != null)
            {
                tddForm.textDataDispOnForm(TargetMark, PartsNameLinkedList, NameUnitClass.AllTargetTextDataList);
                tddForm.TopMost = true;
                tddForm.ShowDialog();
            }
        }
        #endregion

        #region プロパティ(NameWorkクラス)
        #region ファイルから氏名リスト生成
        /// <summary>
        /// 前提条件：
        /// 対象とするファイルの選択が済んでいること。
        ///ファイル選択処理により、変数TargetInternalTextまたはTargetExternalFileListにファイルデータが入っている事
        /// </summary>
        private void listupName()
        {
            bool inputModeOnlyMark1 = true;
            bool inputModeOnlyMark2 = false;
            bool inputModeInternalText = true;
            bool inputModeExternalFile = true;

            // AllTargetTextDataList is static, so each new extraction empties it for every
            // instance before any line is read.
            NameUnitClass.AllTargetTextDataList = new List<NameUnitClass.TargetTextDataClass>();
            int selectPageNumber;
            System.Drawing.Point selectPageRectIndex;
            bool transposeFlag;
            // The out parameters replace the four starting values above, so the saved style data
            // alone decides which sources are read and in which order.
            HatchStyleDataClass.getAllValueFromXMLStyleData(out selectPageNumber, out selectPageRectIndex, out inputModeInternalText, out inputModeExternalFile, out inputModeOnlyMark1, out inputModeOnlyMark2, out transposeFlag);

            // The flag sets only the order: internal text before external files when it is true,
            // external files first when it is false; a source whose own flag is false is skipped
            // either way.
            if (inputModeOnlyMark1)
            {
                if (inputModeInternalText)
                {
                    pickUpNameFromInternalText();
                }

                if (inputModeExternalFile)
                {
                    pickUpNameFromExternalFile();
                }
            }
            else
            {
                if (inputModeExternalFile)
                {
                    pickUpNameFromExternalFile();
                }

                if (inputModeInternalText)
                {
                    pickUpNameFromInternalText();
                }
            }
        }

        private void pickUpNameFromInternalText()
        {
            if (TargetInternalText == null || TargetInternalText.Length < 2)  //□の1字だけの場合は、null || 1
            {
                return;
            }
            // Turning CRLF into CR first lets one split on CR handle both CRLF and bare CR line
            // ends without leaving a stray line feed at the start of each line.
            string targetText = TargetInternalText.Replace(Environment.NewLine, "\r");
            string[] pickUpTextList = targetText.Split(new char[] { '\r' });
            foreach (string pickUpText in pickUpTextList)
            {
                // A failure on one line skips only that line; the remaining lines are still
                // searched.
                try
                {
                    if (pickUpText == null)
                    {
                        continue;
                    }
                    // Internal text has no file, so the path and title are passed as empty strings
                    // and end up empty in NameUnitClass.
                    pickUpNameFromText(pickUpText, "", "");        //フィールドメンバを使用。この関数はaddNameを使ってフィールドメンバのPartsNameLinkedListを作る。
                }
                catch (Exception)
                {
                }
            }
        }
        private void pickUpNameFromExternalFile()
        {
            ExternalFileDataClass efd = new ExternalFileDataClass();  //新規インスタンス作成で情報をリセットする処理はコンストラクタで行われる。
            // Reads the list of external files from the saved XML settings; a count below one
            // means there are no files to read, so nothing is opened.
            int efCount = efd.Real_ExternalFile_TitleListPropertySetFromXML();
            if (efCount < 1)
            {
                return;
            }
            pickUpName_TitleFromExFile(efd.Real_ExternalFileAllPath_TitleList);    //結果はaddNameを使ってフィールドメンバのPartsNameLinkedListを作る
        }
        /// <summary>
        /// PromptFileからテキストを抽出して、関数pickUpNameFromTextに送る
        /// </summary>
        /// <param name="etList">ファイルのフルパスとタイトルの組のリスト</param>
        private void pickUpName_TitleFromExFile(List<Tuple<string, string>> etList)
        {
            foreach (Tuple<string, string> fileAllPath_title in etList)
            {
                // A stop from EndingSet leaves the remaining files unopened.
                if (threadEndFlag || !File.Exists(fileAllPath_title.Item1))
                {
                    continue;
                }
                // .doc, .docx and .rtf files go through Word automation, and every other file is
                // read as Shift_JIS text line by line.
                if ((new string[] { ".doc", ".docx", ".rtf" }).Contains(Path.GetExtension(fileAllPath_title.Item1)))
                {
                    pickupNameFromFileOfWord(fileAllPath_title);
                }
                else
                {
                    pickupNameFromFileOfText(fileAllPath_title);
                }
            }
        }
        private void pickupNameFromFileOfWord(Tuple<string, string> fileAllPath_title)
        {
            Microsoft.Office.Interop.Word.Application objApp = null;
            Microsoft.Office.Interop.Word.Document doc = null;
            try
            {
                // Creates the COM class found by this class id and casts it to the Word
                // Application interface; it is kept hidden while the document is read.
                Type wdAppType = Type.GetTypeFromCLSID(new Guid("000209FF-0000-0000-C000-000000000046"));
                objApp = (Microsoft.Office.Interop.Word.Application)Activator.CreateInstance(wdAppType);
                objApp.Visible = false;
                Microsoft.Office.Interop.Word.Documents docs = objApp.Documents;
                object fileName = fileAllPath_title.Item1;
                object readOnly = true;
                // Missing.Value fills each optional argument of Documents.Open that is not used;
                // only the file name and read-only are given.
                object missing = System.Reflection.Missing.Value;
                doc = docs.Open(ref fileName, ref missing,
                    ref readOnly, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing);
                int ptMax = doc.Paragraphs.Count;
                // Word's Paragraphs collection starts at 1, so the loop runs from 1 to Count
                // inclusive, or until EndingSet stops the extraction.
                for (int ptIndex = 1; ptIndex <= ptMax && !threadEndFlag; ptIndex++)
                {
                    string pickUpText = doc.Paragraphs[ptIndex].Range.Text;
                    if (pickUpText == null)
                    {
                        continue;
                    }
                    // A failure inside one paragraph skips only that paragraph; an error from Word
                    // itself goes to the outer catch and ends this file.
                    try
                    {
                        pickUpNameFromText(pickUpText, fileAllPath_title.Item1, fileAllPath_title.Item2);
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            catch (Exception)
            {
                ;
            }
            finally
            {
                // The document is closed without saving and Word is told to quit even when opening
                // or reading failed, so no hidden Word instance stays behind for each file.
                if (doc != null)
                {
                    object saveChanges = Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges;
                    object missing = System.Reflection.Missing.Value;
                    ((Microsoft.Office.Interop.Word._Document)doc).Close(ref saveChanges, ref missing, ref missing);
                }
                if (objApp != null)
                {
                    object saveChanges = Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges;
                    object missing = System.Reflection.Missing.Value;
                    ((Microsoft.Office.Interop.Word._Application)objApp).Quit(ref saveChanges, ref missing, ref missing);
                }
            }
        }
        private void pickupNameFromFileOfText(Tuple<string, string> fileAllPath_title)
        {
            try
            {
                // FileShare.ReadWrite lets the file be read while another program still has it
                // open for writing.
                using (FileStream fs = new FileStream(fileAllPath_title.Item1, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (TextReader filein = new StreamReader(fs, Encoding.GetEncoding("shift_jis")))
                {
                    string pickUpText;
                    while (true) //ファイルの終わりの判定のため。(EOFじゃなさそう。)
                    {
                        // Any exception other than IOException from a single line is swallowed and
                        // reading goes on with the next line.
                        try
                        {
                            pickUpText = filein.ReadLine();
                            if (pickUpText == null)  //nullであるかで判定していることに注意(""じゃない)
                            {
                                break;
                            }
                            pickUpNameFromText(pickUpText, fileAllPath_title.Item1, fileAllPath_title.Item2);
                        }
                        // A read error ends the file, as it would come back on every later read.
                        catch (IOException)
                        {
                            throw;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
                //ファイルの中身が不適処理
                System.Windows.Forms.MessageBox.Show(fileAllPath_title.Item1 + "：このファイルは読み込めません。");
            }
        }
        /// <summary>
        ///  コードitem_angle_round(現 pickUpItemDataFromText)からのコピーが元
        ///  テキスト１行から名前を拾い出す
        /// </summary>
        /// <param name="textForTarget"></param>
        private void pickUpNameFromText(string textForTarget, string fileAllPath, string fileTitle)
        {
            // EndingSet has told the extraction to stop: the rest of the lines add no names.
            if (threadEndFlag)
            {
                return;
            }
            // Each pass finds the next mark at or after nameTopIndexLimit and either stores the
            // name before it or moves past it; the loop ends when no mark is left or the next
            // start would lie beyond the text.
            int nameEndIndex = -1;
            int nameTopIndex = -1;
            int nameTopIndexLimit = 0;
            bool sameNameMatchFlag = false; //同じ行で２件目以降の名前は、対象テキストを重ねて登録しない
            while (true)
            {
                nameEndIndex = -1;
                //記号の位置から名前の末端を認識して、記号の最初の文字のインデックスを取得
                nameTopIndex = getmarkTopIndexInText(textForTarget, nameTopIndexLimit, out nameEndIndex);
                if (nameTopIndex < 0)
                {
                    break;
                }
                // A mark with no name end (at the start of the line, or beside a mark character)
                // gives no name, so the search just moves on past it.
                if (nameEndIndex < 0)
                {
                    // String.IndexOf throws when the start index is greater than the length, so
                    // the loop stops first. With a one-character mark at index 4 of a 5-character
                    // line, 4 + 1 + 1 = 6 > 5 ends the line.
                    if ((nameTopIndex + TargetMark.Length + 1) > textForTarget.Length)
                    {
                        break;
                    }
                    nameTopIndexLimit = nameTopIndex + TargetMark.Length + 1; //nameTopIndexLimit : 前は_中にあったが、キーワードのところのINDEXなので、抜けていた。
                    continue;
                }
                // pickUpNameClass is handed the line, the index of the last character of the name,
                // and this instance; a NameIndexOfText below zero means no name was found there,
                // and the search moves past this mark.
                using (pickUpNameClass pncObj = new pickUpNameClass(textForTarget, nameEndIndex, this))
                {
                    if (pncObj.NameIndexOfText < 0)
                    {
                        if ((nameTopIndex + TargetMark.Length + 1) > textForTarget.Length)
                        {
                            break;
                        }
                        nameTopIndexLimit = nameTopIndex + TargetMark.Length + 1; //nameTopIndexLimit : 前は_中にあったが、キーワードのところのINDEXなので、抜けていた。
                        continue;
                    }

                    // Only the first name of a line carries the line text, so the line goes into
                    // AllTargetTextDataList once, and later names on the same line are linked to
                    // that same entry.
                    if (sameNameMatchFlag)
                    {
                        AddName_AllPath_TitleToLast = new Tuple<string, string, string, string, int>(pncObj.name, fileAllPath, fileTitle, "", pncObj.NameIndexOfText);  //新出の氏名があったら、PartsNameLinkedListに登録。 
                    }
                    else
                    {
                        AddName_AllPath_TitleToLast = new Tuple<string, string, string, string, int>(pncObj.name, fileAllPath, fileTitle, textForTarget, pncObj.NameIndexOfText);  //新出の氏名があったら、PartsNameLinkedListに登録。 
                    }

                    // When pickUpNameClass also returns extra information, the name joined with it
                    // is stored as one more, separate entry in the list.
                    if (pncObj.name != null && pncObj.name != "" && pncObj.information != null && pncObj.information != "")
                    {
                        AddName_AllPath_TitleToLast = new Tuple<string, string, string, string, int>(pncObj.name + pncObj.information, fileAllPath, fileTitle, "", pncObj.NameIndexOfText);  //新出の氏名があったら、PartsNameLinkedListに登録。 //氏名+付帯の情報で２回登録してる？
                    }
                }
                if ((nameTopIndex + TargetMark.Length + 1) > textForTarget.Length)
                {
                    break;
                }
                // The next search starts one character after the end of this mark; with a
                // one-character mark at index 2, the search resumes at index 4.
                nameTopIndexLimit = nameTopIndex + TargetMark.Length + 1; //nameTopIndexLimit : 前は_中にあったが、キーワードのところのINDEXなので、抜けていた。
                sameNameMatchFlag = true;
            }
            return;

        }
        /// <summary>
        /// titleMarkのインデックスを返す
        /// </summary>
        /// <param name="textForTarget"></param>
        /// <param name="headIndexLimit"></param>
        /// <param name="nameEndIndex"></param>
        private int getmarkTopIndexInText(string textForTarget, int headIndexLimit, out int nameEndIndex)
        {
            // The out value stays -1 on every return that has no name before the mark; the caller
            // then skips the mark.
            nameEndIndex = -1;
            int markIndex = textForTarget.IndexOf(TargetMark, headIndexLimit);
            if (markIndex < 0)
            {
                return -1;
            }
            //翻訳元の□が先頭にあった場合は、即リターン
            if (markIndex == 0)
            {
                return markIndex;
            }
            // A mark at the very end of the line that follows a mark character returns -1, which
            // the caller takes as "no more marks" and ends the line there.
            if ((markIndex + TargetMark.Length) == textForTarget.Length) //__が末端にあった場合の処理
            {
                if (markCharacters.IndexOf(textForTarget[markIndex - 1]) > -1)
                {
                    return -1;
                }
            }
            else
            {
                // A mark character just after or just before the mark makes it a mark without a
                // name: the index is returned with nameEndIndex still -1.
                if (markCharacters.IndexOf(textForTarget[markIndex + TargetMark.Length]) > -1)
                {
                    return markIndex;
                }
                if (markCharacters.IndexOf(textForTarget[markIndex - 1]) > -1)
                {
                    return markIndex;
                }
            }

            // Plain case: the character before the mark is not a link character, so the name ends
            // right before the mark. For "山田□" with a one-character mark at index 2, nameEndIndex
            // is 1.
            if (markLinkCharacters == null || markLinkCharacters.Length < 1 || markLinkCharacters.IndexOf(textForTarget[markIndex - 1]) < 0)
            {
                nameEndIndex = markIndex - 1;
                return markIndex;
            }
            // Walks left from markIndex - 2 over the run of mark and link characters, stopping at
            // the first character that is neither, or at index 0.
            int idx = markIndex - 1;
            while (idx > 0)
            {
                idx--;
                if (markCharacters.IndexOf(textForTarget[idx]) < 0 && markLinkCharacters.IndexOf(textForTarget[idx]) < 0)
                {
                    break;
                }
            }
            // The name is taken only when the run begins with a mark character. With & as a link
            // character and ※ as a mark character, "AB※&□" gives nameEndIndex 1, while "AB&□"
            // gives -1 because the run starts with &.
            if (markLinkCharacters.IndexOf(textForTarget[idx + 1]) > -1)
            {
                return markIndex;
            }
            nameEndIndex = idx;
            return markIndex;
        }
        /// <summary>
        /// 単独で同期的に処理を呼び出すためのメソッド　フォームの表示などを止めないで後の処理を動かす場合に使用する。
        /// ただし、保存後の後始末は別箇所で実行しなければならない。
        /// </summary>
        /// <returns></returns>
        public async Task getName()
        {
            // The task is also kept in listupTask so that EndingSet can stop it and wait for it,
            // and so that the finally block below can tell whether this run is still the current
            // one.
            Task task = listupTask = Task.Run(new Action(listupName));
            try
            {
                await task;
            }
            catch (Exception)
            {
            }
            finally
            {
                // An extraction that EndingSet has ended leaves the flags of the next one alone.
                if (task == listupTask)
                {
                    // Here threadEndFlag means "extraction has finished": poppedName's waiting
                    // loops read it as a sign that no more names will come. SearchEnd ends a key
                    // wait that is still running.
                    threadEndFlag = true;
                    if (PartsNameLinkedList != null && PartsNameLinkedList.Count > 0)
                    {
                        KeyMode = KeyModeType.SearchEnd;
                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// Returns the next name to hand out, moves the cursor, and sets AllPathFromNameList,
        /// FileNameFromNameList and ExFileTitleFromNameList for the same node. An empty string
        /// means nothing was handed out: the session ended, the list is empty, or an end of the
        /// list was reached, as KeyMode then shows.
        /// </summary>
        [ComVisible(true)]
        public string poppedName   //このプロパティで指示しているのは、spkWorkClassのdeliveryNextに渡すため。
        {
            get
            {
                if (!initialSetFinished)
                {
                    //氏名の生成を始める。
                    getName();
                    // getName just above is not awaited, so the extraction runs on a pool thread
                    // while this read goes on to wait for the first name below.
                    StartingSet();
                    initialSetFinished = true;
                    PartsNameListIndex = 0;
                }
                else
                {
                    // Focus goes back to hatchControl1 so that the next key release reaches
                    // hatchControl1_PreviewKeyUp.
                    hForm.Focus();
                    hForm.hatchControl1.Focus();
                    KeyMode = KeyModeType.Nothing;

                    KeyCheckFlag = true;
                    do
                    {
                        // Pumping messages lets key events be handled while this loop spins on the
                        // calling thread; it ends once KeyMode is anything but Nothing.
                        System.Windows.Forms.Application.DoEvents();
                        // With focus gone from the control and extraction finished, the wait is
                        // ended with ForcedEnd instead of waiting for a key.
                        if (hForm.hatchControl1.IsKeyboardFocusWithin == false)
                        {
                            if (threadEndFlag)
                            {
                                KeyMode = KeyModeType.ForcedEnd;
                            }
                        }
                    } while (KeyMode == KeyModeType.Nothing);
                    KeyCheckFlag = false;
                    // Enter, Delete, Backspace and a forced end all close the session: EndingSet
                    // clears the list and the cursor, and an empty string is returned.
                    if (KeyMode == KeyModeType.ForcedEnd
                        || KeyMode == KeyModeType.DeleteItem
                        || KeyMode == KeyModeType.FixedItem)
                    {
                        EndingSet();
                        return "";
                    }
                }
                //____氏名のリストの作成が終了するのを待つ。____
                while (PartsNameLinkedList.First == null)
                {
                    // An empty list after extraction has finished means no name was found at all,
                    // so the session is closed.
                    if (threadEndFlag)
                    {
                        EndingSet();
                        return "";
                    }
                    System.Windows.Forms.Application.DoEvents();
                }
                //_______氏名リストの制御部分_______
                if (PartsNameLinkedListNode == null)
                {
                    // First read, or the first read after EndingSet reset the cursor: the first
                    // name is handed out without any key.
                    PartsNameLinkedListNode = PartsNameLinkedList.First;
                }

                else if (KeyMode == KeyModeType.NextItem)
                {
                    // At the last node while extraction is still running, this waits for a new
                    // name to be appended.
                    while (PartsNameLinkedListNode.Next == null)
                    {
                        if (threadEndFlag)
                        {
                            System.Windows.Forms.Application.DoEvents();
                            // One more pump after extraction has ended picks up a name appended at
                            // the very end; if none came, KeyMode is set to TopEdge and the cursor
                            // stays on the last node.
                            if (PartsNameLinkedListNode.Next != null) { break; }
                            KeyMode = KeyModeType.TopEdge;
                            return "";
                        }
                        System.Windows.Forms.Application.DoEvents();
                    }
                    PartsNameLinkedListNode = PartsNameLinkedListNode.Next;
                    PartsNameListIndex += 1;
                }
                else if (KeyMode == KeyModeType.BackItem)
                {
                    // Runs at most once: at the first node it sets BottomEdge and returns an empty
                    // string without moving.
                    while (PartsNameLinkedListNode.Previous == null)
                    {
                        //先頭に来たら抜ける。
                        KeyMode = KeyModeType.BottomEdge;
                        return "";
                    }
                    PartsNameLinkedListNode = PartsNameLinkedListNode.Previous;
                    PartsNameListIndex -= 1;
                }
                else if (KeyMode == KeyModeType.SearchEnd)
                {
                    return "";
                }
                AllPathFromNameList = PartsNameLinkedListNode.Value.FileAllPath;
                FileNameFromNameList = Path.GetFileName(PartsNameLinkedListNode.Value.FileAllPath);
                ExFileTitleFromNameList = PartsNameLinkedListNode.Value.ExFileTitle;
                return PartsNameLinkedListNode.Value.NameStr;
            }
        }
        /// <summary>
        /// Returns the position of the first node whose NameStr equals name, or -1. With names [A,
        /// B], "B" gives 1; "C" runs the count up to 2, which equals Count, so -1 is returned.
        /// </summary>
        public int repeatedNameCheck(string name)
        {
            int indexOfRepeartedName = 0;
            foreach (NameUnitClass nc in PartsNameLinkedList)
            {
                if (nc.NameStr.Equals(name))
                {
                    break;
                }
                indexOfRepeartedName++;
            }
            if (PartsNameLinkedList.Count <= indexOfRepeartedName)
            {
                indexOfRepeartedName = -1;
            }
            return indexOfRepeartedName;
        }
        /// <summary>
        /// One distinct name, the file path and title where it was first found, how many times it
        /// was found, and links to the source lines that hold it.
        /// </summary>
        public class NameUnitClass
        {
            public NameUnitClass(string name, string fileAllPath, string exFileTitle)
            {
                NameStr = name;
                FileAllPath = fileAllPath;
                ExFileTitle = exFileTitle;
                TextIndexAndNameIndexList = new List<TextIndexAndNameIndexClass>();
                // A new entry counts its first find; each repeat adds one in
                // AddName_AllPath_TitleToLast.
                NameCount = 1;
            }
            public string NameStr { get; set; }
            public int NameCount { get; set; }
            public string FileAllPath { get; set; }
            public string ExFileTitle { get; set; }
            public string ParagraphText { get; set; }
            /// <summary>
            /// Each entry points to one line in AllTargetTextDataList and holds the positions of
            /// this name within that line; entries are added in rising line order.
            /// </summary>
            public List<TextIndexAndNameIndexClass> TextIndexAndNameIndexList;
            public class TextIndexAndNameIndexClass
            {
                public int TextIndexOfTextList;
                public List<int> NameIndexGroupOfText;
                public TextIndexAndNameIndexClass(int textIndex, int nameIndex)
                {
                    TextIndexOfTextList = textIndex;
                    NameIndexGroupOfText = new List<int>();
                    NameIndexGroupOfText.Add(nameIndex);
                }
            }
            /// <summary>
            /// Static, so every instance shares it; listupName replaces it at the start of each
            /// run, and EndingSet passes it to the display form.
            /// </summary>
            public static List<TargetTextDataClass> AllTargetTextDataList;
            public class TargetTextDataClass
            {
                public string pickUpText;
                public string fileAllPath;
                public string fileTitle;
            }
        }

        /// <summary>
        /// Takes (name, file path, file title, source line or empty, position in the line). A new
        /// name is appended to the list and a known one has its count raised; the rest records
        /// source lines and positions, and only runs while the display form exists.
        /// </summary>
        public Tuple<string, string, string, string, int> AddName_AllPath_TitleToLast
        {
            set
            {
                // Null or empty names are ignored, so no empty entry reaches the list.
                if (value.Item1 == null || value.Item1 == "")
                {
                    return;
                }
                NameUnitClass nc;
                int indexOfRepeartedName = repeatedNameCheck(value.Item1);
                if (indexOfRepeartedName < 0)
                {
                    nc = new NameUnitClass(value.Item1, value.Item2, value.Item3);
                    PartsNameLinkedList.AddLast(nc);
                }
                else
                {
                    // ElementAt walks the linked list again from the front, after
                    // repeatedNameCheck has already walked it once.
                    nc = PartsNameLinkedList.ElementAt(indexOfRepeartedName);
                    nc.NameCount += 1;
                }
                if (tddForm != null)
                {  //ファイルからのテキスト抽出の対象テキストを追加
                    // Only the first name of a line carries the line, so each line is added once.
                    if (value.Item4 != null && value.Item4 != "")
                    {
                        NameUnitClass.AllTargetTextDataList.Add(new NameUnitClass.TargetTextDataClass()
                        {
                            pickUpText = value.Item4,
                            fileAllPath = value.Item2,
                            fileTitle = value.Item3
                        });
                    }
                    //名前に対応させて、対象テキストを保存。
                    int ftdListCount = NameUnitClass.AllTargetTextDataList.Count;  //処理項目の追加
                    if (ftdListCount > 0)
                    {
                        // A name not yet linked to the newest line gets a new entry pointing at
                        // it. For example, a line stored at index 0 gives the entry (0,
                        // [position]) to its first name and also to a new name found later on that
                        // line.
                        if (nc.TextIndexAndNameIndexList.Count < 1 || nc.TextIndexAndNameIndexList.Last().TextIndexOfTextList < ftdListCount - 1)
                        {
                            nc.TextIndexAndNameIndexList.Add(new NameUnitClass.TextIndexAndNameIndexClass(ftdListCount - 1, value.Item5));  //処理項目が共通なので外に出してみた。
                        }
                        else
                        {
                            // A repeat of the same name later on the same line adds its position
                            // to the existing entry, e.g. (0, [3]) becomes (0, [3, 9]).
                            if (value.Item4 == "" && nc.TextIndexAndNameIndexList.Last().TextIndexOfTextList == ftdListCount - 1)  //処理項目が共通なので外に出してみた。
                            {
                                nc.TextIndexAndNameIndexList.Last().NameIndexGroupOfText.Add(value.Item5);
                            }
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Moves the shared cursor one node forward, starting at the first node when it is null.
        /// The list must not be empty, and callers must stop at the last node: a step past it
        /// leaves the cursor null and reading Value throws.
        /// </summary>
        public string orderOutputFromNameList
        {
            get
            {
                if (PartsNameLinkedListNode == null)
                {
                    PartsNameLinkedListNode = PartsNameLinkedList.First;
                }
                else
                {
                    PartsNameLinkedListNode = PartsNameLinkedListNode.Next;
                }
                return PartsNameLinkedListNode.Value.NameStr;
            }
        }
        /// <summary>
        /// Same as orderOutputFromNameList but moving backward from the last node, with the same
        /// rule at the first node.
        /// </summary>
        public string reverseOutputFromNameList
        {
            get
            {
                if (PartsNameLinkedListNode == null)
                {
                    PartsNameLinkedListNode = PartsNameLinkedList.Last;
                }
                else
                {
                    PartsNameLinkedListNode = PartsNameLinkedListNode.Previous;
                }
                return PartsNameLinkedListNode.Value.NameStr;
            }
        }
        /// <summary>
        /// Updated by poppedName and by the output getters that also return the path, so that
        /// callers can read where the current name came from.
        /// </summary>
        public string AllPathFromNameList { get; set; }
        public string ExFileTitleFromNameList { get; set; }
        public string FileNameFromNameList { get; set; }
        /// <summary>
        /// Moves forward like orderOutputFromNameList and also sets the path and file name;
        /// ExFileTitleFromNameList keeps its old value.
        /// </summary>
        public string orderOutputNameAndAllPathFromNameList
        {
            get
            {
                if (PartsNameLinkedListNode == null)
                {
                    PartsNameLinkedListNode = PartsNameLinkedList.First;
                }
                else
                {
                    PartsNameLinkedListNode = PartsNameLinkedListNode.Next;
                }
                AllPathFromNameList = PartsNameLinkedListNode.Value.FileAllPath;
                FileNameFromNameList = Path.GetFileName(PartsNameLinkedListNode.Value.FileAllPath);
                return PartsNameLinkedListNode.Value.NameStr;
            }
        }
        /// <summary>
        /// Moves forward and sets the path, the title and the file name of the new node.
        /// </summary>
        public string orderOutputName_AllPath_TitleFromNameList
        {
            get
            {
                if (PartsNameLinkedListNode == null)
                {
                    PartsNameLinkedListNode = PartsNameLinkedList.First;
                }
                else
                {
                    PartsNameLinkedListNode = PartsNameLinkedListNode.Next;
                }
                AllPathFromNameList = PartsNameLinkedListNode.Value.FileAllPath;
                ExFileTitleFromNameList = PartsNameLinkedListNode.Value.ExFileTitle;
                FileNameFromNameList = Path.GetFileName(PartsNameLinkedListNode.Value.FileAllPath);
                return PartsNameLinkedListNode.Value.NameStr;
            }
        }
        /// <summary>
        /// Moves backward from the last node and sets the path and file name; the title keeps its
        /// old value.
        /// </summary>
        public string reverseOutputNameAndAllPathFromNameList
        {
            get
            {
                if (PartsNameLinkedListNode == null)
                {
                    PartsNameLinkedListNode = PartsNameLinkedList.Last;
                }
                else
                {
                    PartsNameLinkedListNode = PartsNameLinkedListNode.Previous;
                }
                AllPathFromNameList = PartsNameLinkedListNode.Value.FileAllPath;
                FileNameFromNameList = Path.GetFileName(PartsNameLinkedListNode.Value.FileAllPath);
                return PartsNameLinkedListNode.Value.NameStr;
            }
        }
        /// <summary>
        /// Moves backward from the last node and sets the path, the title and the file name.
        /// </summary>
        public string reverseOutputName_AllPath_TitleFromNameList
        {
            get
            {
                if (PartsNameLinkedListNode == null)
                {
                    PartsNameLinkedListNode = PartsNameLinkedList.Last;
                }
                else
                {
                    PartsNameLinkedListNode = PartsNameLinkedListNode.Previous;
                }
                AllPathFromNameList = PartsNameLinkedListNode.Value.FileAllPath;
                ExFileTitleFromNameList = PartsNameLinkedListNode.Value.ExFileTitle;
                FileNameFromNameList = Path.GetFileName(PartsNameLinkedListNode.Value.FileAllPath);
                return PartsNameLinkedListNode.Value.NameStr;
            }
        }

        /// <summary>
        /// 氏名リストを空にする。
        /// </summary>
        public void ClearNameList()
        {
            // A new list object replaces the old one, so references taken earlier, such as the one
            // EndingSet stores in the display form, keep the old names.
            PartsNameLinkedList = new LinkedList<NameUnitClass>();
        }

        /// <summary>
        /// カーソルを移動した際に、フォーカスを外側に移動し、このメソッドでフォーカスを戻す。
        /// </summary>
        private void hatchControl1_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Every key release over the control is marked handled, whether or not poppedName is
            // waiting.
            e.Handled = true;
            LostFocusByKey = true;
            if (KeyCheckFlag)
            {
                switch (e.Key)
                {
                    // Space steps forward and Shift+Space steps back; either shift key counts.
                    case Key.Space:
                        //http://msdn.microsoft.com/ja-jp/library/system.windows.input.keyboard.getkeystate%28v=VS.90%29.aspx 
                        // Checking if shift key pressed or not (LeftShift And RightShift)
                        if (((Keyboard.GetKeyStates(Key.LeftShift) & KeyStates.Down) == KeyStates.Down) ||
                            ((Keyboard.GetKeyStates(Key.RightShift) & KeyStates.Down) == KeyStates.Down))
                        {
                            KeyMode = KeyModeType.BackItem;
                        }
                        else
                        {
                            KeyMode = KeyModeType.NextItem;
                        }
                        break;
                    case Key.Enter:
                        KeyMode = KeyModeType.FixedItem;
                        break;
                    case Key.Delete:
                    case Key.Back:
                        KeyMode = KeyModeType.DeleteItem;
                        break;
                    // Any other key sets Nothing, so poppedName keeps waiting.
                    default:
                        KeyMode = KeyModeType.Nothing;
                        break;
                }
            }
        }

        /// <summary>
        /// Reports the larger of the current list and the list the display form kept at the last
        /// EndingSet, so the count from a finished run is still shown after the list has been
        /// cleared; any error gives 0.
        /// </summary>
        [ComVisible(true)]
        public int NameListItemCount
        {
            get
            {
                try
                {
                    if (tddForm != null && tddForm.LastPartsNameLinkedList != null && tddForm.LastPartsNameLinkedList.Count > PartsNameLinkedList.Count)
                    {
                        return tddForm.LastPartsNameLinkedList.Count;
                    }
                    return PartsNameLinkedList.Count;
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// 実行フォームの開始段階での各種措置
        /// </summary>
        private void StartingSet()
        {

        }
        /// <summary>
        /// 実行フォームの終了段階での各種措置
        /// </summary>
        public void EndingSet()
        {
            #region フォームの表示（追加形態開始）
            // The display form keeps this run's names, source lines and mark before the list is
            // cleared further down; TextDataDispForm can use them after the run ends.
            if (tddForm != null)
            {
                tddForm.LastPartsNameLinkedList = PartsNameLinkedList;
                tddForm.LastAllTargetTextDataList = NameUnitClass.AllTargetTextDataList;
                tddForm.LastTargetMark = TargetMark;
            }
            #endregion

            // An extraction still running is told to stop and waited for, so that it adds no names
            // to the next list.
            threadEndFlag = true;
            if (listupTask != null)
            {
                // Blocks the calling thread until the extraction task has finished;
                // pickUpNameFromText and the file loops return early once threadEndFlag is true,
                // so the wait is short.
                Task.WaitAny(listupTask);
            }
            listupTask = null;
            // With these reset, the next read of poppedName starts a new extraction from the first
            // node. threadEndFlag goes back to false only after the wait, so the new run is not
            // stopped at once.
            initialSetFinished = false;
            PartsNameLinkedListNode = null;
            threadEndFlag = false;
            ClearNameList();
            KeyCheckFlag = false;
        }
        #endregion

    }
}
