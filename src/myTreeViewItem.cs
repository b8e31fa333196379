/*
 * Builds a tree view item whose header is a horizontal panel holding a flag image followed by the
 * title text. The image's Uid records which of four flag states is shown, and getTreeViewItemImage
 * maps a Uid to its bitmap, or to the opposite on/off state of the same number when asked to
 * reverse. Left-clicking the image or assigning uidOfImage swaps in a newly built Image at index 0
 * and wires the click handler onto it again, so that every replacement can itself be clicked.
 * Right-clicking the header selects the item, and the header accessors expect Header to still be
 * the panel built here.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Automation;
using System.Runtime.InteropServices;

namespace PPProLib_02
{
    [ComVisible(true)]
    public class myTreeviewItem : TreeViewItem
    {
        /// <summary>
        /// These four strings serve both as Image Uid values and as switch labels;
        /// DefaultUidOfImage relies on the "01" and "02" inside them.
        /// </summary>
        [ComVisible(true)] private const string flagOn01 = "flagOn01";
        [ComVisible(true)] private const string flagOff01 = "flagOff01";
        [ComVisible(true)] private const string flagOn02 = "flagOn02";
        [ComVisible(true)] private const string flagOff02 = "flagOff02";

        public myTreeviewItem(string itemTitle, string imageUid)
        {
            initializeTreeViewItem(itemTitle, imageUid);
        }


        // TreeViewItem Header 초기화 
        private void initializeTreeViewItem(string itemTitle, string imageUid)
        {
            StackPanel treeViewStack = new StackPanel()
            {
                Orientation = Orientation.Horizontal,
                Margin = new System.Windows.Thickness(2.0),
            };

            Image image_data = new Image();
            // Sets both Uid and Source; a Uid that matches no constant falls to the default case
            // and shows flagOn01.
            getTreeViewItemImage(ref image_data, imageUid);
            image_data.Width = 18;
            image_data.Height = 18;
            // Without this handler the image could not toggle; every replacement image must be
            // wired the same way.
            image_data.MouseLeftButtonUp += new MouseButtonEventHandler(itemImage_MouseLeftButtonUp);

            // The image is added first so it sits at index 0, which is where the replacement code
            // inserts new images to keep them ahead of the text.
            treeViewStack.Children.Add(image_data);

            TextBlock txtBlock = new TextBlock();
            txtBlock.Text = itemTitle;
            txtBlock.FontSize = 16;


            treeViewStack.Children.Add(txtBlock);

            // The handler is on the header panel, so a right-click anywhere on the icon or title
            // selects this item.
            treeViewStack.MouseRightButtonDown += new MouseButtonEventHandler(itemStackPanel_MouseRightButtonDown);

            this.Header = treeViewStack;
        }


        // myTreeViewItem의 최상위 myTreeViewItem 구하기
        [ComVisible(true)]
        public myTreeviewItem topTreeViewItem
        {
            // Climbs recursively while the parent is also a myTreeviewItem: a grandchild asks its
            // parent, which asks the root, and the root returns itself. The climb stops at the
            // first parent of any other type.
            get
            {
                // 부모가 myTreeViewItem 이면 부모의 최상위 myTreeViewItem 가져가기 
                if (this.Parent != null && this.Parent is myTreeviewItem)
                    return (this.Parent as myTreeviewItem).topTreeViewItem;
                else
                    // this가 최상위 myTreeViewItem 이면 this 리턴
                    return this;
            }
        }


        // TreeViewItem Header의 Text Block
        [ComVisible(true)]
        public string textOfTextBlock
        {
            get
            {
                string returnValue = "";
                // Header must be a StackPanel, or the cast yields null and the loop throws.
                // Returns the first TextBlock's text, or an empty string if there is none.
                foreach (var item in (this.Header as StackPanel).Children)
                {
                    if (item is TextBlock)
                    {
                        returnValue = (item as TextBlock).Text;
                        break;
                    }
                }
                return returnValue; 
            }
            set
            {
                // If the panel holds no TextBlock, the assignment is silently ignored.
                foreach (var item in (this.Header as StackPanel).Children)
                {
                    if (item is TextBlock)
                    {
                        (item as TextBlock).Text = value;
                        break;
                    }
                }
            }

        }

        // TreeViewItem Header의 Image Uid
        [ComVisible(true)]
        public string uidOfImage
        {
            get
            {
                string returnValue = "";
                // Reads the first Image's Uid, which names the current flag state rather than a
                // file path.
                foreach (var item in (this.Header as StackPanel).Children)
                {
                    if (item is Image)
                    {
                        returnValue = (item as Image).Uid;
                        break;
                    }
                }
                return returnValue;
            }
            set
            {
                foreach (var item in (this.Header as StackPanel).Children)
                {
                    if (item is Image)
                    {
                        // Builds without the reverse flag, so the given Uid is shown as-is; an
                        // unknown value becomes flagOn01.
                        Image image_data = new Image();
                        getTreeViewItemImage(ref image_data, value);
                        image_data.MouseLeftButtonUp += new MouseButtonEventHandler(itemImage_MouseLeftButtonUp);

                        (this.Header as StackPanel).Children.Remove((item as Image));
                        (this.Header as StackPanel).Children.Insert(0, image_data);
                        // Leaving the loop right after Remove and Insert is required, because the
                        // enumerated collection has just been modified.
                        break;
                    }
                }
            }
        }


        // 현재 Image uid에 맞는 기본(On) Image uid 구하기
        [ComVisible(true)]
        public string DefaultUidOfImage
        {
            get
            {
                // "01" is checked first, so flagOff01 gives flagOn01 and flagOff02 gives flagOn02.
                // A Uid with neither digit pair gives an empty string.
                if (this.uidOfImage.IndexOf("01") >= 0)
                    return flagOn01;
                else if (this.uidOfImage.IndexOf("02") >= 0)
                    return flagOn02;
                else
                    return "";

            }
        }



        // StackPanel 우측버튼 클릭시 TreeViewItem을 선택 상태로 만듬
        private void itemStackPanel_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            IsSelected = true;
        }



        // Flag Image Switching
        private void itemImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The sender is the clicked Image, and its parent is the header panel built in
            // initializeTreeViewItem.
            StackPanel stackPanel = ((sender as Image).Parent) as StackPanel;
            Image imageView = new Image();
            // Reverse mode flips the state, so flagOn01 becomes flagOff01 and flagOff02 becomes
            // flagOn02.
            getTreeViewItemImage(ref imageView, (sender as Image).Uid, true);
            imageView.MouseLeftButtonUp += new MouseButtonEventHandler(itemImage_MouseLeftButtonUp);
            
            // Removing and then inserting at 0 keeps the image before the title text.
            stackPanel.Children.Remove((sender as Image));
            stackPanel.Children.Insert(0, imageView);  
        }


        // Image File 가져오기 
        private void getTreeViewItemImage(ref Image imageData, string imageUid, bool reverseFlag = false)
        {
            // In reverse mode each case shows the opposite state of the same number, and the Uid
            // is updated along with the bitmap so the next click flips it back.
            if (reverseFlag)
            {
                switch (imageUid)
                {
                    case flagOn01:
                        imageData.Uid = flagOff01;
                        imageData.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Image/flagOffBitmap01.bmp", UriKind.Relative));
                        break;
                    case flagOn02:
                        imageData.Uid = flagOff02;
                        imageData.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Image/flagOffBitmap02.bmp", UriKind.Relative));
                        break;
                    case flagOff01:
                        imageData.Uid = flagOn01;
                        imageData.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Image/TreeViewFlag01.bmp", UriKind.Relative));
                        break;
                    case flagOff02:
                        imageData.Uid = flagOn02;
                        imageData.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Image/TreeViewFlag02.bmp", UriKind.Relative));
                        break;
                    default:
                        // In reverse mode an unrecognised Uid becomes flagOff02, so the next click
                        // turns it into flagOn02.
                        imageData.Uid = flagOff02;
                        imageData.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Image/flagOffBitmap02.bmp", UriKind.Relative));
                        break;
                }
            }
            else
            {
                switch (imageUid)
                {
                    case flagOn01:
                        imageData.Uid = flagOn01;
                        imageData.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Image/TreeViewFlag01.bmp", UriKind.Relative));
                        break;
                    case flagOn02:
                        imageData.Uid = flagOn02;
                        imageData.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Image/TreeViewFlag02.bmp", UriKind.Relative));
                        break;
                    case flagOff01:
                        imageData.Uid = flagOff01;
                        imageData.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Image/flagOffBitmap01.bmp", UriKind.Relative));
                        break;
                    case flagOff02:
                        imageData.Uid = flagOff02;
                        imageData.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Image/flagOffBitmap02.bmp", UriKind.Relative));
                        break;
                    default:
                        // In direct mode an unrecognised Uid becomes flagOn01, which is also what
                        // the constructor shows for an unknown imageUid.
                        imageData.Uid = flagOn01;
                        imageData.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Image/TreeViewFlag01.bmp", UriKind.Relative));
                        break;
                }
            }
        }

    }

}
