/*
 * Implements a WPF user control with two tree views whose items are edited through right-click
 * menus and whose flag images toggle when clicked. A right-click on an item records the clicked
 * item, its top-level owner and its depth, and assigns one of two context menus that the
 * constructor builds once. The menu handlers then insert, move or remove children of that recorded
 * owner, so each command relies on a right-click having set those fields first. A flag image is
 * replaced by the other bitmap of a pair found by the image's Uid, and the enclosing panel's Uid
 * records the resulting on or off state.
 */
namespace PPProLib_02
{
    using System.Linq;
    using System.Runtime.InteropServices;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using System.Collections.Generic;
    using System.Xml.Linq;
    using System.IO;
    using Microsoft.VisualBasic;

    [ComVisible(true)]
    public partial class baseDataSetControl : UserControl
    {

        /// <summary>
        /// Menu for top-level items, built once and shared by every top-level item that is
        /// right-clicked.
        /// </summary>
        ContextMenu level_0_treeviewContextMenu;
        /// <summary>
        /// Menu for child items, built once and shared by every child item that is right-clicked.
        /// </summary>
        ContextMenu level_1_treeviewContextMenu;
        /// <summary>
        /// Set by StackPanel_MouseRightButtonDown to the panel that was right-clicked.
        /// </summary>
        StackPanel nowClickStackPanel;
        /// <summary>
        /// First Image child of that panel; it keeps its previous value when the panel has no
        /// Image.
        /// </summary>
        Image nowStackPanelClickImage;


        /// <summary>
        /// Each entry pairs an on-state (tag, bitmap) with an off-state (tag, bitmap). The tag is
        /// matched against an Image's Uid to find the bitmap it switches to.
        /// </summary>
        List<Tuple<Tuple<string, System.Drawing.Bitmap>, Tuple<string, System.Drawing.Bitmap>>> bitmapTagPairGroupList;

        /// <summary>
        /// Item whose Items collection the menu commands edit. For a child it is the parent, and
        /// for a top-level item it is the item itself.
        /// </summary>
        TreeViewItem contexMenuOpenTreeViewItem_Top;

        /// <summary>
        /// baseDataSetControl型オブジェクトをpublicにnewし使用する。
        /// </summary>
        public baseDataSetControl()
        {
            InitializeComponent();

            bitmapTagPairGroupList = new List<Tuple<Tuple<string, System.Drawing.Bitmap>, Tuple<string, System.Drawing.Bitmap>>>();
            bitmapTagPairGroupList.Clear();
            // The pairs must be filled before any flag image is clicked, because getReversedPair
            // falls back to index 0.
            bitmapTagPairGroupMaking();

            // Menus are built before the handlers are attached, so the first right-click already
            // finds them assigned.
            set_level_0_treeviewContextMenu(out level_0_treeviewContextMenu);
            set_level_1_treeviewContextMenu(out level_1_treeviewContextMenu);

            // Only the top-level items present at this point get the handler. Right-clicks on
            // nested items bubble up to it.
            foreach (TreeViewItem mvt in markSetTreeView.Items)
            {
                mvt.MouseRightButtonDown += new MouseButtonEventHandler(charactorTreeViewItem_MouseRightButtonDown);
            }

            foreach (TreeViewItem nvt in nameSetTreeView.Items)
            {
                nvt.MouseRightButtonDown += new MouseButtonEventHandler(charactorTreeViewItem_MouseRightButtonDown);
            }
        }

        /// <summary>
        /// Item actually right-clicked. The move, before/after and delete commands locate it inside
        /// contexMenuOpenTreeViewItem_Top.Items.
        /// </summary>
        TreeViewItem contexMenuOpenTreeViewItem_This;
        /// <summary>
        /// 0 for a top-level item, 1 for a child. StackPanel_MouseRightButtonDown reads it.
        /// </summary>
        int levelOfTreeViewItem;

        private void charactorTreeViewItem_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // sender is always the top-level item the handler is attached to, so e.Source is used
            // to identify the clicked item.
            TreeViewItem tv = e.Source as TreeViewItem;

            if (tv.Parent != null && tv.Parent is TreeViewItem)
            {
                contexMenuOpenTreeViewItem_Top = tv.Parent as TreeViewItem;
                levelOfTreeViewItem = 1;
                // The menu is assigned on button-down so the menu for this depth is the one that
                // opens.
                tv.ContextMenu = level_1_treeviewContextMenu;
            }
            else
            {
                contexMenuOpenTreeViewItem_Top = tv;
                levelOfTreeViewItem = 0;
                tv.ContextMenu = level_0_treeviewContextMenu;
            }

