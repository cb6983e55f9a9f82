using System.Windows;

namespace PritaLor
{
    /// <summary>
    /// Interaction logic for UnpinPreviewsWindow.xaml
    /// </summary>
    public partial class UnpinPreviewsWindow : Window
    {
        /// <summary>
        /// Unpin window. It shows UnpinMessage from the UnpinPreviews instance set as the MainGrid
        /// DataContext.
        /// </summary>
        public UnpinPreviewsWindow()
        {
            InitializeComponent();
        }
    }
}
