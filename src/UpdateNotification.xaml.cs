using System.Windows;

namespace PritaLor
{
    /// <summary>
    /// Interaction logic for UpdateNotification.xaml
    /// </summary>
    public partial class UpdateNotification : Window
    {
        /// <summary>
        /// Load-time prompt. The caller wires ActivateBut and closes the window after activating
        /// the defaults.
        /// </summary>
        public UpdateNotification()
        {
            InitializeComponent();
        }
    }
}
