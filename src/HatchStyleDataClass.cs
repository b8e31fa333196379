/*
 * Persists a small set of form settings in one XML file under the user's Documents folder and
 * reads them back: a height, a screen position and five yes/no flags. Every reader loads the whole
 * file and walks the root's child elements, matching their local names against the HatchStyleEnum
 * member names. When the file or an element is missing, each reader falls back to its own
 * defaults. The two writers rebuild the entire document each time, so any value not passed in is
 * first read back through the getters and written again. Before saving, the old file is copied to
 * a .Bak file beside it. Only the path fields are shared, and nothing caches a loaded document.
 */
using System.IO;
using System.Xml.Linq;
using System.Drawing;
using System;
using System.Windows.Forms;

namespace PPProLib_02
{
    static class HatchStyleDataClass
    {
        /// <summary>
        /// xml保存設定のためのデータ名,保存先フォルダ名、ファイル名の定義
        /// </summary>
        public static string xmlPath = "PPProLib";
        public static string xmlFileName = "PPProHatchStyleData.xml";
        /// <summary>
        /// Static fields are initialised in textual order, so myDocFolder and allPath must stay
        /// above the fields built from them. The result is
        /// &lt;Documents&gt;\PPProLib\PPProHatchStyleData.xml. Reassigning xmlPath or xmlFileName
        /// later does not change allPath or fileAllPath, which are computed once.
        /// </summary>
        public static string myDocFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        public static string allPath = myDocFolder + @"\" + xmlPath;
        public static string fileAllPath = allPath + @"\" + xmlFileName;

        /// <summary>
        /// 挿入する枠線スタイルを保存するためのXMLスキーマのエレメント
        /// </summary>
        private enum HatchStyleEnum
        {
            /// <summary>
            /// Member names double as XML element names through ToString, so renaming a member
            /// changes the file format and stops existing files' elements from matching. HatchStyle
            /// is used only as the root element's name.
            /// </summary>
            HatchStyle,
            HatchHeight,
            HatchPointX,
            HatchPointY,
            InternalFileCheck,
            ExternalFileCheck,
            InternalPriority,
            ExternalPriority,
            TextDispSelectCheck
        }

        /// <summary>
        /// XMLに格納されている枠線スタイルの値を取得します。
        /// </summary>
        public static void getAllValueFromXMLStyleData(out int formHeight, out Point formPoint, 
            out bool internalFileCheck, out bool externalFileCheck, 
            out bool internalFilePriority, out bool externalFilePriority, out bool textDispSelectCheck)
        {
            // Defaults are assigned first because every out parameter must be set before the early
            // return. A file lacking an element leaves that output at these values.
            formHeight = 20;
            formPoint = new Point(20, 20);
            internalFileCheck = false;
            externalFileCheck = false;
            internalFilePriority = false;
            externalFilePriority = false;
            textDispSelectCheck = false;

            //ファイルをチェックし、なければデフォルト値を返して終了
            if (!File.Exists(fileAllPath))
            {
                MessageBox.Show("設定ファイルが読み込めません。");
                return;
            }
            //内部又は外部の枠線スタイルの値を取得
            int workPosX = 20;
            int workPosY = 20;
            // The position is gathered in two locals and built into a Point after the loop, since
            // X and Y are separate elements that may come in any order. Example: a file holding
            // only HatchPointX 150 yields (150, 20).
            XDocument xDoc = XDocument.Load(fileAllPath);
            foreach (var item in xDoc.Root.Elements())
            {                    
                // Name comparison uses the implicit string-to-XName conversion, so it matches
                // elements with no namespace, as the writers produce. If an element appears twice,
                // the later one wins here. A non-numeric value makes int.Parse throw, and this
                // method does not catch it.
                if (item.Name == HatchStyleEnum.HatchHeight.ToString())
                {
                    formHeight = int.Parse(item.Value);
                }
                else if (item.Name == HatchStyleEnum.HatchPointX.ToString())
                {
                    workPosX = int.Parse(item.Value);
                }
                else if (item.Name == HatchStyleEnum.HatchPointY.ToString())
                {
                    workPosY = int.Parse(item.Value);
                }
                else if (item.Name == HatchStyleEnum.InternalFileCheck.ToString())
                {
                    // Boolean.Parse ignores case, so it accepts both the "True" written by
                    // bool.ToString and the "true" that XElement writes for a raw bool value.
                    internalFileCheck = Boolean.Parse(item.Value);
                }
                else if (item.Name == HatchStyleEnum.ExternalFileCheck.ToString())
                {
                    externalFileCheck = Boolean.Parse(item.Value);
                }
                else if (item.Name == HatchStyleEnum.InternalPriority.ToString())
                {
                    internalFilePriority = Boolean.Parse(item.Value);
                }
                else if (item.Name == HatchStyleEnum.ExternalPriority.ToString())
                {
                    externalFilePriority = Boolean.Parse(item.Value);
                }
                else if (item.Name == HatchStyleEnum.TextDispSelectCheck.ToString())
                {
                    textDispSelectCheck = Boolean.Parse(item.Value);
                }
            }
            formPoint = new Point(workPosX, workPosY);
        }

