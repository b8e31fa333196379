/*
 * Builds the WPF content of the tool window and, on construction, restores the three saved switch
 * states and the two saved priority flags from the style data. The priorities are not checkbox
 * states: they are held in two panels' DataContext, where HatchForm reads and replaces them.
 * pppBaseData holds the extraction rules that the base-setting dialog edits.
 */
using System.Windows.Controls;

namespace PPProLib_02
{
	/// <summary>
	/// ツールウィンドウの中身。Space・Shift+Space・Enter・Delete のキーを受けるため、
	/// それ自体がキーボードフォーカスを取る。
	/// </summary>
	public partial class HatchControl : UserControl
	{
		/// <summary>
		/// 基本設定ファイルから読み込んだ抽出規則
		/// </summary>
		public PPProDataClass pppBaseData = new PPProDataClass();

		/// <summary>
		/// 保存されたスイッチと優先順位を表示する。
		/// </summary>
		public HatchControl()
		{
			InitializeComponent();

			bool? internalFileCheck, externalFileCheck, textDispSelectCheck;
			HatchStyleDataClass.getFileCheckValueFromXMLStyleData(out internalFileCheck, out externalFileCheck, out textDispSelectCheck);
			InternalSelectCheckBox.IsChecked = internalFileCheck;
			ExternalSelectCheckBox.IsChecked = externalFileCheck;
			TextDispSelectCheckBox.IsChecked = textDispSelectCheck;

			bool internalPriority, externalPriority;
			HatchStyleDataClass.getBothPriorityValueFromXMLStyleData(out internalPriority, out externalPriority);
			// Each priority is stored as a boxed bool, and HatchForm casts it back with (bool)
			// when it saves. Anything other than a bool placed here would make that cast throw.
			InternalCheckColorPanel.DataContext = internalPriority;
			ExternalCheckColorPanel.DataContext = externalPriority;
		}
	}
}
