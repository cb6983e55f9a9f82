// Stand-in for Dynamo (DynamoCore): NotificationObject, and the sign-in provider the host hands to extensions.
using System.ComponentModel;

namespace Dynamo.Core
{
    public abstract class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>Plain sign-in: Login() logs in, with no account service behind it.</summary>
    public class SignInProvider : Greg.IAuthProvider
    {
        public bool IsLoggedIn { get; private set; }

        public bool Login()
        {
            IsLoggedIn = true;
            return true;
        }
    }
}
