/*
 * Sends requests to the package manager service using the auth provider from Dynamo's startup
 * parameters. The constructor captures that provider, builds a request for all package header
 * collections and subscribes to node additions and removals on the current workspace. Each read of
 * packagestuffstring logs in and sends that request twice: first through a plain client, then
 * through a package manager client rooted at a local packages folder. It then returns a fixed
 * message. Node changes raise the notification for that property, so a bound view reads it again
 * and the requests are sent again.
 */
using System;
using Dynamo.Core;
using Dynamo.Extensions;

namespace PritaLor
{
    public class PackageStuff : NotificationObject, IDisposable
    {
        #region DataMembers
        private string packageStuffstring;
        private Greg.IAuthProvider authProvider;
        private Greg.Requests.Request req;
        #endregion
        #region properties
        public string packagestuffstring
        {
            get
            {
                packageStuffstring = packageStuffMethod();
                return packageStuffstring;
            }
        }

        #endregion

        #region methods
        public string packageStuffMethod()
        {
            // Logs in before the request is marked as needing authentication and executed. Both
            // clients send the same request object.
            authProvider.Login();
            req.ForceAuthentication = true;
            var client = new Greg.GregClient(authProvider, "www.dynamopackages.com/#");
            client.Execute(req);

            // The whitelist directory is set through the type itself, so the setting is static and
            // not tied to this instance.
            Greg.Whitelist.WhitelistPackageDirectory = @"C:\Users\jdoe\Example Documents\Packages";

            var baseDir = @"C:\Users\jdoe\Example Documents\Packages";
            var mgr = new Greg.PackageManagerClient(authProvider, "www.dynamopackages.com/#", baseDir);
            mgr.Execute(req);
            return " This is a wip";
        }

        #endregion

        #region constructor
        /// <summary>
        /// Subscribes to node additions and removals on the workspace that is current now. Dispose
        /// detaches from that same workspace.
        /// </summary>
        public PackageStuff(ReadyParams p)
        {
            readyParams = p;
            workspace = p.CurrentWorkspaceModel;
            authProvider = p.StartupParams.AuthProvider;
            // Built once per instance and reused for every later read of packagestuffstring.
            req = Greg.Requests.HeaderCollectionDownload.All();
            p.CurrentWorkspaceModel.NodeAdded += CurrentWorkspaceModel_NodesChanged;
            p.CurrentWorkspaceModel.NodeRemoved += CurrentWorkspaceModel_NodesChanged;
        }
        #endregion

        #region eventHandling
        private void CurrentWorkspaceModel_NodesChanged(Dynamo.Graph.Nodes.NodeModel obj)
        {
            // Each node added to or removed from the subscribed workspace triggers a fresh login
            // and both requests through the bound property.
            RaisePropertyChanged("packagestuffstring");
        }
        #endregion

        #region IDisposable Support
        private ReadyParams readyParams;
        private Dynamo.Graph.Workspaces.IWorkspaceModel workspace;


        public void Dispose()
        {
            workspace.NodeAdded -= CurrentWorkspaceModel_NodesChanged;
            workspace.NodeRemoved -= CurrentWorkspaceModel_NodesChanged;
        }
        #endregion
    }
}