            contexMenuOpenTreeViewItem_This = tv;

            // Selecting the item gives visible feedback about which item the menu commands will
            // act on.
            tv.IsSelected = true;
        }

        private void set_level_0_treeviewContextMenu(out ContextMenu cntmenu)
        {
            ContextMenu cntmnu = new ContextMenu();

            MenuItem add_mi_0 = new MenuItem();

            add_mi_0.Header = "先頭に追加";
            add_mi_0.Click += new RoutedEventHandler(addToHeadMenuItem_Click);
            cntmnu.Items.Add(add_mi_0);

            MenuItem add_mi_1 = new MenuItem();
            add_mi_1.Header = "末尾に追加";
            add_mi_1.Click += new RoutedEventHandler(addToTailMenuItem_Click);
            cntmnu.Items.Add(add_mi_1);

            MenuItem items_allclear = new MenuItem();
            items_allclear.Header = "全削除";
            items_allclear.Click += new RoutedEventHandler(allItemsClear_Click);
            cntmnu.Items.Add(items_allclear);

            cntmenu = cntmnu;
        }

        private void set_level_1_treeviewContextMenu(out ContextMenu cntmenu)
        {
            ContextMenu cntmnu = new ContextMenu();

            MenuItem add_mi_0 = new MenuItem();
            add_mi_0.Header = "追加";

            MenuItem add_mi_0_0 = new MenuItem();
            add_mi_0_0.Header = "前に追加";
            add_mi_0_0.Click += new RoutedEventHandler(addToBefore_Click);
            add_mi_0.Items.Add(add_mi_0_0);

            MenuItem add_mi_0_1 = new MenuItem();
            add_mi_0_1.Header = "後に追加";
            add_mi_0_1.Click += new RoutedEventHandler(addToAfter_Click);
            add_mi_0.Items.Add(add_mi_0_1);

            MenuItem add_mi_0_2 = new MenuItem();
            add_mi_0_2.Header = "先頭に追加";
            add_mi_0_2.Click += new RoutedEventHandler(addToHeadMenuItem_Click);
            add_mi_0.Items.Add(add_mi_0_2);

            MenuItem add_mi_0_3 = new MenuItem();
            add_mi_0_3.Header = "末尾に追加";
            add_mi_0_3.Click += new RoutedEventHandler(addToTailMenuItem_Click);
            add_mi_0.Items.Add(add_mi_0_3);

            cntmnu.Items.Add(add_mi_0);

            MenuItem add_mi_1 = new MenuItem();
            add_mi_1.Header = "前に移動";
            add_mi_1.Click += new RoutedEventHandler(ItemsMoveForward_Click);
            cntmnu.Items.Add(add_mi_1);

            MenuItem add_mi_2 = new MenuItem();
            add_mi_2.Header = "後に移動";
            cntmnu.Items.Add(add_mi_2);

            MenuItem add_mi_3 = new MenuItem();
            add_mi_3.Header = "先頭に移動";
            cntmnu.Items.Add(add_mi_3);

            MenuItem add_mi_4 = new MenuItem();
            add_mi_4.Header = "末尾に移動";
            cntmnu.Items.Add(add_mi_4);

            MenuItem items_this_clear = new MenuItem();
            items_this_clear.Header = "選択部分の削除";
            items_this_clear.Click += new RoutedEventHandler(thisItemsClear_Click);
            cntmnu.Items.Add(items_this_clear);

            cntmenu = cntmnu;
        }

        /// <summary>
        /// Collapses every menu item whose Header matches an entry in outItem. It recurses only
        /// into submenus of items that stay visible, and each entry must be a MenuItem because the
        /// foreach casts it.
        /// </summary>
        private void contextMenuOutItemSet(ItemCollection icolt, string[] outItem)
        {
            foreach (MenuItem  itm in icolt)
            {
                if (outItem.Where(c => c == itm.Header as string).Count() > 0)
                {
                    itm.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    if (itm.Items != null && itm.Items.Count > 0)
                        contextMenuOutItemSet(itm.Items, outItem);
                }
            }
        }


