/*
 * Finds the runs of mark characters at the join between two strings, i.e. the trailing marks of a
 * front text and the leading marks of a rear text. bothSideMarkPickUp runs findMarkStrPart once
 * for each non-empty side and returns each run and its length through out parameters. It also
 * stores the combined run and total length in wholeOfMark and wholeLenOfMark, so those properties
 * describe the most recent call only.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace PPProLib_02
{
    #region MarKCharacterWordkClass
    [ComVisible(true)]
    public class MarkWorkClass
    {
        /// <summary>
        /// Set of characters treated as marks; membership is tested with Contains, so their order
        /// and any repeats do not matter.
        /// </summary>
        private string MarkCharacters;
        private string MarkLinkCharacters;

        public MarkWorkClass(string pmarkCharacters, string pmarkLinkCharacters)
        {
            MarkCharacters = pmarkCharacters;
            MarkLinkCharacters = pmarkLinkCharacters;
        }
        /// <summary>
        /// 先頭の区切り文字列抜き出し、取り除き、区切り文字の長さ
        ///                               追加、付け足し、両短かい方の区切り文字の長さ
        /// </summary>
        /// <param name="frontText"></param>
        /// <param name="rearText"></param>
        /// <returns></returns>
        [ComVisible(true)]
        public int bothSideMarkPickUp(string frontText, string rearText,
            out string frontMarkPart, out int frontLength,
            out string rearMarkPart, out int rearLength)
        {
            // Example with MarkCharacters ".,": frontText "ab.," and rearText ".cd" give
            // frontMarkPart ".," (2), rearMarkPart "." (1), wholeOfMark ".,." and a return of 3.
            frontMarkPart = "";
            frontLength = 0;
            rearMarkPart = "";
            rearLength = 0;
            // With both texts null or empty it returns 0 and empties wholeOfMark and wholeLenOfMark.
            if ((frontText == null || frontText == ""))
            {
                if (rearText == null || rearText == "")
                {
                    _wholeOfMark = "";
                    _wholeLenOfMark = 0;
                    return 0;
                }
            }
            if ((frontText != null && frontText != ""))
            {
                // The front text is scanned from its end (reverse true) and the rear text from its
                // start, so only marks touching the join are picked up; if one side is empty its
                // part stays "" with length 0.
                frontLength = findMarkStrPart(frontText, MarkCharacters, out frontMarkPart, true);
            }
            if ((rearText != null && rearText != ""))
            {
                rearLength = findMarkStrPart(rearText, MarkCharacters, out rearMarkPart, false);
            }

            _wholeOfMark = frontMarkPart + rearMarkPart;
            _wholeLenOfMark = (frontLength) + (rearLength);
            return _wholeLenOfMark;

        }

        private string _wholeOfMark = "";
        public string wholeOfMark
        {
            get { return _wholeOfMark; }
        }
        private int _wholeLenOfMark = 0;
        public int wholeLenOfMark
        {
            get { return _wholeLenOfMark; }
        }

        /// <summary>
        /// 区切り文字列の探索
        /// </summary>
        /// <param name="tergetStr"></param>
        /// <param name="needChars"></param>
        /// <param name="retStr"></param>
        /// <param name="reverse">
        /// true:                        rearOfMarkのような場合
        /// false(default):              frontOfMaekのような場合
        /// </param>
        /// <returns></returns>
        private int findMarkStrPart(string tergetStr, string needChars, out string retStr, bool reverse = false)
        {
            retStr = "";
            // A null or empty text gives -1, so the method returns 0 with retStr empty.
            int locat = ((tergetStr == null || tergetStr == "") ? -1 : ((reverse) ? tergetStr.Length - 1 : 0));
            if (locat < 0) return 0;
            int ptrLocat = 0;
            if (reverse)
            {
                while (true)
                {
                    // A text made only of marks reaches index 0 and returns its full length from
                    // inside the loop.
                    if (!needChars.Contains(tergetStr[locat])) break;// 区切り文字列の探索のループ
                    retStr = tergetStr[locat].ToString() + retStr; // 右から左へ一文字ずつ解析して記録
                    if (locat <= 0) // 最初に到達
                    {
                        ptrLocat = tergetStr.Length;
                        return ptrLocat;
                    }
                    else  // まだ先頭にはついていないので
                    {
                        locat--;  // 右から左へ一文字ずつ          
                    }
                }
                // locat stops on the first non-mark from the right, so Length - locat - 1 counts
                // the marks after it: "ab.," stops at 1 and gives 4 - 1 - 1 = 2.
                ptrLocat = tergetStr.Length - locat - 1;    // 先頭よりの区切り文字、句読点の抜き出しの場合は字数、元テキストから先頭区切り部分を取り除くため
            }
            else
            {
                while (true)
                {
                    if (!needChars.Contains(tergetStr[locat])) break; // 区切り文字列の探索のループ

                    retStr = retStr + tergetStr[locat].ToString();
                    if (locat >= tergetStr.Length - 1) // 末尾に到達
                    {
                        ptrLocat = tergetStr.Length;
                        return ptrLocat;
                    }
                    else // まだ後ろには付いていない
                    {
                        locat++;
                    }
                }
                // locat stops on the first non-mark, which equals the number of leading marks:
                // ".cd" stops at 1.
                ptrLocat = locat;       // 後ろ部分の場合は添え字、元テキストの除去に使用
            }

            return ptrLocat;
        }
    }
    #endregion
    // 上記は区切り文字処理のため追加
}
