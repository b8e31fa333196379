/*
 * Code-behind for a WPF user control; the constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace PPProLib_02
{
	/// <summary>
	/// PrioritySetControl.xaml の相互作用ロジック
	/// </summary>
	public partial class PrioritySetControl : UserControl
	{
		public PrioritySetControl()
		{
			InitializeComponent();
		}
	}
}
