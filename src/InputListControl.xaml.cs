/*
 * Code-behind for a WPF user control marked visible to COM. The constructor only loads the
 * markup-defined content through InitializeComponent, and the OK, Cancel and text-input handlers
 * take no action when raised.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace PPProLib_02
{
    /// <summary>
    /// Interaction logic for InputListControl.xaml
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public partial class InputListControl
    {
        public InputListControl()
        {
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {

        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {

        }

        private void textBoxOnListBoxItem_TextInput(object sender, TextCompositionEventArgs e)
        {
        }
    }
}
