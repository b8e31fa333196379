/*
 * WinForms dialog that hosts PrioritySetControl. It preselects one of the two priority radio
 * buttons from its arguments. When the close button is clicked, it passes both button states to
 * the setPriority callback and then closes.
 */
using System;
using System.Windows.Forms;

namespace PPProLib_02
{
	public partial class PrioritySetForm : Form
	{
		/// <summary>
		/// Optional callback that receives the (internal, external) checked states when the dialog
		/// closes.
		/// </summary>
		public Action<bool,bool> setPriority;

		public PrioritySetForm(bool internalPriority,bool externalPriority)
		{
			InitializeComponent();

			// If both arguments are true, internal wins. If both are false, the buttons keep their
			// XAML defaults.
			if (internalPriority)
			{
				prioritySetControl1.InternalPriorityRadioButton.IsChecked = true;
				prioritySetControl1.ExternalPriorityRadioButton.IsChecked = false;
			}
			else if (externalPriority)
			{
				prioritySetControl1.InternalPriorityRadioButton.IsChecked = false;
				prioritySetControl1.ExternalPriorityRadioButton.IsChecked = true;
			}
		}

		private void PrioritySetForm_Load(object sender, EventArgs e)
		{
			// The handler is attached in Load, after InitializeComponent has created the hosted
			// control.
			prioritySetControl1.CloseButton.Click += new System.Windows.RoutedEventHandler(CloseButton_Click);
		}

		private void CloseButton_Click(object sender,System.Windows.RoutedEventArgs e)
		{
			// The callback is skipped if it is null. IsChecked.Value throws if a radio button is
			// null.
			if( setPriority != null ) setPriority(prioritySetControl1.InternalPriorityRadioButton.IsChecked.Value
																					,prioritySetControl1.ExternalPriorityRadioButton.IsChecked.Value);
			Close();
		}
	}
}