        /// <summary>
        /// XMLに格納されているファイル検索位置設定の値を取得します。
        /// </summary>
        public static void getFileCheckValueFromXMLStyleData(out bool? internalFileCheck, out bool? externalFileCheck, out bool? textDispSelectCheck)
        {
            //ファイルをチェックし、なければデフォルト値を返して終了
            if (!File.Exists(fileAllPath))
            {
                // The outputs come back false here and after a full read alike, never null,
                // despite the nullable type.
                MessageBox.Show("設定ファイルが読み込めません。");
                externalFileCheck = false;
                internalFileCheck = false;
                textDispSelectCheck = false;
                return;
            }

            bool? workInternalFileCheck;
            bool? workExternalFileCheck;
            bool? workTextDispSelectCheck;
            // Results go through locals so each out parameter is assigned exactly once at the end.
            // Elements missing from the file leave them false.
            workExternalFileCheck = false;
            workInternalFileCheck = false;
            workTextDispSelectCheck = false;

            //内部又は外部の枠線スタイルの値を取得
            XDocument xDoc = XDocument.Load(fileAllPath);
            foreach (var item in xDoc.Root.Elements())
            {
                if (item.Name == HatchStyleEnum.ExternalFileCheck.ToString())
                {
                    workExternalFileCheck = Boolean.Parse(item.Value);
                }
                else if (item.Name == HatchStyleEnum.InternalFileCheck.ToString())
                {
                    workInternalFileCheck = Boolean.Parse(item.Value);
                }
                else if (item.Name == HatchStyleEnum.TextDispSelectCheck.ToString())
                {
                    workTextDispSelectCheck = Boolean.Parse(item.Value);
                }
            }
            externalFileCheck = workExternalFileCheck;
            internalFileCheck = workInternalFileCheck;
            textDispSelectCheck = workTextDispSelectCheck;
        }

        /// <summary>
        /// XMLに格納されているテキスト情報の有無位置設定の値を取得します。
        /// </summary>
        public static void getTextDispSelectCheckValueFromXMLStyleData(out bool? textDispSelectCheck)
        {
            //ファイルをチェックし、なければデフォルト値を返して終了
            if (!File.Exists(fileAllPath))
            {
                MessageBox.Show("設定ファイルが読み込めません。");
                textDispSelectCheck = false;
                return;
            }

            bool? workTextDispSelectCheck;
            workTextDispSelectCheck = false;

            //内部又は外部の枠線スタイルの値を取得
            XDocument xDoc = XDocument.Load(fileAllPath);
            foreach (var item in xDoc.Root.Elements())
            {
                // The loop stops at the first match, so with duplicate elements the first one
                // counts, unlike getAllValueFromXMLStyleData, where the last one does.
                if (item.Name == HatchStyleEnum.TextDispSelectCheck.ToString())
                {
                    workTextDispSelectCheck = Boolean.Parse(item.Value);
                    break;
                }
            }
            textDispSelectCheck = workTextDispSelectCheck;
        }

