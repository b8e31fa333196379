/*
 * Finds one name that ends at a given index of a text by scanning backward from that index.
 * Optionally, a trailing bracketed part is split off as supplementary information. The constructor
 * stores the text, end index and parent settings object, then runs the whole analysis. Results
 * land in the public fields name, NameIndexOfText and information. First a bracket pair ending at
 * endIndex is taken off. Then forced strings and name characters (katakana, kanji and added
 * characters) are consumed alternately, moving the start leftward. Counter-word and leading-string
 * adjustments follow, and the candidate is dropped when it matches a removal list. All steps share
 * currentIndex, which always points just before the current name start.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace PPProLib_02
{
    ///
    /// 人名等を抽出するクラスです。<br />
    /// 
    [ComVisible(true)]
    public class pickUpNameClass : IDisposable
    {
        /// <summary>
        /// The flag is only set by Dispose; nothing else in this class reads it.
        /// </summary>
        bool _disposed = false;

        /// 
        /// デストラクタです。<br />
        /// 
        ~pickUpNameClass()
        {
            // The finalizer path passes false, and Dispose() suppresses it after running the same
            // logic with true.
            Dispose(false);
        }
        //interface IDisposable members
        /// 
        /// オブジェクトの利用後のリソース開放のために使います。。<br />
        /// 
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// 
        /// オブジェクトの利用後のリソース開放の本体です。。<br />
        /// 
        protected virtual void Dispose(bool disposing)
        {
            // Only marks the instance as disposed; repeated calls do nothing further.
            if (!this._disposed)
            {
                this._disposed = true;
            }
        }

        #region <private 中間結果用変数>
        /// 
        /// 補足括弧の解析用開始位置を保存します。<br />
        /// 
        int hosoku_KAKKO_TopIndex = 0;
        /// 
        /// 入力文字列を保存します。<br />
        /// 
        string targetText =  "";
        /// 
        /// 探し出しを終止させる場所です。<br />
        /// 
        int endIndex = 0;
        /// 
        /// オートマトンの探索位置を保存します。<br />
        /// 
        int currentIndex = 0;
        /// 
        /// 名称の末尾です。補足括弧があれば、その開き括弧の直前です。<br />
        /// 
        int nameEndIndex
        {
            // When a bracket was found, the name ends just before the open bracket; otherwise it
            // ends at endIndex.
            get { return (hosoku_KAKKO_TopIndex < endIndex) ? hosoku_KAKKO_TopIndex - 1 : endIndex; }
        }
        #endregion

        #region <public 最終結果用変数>
        /// 
        /// 見つけてきた名称です。<br />
        /// 
        public string name = "";
        /// 
        /// 見つけてきた名称の場所です。<br />
        /// 
        public int NameIndexOfText = -1;
        /// 
        /// 見つけてきたリマーク的情報です。<br />
        /// 
        public string information = "";
        #endregion

        #region <private 起動引数保存領域>
        /// 
        /// NameWorkClassを受け取るための変数<br />
        /// 
        NameWorkClass ParentNWC;
        #endregion

        #region <オートマトン・ID定数>
        /// 
        /// オートマトン用ID<br />
        /// 
        private enum automatonMethod_ID
        {
            /// <summary>
            /// The driver loop switches only on EndState, End_BetwixtKakkoString,
            /// End_JudgeCharactor and End_KyouseiString; the other values are markers returned by
            /// the later steps.
            /// </summary>
            End_KyouseiString=0, 
            End_JudgeCharactor=1, 
            End_KansuushiString=2, 
            End_HeadRemoveString=3, 
            End_RemoveString=4, 
            End_AllMatchRemoveString=5,
            End_BetwixtKakkoString=6,
            EndState=7,
        };
        #endregion

        /// <summary>
        /// This counts consecutive steps that failed to move currentIndex. A second failure in a
        /// row, one forced-string step and one character step, ends the backward scan.
        /// </summary>
        private int Stage1_NotFindCounter = 0;
        /// <summary>
        /// The open bracket must lie no more than this many characters before the closing one.
        /// </summary>
        private int infoLenLimit = 100;
        /// 
        /// 
        /// <param name="targetText"></param>
        /// <param name="endIndex"></param>
        /// <param name="Parent_NameWorkClass"></param>
        public pickUpNameClass(string targetText, int endIndex, NameWorkClass Parent_NameWorkClass)
        {
            // endIndex must be a valid index into targetText, because the scan reads
            // targetText[endIndex] directly.
            this.ParentNWC = Parent_NameWorkClass;
            this.targetText = targetText;
            this.endIndex = endIndex;
            // A bracket start equal to endIndex means no bracket was found; the later steps rely
            // on this sentinel.
            this.hosoku_KAKKO_TopIndex = endIndex;
            this.currentIndex = endIndex;
            //
            pickUpNameAndInfo(out NameIndexOfText);
        }

        /// 
        /// 
        /// 名称要素(name)や補足情報(info)を取り出します<br />
        /// 
        /// <param name="indexOfText"></param>
        private void pickUpNameAndInfo(out int indexOfText)
        {
            // Stays -1, with name left empty, whenever the candidate is dropped or no name
            // characters are found.
            indexOfText = -1;
            // Bracket removal runs once, before the backward scan, so only a closing bracket at
            // endIndex is recognised.
            automatonMethod_ID oldState = betwixtKakkoString();
            this.Stage1_NotFindCounter = 0;
            //
            for (; this.currentIndex >= 0; )
            {
                // The loop alternates between the two steps: bracket or character step, then
                // forced strings, then character step, and so on. It stops on EndState or when the
                // start of the text is passed.
                switch (oldState)
                {
                    case automatonMethod_ID.EndState:
                        break;
                    case automatonMethod_ID.End_BetwixtKakkoString:
                    case automatonMethod_ID.End_JudgeCharactor:
                        oldState = KyouseiString();
                        break;
                    case automatonMethod_ID.End_KyouseiString:
                        oldState = JudgeCharactor();
                        break;
                }
                if (oldState == automatonMethod_ID.EndState)
                {
                    break;
                }
            }
            // This step is skipped if the scan already consumed the whole text up to index 0.
            if (this.currentIndex >= 0)
            {
                oldState = KansuushiString();
            }
            // This runs only when at least one character was taken into the name.
            if (this.currentIndex < this.endIndex)
            {
                oldState = HeadRemoveString();
            }
            //
            if (automatonMethod_ID.EndState == RemoveString())
            {
                // The candidate is dropped and name stays empty, but information may already hold
                // the bracket text.
                return;
            }

            if (automatonMethod_ID.EndState == AllMatchRemoveString())
            {
                return;
            }
            //
            if (this.hosoku_KAKKO_TopIndex < this.endIndex)
            {
                // For "山田（部長）" with endIndex 5, the bracket starts at 2, so information is "（部長）".
                // After the scan, currentIndex is -1 and name is "山田" with NameIndexOfText 0. If
                // nothing precedes the bracket, only information is set.
                information = targetText.Substring(hosoku_KAKKO_TopIndex, this.endIndex + 1 - hosoku_KAKKO_TopIndex);
                if (this.currentIndex < this.hosoku_KAKKO_TopIndex)
                {
                    name = targetText.Substring(currentIndex + 1, hosoku_KAKKO_TopIndex - currentIndex - 1);
                    indexOfText = currentIndex + 1;
                    return;
                }
            }
            else if (this.currentIndex < this.endIndex)
            {
                // For "第12山田" with endIndex 4, kansushi list ["第"] and no bracket, the scan stops
                // at '2'. The counter-word step then moves currentIndex to -1, giving name "第12山田"
                // at index 0.
                name = targetText.Substring(currentIndex + 1, this.endIndex - currentIndex);
                indexOfText = currentIndex + 1;
            }
            return;
        }
        /// 
        /// 強制抽出文字列を判定するオート処理です<br />
        /// 
        /// 
        private automatonMethod_ID KyouseiString()
        {
            // oldIndex lets the step tell whether any forced string matched, which drives
            // Stage1_NotFindCounter.
            int oldIndex = currentIndex;
            if ((ParentNWC.forcedPickUpStrings != null) && (ParentNWC.forcedPickUpStrings.Count >= 1))
            {
                // After each match, i resets to 0, so the list is retried from its first, longest
                // entry against the new position. Consecutive forced strings are all consumed.
                for (int i = 0; i < ParentNWC.forcedPickUpStrings.Count; )
                {
                    if (currentIndex < 0)
                    {
                        // Consuming a forced string can pass the start of the text, which ends the
                        // scan.
                        return automatonMethod_ID.EndState;
                    }
                    string cStr = ParentNWC.forcedPickUpStrings[i];
                    // A forced string matches when it ends exactly at currentIndex and fits within
                    // the text. For example, "さん" in "山田さん" with currentIndex 3 moves it to 1.
                    if (((currentIndex + 1) >= cStr.Length) && (cStr == targetText.Substring(currentIndex + 1 - cStr.Length, cStr.Length)))
                    {
                        currentIndex = currentIndex - cStr.Length;
                        i = 0;
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            // A step that moves nothing increments the counter the first time and ends the scan
            // the second time in a row. Any move resets the counter.
            if (oldIndex == currentIndex)
            {
                if(Stage1_NotFindCounter > 0)
                {
                    return automatonMethod_ID.EndState;
                }
                Stage1_NotFindCounter++;
            }
            else
            {
                Stage1_NotFindCounter = 0;
            }
            return automatonMethod_ID.End_KyouseiString;
        }

        /// 
        /// 
        /// 検索終了文字列を判定するオート処理です<br />
        /// 
        /// 
        private automatonMethod_ID JudgeCharactor()
        {
            // Each call consumes at most one character.
            int oldIndex = currentIndex;
            if (currentIndex < 0)
            {
                return automatonMethod_ID.EndState;
            }
            else
            {
                char nextChar = targetText[currentIndex];
                // Removal characters take precedence: a character listed there stops the name even
                // if it is katakana or kanji.
                if (!removalCharacterCheck(nextChar))
                {
                    if (uniIsKatakana(nextChar))
                    {
                        currentIndex--;
                    }
                    else if (uniIsKanji(nextChar))
                    {
                        currentIndex--;
                    }
                    else if (addCharactorCheck(nextChar))
                    {
                        currentIndex--;
                    }
                }
            }
            if (oldIndex == currentIndex)
            {
                if (Stage1_NotFindCounter > 0)
                {
                    return automatonMethod_ID.EndState;
                }
                Stage1_NotFindCounter++;
            }
            else
            {
                Stage1_NotFindCounter = 0;
            }
            return automatonMethod_ID.End_JudgeCharactor;
        }
        /// 
        /// 排除文字を判定します。<br />
        /// 
        public bool removalCharacterCheck(char srcChar)
        {
            // With no removal characters configured, nothing is excluded.
            if ((ParentNWC.removalCharacters == null) || (ParentNWC.removalCharacters == ""))
            {
                return false;
            }
            return ParentNWC.removalCharacters.IndexOf(srcChar) > -1;
        }
        /// 
        /// 追加文字を判定します。<br />
        /// 
        public bool addCharactorCheck(char srcChar)
        {
            // With no added characters configured, only katakana and kanji extend a name.
            if ((ParentNWC.addCharacters == null) || (ParentNWC.addCharacters == ""))
            {
                return false;
            }
            return ParentNWC.addCharacters.IndexOf(srcChar) > -1;
        }
        /// 
        /// 
        /// 現段階ではひらがな判定はやめておく。<br />
        /// 日本語判定が無いと困りそうだから、カタカナか漢字なら判定<br />
        /// カタカナ優先で判定します。
        /// 12449&lt;=srcChar&lt;=12538 || 12540&lt;=srcChar&lt;=12543
        /// 
        ///  <param name="srcChar"></param>
        /// <returns></returns>
        public static bool uniIsKatakana(char srcChar)
        {
            // The ranges are U+30A1 to U+30FA and U+30FC to U+30FF. They include the long-vowel
            // mark but not the middle dot U+30FB or half-width katakana.
            return (((12449 <= srcChar) && (srcChar <= 12538)) 
                || ((12540 <= srcChar) && (srcChar <= 12543)));
        }

        /// 
        /// 漢字判定です。<br />
        /// 
        /// 
        /// 
        public static bool uniIsKanji(char srcChar)
        {
            if (srcChar == 0x3005)   // =  漢字の繰り返し記号
            {
                return true;
            }
            if ((0x3400 <= srcChar) && (srcChar <= 0x4dbf)) // = CJK統合漢字拡張A
            {
                return true;
            }
            if ((0x4e00 <= srcChar) && (srcChar <= 0x9fcf)) // = CJK統合漢字
            {
                return true;
            }
            if ((0xf900 <= srcChar) && (srcChar <= 0xfaff)) // = CJK互換漢字
            {
                return true;
            }
            // A char is one UTF-16 unit, so kanji outside the Basic Multilingual Plane, stored as
            // surrogate pairs, never pass this test.
            return false;
        }


        /// 
        ///、「。！『』ｎ等の後始末(切り捨て）オート処理です<br />
        /// 
        /// 
        private automatonMethod_ID HeadRemoveString()
        {
            // Here currentIndex is before the name and endIndex is its last character. Leading
            // strings are consumed by moving currentIndex rightward.
            if (currentIndex <= endIndex)
            {
                if ((ParentNWC.headRemovalStrings != null) && (ParentNWC.headRemovalStrings.Count >= 1))
                {
                    for (int i = 0; i < ParentNWC.headRemovalStrings.Count; )
                    {
                        if (currentIndex > endIndex)
                        {
                            break;
                        }
                        string cStr = ParentNWC.headRemovalStrings[i];
                        // The string must fit in what remains of the name and match its start.
                        // With list ["、"] and name region "、山田", currentIndex moves past "、" and
                        // the name becomes "山田".
                        if (((endIndex - currentIndex) >= cStr.Length) 
                            && (cStr == targetText.Substring(currentIndex + 1, cStr.Length)))
                        {
                            // After each match, i resets to 0, so several leading strings in a row
                            // are all removed.
                            currentIndex += cStr.Length;
                            i = 0;
                        }
                        else
                        {
                            i++;
                        }
                    }
                }
            }
            return automatonMethod_ID.End_HeadRemoveString;
        }

        /// 
        ///、一および１等の数字切り捨て（切り捨て）オート処理です<br />
        /// 
        private automatonMethod_ID KansuushiString()
        {
            // This step only applies when at least one counter-word string is configured.
            if ((ParentNWC.kansushiStrings != null) && (ParentNWC.kansushiStrings.Count >= 1))
            {
                // The step skips both full-width and ASCII digits.
                string kansuushiChar = "０１２３４５６７８９0123456789";
                //ASCII
                int oldIndex = currentIndex;
                // First the run of digits that ends at the position where the scan stopped is
                // skipped.
                while ((currentIndex >= 0) && kansuushiChar.Contains(targetText[currentIndex]))
                {
                    currentIndex--;
                }
                if (oldIndex != currentIndex)
                {
                    foreach (string cStr in ParentNWC.kansushiStrings)
                    {
                        // Then a configured string ending right before the digits is looked for.
                        // The first match in list order extends the name start to cover both the
                        // string and the digits.
                        if (((currentIndex + 1) >= cStr.Length) && (cStr == targetText.Substring(currentIndex - cStr.Length + 1, cStr.Length)))
                        {
                            currentIndex = currentIndex - cStr.Length;
                            return automatonMethod_ID.End_KansuushiString;
                        }
                    }
                    // Without a matching string the digits are not taken, and currentIndex returns
                    // to where the scan stopped.
                    currentIndex = oldIndex;
                }
            }
            return automatonMethod_ID.End_KansuushiString;
        }

        /// 
        ///、役および候補等の後始末（切り捨て）オート処理です<br />
        /// 
        private automatonMethod_ID RemoveString()
        {
            string getAstr;
            if ((ParentNWC.removalMatchStrings != null) && (ParentNWC.removalMatchStrings.Count >= 1))
            {
                foreach( string cStr in ParentNWC.removalMatchStrings)
                {
                    // The string must fit inside the name and end at nameEndIndex. A suffix match,
                    // including one that equals the whole name, drops the candidate entirely
                    // rather than trimming it.
                    if (nameEndIndex - cStr.Length >= currentIndex) 
                    {
                        getAstr = targetText.Substring(nameEndIndex - cStr.Length + 1, cStr.Length);
                        if (cStr == getAstr)
                        {
                            return automatonMethod_ID.EndState;
                        }
                    }
                }
            }
            return automatonMethod_ID.End_RemoveString;
        }

        /// 
        ///、同名文字列があった場合の対応 <br />
        ///（部長とか代表みたいにリストのうち名前が一致して場合は手動で修正）<br />
        /// 
        private automatonMethod_ID AllMatchRemoveString()
        {
            // On a match the candidate is dropped entirely; name stays empty.
            if ((ParentNWC.removalAllSameStrings != null) && (ParentNWC.removalAllSameStrings.Count >= 1))
            {
                foreach (string cStr in ParentNWC.removalAllSameStrings)
                {
                    // The match counts only when the whole name, from currentIndex+1 to the name's
                    // end, equals the string.
                    if ((nameEndIndex - cStr.Length == currentIndex) && (cStr == targetText.Substring(currentIndex + 1, cStr.Length)))
                    {
                        return automatonMethod_ID.EndState;
                    }
                }
            }
            return automatonMethod_ID.End_AllMatchRemoveString;
        }

        /// 
        ///、括弧付き文字列を名称と補墨情報に分けます。。<br /> 
        /// 
        /// 
        private automatonMethod_ID betwixtKakkoString()
        {
            // Bracket detection only starts when endIndex is at least 3.
            if (currentIndex < 3)
            {
                return automatonMethod_ID.End_BetwixtKakkoString;
            }
            if ((ParentNWC.betweenNameAndMarkPairStrings != null) && (ParentNWC.betweenNameAndMarkPairStrings.Count >= 1))
            {
                foreach (string cStr in ParentNWC.betweenNameAndMarkPairStrings)
                {
                    if (cStr.Length >= 2 ) 
                    {
                        char strL = cStr[0];
                        char strR= cStr[cStr.Length-1];
                        // A pair is usable only when it is at least two characters long. Its first
                        // and last characters act as the open and close brackets, and the close
                        // must sit exactly at endIndex.
                        if (strR == targetText[currentIndex])
                        {
                            // The search runs backward for the nearest open bracket. The first
                            // pair that finds one wins, and later pairs are not tried.
                            for (int i = currentIndex - 1; i > 0 ; i--)
                            {
                                if (strL == targetText[i])
                                {
                                    // information spans both brackets, and the name scan restarts
                                    // just before the open bracket.
                                    information = targetText.Substring(i, currentIndex - i + 1);
                                    this.hosoku_KAKKO_TopIndex = i;
                                    this.currentIndex = i - 1;
                                    return automatonMethod_ID.End_BetwixtKakkoString;
                                }
                                else if (('\n' == targetText[i]) || ('\r' == targetText[i])
                                    || ((i + infoLenLimit) < currentIndex))
                                {
                                    // The search gives up at a line break or once it is more than
                                    // infoLenLimit characters back, leaving the text treated as
                                    // having no bracket.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return automatonMethod_ID.End_BetwixtKakkoString;
        }
    }
}
