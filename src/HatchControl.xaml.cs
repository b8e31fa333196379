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

		public HatchControl()
		{
			InitializeComponent();
			InternalCheckColorPanel.DataContext = false;
			ExternalCheckColorPanel.DataContext = false;
		}
	}
}