        /// <summary>
        /// タグ付きグループの作成
        /// </summary>
        private void bitmapTagPairGroupMaking()
        {
            // The first pair; getReversedPair returns its on entry for any Uid that matches no
            // tag.
            Tuple<string, System.Drawing.Bitmap> ont001 = new System.Tuple<string, System.Drawing.Bitmap>("onImage01", global::PPProLib_02.Properties.Resources.TreeViewFlag01);
            Tuple<string, System.Drawing.Bitmap> off001 = new System.Tuple<string, System.Drawing.Bitmap>("offImage01", global::PPProLib_02.Properties.Resources.flagOffBitmap01);

            Tuple<Tuple<string, System.Drawing.Bitmap>, Tuple<string, System.Drawing.Bitmap>> BitmapTagPair001 = new Tuple<Tuple<string, System.Drawing.Bitmap>, Tuple<string, System.Drawing.Bitmap>>(ont001, off001);

            bitmapTagPairGroupList.Add(BitmapTagPair001);


            Tuple<string, System.Drawing.Bitmap> ont002 = new System.Tuple<string, System.Drawing.Bitmap>("onImage02", global::PPProLib_02.Properties.Resources.TreeViewFlag02);
            Tuple<string, System.Drawing.Bitmap> off002 = new System.Tuple<string, System.Drawing.Bitmap>("offImage02", global::PPProLib_02.Properties.Resources.flagOffBitmap02);

            Tuple<Tuple<string, System.Drawing.Bitmap>, Tuple<string, System.Drawing.Bitmap>> BitmapTagPair002 = new Tuple<Tuple<string, System.Drawing.Bitmap>, Tuple<string, System.Drawing.Bitmap>>(ont002, off002);

            bitmapTagPairGroupList.Add(BitmapTagPair002);
        }

        private void markSetTreeView_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void nameSetTreeView_Loaded(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// トップアイテムを末尾以外に追加したときのためにアイテム個数分回して適用する。
        /// </summary>
        /// <param name="tviArray"></param>
        private void setContextMenu_0(ItemCollection tviArray)
        {
            foreach (TreeViewItem ti in tviArray)
            {
                MenuItem menuItem = new MenuItem();
                menuItem.Header = "setContextMenu_0 新アイテム";
                ContextMenu contextMenu = new ContextMenu();
                contextMenu.Items.Add(menuItem);
                ti.ContextMenu = contextMenu;
            }
        }
        /// <summary>
        /// uidの情報から交換先のBitmaptagData型ペアのデータを取得
        /// </summary>
        /// <param name="currentUid"></param>
        /// <returns></returns>
        private Tuple<string, System.Drawing.Bitmap> getReversedPair(string currentUid)
        {
            foreach (Tuple<Tuple<string, System.Drawing.Bitmap>, Tuple<string, System.Drawing.Bitmap>> tpGr in bitmapTagPairGroupList)
            {
                if (tpGr.Item1.Item1 == currentUid)
                {
                    return tpGr.Item2;
                }
                else
                {
                    if (tpGr.Item2.Item1 == currentUid)
                    {
                        return tpGr.Item1;
                    }
                }
            }
            return bitmapTagPairGroupList[0].Item1;
        }


        private void flagImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // sender must be an Image placed directly in a StackPanel, or these casts throw.
            Image img = (Image)sender;

            StackPanel stkp = (StackPanel)img.Parent;

            // The clicked image is discarded and a new one is built, rather than its Source being
            // changed.
            stkp.Children.Remove(img);

            Image img0 = new Image();
            img0.Width = 20;

            System.Windows.Media.Imaging.BitmapImage bijp = new System.Windows.Media.Imaging.BitmapImage();
            bijp.BeginInit();

            Tuple<string, System.Drawing.Bitmap> pair01 = getReversedPair(img.Uid);

            MemoryStream ms = new MemoryStream();
            // The bitmap is saved to a stream as BMP, and Position is reset to 0 so that EndInit
            // decodes from the start of the stream.
            pair01.Item2.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
            ms.Position = 0;

            bijp.StreamSource = ms;


            // The new image carries the other tag, so the next click swaps it back.
            img0.Uid = pair01.Item1;

            // The panel's Uid mirrors the new state, and StackPanel_MouseRightButtonDown shows it.
            if (img0.Uid == "onImage01" || img0.Uid == "onImage02")
            {
                stkp.Uid = "flag_ON";
            }
            else
            {
                stkp.Uid = "flag_OFF";
            }

            // DecodePixelWidth must be set before EndInit for the image to be decoded at 20
            // pixels.
            bijp.DecodePixelWidth = 20;
            bijp.EndInit();
            img0.Source = bijp;

            // The handler is attached again because the new image replaces the one that had it.
            img0.MouseLeftButtonUp += new MouseButtonEventHandler(flagImage_MouseLeftButtonUp);

            // Index 0 keeps the flag as the first child, which is the Image
            // StackPanel_MouseRightButtonDown picks.
            stkp.Children.Insert(0, img0);
        }

