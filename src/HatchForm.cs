/*
 * Hosts the WPF HatchControl in a fixed, topmost tool window and restores its saved location and
 * height. It writes the window state back through HatchStyleDataClass whenever a switch is
 * clicked, a move or resize ends, or the priorities change. The control's menu items open modal
 * dialogs for base settings, the external file list, priority, height and about. The priority and
 * height dialogs get callbacks that apply the new values to the window and save them, so the shown
 * state and the saved file change together.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;

namespace PPProLib_02
{
	/// <summary>
	/// PPProMainClass が開くツールウィンドウ。中身は ElementHost に載せた WPF の HatchControl。
	/// 位置・スイッチ・優先順位は PPProHatchStyleData.xml に保存され、抽出時に読まれる。
	/// </summary>
	[ComVisible(true)]
	public partial class HatchForm : Form
	{
		public HatchForm()
		{
			InitializeComponent();

			// 保存された位置と高さ
			Location = HatchStyleDataClass.getPointValueFromXMLStyleData();
			string hatchHeight = HatchStyleDataClass.getHeightValueFromXMLStyleData();
			// When the stored height comes back empty, the designer's height of the form stays in
			// place.
			if (hatchHeight != "")
			{
				Height = int.Parse(hatchHeight);
			}

			hatchControl1.InternalSelectCheckBox.Click += styleData_Changed;
			hatchControl1.ExternalSelectCheckBox.Click += styleData_Changed;
			hatchControl1.TextDispSelectCheckBox.Click += styleData_Changed;
			// ResizeEnd は、ユーザーがウィンドウを動かし終えたときにも起きる。
			ResizeEnd += (sender, e) => saveHatchStyleData();

			hatchControl1.BaseSettingMenuItem.Click += BaseSettingMenuItem_Click;
			hatchControl1.ExternalFileMenuItem.Click += ExternalFileMenuItem_Click;
			hatchControl1.PriorityMenuItem.Click += PriorityMenuItem_Click;
			hatchControl1.HeightMenuItem.Click += HeightMenuItem_Click;
			hatchControl1.AboutMenuItem.Click += AboutMenuItem_Click;
		}

		private void styleData_Changed(object sender, RoutedEventArgs e)
		{
			saveHatchStyleData();
		}

		/// <summary>
		/// ウィンドウの状態をすべて保存する。
		/// </summary>
		private void saveHatchStyleData()
		{
			// The location, all three switches and both priorities are written together. The
			// height is not an argument here and is saved only by the one-argument overload in
			// HeightMenuItem_Click.
			HatchStyleDataClass.HatchStyleDataToXML(Location,
				hatchControl1.InternalSelectCheckBox.IsChecked.Value, hatchControl1.ExternalSelectCheckBox.IsChecked.Value,
				(bool)hatchControl1.InternalCheckColorPanel.DataContext, (bool)hatchControl1.ExternalCheckColorPanel.DataContext,
				hatchControl1.TextDispSelectCheckBox.IsChecked.Value);
		}

		private void BaseSettingMenuItem_Click(object sender, RoutedEventArgs e)
		{
			// The dialog receives pppBaseData's setDataFromTreeView as its callback, so the rules
			// it edits go into the same object the control holds.
			new baseDataSettingForm(hatchControl1.pppBaseData.setDataFromTreeView).ShowDialog();
		}

		private void ExternalFileMenuItem_Click(object sender, RoutedEventArgs e)
		{
			new ExternalFileListForm(new ExternalFileDataClass()).ShowDialog();
		}

		private void PriorityMenuItem_Click(object sender, RoutedEventArgs e)
		{
			PrioritySetForm psForm = new PrioritySetForm((bool)hatchControl1.InternalCheckColorPanel.DataContext,
				(bool)hatchControl1.ExternalCheckColorPanel.DataContext);
			// The panels' DataContext is set before saving because saveHatchStyleData reads both
			// priorities from there.
			psForm.setPriority = (internalPriority, externalPriority) =>
			{
				hatchControl1.InternalCheckColorPanel.DataContext = internalPriority;
				hatchControl1.ExternalCheckColorPanel.DataContext = externalPriority;
				saveHatchStyleData();
			};
			psForm.ShowDialog();
		}

		private void HeightMenuItem_Click(object sender, RoutedEventArgs e)
		{
			SliderForm sForm = new SliderForm();
			// 保存された高さは起動時と変更のたびにウィンドウに当てられている。
			sForm.sizeGetAction = () => Height;
			// Each value the slider sets resizes the window at once and is stored through the
			// height-only overload, which leaves the other saved values as they were.
			sForm.sizeSetAction = value =>
			{
				Height = (int)value;
				HatchStyleDataClass.HatchStyleDataToXML(Height);
			};
			sForm.ShowDialog();
		}

		private void AboutMenuItem_Click(object sender, RoutedEventArgs e)
		{
			new UserControl_AboutBox_Form().ShowDialog();
		}
	}
}
