/*
 * Turns on the default value of every input port in the current workspace whose tooltip mentions
 * "Default value", and reports how many ports it switched. The activation runs whenever
 * ActiveNodeTypes is read, so each read acts on the graph again. Node additions and removals, and
 * a change of current workspace, raise the change notification for that property, which makes a
 * bound view read it again. The workspace field records which workspace holds the node handlers,
 * so a workspace switch and Dispose detach them from the right one.
 */
using System;
using System.Linq;
using Dynamo.Core;
using Dynamo.Extensions;

namespace PritaLor
{
    public class ActivateDefaultValues : NotificationObject, IDisposable
    {        
        #region DataMembers
        private string activeNodeTypes;
        #endregion
        #region properties
        public string ActiveNodeTypes
        {
            get
            {
                // Reading this property changes the graph. A port that is already on is not
                // counted again, so after one read reports "2 default values activated." an
                // immediate second read reports "0 default values activated.".
                activeNodeTypes = activateDefaultValues();
                return activeNodeTypes;
            }
        }

        #endregion

        #region methods
        /// <summary>
        /// Ports are matched by their tooltip text, not by type. Only ports that are currently off
        /// are switched and counted, so the result covers the changes made by this call alone. An
        /// empty workspace gives "0 default values activated.".
        /// </summary>
        public string activateDefaultValues()
        {
            int compta = 0;
            foreach (Dynamo.Graph.Nodes.NodeModel node in readyParams.CurrentWorkspaceModel.Nodes)
            {                
                foreach (Dynamo.Graph.Nodes.PortModel iPort in node.InPorts)
                {
                    if (iPort.ToolTip.Contains("Default value"))
                    {
                        if (!iPort.UsingDefaultValue)
                        {                            
                            compta += 1;
                            iPort.UsingDefaultValue = true;
                        }
                        
                    }
                }
                // Runs for every node, even one with no changed port, after that node's ports have
                // been updated.
                node.RegisterAllPorts();
            }
            return compta.ToString() + " default values activated.";
            
        }

        #endregion

        #region constructor
        public ActivateDefaultValues(ReadyParams p)
        {
            readyParams = p;
            workspace = p.CurrentWorkspaceModel;
            p.CurrentWorkspaceModel.NodeAdded += CurrentWorkspaceModel_NodesChanged;
            p.CurrentWorkspaceModel.NodeRemoved += CurrentWorkspaceModel_NodesChanged;
            p.CurrentWorkspaceChanged += P_CurrentWorkspaceChanged;
        }

        /// <summary>
        /// Leaves readyParams and workspace unset and subscribes to no events.
        /// </summary>
        public ActivateDefaultValues(ReadyParams p, bool startup)
        {
            
        }

        private void P_CurrentWorkspaceChanged(Dynamo.Graph.Workspaces.IWorkspaceModel obj)
        {
            // The node handlers move to the workspace that is now current.
            workspace.NodeAdded -= CurrentWorkspaceModel_NodesChanged;
            workspace.NodeRemoved -= CurrentWorkspaceModel_NodesChanged;
            workspace = obj;
            workspace.NodeAdded += CurrentWorkspaceModel_NodesChanged;
            workspace.NodeRemoved += CurrentWorkspaceModel_NodesChanged;
            RaisePropertyChanged("ActiveNodeTypes");
        }
        #endregion

        #region eventHandling
        private void CurrentWorkspaceModel_NodesChanged(Dynamo.Graph.Nodes.NodeModel obj)
        {
            RaisePropertyChanged("ActiveNodeTypes");
        }
        #endregion

        #region IDisposable Support
        private ReadyParams readyParams;
        /// <summary>
        /// Kept apart from readyParams because the current workspace can change. Handlers are
        /// removed from this stored instance, not from whichever workspace is current at that
        /// moment.
        /// </summary>
        private Dynamo.Graph.Workspaces.IWorkspaceModel workspace;


        /// <summary>
        /// Detaches the node handlers from the workspace they are on and the workspace-changed
        /// handler.
        /// </summary>
        public void Dispose()
        {
            workspace.NodeAdded -= CurrentWorkspaceModel_NodesChanged;
            workspace.NodeRemoved -= CurrentWorkspaceModel_NodesChanged;
            readyParams.CurrentWorkspaceChanged -= P_CurrentWorkspaceChanged;
        }
        #endregion
    }
}
