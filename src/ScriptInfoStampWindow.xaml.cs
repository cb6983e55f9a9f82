/*
 * Code-behind for the stamp window: the constructor loads its XAML layout, and the button click
 * handler does nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace PritaLor
{
    /// <summary>
    /// Interaction logic for ScriptInfoStampWindow.xaml
    /// </summary>
    public partial class ScriptInfoStampWindow : Window
    {
        public ScriptInfoStampWindow()
        {
            InitializeComponent(); 
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
