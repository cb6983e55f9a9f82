using System.Windows;

namespace PritaLor
{
    /// <summary>
    /// Interaction logic for ActivateDefaultValuesWindow.xaml
    /// </summary>
    public partial class ActivateDefaultValuesWindow : Window
    {
        /// <summary>
        /// Activation window. It shows ActiveNodeTypes from the ActivateDefaultValues instance set
        /// as the MainGrid DataContext.
        /// </summary>
        public ActivateDefaultValuesWindow()
        {
            InitializeComponent();
        }
    }
}
