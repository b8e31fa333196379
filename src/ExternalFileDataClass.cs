/*
 * Reads an XML list of external files from the allPath directory and fills three in-memory lists
 * from its entries. Each loader reloads the same file, clears only its own list, and returns that
 * list's count, or -1 when the XML file is absent. ExternalFileListPropertySetFromXML fills the
 * private path list through externalFileAllPathSetter and warns about checked entries missing on
 * disk. The two Real_ loaders keep only checked entries whose file exists. The lists are
 * independent, so callers must run the loader that matches the list they read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PPProLib_02
{
    using static PPProDataClass;
    using static System.Environment;
    using static System.Convert;

    [ComVisible(true)]
    public class ExternalFileDataClass
    {
        [ComVisible(true)]
        public static string ExternalFileListSaveFileName = @"PPProExternalFileListData.xml";

        /// <summary>
        /// Holds the combined paths of checked entries without duplicates and is filled only
        /// through externalFileAllPathSetter.
        /// </summary>
        private List<string> _externalFileAllPathList = null;
        /// <summary>
        /// Holds checked entries whose file exists and is filled by
        /// Real_ExternalFileListPropertySetFromXML; repeated entries are kept.
        /// </summary>
        public List<string> Real_ExternalFileAllPathList = null;
        /// <summary>
        /// Holds pairs of an existing checked file path and its title, filled by
        /// Real_ExternalFile_TitleListPropertySetFromXML.
        /// </summary>
        public List<Tuple<string, string>> Real_ExternalFileAllPath_TitleList = null;

        public ExternalFileDataClass()
        {
            this._externalFileAllPathList = new List<string>();
            this.Real_ExternalFileAllPathList = new List<string>();
            this.Real_ExternalFileAllPath_TitleList = new List<Tuple<string, string>>();
        }

        /// <summary>
        /// True when the private path list holds at least one entry.
        /// </summary>
        [ComVisible(true)]
        public bool getExitItemOfExternalFileAllPathList
        {
            get
            {
                return (this._externalFileAllPathList != null && this._externalFileAllPathList.Count > 0);
            }
        }

        /// <summary>
        /// Yields lazily from the live list, so running a loader while this is being enumerated
        /// makes List throw InvalidOperationException.
        /// </summary>
        [ComVisible(true)]
        public IEnumerable<string> externalFileAllPathGetter
        {
            get
            {
                foreach (string str in this._externalFileAllPathList)
                {
                    yield return str;
                }
            }
        }
        /// <summary>
        /// This property is write-only: it adds Item1 only when Item2 is true and the path is not
        /// yet present, so unchecked or repeated paths are dropped silently.
        /// </summary>
        [ComVisible(true)]
        public Tuple<string, bool> externalFileAllPathSetter
        {
            set
            {
                if (value.Item2 && !(this._externalFileAllPathList.Contains(value.Item1)))
                {
                    this._externalFileAllPathList.Add(value.Item1);
                }
            }
        }

        [ComVisible(true)]
        public int ExternalFileListPropertySetFromXML()
        {
            // If allPath is C:\app, this reads C:\app\PPProExternalFileListData.xml.
            string xmlPath = allPath + @"\" + ExternalFileListSaveFileName;
            if (!(File.Exists(xmlPath)))
            {
                // A missing file shows a message before returning -1, whereas the Real_ loaders
                // return -1 silently.
                MessageBox.Show(@"外部ファイル設定用ファイルが存在しません。");
                return -1;
            }
            int cnt = 0;
            // The list is cleared only after the file check, so a missing XML leaves the previous
            // list intact.
            this._externalFileAllPathList.Clear();

            var xDoc = XDocument.Load(xmlPath);
            ExternalFileListControl.FileNameItem fileNameItem = null;

            // Only grandchildren of root elements named ExternalFileList become entries. The
            // (bool) cast throws if the ItemChecked attribute is absent, while missing child
            // elements become null strings.
            foreach (var xElem in xDoc.Root.Elements())
            {
                foreach (var xTitleItem in xElem.Elements())
                {
                    if (xElem.Name == "ExternalFileList")
                    {
                        fileNameItem = new ExternalFileListControl.FileNameItem()
                        {
                            ItemChecked = (bool)xTitleItem.Attribute("ItemChecked"),
                            ItemFileName = (string)xTitleItem.Element("ItemFileName"),
                            ItemPath = (string)xTitleItem.Element("ItemPath"),
                        };
                        // The full path is ItemPath, a backslash and ItemFileName, so C:\data and
                        // a.xlsx give C:\data\a.xlsx. The path is added even if it does not exist
                        // on disk.
                        this.externalFileAllPathSetter = Tuple.Create(fileNameItem.ItemPath + @"\" + fileNameItem.ItemFileName, fileNameItem.ItemChecked);
                        if (fileNameItem.ItemChecked)
                        {
                            // cnt counts each checked entry whose directory is missing, or whose
                            // directory exists but whose file does not. Repeated entries are
                            // counted each time, so cnt can exceed the returned count.
                            if (!(Directory.Exists(fileNameItem.ItemPath)))
                            {
                                cnt += 1;
                            }
                            else
                            {
                                if (!(File.Exists(fileNameItem.ItemPath + @"\" + fileNameItem.ItemFileName)))
                                {
                                    cnt += 1;
                                }
                            }
                        }
                    }
                }

            }
            // The warning reports cnt but removes nothing, so the returned count includes paths
            // that do not exist.
            if (cnt > 0)
            {
                MessageBox.Show(@"使用チェックされた外部ファイル中に、" + NewLine
                              + @"実際には存在しないファイル・ディレクトリが" + NewLine
                              + cnt.ToString() + @"個あります。" + NewLine
                              + @"「外部ファイル設定」の内容を確認してください。"
                              , @"警告-PPPro");
            }
            return (this._externalFileAllPathList.Count);
        }
        
        [ComVisible(true)]
        public int Real_ExternalFile_TitleListPropertySetFromXML()
        {
            string xmlPath = allPath + @"\" + ExternalFileListSaveFileName;
            if (!(File.Exists(xmlPath)))
            {
                return -1;
            }
            this.Real_ExternalFileAllPath_TitleList.Clear();

            var xDoc = XDocument.Load(xmlPath);
            ExternalFileListControl.FileNameItem fileNameItem = null;

            foreach (var xElem in xDoc.Root.Elements())
            {
                foreach (var xTitleItem in xElem.Elements())
                {
                    if (xElem.Name == "ExternalFileList")
                    {
                        fileNameItem = new ExternalFileListControl.FileNameItem()
                        {
                            ItemChecked = (bool)xTitleItem.Attribute("ItemChecked"),
                            ItemFileName = (string)xTitleItem.Element("ItemFileName"),
                            ItemPath = (string)xTitleItem.Element("ItemPath"),
                            ItemTitle = (string)xTitleItem.Element("ItemTitle"),
                        };
                        // Unchecked entries and files missing on disk are skipped without warning,
                        // and ItemTitle is null when its element is absent.
                        if (fileNameItem.ItemChecked)
                        {
                            if (File.Exists(fileNameItem.ItemPath + @"\" + fileNameItem.ItemFileName))
                            {
                                this.Real_ExternalFileAllPath_TitleList.Add(Tuple.Create(fileNameItem.ItemPath + @"\" + fileNameItem.ItemFileName, fileNameItem.ItemTitle));
                            }
                        }
                    }
                }

            }
            return (this.Real_ExternalFileAllPath_TitleList.Count);
        }

        [ComVisible(true)]
        public int Real_ExternalFileListPropertySetFromXML()
        {
            string xmlPath = allPath + @"\" + ExternalFileListSaveFileName;
            if (!(File.Exists(xmlPath)))
            {
                return -1;
            }
            this.Real_ExternalFileAllPathList.Clear();

            var xDoc = XDocument.Load(xmlPath);
            ExternalFileListControl.FileNameItem fileNameItem = null;

            foreach (var xElem in xDoc.Root.Elements())
            {
                foreach (var xTitleItem in xElem.Elements())
                {
                    if (xElem.Name == "ExternalFileList")
                    {
                        fileNameItem = new ExternalFileListControl.FileNameItem()
                        {
                            ItemChecked = (bool)xTitleItem.Attribute("ItemChecked"),
                            ItemFileName = (string)xTitleItem.Element("ItemFileName"),
                            ItemPath = (string)xTitleItem.Element("ItemPath"),
                        };
                        // Applies the same filter as the title loader but stores the path alone.
                        if (fileNameItem.ItemChecked)
                        {
                            if (File.Exists(fileNameItem.ItemPath + @"\" + fileNameItem.ItemFileName))
                            {
                                this.Real_ExternalFileAllPathList.Add(fileNameItem.ItemPath + @"\" + fileNameItem.ItemFileName);
                            }
                        }
                    }
                }

            }
            return (this.Real_ExternalFileAllPathList.Count);
        }
    }
}
