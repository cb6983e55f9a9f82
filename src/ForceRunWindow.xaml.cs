using System.Windows;

namespace PritaLor
{
    /// <summary>
    /// Interaction logic for ForceRunWindow.xaml
    /// </summary>
    public partial class ForceRunWindow : Window
    {
        /// <summary>
        /// Force-run window. The caller sets the MainGrid DataContext and wires frButton.
        /// </summary>
        public ForceRunWindow()
        {
            InitializeComponent();
        }
    }
}
