// Stand-in for Greg, Dynamo's package-manager client: no network; a client refuses a request that
// forces authentication while its provider is not logged in.
using System;

namespace Greg
{
    public interface IAuthProvider
    {
        bool IsLoggedIn { get; }
        bool Login();
    }

    public static class Whitelist
    {
        public static string WhitelistPackageDirectory { get; set; }
    }

    public class GregClient
    {
        private readonly IAuthProvider authProvider;

        /// <summary>
        /// The url is ignored in this stub, whereas Dynamo's GregClient sends its requests to that
        /// server.
        /// </summary>
        public GregClient(IAuthProvider authProvider, string url)
        {
            this.authProvider = authProvider;
        }

        public void Execute(Requests.Request request)
        {
            if (request.ForceAuthentication && !authProvider.IsLoggedIn)
                throw new InvalidOperationException("The request needs authentication and the provider is not logged in.");
        }
    }

    public class PackageManagerClient
    {
        private readonly GregClient client;

        public PackageManagerClient(IAuthProvider authProvider, string url, string packagesDirectory)
        {
            client = new GregClient(authProvider, url);
        }

        public void Execute(Requests.Request request)
        {
            client.Execute(request);
        }
    }
}

namespace Greg.Requests
{
    public abstract class Request
    {
        public bool ForceAuthentication { get; set; }
    }

    /// <summary>The request for package headers.</summary>
    public class HeaderCollectionDownload : Request
    {
        public static HeaderCollectionDownload All()
        {
            return new HeaderCollectionDownload();
        }
    }
}