        private void treeviewStackPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void markSetTabItem_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void tabControl1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void addToHeadMenuItem_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem  tviN = new TreeViewItem();

            // InputBox returns an empty string when cancelled, so the length check below adds
            // nothing in that case.
            string i = Interaction.InputBox("", "先頭追加", "", 200, 100);


            if (i != null && i.Length > 0)
            {
                tviN.Header = i;

                // At depth 0 this adds a first child under the clicked item, and at depth 1 it
                // adds a first sibling of the clicked child.
                contexMenuOpenTreeViewItem_Top.Items.Insert(0, tviN);

            }
        }


        private void addToTailMenuItem_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem tviN = new TreeViewItem();

            string i = Interaction.InputBox("", "末尾追加", "", 200, 100);


            if (i != null && i.Length > 0)
            {
                tviN.Header = i;

                // Inserting at Count appends. With 3 items, the new item goes to index 3.
                contexMenuOpenTreeViewItem_Top.Items.Insert(contexMenuOpenTreeViewItem_Top.Items.Count, tviN);

            }
        }


        private void allItemsClear_Click(object sender, RoutedEventArgs e)
        {
            // Reached from the depth-0 menu, where Top is the clicked item, so all of its children
            // are removed.
            contexMenuOpenTreeViewItem_Top.Items.Clear();
        }

        private void thisItemsClear_Click(object sender, RoutedEventArgs e)
        {
            // Removes the clicked child from its parent's children.
            contexMenuOpenTreeViewItem_Top.Items.Remove(contexMenuOpenTreeViewItem_This);
        }

        private void ItemsMoveForward_Click(object sender, RoutedEventArgs e)
        {
            // Example: the item at index 3 is removed and reinserted at 2, so it swaps with its
            // previous sibling. At index 0 nothing moves.
            int currentIndex = contexMenuOpenTreeViewItem_Top.Items.IndexOf(contexMenuOpenTreeViewItem_This);
            if(currentIndex > 0)
            {
                contexMenuOpenTreeViewItem_Top.Items.Remove(contexMenuOpenTreeViewItem_This);
                contexMenuOpenTreeViewItem_Top.Items.Insert(currentIndex-1, contexMenuOpenTreeViewItem_This);
            }
        }

        private void ItemsMoveBackward_Click(object sender, RoutedEventArgs e)
        {
            
        }

        private void addToBefore_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem tviN = new TreeViewItem();

            string i = Interaction.InputBox("", "前に追加", "", 200, 100);


            if (i != null && i.Length > 0)
            {
                tviN.Header = i;

                // Reached only from the depth-1 menu, where This is a child of Top. If This is at
                // index 2, the new item takes index 2 and This shifts to 3.
                int currentIndex = contexMenuOpenTreeViewItem_Top.Items.IndexOf(contexMenuOpenTreeViewItem_This);

                contexMenuOpenTreeViewItem_Top.Items.Insert(currentIndex, tviN);
            }
        }

        private void addToAfter_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem tviN = new TreeViewItem();

            string i = Interaction.InputBox("", "後に追加", "", 200, 100);

            if (i != null && i.Length > 0)
            {
                tviN.Header = i;

                int currentIndex = contexMenuOpenTreeViewItem_Top.Items.IndexOf(contexMenuOpenTreeViewItem_This);

                // If This is at index 2, the new item goes to index 3, directly after it.
                contexMenuOpenTreeViewItem_Top.Items.Insert(currentIndex + 1, tviN);
            }
        }


        private void Image_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("Image_SourceUpdated");
        }
        /// <summary>
        /// 右クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StackPanel_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The message shows the panel's Uid (flag_ON or flag_OFF, as set in
            // flagImage_MouseLeftButtonUp) only when levelOfTreeViewItem is 1.
            nowClickStackPanel = sender as StackPanel;
            if (levelOfTreeViewItem == 1)          //文字列のほうだけフラグのチェック可能
                System.Windows.Forms.MessageBox.Show("StackPanel=" + nowClickStackPanel.Uid);

            // Keeps the first Image among the children. If there is none, nowStackPanelClickImage
            // keeps its previous value.
            foreach (object c in nowClickStackPanel.Children)
            {
                if (c is Image)
                {
                    nowStackPanelClickImage = c as Image;
                    break;
                }
            }
        }


    }
}
