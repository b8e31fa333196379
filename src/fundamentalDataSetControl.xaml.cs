/*
 * Builds two tree views whose group headers are fixed in code, fills each group's children from an
 * XML settings file, and lets the user edit the children through context menus. There is one menu
 * for group headers and one for child items. Right-clicking any item records it in
 * treeViewItemOnContextMenu, and every menu handler then works on that item's group
 * (topTreeViewItem). Adding, full editing and renaming open an InputListControlForm with a
 * callback (add_Items, edit_allItem or edit_oneItem), which rebuilds the group's children when the
 * form returns its strings. When the dock panel unloads, both trees go to setBaseDataAction and
 * are saved back to the XML file with a .Bak copy of the previous file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using System.Windows.Automation.Peers;
using Microsoft.VisualBasic;

namespace PPProLib_02
{
    [ComVisible(true)]
    public partial class fundamentalDataSetControl : UserControl
    {
        /// <summary>
        /// Image uids handed to myTreeviewItem. creatTreeViewItem picks flagOn01 or flagOn02 by
        /// whether the recorded item's uid contains "01", e.g. "flagOn01" gives flagOn01 and
        /// "flagOff02" gives flagOn02.
        /// </summary>
        const string flagOn01 = "flagOn01";
        const string flagOff01 = "flagOff01";
        const string flagOn02 = "flagOn02";
        const string flagOff02 = "flagOff02";

        /// <summary>
        /// The header menu is attached to every group header and the item menu to every child item.
        /// Each is built once and shared by all items, so setting its Visibility hides it for every
        /// item at once.
        /// </summary>
        ContextMenu level_0_treeviewContextMenu;
        ContextMenu level_1_treeviewContextMenu;

        /// <summary>
        /// The item last right-clicked, set only by tvItemStackPanel_MouseRightButtonDown. It is
        /// null until the first right-click. Every menu handler and form callback reads it or its
        /// topTreeViewItem.
        /// </summary>
        myTreeviewItem treeViewItemOnContextMenu;
        /// <summary>
        /// Insertion mode for add_Items. level1_InputLines sets it before the form opens, and
        /// add_Items reads it later when the form's callback fires.
        /// </summary>
        InputPositionName addPosition;

        /// <summary>
        /// Called on unload with each tree and a flag: true for markSetTreeView, false for
        /// nameSetTreeView.
        /// </summary>
        [ComVisible(true)]
        public Action<TreeView, bool> setBaseDataAction;

        /// <summary>
        /// Host-supplied delegates behind ParentFormHeight, ParentFormWidth and ParentFormPosition.
        /// They must be assigned before those properties are used, and treeviewItemToXML reads all
        /// of them on unload.
        /// </summary>
        [ComVisible(true)]
        public Func<int> getFormHeight;
        [ComVisible(true)]
        public Action<int> setFormHeight;

        [ComVisible(true)]
        public Func<int> getFormWidth;
        [ComVisible(true)]
        public Action<int> setFormWidth;

        [ComVisible(true)]
        public Func<Point> getFormPosition;
        [ComVisible(true)]
        public Action<Point> setFormPosition;

        /// <summary>
        /// The input form for the edit in progress, replaced each time a new edit starts. The
        /// right-click handler checks it to keep the target item fixed while the form is open, and
        /// unload closes it.
        /// </summary>
        InputListControlForm inputListForm;

        public fundamentalDataSetControl(Action<TreeView, bool> sbd)
        {
            InitializeComponent();
            setBaseDataAction = sbd;
            // Both menus must exist before the headers are created, because treeviewDataSetting
            // assigns the header menu to each header at creation time.
            set_level_0_treeviewContextMenu(out level_0_treeviewContextMenu);
            set_level_1_treeviewContextMenu(out level_1_treeviewContextMenu);

            //初期設定
            initialTreeViewDataMake();
            // Runs after initialTreeViewDataMake because XML children are attached only to headers
            // that already exist and are found by their text. An XML group whose name matches no
            // header is dropped.
            ReadXMLBaseDataToTreeView();
            // Saving is tied to the dock panel's Unloaded event, so the file is written whenever
            // the control leaves the visual tree.
            baseDockPanel.Unloaded += baseDockPanel_Unloaded;
        }

        /// <summary>
        /// Restores the menus that were collapsed when the form was opened. This handler is
        /// subscribed right after each form is created, so the menus come back however the form
        /// ends.
        /// </summary>
        void inputListForm_Disposed(object sender, EventArgs e)
        {
            level_0_treeviewContextMenu.Visibility = Visibility.Visible;
            level_1_treeviewContextMenu.Visibility = Visibility.Visible;
        }
        private void ReadXMLBaseDataToTreeView()
        {
            // Without the file, the trees keep only their empty headers. The unload save will then
            // create the file, because treeviewItemToXML skips the backup when no file exists.
            if (!File.Exists(PPProDataClass.fileAllPath))
            {
                System.Windows.Forms.MessageBox.Show("設定ファイルが存在しません。");
                return;
            }
            var xdoc = XDocument.Load(PPProDataClass.fileAllPath);
            // Only direct children of the root named markSetTreeView or nameSetTreeView are read,
            // compared by LocalName, so namespaces are ignored. Other elements, such as
            // fundamentalDataSetDesign written on save, are skipped.
            foreach (var tvItems in xdoc.Root.Elements())
            {
                if (tvItems.Name.LocalName != "markSetTreeView" && tvItems.Name.LocalName != "nameSetTreeView") continue;
                foreach (var item in tvItems.Elements())
                {
                    // Each child element's local name is a header's text. For example, an element
                    // named 排除文字列 sets that header's uidOfImage and supplies its child items.
                    if (tvItems.Name.LocalName == "markSetTreeView")
                    {
                        setHeadItemUidImageFromXML(this.markSetTreeView, item.Name.LocalName, (string)item.Attribute("uidOfImage"));
                        setItemFromXML(this.markSetTreeView, item.Name.LocalName, item);
                    }
                    else if (tvItems.Name.LocalName == "nameSetTreeView")
                    {
                        setHeadItemUidImageFromXML(this.nameSetTreeView, item.Name.LocalName, (string)item.Attribute("uidOfImage"));
                        setItemFromXML(this.nameSetTreeView, item.Name.LocalName, item);
                    }
                }
            }
        }
        /// <summary>
        /// Finds the first header whose text equals name and sets its image uid. If no header
        /// matches, nothing changes. A missing attribute arrives here as null through the string
        /// cast.
        /// </summary>
        void setHeadItemUidImageFromXML(TreeView tv, string name, string imageUid)
        {
            for (int i = 0; i < tv.Items.Count; i++)
            {
                if ((tv.Items[i] as myTreeviewItem).textOfTextBlock == name) 
                {
                    (tv.Items[i] as myTreeviewItem).uidOfImage= imageUid;
                    break;
                }
            }
        }
        /// <summary>
        /// Appends one child per child element of xe to the matching header, taking the Text
        /// element and the uidOfImage attribute. The elements' own names are not checked. Existing
        /// children are kept, so reading the same XML twice would duplicate them.
        /// </summary>
        void setItemFromXML(TreeView tv, string name, XElement xe)
        {
            TreeViewItem wk_tvi;
            for (int i = 0; i < tv.Items.Count; i++)
            {
                if ((tv.Items[i] as myTreeviewItem).textOfTextBlock == name)
                {
                    wk_tvi = tv.Items[i] as myTreeviewItem;
                    foreach (var element in xe.Elements())
                    {
                        myTreeviewItem addTVItem = new myTreeviewItem((string)element.Element("Text"),
                                (string)element.Attribute("uidOfImage"));
                        // Loaded children need the item menu and the right-click hook, like items
                        // created later, so that right-clicking them records them as the target.
                        addTVItem.ContextMenu = level_1_treeviewContextMenu;
                        (addTVItem.Header as StackPanel).MouseRightButtonDown += tvItemStackPanel_MouseRightButtonDown;
                        (wk_tvi).Items.Add(addTVItem);
                    }
                    break;
                }
            }
        }
        /// <summary>
        /// Each get or set calls the host delegate directly with no caching. treeviewItemToXML
        /// reads ParentFormPosition twice, once for X and once for Y.
        /// </summary>
        [ComVisible(true)]
        public int ParentFormHeight
        {
            get
            {
                return getFormHeight();
            }
            set
            {
                setFormHeight(value);
            }
        }
        [ComVisible(true)]
        public int ParentFormWidth
        {
            get
            {
                return getFormWidth();
            }
            set
            {
                setFormWidth(value);
            }
        }
        [ComVisible(true)]
        public Point ParentFormPosition
        {
            get
            {
                return getFormPosition();
            }
            set
            {
                setFormPosition(value);
            }
        }

        private void baseDockPanel_Unloaded(object sender, RoutedEventArgs e)
        {
            // The host receives both trees before the file is written, and the form is closed
            // last.
            setBaseDataAction(markSetTreeView, true);
            setBaseDataAction(nameSetTreeView, false);
            treeviewItemToXML();
            if (inputListForm != null) inputListForm.Close();
        }

        /// <summary>
        /// Writes the same shape ReadXMLBaseDataToTreeView reads: root, then an element named by
        /// each tree's Name, then one element per header named by its text with uidOfImage, then
        /// Item elements carrying uidOfImage and a Text child. The reader matches the literal names
        /// markSetTreeView and nameSetTreeView, so the trees' Name values must be these strings.
        /// Header texts become element names, so they must be valid XML names.
        /// </summary>
        private void treeviewItemToXML()
        {
            var markSetTreeViewItems = this.markSetTreeView.Items.Cast<myTreeviewItem>().ToList();
            var nameSetTreeViewItems = this.nameSetTreeView.Items.Cast<myTreeviewItem>().ToList();
            // XNamespace.ToString returns the namespace name itself, so the root is a plain
            // element named PuPnProLib with no namespace.
            XNamespace pfx = "PuPnProLib";
            var xdoc = new XElement(pfx.ToString(),
                                    new XElement(this.markSetTreeView.Name, markSetTreeViewItems.Select(pitm =>
                                        new XElement(pitm.textOfTextBlock, new XAttribute("uidOfImage", pitm.uidOfImage),
                                        pitm.Items.Cast<myTreeviewItem>().ToList().Select(citem =>
                                            new XElement("Item", new XAttribute("uidOfImage", citem.uidOfImage),
                                                new XElement("Text", citem.textOfTextBlock)))))),
                                    new XElement(this.nameSetTreeView.Name, nameSetTreeViewItems.Select(pitm =>
                                        new XElement(pitm.textOfTextBlock, new XAttribute("uidOfImage", pitm.uidOfImage),
                                        pitm.Items.Cast<myTreeviewItem>().ToList().Select(citem =>
                                            new XElement("Item", new XAttribute("uidOfImage", citem.uidOfImage),
                                                new XElement("Text", citem.textOfTextBlock)))))),
                                    new XElement("fundamentalDataSetDesign",
                                                new XElement("FormXPosition", ParentFormPosition.X),
                                                new XElement("FormYPosition", ParentFormPosition.Y),
                                                new XElement("FormHeight", ParentFormHeight),
                                                new XElement("FormWidth", ParentFormWidth))
                                    );
            // Any IO failure only shows a message box, and unloading goes on.
            try
            {
                if (Directory.Exists(PPProDataClass.allPath))
                {
                    if (File.Exists(PPProDataClass.fileAllPath))
                    {
                        // File.Copy without overwrite throws if the target exists, so an older
                        // .Bak is deleted before the current file is copied over it.
                        if (File.Exists(PPProDataClass.fileAllPath + ".Bak"))
                        {
                            File.Delete(PPProDataClass.fileAllPath + ".Bak");
                        }
                        File.Copy(PPProDataClass.fileAllPath, PPProDataClass.fileAllPath + ".Bak");
                    }
                }
                else
                {
                    // A new directory cannot hold an old file, so no backup is needed on this
                    // branch.
                    Directory.CreateDirectory(PPProDataClass.allPath);
                }
                xdoc.Save(PPProDataClass.fileAllPath);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "予期しないエラー");
            }
        }

        /// <summary>
        /// Header menu: add at head or tail, ascending or descending sort, full edit and delete
        /// all. Each handler uses treeViewItemOnContextMenu.topTreeViewItem, which for a header is
        /// the header itself.
        /// </summary>
        void set_level_0_treeviewContextMenu(out ContextMenu cntmenu)
        {
            //コンテキストメニュー
            ContextMenu ctm = new ContextMenu();

            MenuItem mnuitem_add = new MenuItem();
            // The label comes from the enum member's name, which level1_InputLines also passes to
            // the input form as the line label.
            mnuitem_add.Header = InputPositionName.先頭に追加.ToString() + "(_A)";
            mnuitem_add.Click += addToHeadMenuItem_Click;
            ctm.Items.Add(mnuitem_add);
            MenuItem mnuitem_add2 = new MenuItem();
            mnuitem_add2.Header = InputPositionName.末尾に追加.ToString() + "(_B)";
            mnuitem_add2.Click += addToTailMenuItem_Click;
            ctm.Items.Add(mnuitem_add2);

            ctm.Items.Add(new Separator());

            MenuItem mnuitem_Sort01 = new MenuItem();
            mnuitem_Sort01.Header = "昇順ソート(_U)";
            mnuitem_Sort01.Click += upSortMenuItem_Click;
            ctm.Items.Add(mnuitem_Sort01);

            MenuItem mnuitem_Sort02 = new MenuItem();
            mnuitem_Sort02.Header = "降順ソート(_R)";
            mnuitem_Sort02.Click += downSortMenuItem_Click;
            ctm.Items.Add(mnuitem_Sort02);

            ctm.Items.Add(new Separator());

            MenuItem mnuitem_level0_allItemsTeisei = new MenuItem();
            mnuitem_level0_allItemsTeisei.Header = "全編集(_E)";
            mnuitem_level0_allItemsTeisei.Click += level0_allItemsTeisei_Click;
            ctm.Items.Add(mnuitem_level0_allItemsTeisei);

            ctm.Items.Add(new Separator());

            MenuItem mnuitem_AllItemsClear = new MenuItem();
            mnuitem_AllItemsClear.Header = "全削除(_D)";
            mnuitem_AllItemsClear.Click += allItemsClear_Click;
            ctm.Items.Add(mnuitem_AllItemsClear);

            cntmenu = ctm;
        }

        /// <summary>
        /// Copies the group's current children into a list and opens the full-edit form prefilled
        /// with them. The group's text is used for the title.
        /// </summary>
        void level0_allItemsTeisei_Click(object sender, RoutedEventArgs e)
        {
            List<myTreeviewItem> mytviList=new List<myTreeviewItem>();
            foreach (myTreeviewItem itm in treeViewItemOnContextMenu.topTreeViewItem.Items)
            {
                mytviList.Add(itm);
            }
            level0_allTeiseiTreeViewItem(ref mytviList, treeViewItemOnContextMenu.topTreeViewItem.textOfTextBlock);
        }
        /// <summary>
        /// Opens a one-line form prefilled with the recorded item's text. Its result goes to
        /// edit_oneItem.
        /// </summary>
        void level1_ChangeOneLine()
        {
            level_0_treeviewContextMenu.Visibility = Visibility.Collapsed;
            level_1_treeviewContextMenu.Visibility = Visibility.Collapsed;
            this.inputListForm = new InputListControlForm(this.edit_oneItem, InputMode.ChangeOneLine, InputPositionName.文字訂正);
            inputListForm.Disposed += inputListForm_Disposed;

            inputListForm.Show();
            inputListForm.setInputLine(InputPositionName.文字訂正.ToString(), 1);
            var tb = this.inputListForm.getTextBoxFromStackPanel(
                                this.inputListForm.inpListCtrl.inputListBox.Items[0] as StackPanel);
            // The TextChanged handler is detached before the prefill text is assigned, so that
            // assignment does not run it.
            tb.TextChanged -= this.inputListForm.ptxb_TextChanged;
            tb.Text = this.treeViewItemOnContextMenu.textOfTextBlock;
        }

        void level1_InputLines(InputPositionName inpPosName=InputPositionName.末尾に追加)
        {
            // Stored before the form opens because add_Items reads it only when the form calls
            // back.
            this.addPosition = inpPosName;
            // Both menus are hidden, as this is also opened from a group header's menu.
            level_0_treeviewContextMenu.Visibility = Visibility.Collapsed;
            level_1_treeviewContextMenu.Visibility = Visibility.Collapsed;
            this.inputListForm = new InputListControlForm(this.add_Items, InputMode.Lines, inpPosName);
            inputListForm.Disposed += inputListForm_Disposed;
            inputListForm.Show();
            //元の値で１回空欄を作っておく
            inputListForm.setInputLine(inpPosName.ToString(), 1);
        }
        /// <summary>
        /// An empty itemName gives the title 全編集. Otherwise the name is appended, e.g. header 排除文字列
        /// gives 全編集：排除文字列.
        /// </summary>
        void level0_allTeiseiTreeViewItem(ref List<myTreeviewItem> mytviList, string itemName = "")
        {
            level_0_treeviewContextMenu.Visibility = Visibility.Collapsed;
            level_1_treeviewContextMenu.Visibility = Visibility.Collapsed;
            this.inputListForm = new InputListControlForm(this.edit_allItem, InputMode.List_Add_OneLine, InputPositionName.末尾に追加);
            inputListForm.Disposed += inputListForm_Disposed;
            itemName = itemName == "" ? "全編集" : "全編集：" + itemName;
            inputListForm.Show();
            inputListForm.setInputList(mytviList, itemName, 1);
        }
        /// <summary>
        /// Only the first returned string is used, so the form must return at least one. It
        /// replaces the recorded item's text.
        /// </summary>
        void edit_oneItem(List<string> itemStringList)
        {
            treeViewItemOnContextMenu.textOfTextBlock = itemStringList[0];
        }
        void add_Items(List<string> itemStringList)
        {
            // For a child this is its position in the group. A header is not in its own Items, so
            // IndexOf gives -1 and the range check below is skipped.
            int index = treeViewItemOnContextMenu.topTreeViewItem.Items.IndexOf(this.treeViewItemOnContextMenu);

            int Tail = treeViewItemOnContextMenu.topTreeViewItem.Items.Count-1;
            // A header is recognised by being its own topTreeViewItem.
            if (treeViewItemOnContextMenu != treeViewItemOnContextMenu.topTreeViewItem)
            {
                if (index < 0 || index > Tail)
                {
                    System.Windows.Forms.MessageBox.Show("itemIndex不正");
                    return;
                }
            }
            // Stays false when the insertion point is inside the list, and the block after the
            // switch handles that case.
            bool hasfinished = false;
            switch (addPosition)
            {
                case InputPositionName.末尾に追加:
                    foreach (var elm in itemStringList)
                    {
                        if (elm != null && elm != "")
                        {
                            myTreeviewItem mytvi = new myTreeviewItem(elm, treeViewItemOnContextMenu.topTreeViewItem.DefaultUidOfImage);
                            mytvi.ContextMenu = level_1_treeviewContextMenu;
                            (mytvi.Header as StackPanel).MouseRightButtonDown += tvItemStackPanel_MouseRightButtonDown;
                            treeViewItemOnContextMenu.topTreeViewItem.Items.Add(mytvi);
                        }
                    }
                    hasfinished = true;
                    break;

                case InputPositionName.後に追加:
                    // Adding after the last child is the same as appending. Otherwise the item is
                    // inserted in the middle.
                    if (index == Tail)
                    {
                        foreach (var elm in itemStringList)
                        {
                            if (elm != null && elm != "")
                            {
                                myTreeviewItem mytvi = new myTreeviewItem(elm, treeViewItemOnContextMenu.topTreeViewItem.DefaultUidOfImage);
                                mytvi.ContextMenu = level_1_treeviewContextMenu;
                                (mytvi.Header as StackPanel).MouseRightButtonDown += tvItemStackPanel_MouseRightButtonDown;
                                treeViewItemOnContextMenu.topTreeViewItem.Items.Add(mytvi);
                            }
                        }
                        hasfinished = true;
                    }
                    break;

                case InputPositionName.先頭に追加:
                    addHeadTreeViewFromList(treeViewItemOnContextMenu.topTreeViewItem, itemStringList);
                    hasfinished = true;
                    break;

                case InputPositionName.前に追加:
                    // Adding before the first child is the same as adding at the head.
                    if (index == 0)
                    {
                        addHeadTreeViewFromList(treeViewItemOnContextMenu.topTreeViewItem, itemStringList);
                        hasfinished = true;
                    }
                    break;

                default:
                    break;
            }
            // Inserts at index for the before case and at index + 1 for the after case. For
            // children A,B,C with B recorded, adding x,y after gives A,B,x,y,C, and adding them
            // before gives A,x,y,B,C.
            if (!hasfinished)
            {
                if (treeViewItemOnContextMenu != treeViewItemOnContextMenu.topTreeViewItem)
                {
                    if (addPosition == InputPositionName.前に追加)
                    {
                        addMiddleTreeViewFromList(treeViewItemOnContextMenu.topTreeViewItem, itemStringList, index);
                    }
                    else
                    {
                        addMiddleTreeViewFromList(treeViewItemOnContextMenu.topTreeViewItem, itemStringList, index + 1);
                    }
                }
            }
        }
        /// <summary>
        /// Saves the current children, clears the group, adds the new lines, then re-adds the saved
        /// items. For A,B plus ["x","y"] the result is x,y,A,B. Empty or null strings are skipped,
        /// and new items take the group's DefaultUidOfImage.
        /// </summary>
        void addHeadTreeViewFromList(myTreeviewItem OrgtvItem, List<string> addStringList)
        {
            List<myTreeviewItem> OrgmvtiList=new List<myTreeviewItem>();
            foreach(myTreeviewItem mvti in OrgtvItem.Items)
            {
                OrgmvtiList.Add(mvti);
            }
            OrgtvItem.Items.Clear();
            foreach(var elm in addStringList)
            {
                if (elm != null && elm != "")
                {
                    myTreeviewItem mytvi = new myTreeviewItem(elm, OrgtvItem.DefaultUidOfImage);
                    mytvi.ContextMenu = level_1_treeviewContextMenu;
                    (mytvi.Header as StackPanel).MouseRightButtonDown += tvItemStackPanel_MouseRightButtonDown;
                    OrgtvItem.Items.Add(mytvi);
                }
            }
            foreach(myTreeviewItem mvti in OrgmvtiList)
            {
                OrgtvItem.Items.Add(mvti);
            }
        }
        /// <summary>
        /// Detaches every child from secondHeadIndex to the end, appends the new lines, then
        /// re-appends the detached ones. It always removes at the same index because later items
        /// shift down, and j holds the starting count. For A,B,C with index 2, only C is detached.
        /// </summary>
        void addMiddleTreeViewFromList(myTreeviewItem OrgtvItem, List<string> addStringList, int secondHeadIndex)
        {
            List<myTreeviewItem> OrgmvtiList = new List<myTreeviewItem>();
            for(int i=secondHeadIndex,j=OrgtvItem.Items.Count;i<j; i++)
            {
                OrgmvtiList.Add(OrgtvItem.Items[secondHeadIndex] as myTreeviewItem);
                OrgtvItem.Items.RemoveAt(secondHeadIndex);
            }
            foreach (var elm in addStringList)
            {
                if (elm != null && elm != "")
                {
                    myTreeviewItem mytvi = new myTreeviewItem(elm, OrgtvItem.DefaultUidOfImage);
                    mytvi.ContextMenu = level_1_treeviewContextMenu;
                    (mytvi.Header as StackPanel).MouseRightButtonDown += tvItemStackPanel_MouseRightButtonDown;
                    OrgtvItem.Items.Add(mytvi);
                }
            }
            foreach (myTreeviewItem mvti in OrgmvtiList)
            {
                OrgtvItem.Items.Add(mvti);
            }
        }
        /// <summary>
        /// Pairs the returned strings with the old children by position so that each edited line
        /// keeps its old image uid. For old A(u1),B(u2) and new ["A2","","C"], the result is A2(u1)
        /// and C(default). The empty second string still uses up B, so B is dropped, and C has no
        /// old partner.
        /// </summary>
        void edit_allItem(List<string> itemStringList)
        {
            int i = 0;
            List<myTreeviewItem> mytviList = new List<myTreeviewItem>();
            List<myTreeviewItem> oldMytviList = treeViewItemOnContextMenu.topTreeViewItem.Items.Cast<myTreeviewItem>().ToList();
            foreach (string itemString in itemStringList)
            {
                myTreeviewItem wk_mytvi = null;
                myTreeviewItem oldMytvi = null;

                if (oldMytviList == null || oldMytviList.Count < 1 || i >= oldMytviList.Count)
                {
                    if (itemString != "") wk_mytvi = new myTreeviewItem(itemString, treeViewItemOnContextMenu.topTreeViewItem.DefaultUidOfImage);
                }
                else
                {
                    oldMytvi = oldMytviList[i];
                    if (itemString != "")
                        wk_mytvi = new myTreeviewItem(itemString, oldMytvi.uidOfImage);
                    i++;
                }
                if (wk_mytvi != null)
                {
                    mytviList.Add(wk_mytvi);
                }
            }
            // The group is rebuilt from new item objects, so an all-empty result leaves it with no
            // children.
            treeViewItemOnContextMenu.topTreeViewItem.Items.Clear();
            if (mytviList.Count < 1)
            {
                return;
            }
            foreach (myTreeviewItem mytvi in mytviList)
            {
                // Rebuilt items need the item menu and the right-click hook, like any new item.
                mytvi.ContextMenu = level_1_treeviewContextMenu;
                (mytvi.Header as StackPanel).MouseRightButtonDown += tvItemStackPanel_MouseRightButtonDown;
                treeViewItemOnContextMenu.topTreeViewItem.Items.Add(mytvi);
            }
        }

        void inpListCtrl_Loaded(object sender, RoutedEventArgs e)
        {
        }
        void inpList_OkButton_Click(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Item menu: an add submenu (before, after, head, tail), move forward, backward, to head
        /// or to tail, rename and delete. The head and tail adds share their handlers with the
        /// header menu and act on the whole group.
        /// </summary>
        void set_level_1_treeviewContextMenu(out ContextMenu cntmenu)
        {
            //コンテキストメニュー
            ContextMenu ctm = new ContextMenu();

            MenuItem mnuitem_add = new MenuItem();
            mnuitem_add.Header = "追加(_A)";

            MenuItem mnuitem_addToBefore = new MenuItem();
            mnuitem_addToBefore.Header = InputPositionName.前に追加.ToString() + "(_F)";
            mnuitem_addToBefore.Click += addToBefore_Click;
            mnuitem_add.Items.Add(mnuitem_addToBefore);

            MenuItem mnuitem_addToAfter = new MenuItem();
            mnuitem_addToAfter.Header = InputPositionName.後に追加.ToString() + "(_B)";
            mnuitem_addToAfter.Click += addToAfter_Click;
            mnuitem_add.Items.Add(mnuitem_addToAfter);

            MenuItem mnuitem_addToHead = new MenuItem();
            mnuitem_addToHead.Header = InputPositionName.先頭に追加.ToString() + "(_H)";
            mnuitem_addToHead.Click += addToHeadMenuItem_Click;
            mnuitem_add.Items.Add(mnuitem_addToHead);

            MenuItem mnuitem_addToTail = new MenuItem();
            mnuitem_addToTail.Header = InputPositionName.末尾に追加.ToString() + "(_T)";
            mnuitem_addToTail.Click += addToTailMenuItem_Click;
            mnuitem_add.Items.Add(mnuitem_addToTail);

            ctm.Items.Add(mnuitem_add);

            MenuItem mnuitem_ItemsMoveForward = new MenuItem();
            mnuitem_ItemsMoveForward.Header = "前に移動(_F)";
            mnuitem_ItemsMoveForward.Click += ItemsMoveForward_Click;
            ctm.Items.Add(mnuitem_ItemsMoveForward);

            MenuItem mnuitem_ItemsMoveBackward = new MenuItem();
            mnuitem_ItemsMoveBackward.Header = "後に移動(_B)";
            mnuitem_ItemsMoveBackward.Click += ItemsMoveBackward_Click;
            ctm.Items.Add(mnuitem_ItemsMoveBackward);

            MenuItem mnuitem_ItemsMoveToHead = new MenuItem();
            mnuitem_ItemsMoveToHead.Header = "先頭に移動(_H)";
            mnuitem_ItemsMoveToHead.Click += ItemsMoveToHead_Click;
            ctm.Items.Add(mnuitem_ItemsMoveToHead);

            MenuItem mnuitem_ItemsMoveToTail = new MenuItem();
            mnuitem_ItemsMoveToTail.Header = "末尾に移動(_T)";
            mnuitem_ItemsMoveToTail.Click += ItemsMoveToTail_Click;
            ctm.Items.Add(mnuitem_ItemsMoveToTail);

            ctm.Items.Add(new Separator());

            MenuItem mnuitem_thisItemsRepair = new MenuItem();
            mnuitem_thisItemsRepair.Header = "文字訂正(_R)";
            mnuitem_thisItemsRepair.Click += thisItemsRepair_Click;
            ctm.Items.Add(mnuitem_thisItemsRepair);

            ctm.Items.Add(new Separator());

            MenuItem mnuitem_thisItemsClear = new MenuItem();
            mnuitem_thisItemsClear.Header = "選択部分の削除(_D)";
            mnuitem_thisItemsClear.Click += thisItemsClear_Click;
            ctm.Items.Add(mnuitem_thisItemsClear);

            cntmenu = ctm;
        }
        /// <summary>
        /// Asks for text with the Visual Basic InputBox, shown at (200,100) with root as default
        /// text. An empty or cancelled input returns false with a null item. If the text equals an
        /// existing child's text, Yes stops and No asks again with the same default text.
        /// </summary>
        bool creatTreeViewItem(out myTreeviewItem mytvi, string info, string root = "")
        {
            string str;
            while (true)
            {
                str = Interaction.InputBox("", info, root, 200, 100);
                if (str == null || str.Length == 0)
                {
                    mytvi = null;
                    return false;
                }
                bool retry = false;
                foreach (var tmp in treeViewItemOnContextMenu.topTreeViewItem.Items)
                {
                    if ((tmp as myTreeviewItem).textOfTextBlock == str)
                    {
                        string msg = "既に同一の項目があります。止めますか?";
                        string title = "項目入力モード";
                        System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.YesNo;
                        System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(msg, title, buttons);
                        if (result == System.Windows.Forms.DialogResult.Yes)
                        {
                            mytvi = null;
                            return false;
                        }
                        retry = true;
                        break;
                    }
                }
                if (retry) continue;
                break;
            }
            // The mark tree's headers use flagOn01, so a uid containing "01" selects that image
            // family.
            if (this.treeViewItemOnContextMenu.uidOfImage.IndexOf("01") >= 0)
            {
                mytvi = new myTreeviewItem(str, flagOn01);
            }
            else
            {
                mytvi = new myTreeviewItem(str, flagOn02);
            }
            mytvi.ContextMenu = level_1_treeviewContextMenu;
            (mytvi.Header as StackPanel).MouseRightButtonDown += tvItemStackPanel_MouseRightButtonDown;
            return true;
        }
        #region テーブル１メニュー
        void addToHeadMenuItem_Click(object sender, RoutedEventArgs e)
        {
            level1_InputLines(InputPositionName.先頭に追加);
        }
        void addToTailMenuItem_Click(object sender, RoutedEventArgs e)
        {
            level1_InputLines(InputPositionName.末尾に追加);
        }
        /// <summary>
        /// Sorts the group's children by text with the default string comparer. A group with fewer
        /// than two children is left as is.
        /// </summary>
        void upSortMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (this.treeViewItemOnContextMenu.topTreeViewItem.Items.Count < 2)
            {
                return;
            }
            // The query reads this separate list and not Items, so clearing Items below does not
            // empty it. The same item objects are re-added and keep their menus and handlers.
            List<myTreeviewItem> mytvi = this.treeViewItemOnContextMenu.topTreeViewItem.Items.Cast<myTreeviewItem>().ToList();
            var sortMytviList = mytvi.OrderBy(c => c.textOfTextBlock);
            this.treeViewItemOnContextMenu.topTreeViewItem.Items.Clear();
            foreach(var sortedMytvi in sortMytviList)
            {
                this.treeViewItemOnContextMenu.topTreeViewItem.Items.Add(sortedMytvi);
            }
        }
        void downSortMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (this.treeViewItemOnContextMenu.topTreeViewItem.Items.Count < 2)
            {
                return;
            }
            List<myTreeviewItem> mytvi = this.treeViewItemOnContextMenu.topTreeViewItem.Items.Cast<myTreeviewItem>().ToList();
            var sortMytviList = mytvi.OrderByDescending(c => c.textOfTextBlock);
            this.treeViewItemOnContextMenu.topTreeViewItem.Items.Clear();
            foreach (var sortedMytvi in sortMytviList)
            {
                this.treeViewItemOnContextMenu.topTreeViewItem.Items.Add(sortedMytvi);
            }
        }
        void allItemsClear_Click(object sender, RoutedEventArgs e)
        {
            // The confirmation appears only when there is something to delete.
            if (this.treeViewItemOnContextMenu.topTreeViewItem.Items.Count > 0)
            {
                string msg = "全部削除して良いですか?";
                string title = "削除モード";
                System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.YesNo;
                System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(msg, title, buttons);
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    this.treeViewItemOnContextMenu.topTreeViewItem.Items.Clear();
                }
            }
        }
        void thisItemsClear_Click(object sender, RoutedEventArgs e)
        {
            string msg = "削除して良いですか?";
            string title = "削除モード";
            System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.YesNo;
            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(msg, title, buttons);
            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                // Removes only the recorded child from its group.
                this.treeViewItemOnContextMenu.topTreeViewItem.Items.Remove(this.treeViewItemOnContextMenu);
            }
        }
        #endregion

        #region テーブル２メニュー
        void addToBefore_Click(object sender, RoutedEventArgs e)
        {
            level1_InputLines(InputPositionName.前に追加);
        }
        void addToAfter_Click(object sender, RoutedEventArgs e)
        {
            level1_InputLines(InputPositionName.後に追加);
        }
        void ItemsMoveForward_Click(object sender, RoutedEventArgs e)
        {
            moveItemIndex(ref treeViewItemOnContextMenu, -1);
        }
        void ItemsMoveBackward_Click(object sender, RoutedEventArgs e)
        {
            moveItemIndex(ref treeViewItemOnContextMenu, 1);
        }
        void ItemsMoveToHead_Click(object sender, RoutedEventArgs e)
        {
            int index = treeViewItemOnContextMenu.topTreeViewItem.Items.IndexOf(treeViewItemOnContextMenu);
            // Moves by minus the current index, so the item lands at 0. For index 3 the move is
            // -3, and an item already first gives 0, which does nothing.
            moveItemIndex(ref treeViewItemOnContextMenu, -index);
        }
        void ItemsMoveToTail_Click(object sender, RoutedEventArgs e)
        {
            int index = treeViewItemOnContextMenu.topTreeViewItem.Items.IndexOf(treeViewItemOnContextMenu);
            // Moves to the last position. With 5 items and index 1, the move is 3 and the target
            // is 4.
            moveItemIndex(ref treeViewItemOnContextMenu, treeViewItemOnContextMenu.topTreeViewItem.Items.Count - index - 1);
        }
        /// <summary>
        /// Does nothing for a zero move, for a header (which is its own topTreeViewItem), or when
        /// the target would leave the list, so moving the first child forward is a no-op. Otherwise
        /// it copies the children, moves the item and rebuilds the group. For A,B,C,D, moving B by
        /// +1 gives A,C,B,D.
        /// </summary>
        void moveItemIndex(ref myTreeviewItem mtvi, int movelength)
        {
            if (movelength == 0)
            {
                return;
            }
            if (mtvi.Equals(mtvi.topTreeViewItem))
            {
                return;
            }
            int index = mtvi.topTreeViewItem.Items.IndexOf(mtvi);
            if (index + movelength < 0 || index + movelength >= mtvi.topTreeViewItem.Items.Count)
            {
                return;
            }
            myTreeviewItem pitem = mtvi.topTreeViewItem;
            List<myTreeviewItem> wk_items = pitem.Items.Cast<myTreeviewItem>().ToList();
            wk_items.RemoveAt(index);
            wk_items.Insert(index + movelength, mtvi);
            pitem.Items.Clear();
            foreach (myTreeviewItem itm in wk_items)
            {
                pitem.Items.Add(itm);
            }
        }
        void thisItemsRepair_Click(object sender, RoutedEventArgs e)
        {
            level1_ChangeOneLine();
        }
        #endregion

        void tvItemStackPanel_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Every add, edit, sort, move and delete handler acts on this item. Right-clicking the
            // header records it before the context menu opens, so each new item must wire this
            // handler. While an input form is open, the item it will change stays recorded.
            if (inputListForm != null && !inputListForm.IsDisposed)
            {
                return;
            }
            // The hook sits on each item's Header StackPanel, so that panel's Parent is taken as
            // the item.
            treeViewItemOnContextMenu = (sender as StackPanel).Parent as myTreeviewItem;
        }
        /// <summary>
        /// Creates the fixed headers: two in markSetTreeView with flagOn01 and eight in
        /// nameSetTreeView with flagOn02. Their texts are also the element names matched on load
        /// and written on save.
        /// </summary>
        void initialTreeViewDataMake()
        {
            treeviewDataSetting(ref markSetTreeView, "符号文字種", flagOn01);
            treeviewDataSetting(ref markSetTreeView, "符号検索時連結文字種", flagOn01);

            treeviewDataSetting(ref nameSetTreeView, "追加文字種", flagOn02);
            treeviewDataSetting(ref nameSetTreeView, "強制抽出文字列", flagOn02);
            treeviewDataSetting(ref nameSetTreeView, "冠数詞文字列", flagOn02);
            treeviewDataSetting(ref nameSetTreeView, "先頭切離文字列", flagOn02);
            treeviewDataSetting(ref nameSetTreeView, "排除文字列", flagOn02);
            treeviewDataSetting(ref nameSetTreeView, "完全一致排除文字列", flagOn02);
            treeviewDataSetting(ref nameSetTreeView, "排除文字種", flagOn02);
            treeviewDataSetting(ref nameSetTreeView, "名称符号間ペア文字列", flagOn02);
        }

        void treeviewDataSetting(ref TreeView setTreeview, string title, string imageUid)
        {
            // Each header gets the header menu, the right-click hook and a left-button-up hook,
            // and is expanded so its children show.
            myTreeviewItem mytvi = new myTreeviewItem(title, imageUid);
            mytvi.ContextMenu = this.level_0_treeviewContextMenu;
            (mytvi.Header as StackPanel).MouseRightButtonDown += tvItemStackPanel_MouseRightButtonDown;
            (mytvi.Header as StackPanel).MouseLeftButtonUp += this.fundamentalDataSetControl_MouseLeftButtonUp;
            setTreeview.Items.Add(mytvi);
            mytvi.IsExpanded = true;
        }

        void fundamentalDataSetControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
