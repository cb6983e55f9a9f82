using System.Windows;

namespace PritaLor
{
    /// <summary>
    /// Interaction logic for PackageStuffWindow.xaml
    /// </summary>
    public partial class PackageStuffWindow : Window
    {
        /// <summary>
        /// PackageStuff window. It shows packagestuffstring from the PackageStuff instance set as
        /// the MainGrid DataContext.
        /// </summary>
        public PackageStuffWindow()
        {
            InitializeComponent();
        }
    }
}