        /// <summary>
        /// XMLに格納されているPointの値を取得します。
        /// </summary>
        public static Point getPointValueFromXMLStyleData()
        {
            //ファイルをチェックし、なければデフォルト値を返して終了
            if (!File.Exists(fileAllPath))
            {
                // A missing file yields (0, 0) with no message, whereas
                // getAllValueFromXMLStyleData defaults to (20, 20) and shows one.
                return new Point(0, 0);
            }

            //内部又は外部の枠線スタイルの値を取得
            int workPosX = 0;
            int workPosY = 0;
            XDocument xDoc = XDocument.Load(fileAllPath);
            foreach (var item in xDoc.Root.Elements())
            {
                if (item.Name == HatchStyleEnum.HatchPointX.ToString())
                {
                    workPosX = int.Parse(item.Value);
                }
                else if (item.Name == HatchStyleEnum.HatchPointY.ToString())
                {
                    workPosY = int.Parse(item.Value);
                }
            }
            // Each missing coordinate stays 0. Example: X 150 with no Y element gives (150, 0).
            return new Point(workPosX, workPosY);
        }

        /// <summary>
        /// XMLに格納されているheightの値を取得します。
        /// </summary>
        public static string getHeightValueFromXMLStyleData()
        {
            // The height stays a string. An empty result means the file or its HatchHeight element
            // is missing.
            string nowHatchHeight = "";
            //ファイルをチェックし、なければデフォルト値を返して終了
            if (!File.Exists(fileAllPath))
            {
                return nowHatchHeight;
            }

            //内部又は外部の枠線スタイルの値を取得
            XDocument xDoc = XDocument.Load(fileAllPath);
            foreach (var item in xDoc.Root.Elements())
            {                    
                if (item.Name == HatchStyleEnum.HatchHeight.ToString())
                {
                    nowHatchHeight = item.Value;
                    break;
                }
            }
            return nowHatchHeight;
        }

        /// <summary>
        /// Reads only the two priority flags and silently returns false for both when the file is
        /// missing. The height-only writer uses it to carry them over.
        /// </summary>
        public static void getBothPriorityValueFromXMLStyleData(out bool internalPriority, out bool externalPriority)
        {
            internalPriority = false;
            externalPriority = false;

            //ファイルをチェックし、なければデフォルト値を返して終了
            if (!File.Exists(fileAllPath))
            {
                return;
            }

            //内部又は外部の枠線スタイルの値を取得
            XDocument xDoc = XDocument.Load(fileAllPath);
            foreach (var item in xDoc.Root.Elements())
            {
                if (item.Name == HatchStyleEnum.InternalPriority.ToString())
                {
                    internalPriority = Boolean.Parse(item.Value);
                }
                else if (item.Name == HatchStyleEnum.ExternalPriority.ToString())
                {
                    externalPriority = Boolean.Parse(item.Value);
                }
            }
        }

