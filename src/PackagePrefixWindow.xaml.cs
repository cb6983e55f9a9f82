using System.Windows;

namespace PritaLor
{
    /// <summary>
    /// Interaction logic for PackagePrefixWindow.xaml
    /// </summary>
    public partial class PackagePrefixWindow : Window
    {
        /// <summary>
        /// Prefix window. It shows PrefixMessage from the PackagePrefix instance set as the
        /// MainGrid DataContext.
        /// </summary>
        public PackagePrefixWindow()
        {
            InitializeComponent();
        }
    }
}
