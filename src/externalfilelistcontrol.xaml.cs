/*
 * Keeps a WPF ListBox of external document files. Rows are added with a file dialog, can open the
 * file or its folder, and can be retitled, deleted and moved through a context menu. The list,
 * plus the host form's position and size, is saved to and loaded from XML. Each row is a
 * StackPanel built from the item data template, and helpers reach a row's controls through
 * ItemContainerGenerator, the row's ContentPresenter and a template name lookup, often after
 * pumping messages with Application.DoEvents. When a file or folder is missing, the row's children
 * are put in a different order. contextMenuIndex and contextMenuStackPanel, recorded when a row's
 * menu opens, are the state that the menu commands share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using System.Runtime.InteropServices;
using System.IO;

namespace PPProLib_02
{
	/// <summary>
	/// ExternalFileListControl.xaml の相互作用ロジック
	/// </summary>
	[ComVisible(true)]
	public partial class ExternalFileListControl : UserControl
	{
		public ExternalFileListControl()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Splits the chosen full path into a directory and a file name. The title and the
		/// file-button tooltip start as the file name, and the row tooltip and the directory-button
		/// tooltip start as the directory. The check box starts cleared.
		/// </summary>
		private void fileNameAdd_Click(object sender, RoutedEventArgs e)
		{
			System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			openFileDialog1.FilterIndex = 1;
			openFileDialog1.Title = "ファイル選択";
			//ダイアログボックスを閉じる前に現在のディレクトリを復元する
			openFileDialog1.RestoreDirectory = true;
			//[ファイルの種類] ボックスの選択肢を指定する
			openFileDialog1.Filter = "文書ファイル(*.txt,*.doc,*.docx,*.rtf)|*.txt;*.doc;*.docx;*.rtf" + "|All Files (*.*)|*.*";
			//ここまでの設定でダイアログボックスを表示する
			if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				//選択された場合「OK」ボタンがクリック
				//OKボタンがクリックされたとき パスを取得してリストボックスに文字列を代入する
				FileNameItem pItem = new FileNameItem();
				string pPathName = openFileDialog1.FileName;

				pItem.ItemFileName = Path.GetFileName(pPathName);
				pItem.ItemTitle = pItem.ItemFileName;
				pItem.ItemPath = Path.GetDirectoryName(pPathName);
				pItem.ItemToolTipText = pItem.ItemPath;
				pItem.ItemDirectoryButtonToolTipText = pItem.ItemPath;
				pItem.ItemFileButtonToolTipText = pItem.ItemFileName;
				pItem.ItemChecked = false;

				this.fileNameList.Items.Add(pItem);

				// The new item is always last in Items, so only that row is sized here.
				SetOfOneItemObjectWidth(this.fileNameList.Items[this.fileNameList.Items.Count - 1]);
			}
		}

		/// <summary>
		/// DoEvents lets the ListBox generate the container for a just-added item before the
		/// template lookup, because ContainerFromItem returns null for an item that has no
		/// container yet. The text block then gets whatever width the check box and buttons leave
		/// in the row.
		/// </summary>
		private void SetOfOneItemObjectWidth(object pItemObj)
		{
			System.Windows.Forms.Application.DoEvents();
			TextBlock pTB = this.getTextBlockFromListBoxItem(pItemObj);
			pTB.Width = this.setTextBlockWidth(pTB.Parent as StackPanel);
		}

		#region メモ：FunctionPaletteControl参照 201802011231 --
		[ComVisible(true)]
		public Func<int> getFormHeight;						// 親の高さを上位階層から設定される変数
		[ComVisible(true)]
		public Action<int> setFormHeight;					// 親の高さを上位階層で Set する変数

		[ComVisible(true)]
		public Func<int> getFormWidth;						// 親の幅を上位階層から設定される変数
		[ComVisible(true)]
		public Action<int> setFormWidth;                      // 親の幅を上位階層で Set する変数

		[ComVisible(true)]
		public Func<Point> getFormPosition;                   // 親の Position を上位階層から設定される変数
		[ComVisible(true)]
		public Action<Point> setFormPosition;                 // 親の Position を上位階層で Set する変数

		/// <summary>
		/// These properties call the delegates directly, so they throw NullReferenceException until
		/// the host assigns the matching get/set delegate. Saving and loading both rely on them.
		/// </summary>
		[ComVisible(true)]
		public int ParentFormHeight
		{
			get { return this.getFormHeight(); }
			set { this.setFormHeight(value); }
		}
		[ComVisible(true)]
		public int ParentFormWidth
		{
			get { return this.getFormWidth(); }
			set { this.setFormWidth(value); }
		}
		[ComVisible(true)]
		public Point ParentFormPosition
		{
			get { return this.getFormPosition(); }
			set { this.setFormPosition(value); }
		}
		#endregion --

		#region ボタンアクション定義
		#region リストボックスの文字列部分のボタンについて定義
		/// <summary>
		/// Finds the clicked row by matching this button against the same-named button in each
		/// row's template. It then joins the path and the file name with a backslash. For an
		/// existing file, a .txt file is handed to the shell, and any other file is opened in a new
		/// visible instance of the COM class created below. For a missing file, the row is
		/// reordered the same way StackPanelOrderSetOnFilePathExit does: the text block comes
		/// before the directory button if the folder still exists, and the directory button comes
		/// second if it does not.
		/// </summary>
		private void exFileButton_Click(object sender, RoutedEventArgs e)
		{
			StackPanel pSP = (sender as System.Windows.Controls.Button).Parent as System.Windows.Controls.StackPanel;
			int pIndex = this.getFileListIndexFromButton(sender as System.Windows.Controls.Button);
			string pPathName = (this.fileNameList.Items[pIndex] as FileNameItem).ItemPath;
			string pFileName = (this.fileNameList.Items[pIndex] as FileNameItem).ItemFileName;

			string pTargetFile = pPathName + @"\" + pFileName;
			if (File.Exists(pTargetFile))
			{
				// The comparison is exact and case-sensitive, so a name ending in ".TXT" takes
				// this branch.
				if (Path.GetExtension(pTargetFile) != @".txt")
				{
					Microsoft.Office.Interop.Word.Application pWordInstance = null;

					try
					{
						Guid CLSID = new Guid("000209FF-0000-0000-C000-000000000046");
						// The type comes from the registered CLSID, and Activator.CreateInstance
						// starts a new server instance. The `as` cast yields null if the object
						// does not implement the interop Application interface, and any exception
						// in this block ends in the catch below.
						Type wordApp = Type.GetTypeFromCLSID(CLSID);
						pWordInstance = Activator.CreateInstance(wordApp) as Microsoft.Office.Interop.Word.Application;
						pWordInstance.Visible = true;

						Microsoft.Office.Interop.Word.Documents pDocs = pWordInstance.Documents;
						Object pTargetFileObj = pTargetFile;
						// Missing.Value fills every optional by-ref parameter of Documents.Open,
						// so only the file name is supplied and the others take their defaults.
						Object pMissing = System.Reflection.Missing.Value;

						pDocs.Open(ref pTargetFileObj,
							ref pMissing, ref pMissing,
							ref pMissing, ref pMissing,
							ref pMissing, ref pMissing,
							ref pMissing, ref pMissing,
							ref pMissing, ref pMissing,
							ref pMissing, ref pMissing,
							ref pMissing, ref pMissing,
							ref pMissing);
					}

					catch (Exception)
					{

					}
				}

				else
				{
					System.Diagnostics.Process.Start(pTargetFile);
					return;
				}
			}

			else
			{
				System.Windows.Forms.MessageBox.Show("ファイル： " + pFileName + " は存在しません。");

				if (System.IO.Directory.Exists(pPathName))
					changeOrderOnStackPanel(pSP, new string[] { "exFileCheck", "exFileButton", "exFileTextBlock", "exDirectoryButton" });
				else
					changeOrderOnStackPanel(pSP, new string[] { "exFileCheck", "exDirectoryButton", "exFileButton", "exFileTextBlock" });
			}
		}

		/// <summary>
		/// Opens the row's folder through the shell if it exists. Otherwise it reports the folder
		/// as missing and moves the directory button to second place, right after the check box.
		/// </summary>
		private void exDirectoryButton_Click(object sender, RoutedEventArgs e)
		{
			StackPanel pSP = (sender as System.Windows.Controls.Button).Parent as System.Windows.Controls.StackPanel;
			int pIndex = this.getFileListIndexFromButton(sender as System.Windows.Controls.Button);
			string pPathName = (this.fileNameList.Items[pIndex] as FileNameItem).ItemPath;

			if (System.IO.Directory.Exists(pPathName))
			{
				System.Diagnostics.Process.Start(pPathName);
				return;
			}

			else
			{
				System.Windows.Forms.MessageBox.Show("フォルダー： " + pPathName + " は存在しません。");
				changeOrderOnStackPanel(pSP, new string[] { "exFileCheck", "exDirectoryButton", "exFileButton", "exFileTextBlock" });
			}
		}

		/// <summary>
		/// For each wanted name, scans every child and reads its Name through reflection, so each
		/// child needs a public Name property. If two children share a name, the last match wins.
		/// It then clears the panel and adds the children back in array order, so children whose
		/// names are not listed are dropped. Example: the names {exFileCheck, exDirectoryButton,
		/// exFileButton, exFileTextBlock} leave exactly those four children in that order.
		/// </summary>
		private void changeOrderOnStackPanel(StackPanel targetStackPanel, string[] nameArray)
		{
			if (targetStackPanel == null)
				return;

			if (nameArray == null || nameArray.Length == 0)
				return;

			System.Windows.UIElement[] pUIE = new UIElement[nameArray.Length];

			for (int i = 0; i < nameArray.Length; i++)
			{
				foreach (object pChild in targetStackPanel.Children)
				{
					Type pChildType = pChild.GetType();
					PropertyInfo pPropInfo = pChildType.GetProperty("Name");
					string pChildPropName = (string)pPropInfo.GetValue(pChild, null);

					if (pChildPropName == nameArray[i])
					{
						pUIE[i] = pChild as UIElement;
					}
				}
			}

			targetStackPanel.Children.Clear();

			foreach (UIElement pUI in pUIE)
				targetStackPanel.Children.Add(pUI);
		}

		/// <summary>
		/// Takes a snapshot of a row's current child order. Retitle, up and down replace an item in
		/// Items, which builds a fresh row in the template's default order, and they pass this
		/// snapshot to changeOrderOnStackPanel to restore the earlier layout.
		/// </summary>
		private string[] getNameStringArrayOnStackPanel(StackPanel targetStackPanel)
		{
			List<string> pList = new List<string>();

			foreach (object pChild in targetStackPanel.Children)
			{
				Type pChildType = pChild.GetType();
				PropertyInfo pPropInfo = pChildType.GetProperty("Name");
				pList.Add((string)pPropInfo.GetValue(pChild, null));
			}

			return pList.ToArray();
		}

		/// <summary>
		/// The sender is not consulted. It stamps the item that is currently last in Items, so with
		/// 3 items, item 2 gets OriginalIndex and RealIndex 2.
		/// </summary>
		private void exFileCheck_Loaded(object sender, RoutedEventArgs e)
		{
			(this.fileNameList.Items[this.fileNameList.Items.Count - 1] as FileNameItem).OriginalIndex = this.fileNameList.Items.Count - 1;
			(this.fileNameList.Items[this.fileNameList.Items.Count - 1] as FileNameItem).RealIndex = this.fileNameList.Items.Count - 1;
		}

		/// <summary>
		/// Sets the row width to the list width minus StackPanelOffset, so a 300-wide list gives
		/// 292. It also hooks the list resize handler.
		/// </summary>
		private void exStackPanel_Loaded(object sender, RoutedEventArgs e)
		{
			(sender as StackPanel).Width = this.fileNameList.ActualWidth - StackPanelOffset;

			fileNameList.SizeChanged += new SizeChangedEventHandler(fileNameList_SizeChanged);
		}

		//-------------------------------------------
		//	リストボックスのサイズ変更時処理関連
		//-------------------------------------------
		private void fileNameList_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			foreach (object pItem in this.fileNameList.Items)
			{
				Action<object> op = new Action<object>(this.StackPanelWidthSetOnListBox);
				this.fileNameList.Dispatcher.BeginInvoke(op, pItem);
			}
		}

		/// <summary>
		/// Uses the first TextBlock child. If there is none, a detached TextBlock takes the width
		/// writes. It records the panel width and the text width, then shrinks the text to 1 so it
		/// no longer holds the panel wide. It sets the panel to the list width minus the offset and
		/// pumps messages so layout runs. If the panel's width did not change, its SizeChanged
		/// handler does not fire, so the old text width is put back. Example: a list of 400 gives a
		/// panel of 392, and if the panel was already 392 the text width is restored.
		/// </summary>
		private void StackPanelWidthSetOnListBox(object tListBoxItem)
		{
			StackPanel pStackPanel = this.getStackPanelFromItemObjectOfListBox(tListBoxItem);
			TextBlock pTB = new TextBlock();

			foreach (object pChild in pStackPanel.Children)
			{
				if (pChild is TextBlock)
				{
					pTB = pChild as TextBlock;
					break;
				}
			}

			double pTBActualWidth = pStackPanel.ActualWidth;
			double pTextBlockActualWidth = pTB.ActualWidth;
			pTB.Width = 1;
			pStackPanel.Width = fileNameList.ActualWidth - StackPanelOffset;
			System.Windows.Forms.Application.DoEvents();

			if (pTBActualWidth == pStackPanel.ActualWidth)
				pTB.Width = pTextBlockActualWidth;
		}

		/// <summary>
		/// Recomputes the first TextBlock's width whenever the row's panel changes size, which
		/// includes the changes made by StackPanelWidthSetOnListBox.
		/// </summary>
		private void exStackPanel_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			foreach (object pChild in (sender as StackPanel).Children)
				if (pChild is TextBlock)
				{
					(pChild as TextBlock).Width = this.setTextBlockWidth(sender as StackPanel);
					break;
				}
		}
		#endregion

		#region 文字列を表示するボタンについて定義
		private void exFileTextBlock_Loaded(object sender, RoutedEventArgs e)
		{
			(sender as TextBlock).Width = this.setTextBlockWidth(((sender as TextBlock).Parent as StackPanel));
		}

		/// <summary>
		/// Adds up the ActualWidth of the CheckBox and Button children only and returns the rest of
		/// the panel width. Example: a panel of 292 with a 20-wide check box and two 24-wide
		/// buttons gives 224.
		/// </summary>
		private double setTextBlockWidth(StackPanel itemStack)
		{
			double pSetWidth = 0;

			foreach (object pChild in itemStack.Children)
			{
				if (pChild is CheckBox)
					pSetWidth += (pChild as CheckBox).ActualWidth;
				else if (pChild is Button)
					pSetWidth += (pChild as Button).ActualWidth;
				else
					continue;
			}

			return itemStack.ActualWidth - pSetWidth;
		}
		#endregion

		//リストボックスの文字列部分のボタンについて
		private void exDirectoryButton_Loaded(object sender, RoutedEventArgs e) { }

		private void exFileButton_Loaded(object sender, RoutedEventArgs e) { }
		#endregion

		#region NameItem 変更：MenuItem_Click 内
		/// <summary>
		/// Acts on the row recorded when the context menu opened. It saves the row's child order
		/// and passes the item to the modal title form. It then inserts the item again and removes
		/// the old entry one place below, so the ListBox builds a fresh row from the template.
		/// FileNameItem raises no change notifications, so this is how its edited values reach the
		/// display. The saved order, the selection, the highlight and the width are then applied to
		/// the fresh row.
		/// </summary>
		private void ChangeTitle_Click(object sender, RoutedEventArgs e)
		{
			FileNameItem pFNItem = this.fileNameList.Items[this.contextMenuIndex] as FileNameItem;
			string[] pNameOnStackPanelArray = this.getNameStringArrayOnStackPanel(this.contextMenuStackPanel);
			ExternalTitleChangeForm pETCWindow = new ExternalTitleChangeForm(pFNItem);
			pETCWindow.ShowDialog();

			this.fileNameList.Items.Insert(this.contextMenuIndex, pFNItem);
			this.fileNameList.Items.RemoveAt(this.contextMenuIndex + 1);
			StackPanel pSP = getStackPanelFromItemObjectOfListBox(this.fileNameList.Items[this.contextMenuIndex]);
			changeOrderOnStackPanel(pSP, pNameOnStackPanelArray);

			this.fileNameList.SelectedIndex = this.contextMenuIndex;
			this.oneItemTextBlockColorChange(this.fileNameList.SelectedItem);
			this.StackPanelWidthSetOnListBox(this.fileNameList.Items[this.contextMenuIndex]);
		}
		#endregion

		#region 該当のItemTextBoxが選択された場合のイベントオーバーライド関数
		/// <summary>
		/// Records the row index and its panel for the menu commands. The commands act on whatever
		/// was recorded at the last opening.
		/// </summary>
		private void exFileTextBlock_ContextMenuOpening(object sender, ContextMenuEventArgs e)
		{
			this.contextMenuIndex = this.getFileListIndexFromTextBlock(sender as TextBlock);
			this.contextMenuStackPanel = ((sender as TextBlock).Parent as StackPanel);
		}
		#endregion

		#region 補助アクション定義
		#region 該当のオブジェクトを取得する処理
		#region リストボックス内部から該当のオブジェクトを取得する特殊処理
		/// <summary>
		/// Searches depth first. Each child is checked before its own subtree, and the first
		/// descendant of type T is returned. It returns null when none is found.
		/// </summary>
		private T FindVisualChild<T> (DependencyObject obj) where T : DependencyObject
		{
			// ビジュアルツリーの一番上の階層から検査
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
			{
				// 子要素を取得
				DependencyObject child = VisualTreeHelper.GetChild(obj, i);
				if (child != null && child is T)
				{
					return (T)child;
				}
				else
				{
					//孫要素を再帰的に取得し検査
					T childOfChild = FindVisualChild<T>(child);
					if (childOfChild != null)
						return childOfChild;
				}
			}
			return null;
		}

		/// <summary>
		/// Pumps messages first so the container exists. FindName with the ContentPresenter as the
		/// templated parent returns this row's own instance of the named element.
		/// </summary>
		private StackPanel getStackPanelFromItemObjectOfListBox(object itemObj)
		{
			System.Windows.Forms.Application.DoEvents();

			ListBoxItem item = (ListBoxItem)this.fileNameList.ItemContainerGenerator.ContainerFromItem(itemObj);
			ContentPresenter citem = FindVisualChild<ContentPresenter>(item);
			DataTemplate myDataTemplate = citem.ContentTemplate;
			return (StackPanel)myDataTemplate.FindName("exStackPanel", citem);
		}
		#endregion

		#region 該当のオブジェクトが含まれるリストボックスアイテムの Index を取得する処理
		/// <summary>
		/// Compares the button with the same-named element in each row's template instance, using
		/// reference equality. It breaks on the match, so a match in the third row returns 2. It
		/// returns -1 if no row matches, and the callers use the result as an Items index directly.
		/// </summary>
		private int getFileListIndexFromButton(Button obj)
		{
			int i = 0;
			foreach (object item in this.fileNameList.Items)
			{
				ListBoxItem myListBoxItem = (ListBoxItem)(this.fileNameList.ItemContainerGenerator.ContainerFromItem(item));
				ContentPresenter myContentPresenter = FindVisualChild<ContentPresenter>(myListBoxItem);
				DataTemplate myDataTemplate = myContentPresenter.ContentTemplate;
				//ここで Button オブジェクトを name で検索する
				Button myTextBlock = (Button)myDataTemplate.FindName(obj.Name, myContentPresenter);
				if (obj.Equals(myTextBlock))
					break;
				i++;
			}

			if (i >= this.fileNameList.Items.Count)
			{
				return -1;
			}

			else
				return i;
		}

		/// <summary>
		/// Works the same way as getFileListIndexFromButton, but matches a TextBlock by name.
		/// </summary>
		private int getFileListIndexFromTextBlock(TextBlock obj)
		{
			int i = 0;

			foreach (object item in this.fileNameList.Items)
			{
				ListBoxItem myListBoxItem = (ListBoxItem)(this.fileNameList.ItemContainerGenerator.ContainerFromItem(item));
				ContentPresenter myContentPresenter = FindVisualChild<ContentPresenter>(myListBoxItem);
				DataTemplate myDataTemplate = myContentPresenter.ContentTemplate;
				//ここで TextBlock オブジェクトを name で検索する
				TextBlock myTextBlock = (TextBlock)myDataTemplate.FindName(obj.Name, myContentPresenter);
				if (obj.Equals(myTextBlock))
					break;
				i++;
			}

			if (i >= this.fileNameList.Items.Count)
			{
				return -1;
			}

			else
				return i;
		}
		#endregion

		#region 該当リストボックスアイテムの特定オブジェクトを取得する処理
		/// <summary>
		/// Does not pump messages itself. Callers that run right after Items changes pump first, as
		/// SetOfOneItemObjectWidth and the object overload of oneItemTextBlockColorChange do.
		/// </summary>
		private TextBlock getTextBlockFromListBoxItem(object pLBIobj)
		{
			ListBoxItem pLBI = (ListBoxItem)this.fileNameList.ItemContainerGenerator.ContainerFromItem(pLBIobj);
			ContentPresenter myContentPresenter = this.FindVisualChild<ContentPresenter>(pLBI);
			DataTemplate myDataTemplate = myContentPresenter.ContentTemplate;
			return (TextBlock)myDataTemplate.FindName("exFileTextBlock", myContentPresenter);
		}
		#endregion
		#endregion
		#endregion

		#region ボタンについて定義
		/// <summary>
		/// Subtracted from the ListBox's ActualWidth to get each row's width, so 300 gives 292.
		/// </summary>
		private const int StackPanelOffset = 8;

		#region Windows Form 交付用
		/// <summary>
		/// Set by the host. ExternalFileListSaveToXML calls it after writing, so it must be
		/// assigned first.
		/// </summary>
		[ComVisible(true)]
		public ExternalFileDataClass exFileData;
		#endregion

		#region ユーザーフォームメインからのアクション
		private void SaveButton_Click(object sender, RoutedEventArgs e)
		{
		}
		#endregion

		#region ユーザーアクション
		#region XML セーブ処理
		/// <summary>
		/// Builds two sections under the root. ExternalFileList holds one Item per entry, with
		/// ItemChecked as an attribute and six string elements. ExternalFileListDesign holds the
		/// host form's position and size, read through the delegates. Cast&lt;FileNameItem&gt;
		/// throws if any entry is of another type. Any exception during the build, backup or save
		/// is shown in a message box.
		/// </summary>
		[ComVisible(true)]
		public void ExternalFileListSaveToXML()
		{
			#region XML ドキュメント定義
			XNamespace pNameSpace = "PuPnProLib";

			XElement pXSavaObj = new XElement(pNameSpace.ToString(),

				#region ExternalFileList の設定
				new XElement("ExternalFileList",
					this.fileNameList.Items.Cast<FileNameItem>().ToList().Select(
								EXFILE => new XElement("Item",
										new XAttribute("ItemChecked", EXFILE.ItemChecked.ToString()),
										new XElement("ItemFileName", EXFILE.ItemFileName),
										new XElement("ItemPath", EXFILE.ItemPath),
										new XElement("ItemTitle", EXFILE.ItemTitle),
										new XElement("ItemToolTipText", EXFILE.ItemToolTipText),
										new XElement("ItemDirectoryButtonToolTipText", EXFILE.ItemDirectoryButtonToolTipText),
										new XElement("ItemFileButtonToolTipText", EXFILE.ItemFileButtonToolTipText)))

						),
				#endregion

				#region この UserControl のデザイン保存
				new XElement("ExternalFileListDesign",
					new XElement("FormXPosition", this.ParentFormPosition.X),
					new XElement("FormYPosition", this.ParentFormPosition.Y),
					new XElement("FormHeight", this.ParentFormHeight),
					new XElement("FormWidth", this.ParentFormWidth))

				#endregion
				);
			#endregion

			string pPathName = PPProDataClass.allPath + @"\" + ExternalFileDataClass.ExternalFileListSaveFileName;

			try
			{
				// An existing save file is copied to a ".Bak" file. The old backup is deleted
				// first because File.Copy without the overwrite flag throws when the target
				// exists. If the folder is missing it is created, and there is nothing to back up.
				if (System.IO.Directory.Exists(PPProDataClass.allPath))
				{
					if (System.IO.File.Exists(pPathName))
					{
						if (System.IO.File.Exists(pPathName + ".Bak"))
							System.IO.File.Delete(pPathName + ".Bak");

						System.IO.File.Copy(pPathName, pPathName + ".Bak");
					}
				}
				else
				{
					System.IO.Directory.CreateDirectory(PPProDataClass.allPath);
				}

				pXSavaObj.Save(pPathName);
				// Runs only after a successful save, so the data object is rebuilt from the file
				// just written.
				this.exFileData.ExternalFileListPropertySetFromXML();
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message,
					"予期しないエラー");
			}
		}
		#endregion

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			
		}
		#endregion

		#region 外部ファイル設定用 XML ファイルの有無を確認して呼び出し
		/// <summary>
		/// Returns with a message if no save file exists. While items are loaded, the list resize
		/// handler is detached, so the adds do not queue resize work, and it is reattached at the
		/// end. Entries under ExternalFileList become items, and ExternalFileListDesign moves and
		/// sizes the host form through the delegates.
		/// </summary>
		private void fileNameList_Loaded(object sender, RoutedEventArgs e)
		{
			string pFilePath = PPProDataClass.allPath + @"\" + ExternalFileDataClass.ExternalFileListSaveFileName;

			if (!File.Exists(pFilePath))
			{
				System.Windows.Forms.MessageBox.Show("外部ファイル設定用ファイルが存在しません。");
				return;
			}

			fileNameList.SizeChanged -= new SizeChangedEventHandler(fileNameList_SizeChanged);

			XDocument pXLoadObj = XDocument.Load(pFilePath);

			foreach (XElement Ext in pXLoadObj.Root.Elements())
			{
				foreach (XElement EXFILE in Ext.Elements())
				{
					if (Ext.Name == "ExternalFileList")
					{
						// The explicit (bool) cast throws if the ItemChecked attribute is missing.
						// The (string) casts give null for a missing element.
						FileNameItem pFileNameItem = new FileNameItem
						{
							ItemChecked = (bool)EXFILE.Attribute("ItemChecked"),
							ItemFileName = (string)EXFILE.Element("ItemFileName"),
							ItemPath = (string)EXFILE.Element("ItemPath"),
							ItemTitle = (string)EXFILE.Element("ItemTitle"),
							ItemToolTipText = (string)EXFILE.Element("ItemToolTipText"),
							ItemDirectoryButtonToolTipText = (string)EXFILE.Element("ItemDirectoryButtonToolTipText"),
							ItemFileButtonToolTipText = (string)EXFILE.Element("ItemFileButtonToolTipText")
						};

						this.fileNameList.Items.Add(pFileNameItem);
					}
				}

				if (Ext.Name == "ExternalFileListDesign")
				{
					// The positions are saved as Point.X and Point.Y in XML's culture-free form, so
					// they are parsed back as double. The height and width are saved as int and must parse
					// as int.
					this.ParentFormPosition = new Point((double)(double)Ext.Element("FormXPosition"), (double)(double)Ext.Element("FormYPosition"));
					this.ParentFormHeight = (int)Ext.Element("FormHeight");
					this.ParentFormWidth = (int)Ext.Element("FormWidth");
				}

				// This runs once per top-level section, so with both sections present, every row's
				// reorder is queued twice.
				StackPanelOrderSetOfListBox(this.fileNameList);
			}

			fileNameList.SizeChanged += new SizeChangedEventHandler(fileNameList_SizeChanged);
		}

		#region 該当の StackPanel 内部での TextBlock の配置順を設定
		/// <summary>
		/// Queues one reorder per item on the dispatcher so it runs after the rows have been
		/// generated. Each item is cast to FileNameItem to get its path and file name.
		/// </summary>
		[ComVisible(true)]
		public void StackPanelOrderSetOfListBox(ListBox tListBox)
		{
			foreach (object pFileNameItem in tListBox.Items)
			{
				Action<object, string, string> op = new Action<object, string, string>(this.StackPanelOrderSetOnFilePathExit);
				tListBox.Dispatcher.BeginInvoke(op, pFileNameItem, (pFileNameItem as FileNameItem).ItemPath, (pFileNameItem as FileNameItem).ItemFileName);
			}
		}

		/// <summary>
		/// If the folder is missing, the directory button goes second. If the folder exists but the
		/// file does not, the text block goes before the directory button. If both exist, the row
		/// is left untouched.
		/// </summary>
		[ComVisible(true)]
		public void StackPanelOrderSetOnFilePathExit(object tListBoxItem, string tPathName, string tFileName)
		{
			StackPanel pStackPanel = this.getStackPanelFromItemObjectOfListBox(tListBoxItem);

			if (!Directory.Exists(tPathName))
				changeOrderOnStackPanel(pStackPanel, new string[] { "exFileCheck", "exDirectoryButton", "exFileButton", "exFileTextBlock" });

			else if (!File.Exists(tPathName + @"\" + tFileName))
				changeOrderOnStackPanel(pStackPanel, new string[] { "exFileCheck", "exFileButton", "exFileTextBlock", "exDirectoryButton" });
		}
		#endregion
		#endregion

		#region コンテキストメニューアイテム設定用
		/// <summary>
		/// Written by exFileTextBlock_ContextMenuOpening and read by the delete, up, down and
		/// retitle commands.
		/// </summary>
		private int contextMenuIndex;
		private StackPanel contextMenuStackPanel;

		private void DeleteListItem_Click(object sender, RoutedEventArgs e)
		{
			(this.fileNameList.Items).RemoveAt(this.contextMenuIndex);
		}

		/// <summary>
		/// Acts only when the row is not the first. It notes whether the row was selected and saves
		/// its child order, then removes it and reinserts it one place up, so index 3 becomes 2.
		/// The row is rebuilt by that reinsert, so the selection, highlight, saved order and width
		/// are applied again to its new position.
		/// </summary>
		private void UpListItem_Click(object sender, RoutedEventArgs e)
		{
			if (this.contextMenuIndex > 0)
			{
				bool pFractionUpIndex = false;

				if (this.fileNameList.SelectedIndex == this.contextMenuIndex)
				{
					pFractionUpIndex = true;
				}

				string[] pNameOnStackPanelArray = this.getNameStringArrayOnStackPanel(this.contextMenuStackPanel);
				object select = this.fileNameList.Items[this.contextMenuIndex];

				this.fileNameList.Items.RemoveAt(this.contextMenuIndex);
				this.fileNameList.Items.Insert(this.contextMenuIndex - 1, select);

				if (pFractionUpIndex)
				{
					this.fileNameList.SelectedIndex = this.contextMenuIndex - 1;
					this.oneItemTextBlockColorChange(this.fileNameList.SelectedItem);
				}
				StackPanel pSP = getStackPanelFromItemObjectOfListBox(this.fileNameList.Items[this.contextMenuIndex - 1]);
				changeOrderOnStackPanel(pSP, pNameOnStackPanelArray);
				this.StackPanelWidthSetOnListBox(this.fileNameList.Items[this.contextMenuIndex - 1]);
			}
		}

		/// <summary>
		/// Acts only when the row is not the last. With 5 items, index 3 moves to 4, and index 4
		/// does not move. Otherwise it follows the same steps as UpListItem_Click.
		/// </summary>
		private void DownListItem_Click(object sender, RoutedEventArgs e)
		{
			if (this.contextMenuIndex < this.fileNameList.Items.Count - 1)
			{
				bool pFractionDownIndex = false;

				if (this.fileNameList.SelectedIndex == this.contextMenuIndex)
					pFractionDownIndex = true;

				string[] pNameOnStackPanelArray = this.getNameStringArrayOnStackPanel(this.contextMenuStackPanel);
				object select = this.fileNameList.Items[this.contextMenuIndex];

				this.fileNameList.Items.RemoveAt(this.contextMenuIndex);
				this.fileNameList.Items.Insert(this.contextMenuIndex + 1, select);

				if (pFractionDownIndex)
				{
					this.fileNameList.SelectedIndex = this.contextMenuIndex + 1;
					this.oneItemTextBlockColorChange(this.fileNameList.SelectedItem);
				}

				StackPanel pSP = getStackPanelFromItemObjectOfListBox(this.fileNameList.Items[this.contextMenuIndex + 1]);
				changeOrderOnStackPanel(pSP, pNameOnStackPanelArray);
				this.StackPanelWidthSetOnListBox(this.fileNameList.Items[this.contextMenuIndex + 1]);
			}
		}
		#endregion

		#region 該当リストボックスアイテムの背景色を変えて、その他は元の背景色に戻す設定用
		private void exFileTextBlock_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			this.oneItemTextBlockColorChange(sender as TextBlock);
		}

		private void exFileTextBlock_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			this.oneItemTextBlockColorChange(sender as TextBlock);
		}

		/// <summary>
		/// Pumps messages so the item's container exists, then finds its text block and highlights
		/// that row.
		/// </summary>
		private void oneItemTextBlockColorChange(object itemObj)
		{
			System.Windows.Forms.Application.DoEvents();
			this.oneItemTextBlockColorChange(this.getTextBlockFromListBoxItem(itemObj));
		}

		/// <summary>
		/// Walks every item. The matching row gets a green background and becomes the selected
		/// item, and every other row gets light green.
		/// </summary>
		private void oneItemTextBlockColorChange(TextBlock textBlockOnItem)
		{
			foreach (object pListItem in this.fileNameList.Items)
			{
				TextBlock pSearchingTextBlock = this.getTextBlockFromListBoxItem(pListItem);

				if (pSearchingTextBlock.Equals(textBlockOnItem))
				{
					pSearchingTextBlock.Background = new SolidColorBrush(Colors.Green);
					this.fileNameList.SelectedItem = pListItem;
				}

				else
					pSearchingTextBlock.Background = new SolidColorBrush(Colors.LightGreen);
			}
		}
		#endregion
		#endregion

		#region 定義
		#region FileNameItem
		/// <summary>
		/// Holds plain auto-properties with no change notification. Clone copies the nine
		/// properties into a new item, and the OriginalIndex and RealIndex fields are left at 0.
		/// The XML save and load carry only ItemChecked and the six string properties.
		/// </summary>
		[ComVisible(true)]
		public class FileNameItem :  ICloneable
		{
			public string ItemTitle { get; set; }
			public bool ItemChecked { get; set; }
            public string checkBoxContent { get; set; }
			public int ItemTBWidth { get; set; }
			public string ItemPath { get; set; }
			public string ItemFileName { get; set; }
			public string ItemToolTipText { get; set; }
			public string ItemDirectoryButtonToolTipText { get; set; }
			public string ItemFileButtonToolTipText { get; set; }
			public int OriginalIndex;
			public int RealIndex;

			public FileNameItem() { }

			public object Clone()
			{
				return new FileNameItem
				{
					ItemTitle = this.ItemTitle,
					ItemChecked = this.ItemChecked,
					checkBoxContent = this.checkBoxContent,
					ItemTBWidth = this.ItemTBWidth,
					ItemPath = this.ItemPath,
					ItemFileName = this.ItemFileName,
					ItemToolTipText = this.ItemToolTipText,
					ItemDirectoryButtonToolTipText = this.ItemDirectoryButtonToolTipText,
					ItemFileButtonToolTipText = this.ItemFileButtonToolTipText,
				};
			}
		}
		#endregion
		#endregion
	}
}
