/*
 * Extracts candidate names from plain text and from external text files. A name is the run of
 * katakana and kanji that sits right before each occurrence of a mark string. The constructor does
 * all the work. It scans the inner text and each existing external file line by line, in an order
 * set by externalPriority. Each source that is scanned appends one list of found names to a shared
 * list of lists, which the getter and count properties expose. Scanning shows the first and last
 * line of every source in message boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.IO;
using System.Runtime.InteropServices;

namespace PPProLib_02
{
    /// 
    /// 取り出した人名や名称(調査単位などの分類が必要な名称も含む)をデータ保存するリストを管理するクラスです。
    /// List&lt;string>の拡張として、ListOfNameList[i][0],ListOfNameList[i][1]の[1]に続けて[2]以降に新たに項目を追加することが出来ます。
    /// ListOfNameList[i][1]には本文から取り出した状態での項目を、それ以降の項目にはそれを変形させたリストを記憶してください。
    /// ただし、項目0は本文位置の目印として使用しますので取り出さない方が良いでしょう。
    /// 
    [ComVisible(true)]
    public class PickUpPartNamesFromDocClass
    {
        #region <変形用Add方法の指定>
        /// 
        /// 前要素に対する各項目を入力するプロパティです<br />
        /// 
        [ComVisible(true)]
        public List<string> ListOfNameListSetter
        {
            // Write-only; each assignment appends another list and never replaces one.
            set { _ListOfNameList.Add(value); }
        }

        /// <summary>
        /// Holds one inner list per scanned source, in the order the sources were processed.
        /// </summary>
        private List<List<string>> _ListOfNameList=new List<List<string>>();

        /// 
        /// 
        /// 前要素に対する各項目リストを取得するプロパティです<br />
        /// 
        [ComVisible(true)]
        public IEnumerable<List<string>> ListOfNameListGetter
        {
            // This iterator yields the stored inner lists themselves, lazily, each time it is
            // enumerated.
            get { foreach (List<string> s in _ListOfNameList) { yield return s; } }
        }

        /// 
        /// 
        /// 前要素に対する各項目文字列の総計を取得するプロパティです<br />
        /// 
        [ComVisible(true)]
        public int ListOfNameListAllStringItemCount
        {
            // Returns the number of inner lists, one per source that produced a list, not the
            // number of strings inside them.
            get { return _ListOfNameList.Count; }
        }
        #endregion

        /// 
        /// 
        /// コンストラクタでフィールド生成をします。<br />
        /// 
        /// <param name="markStr"></param>
        /// <param name="innerTextStr"></param>
        /// <param name="exfileData"></param>
        /// <param name="externalPriority"></param>
        public PickUpPartNamesFromDocClass(string markStr, string innerTextStr, ExternalFileDataClass exfileData, bool externalPriority)
        {
            // externalPriority only decides whether file lists come before or after the text list.
            // With true, two non-empty files and text give [file1, file2, text]. Null sources are
            // skipped.
            if (externalPriority)
            {
                if (exfileData != null)
                {
                    getNameListFromFileList(markStr, exfileData.externalFileAllPathGetter);
                }
                if (innerTextStr != null)
                {
                    getNameListFromTextStr(markStr, innerTextStr);
                }
            }
            else
            {
                if (innerTextStr != null)
                {
                    getNameListFromTextStr(markStr,innerTextStr);
                }
                if (exfileData != null)
                {
                    getNameListFromFileList(markStr, exfileData.externalFileAllPathGetter);
                }
            }
        }

        /// 
        ///文字列からListにデータを取り出す<br />
        /// 
        /// 名称符号
        /// &lt;本文&gt;
        /// <returns></returns>
        private int getNameListFromTextStr(string markStr, string TextStr)
        {
            // Counts lines processed; the constructor ignores the returned count.
            int rtStrokes = 0;
            // CR-LF pairs are turned into LF first, so the LF-CR of a blank line is not taken for a
            // reversed pair; the reversed LF-CR pairs left are then turned into LF as well.
            string workStr = TextStr.Replace("\r\n", "\n");
            // A lone "\r" is not a separator, so "a\rb" stays one line. Split always returns at
            // least one element, so First and Last below work even for "".
            IEnumerable<string> LineStrs = workStr.Replace("\n\r", "\n").Split('\n');
            // Two message boxes are shown for every text scan, before any name is searched.
            System.Windows.Forms.MessageBox.Show("内部－最初の行：" + LineStrs.First());
            System.Windows.Forms.MessageBox.Show("内部－最後の行：" + LineStrs.Last());
            //見つけてきた名称を入れるリスト
            List<string> tmpNameList = new List<string>();
            foreach (string LiStr in LineStrs)
            {
                // All lines share one list, so the whole text contributes a single list, which is
                // appended even when it is empty.
                getNameListFromLineStr(markStr, LiStr, ref tmpNameList);
                //
                rtStrokes++;
            }
            //戻りリストに追加
            this.ListOfNameListSetter = tmpNameList;
            //
            return rtStrokes;
        }
        /// 
        /// 
        /// 外部参照から保存リストにデータを追加します。<br />
        /// 
        /// 名称符号
        /// fileName:
        /// <returns></returns>
        private int getNameListFromFileList(string markStr, IEnumerable<string> FileList)
        {
            // The count is summed over all files.
            int rtStrokes = 0;
            foreach (string fileName in FileList)
            {
                //見つけてきた名称を入れるリスト
                List<string> tmpNameList = new List<string>();
                //
                if (System.IO.File.Exists(fileName))
                {
                    //行
                    var sjisEnc = Encoding.GetEncoding("shift_jis");
                    // Files are decoded as Shift_JIS. ReadAllLines splits on CR, LF and CRLF.
                    var LineStrs = System.IO.File.ReadAllLines(fileName, sjisEnc);
                    //
                    if (LineStrs.Count() > 0)
                    {
                        // Only a file that exists and has at least one line adds a list, so the
                        // number of lists can be smaller than the number of files.
                        System.Windows.Forms.MessageBox.Show("外部－最初の行：" + LineStrs.First());
                        System.Windows.Forms.MessageBox.Show("外部－最後の行：" + LineStrs.Last());
                        foreach (string LiStr in LineStrs)
                        {
                            getNameListFromLineStr(markStr, LiStr, ref tmpNameList);
                            //
                            rtStrokes++;
                        }
                        ListOfNameListSetter = tmpNameList;
                    }
                }
            }
            return rtStrokes;
        }
        #region <一行処理部分>

        /// 
        /// 取り出した名称やリマーク情報から候補を選出するメソッドです。<br />
        /// 
        /// <returns></returns>
        private int getNameListFromLineStr(string markStr, string LineStr, ref List<string> nameList)
        {
            // 符号の直前にあるカタカナ・漢字の連なりを名称とする
            for (int markIndex = LineStr.IndexOf(markStr); markStr != "" && markIndex > -1; markIndex = LineStr.IndexOf(markStr, markIndex + markStr.Length))
            {
                // Scanning starts with the character just before the mark. For example, with mark
                // "123" in "東京タワー123で", markIndex is 5 and the walk reaches 0, giving "東京タワー". The
                // next search starts after the mark, so occurrences never overlap. An empty mark
                // finds nothing, while a null mark makes IndexOf throw.
                int nameTopIndex = markIndex;
                while (nameTopIndex > 0 && (pickUpNameClass.uniIsKatakana(LineStr[nameTopIndex - 1]) || pickUpNameClass.uniIsKanji(LineStr[nameTopIndex - 1])))
                {
                    nameTopIndex--;
                }
                // No entry is added when the character right before the mark is neither katakana
                // nor kanji. Repeated names are all kept.
                if (nameTopIndex < markIndex)
                {
                    nameList.Add(LineStr.Substring(nameTopIndex, markIndex - nameTopIndex));
                }
            }
            // Returns the running size of the shared list, not the number found on this line.
            return nameList.Count;
        }
        #endregion
    }
}
