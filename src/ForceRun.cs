/*
 * Forces Dynamo to execute the whole graph again. The ReadyParams constructor marks every node in
 * the current workspace as modified and then issues a run command, so creating an instance is
 * itself the action. The parameterless constructor only supplies a binding context, and forceR
 * always reads as an empty string.
 */
using System;
using Dynamo.Core;
using Dynamo.Extensions;
using Dynamo.Models;

namespace PritaLor
{
    public class ForceRun : NotificationObject, IDisposable
    {        
        #region DataMembers
        private string forcer;
        #endregion
        #region properties
        public string forceR
        {
            get
            {
                forcer = forceRun();
                return forcer;
            }
        }

        #endregion

        #region methods
        public string forceRun()
        {
            return "";
        }

        #endregion
        #region constructor
        public ForceRun()
        { }

        public ForceRun(ReadyParams p)
        {
            readyParams = p;
            foreach (Dynamo.Graph.Nodes.NodeModel node in readyParams.CurrentWorkspaceModel.Nodes)
            {
                node.RegisterAllPorts();
                // Passing true flags the node for forced execution, so nodes whose inputs have not
                // changed are evaluated again on the next run.
                node.MarkNodeAsModified(true);
            }
            // The cancel flag is false, so this requests a run. The command gets a fresh GUID
            // string as its identifier and is attributed to PritaLor.
            p.CommandExecutive.ExecuteCommand(new DynamoModel.RunCancelCommand(true, false), Guid.NewGuid().ToString(), "PritaLor");
        }
        #endregion

        #region eventHandling
        private void CurrentWorkspaceModel_NodesChanged(Dynamo.Graph.Nodes.NodeModel obj)
        {
            RaisePropertyChanged("forceR");
        }
        #endregion

        #region IDisposable Support
        private ReadyParams readyParams;


        public void Dispose()
        {
        }
        #endregion
    }
}