        /// <summary>
        /// XMLファイルクラスに枠線スタイルのデータを格納し、XMLファイルを上書き更新します。
        /// </summary>
        public static void HatchStyleDataToXML(Point HatchPoint,
            bool internalFileCheck, bool externalFileCheck, bool internalPriority, bool externalPriority, bool textDispSelectCheck)
        {
            // Carry the stored height over unchanged; with no stored height (no file yet) the
            // HatchHeight element is left out, so the readers keep their defaults.
            string nowHatchHeight = getHeightValueFromXMLStyleData();

            // The root element takes its name from the HatchStyle member. The readers never check
            // the root, only its children.
            XNamespace ns = HatchStyleEnum.HatchStyle.ToString();
            var xdoc = new XElement(ns.ToString(),
                 nowHatchHeight == "" ? null : new XElement(HatchStyleEnum.HatchHeight.ToString(), nowHatchHeight),
                 new XElement(HatchStyleEnum.HatchPointX.ToString(), HatchPoint.X.ToString()),
                 new XElement(HatchStyleEnum.HatchPointY.ToString(), HatchPoint.Y.ToString()),
                 new XElement(HatchStyleEnum.InternalFileCheck.ToString(), internalFileCheck.ToString()),
                 new XElement(HatchStyleEnum.ExternalFileCheck.ToString(), externalFileCheck.ToString()),
                 new XElement(HatchStyleEnum.InternalPriority.ToString(), internalPriority),
                 new XElement(HatchStyleEnum.ExternalPriority.ToString(), externalPriority),
                 new XElement(HatchStyleEnum.TextDispSelectCheck.ToString(), textDispSelectCheck.ToString())
             );
            // xmlファイル書き込み
            try
            {
                // A backup is made only when both the folder and the file exist. Any older .Bak is
                // deleted first because File.Copy without overwrite throws when the target exists.
                // A missing folder is created so Save has somewhere to write.
                if (Directory.Exists(allPath))
                {
                    if (File.Exists(fileAllPath))
                    {
                        if (File.Exists(fileAllPath + ".Bak"))
                        {
                            File.Delete(fileAllPath + ".Bak");
                        }
                        File.Copy(fileAllPath, fileAllPath + ".Bak");
                    }
                }
                else
                {
                    Directory.CreateDirectory(allPath);
                }

                xdoc.Save(fileAllPath);
            }
            catch (Exception e)
            {
                // Any failure in the backup or the save is shown in a message box and swallowed,
                // so callers get no exception.
                MessageBox.Show(e.Message, "予期しないエラー");
            }
        }


        /// <summary>
        /// 枠線のheightの値のみを書き換えます。
        /// </summary>
        public static void HatchStyleDataToXML(int HatchHeight)
        {
            // Every other value is read back from the current file so that rewriting the whole
            // document keeps it, and each getter loads the file separately. With no file, the
            // point becomes (0, 0) and the flags false, and getFileCheckValueFromXMLStyleData
            // shows its message.
            Point getXmlValuePoint = getPointValueFromXMLStyleData();
            bool?  extFileCheck = false, intFileCheck = false, textCheck = false;
            // Argument order matters here: the getter's first out parameter is the internal flag,
            // not the external one.
            getFileCheckValueFromXMLStyleData(out intFileCheck, out extFileCheck, out textCheck);
            bool intCheck = false, extCheck = false;
            getBothPriorityValueFromXMLStyleData(out intCheck, out extCheck);

            XNamespace ns = HatchStyleEnum.HatchStyle.ToString();
            var xdoc = new XElement(ns.ToString(),
                 new XElement(HatchStyleEnum.HatchHeight.ToString(), HatchHeight.ToString()),
                 new XElement(HatchStyleEnum.HatchPointX.ToString(), getXmlValuePoint.X.ToString()),
                 new XElement(HatchStyleEnum.HatchPointY.ToString(), getXmlValuePoint.Y.ToString()),
                 new XElement(HatchStyleEnum.InternalFileCheck.ToString(), intFileCheck.ToString()),
                 new XElement(HatchStyleEnum.ExternalFileCheck.ToString(), extFileCheck.ToString()),
                 new XElement(HatchStyleEnum.InternalPriority.ToString(), intCheck),
                 new XElement(HatchStyleEnum.ExternalPriority.ToString(), extCheck),
                 new XElement(HatchStyleEnum.TextDispSelectCheck.ToString(), textCheck.ToString())
             );
            // xmlファイル書き込み
            try
            {
                // Same backup and folder steps as the point-and-flags writer; a change to one
                // sequence should be mirrored in the other.
                if (Directory.Exists(allPath))
                {
                    if (File.Exists(fileAllPath))
                    {
                        if (File.Exists(fileAllPath + ".Bak"))
                        {
                            File.Delete(fileAllPath + ".Bak");
                        }
                        File.Copy(fileAllPath, fileAllPath + ".Bak");
                    }
                }
                else
                {
                    Directory.CreateDirectory(allPath);
                }

                xdoc.Save(fileAllPath);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "予期しないエラー");
            }
        }
    }
}
