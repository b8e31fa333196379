using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PPProLib_02
{
	/// <summary>
	/// PPProMainClass が開くツールウィンドウ。中身は ElementHost に載せた WPF の HatchControl。
	/// </summary>
	[ComVisible(true)]
	public partial class HatchForm : Form
	{
		public HatchForm()
		{
			InitializeComponent();
		}
	}
}
