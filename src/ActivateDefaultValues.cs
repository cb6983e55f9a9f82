using System;
using System.Linq;
using Dynamo.Core;
using Dynamo.Extensions;

namespace PritaLor
{
    /// <summary>
    /// View model that switches on default values. Reading ActiveNodeTypes performs the activation
    /// and reports how many were switched on.
    /// </summary>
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
                activeNodeTypes = activateDefaultValues();
                return activeNodeTypes;
            }
        }

        #endregion

        #region methods
        /// <summary>
        /// Counts only ports that carry a default and had it switched off. For example, three nodes
        /// with two such ports each give "6 default values activated." An empty workspace gives "0
        /// default values activated."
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
                // Ports are re-registered on every node, including nodes where nothing changed.
                node.RegisterAllPorts();
            }
            return compta.ToString() + " default values activated.";
            
        }

        #endregion

        #region constructor
        /// <summary>
        /// Node additions, removals and workspace switches all re-raise ActiveNodeTypes. The
        /// binding then reads it again, which activates defaults on the new contents.
        /// </summary>
        public ActivateDefaultValues(ReadyParams p)
        {
            readyParams = p;
            p.CurrentWorkspaceModel.NodeAdded += CurrentWorkspaceModel_NodesChanged;
            p.CurrentWorkspaceModel.NodeRemoved += CurrentWorkspaceModel_NodesChanged;
            p.CurrentWorkspaceChanged += P_CurrentWorkspaceChanged;
        }

        /// <summary>
        /// Leaves readyParams unset and subscribes to nothing, so ActiveNodeTypes must not be read
        /// on an instance built this way.
        /// </summary>
        public ActivateDefaultValues(ReadyParams p, bool startup)
        {
            
        }

        private void P_CurrentWorkspaceChanged(Dynamo.Graph.Workspaces.IWorkspaceModel obj)
        {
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
        /// Detaches only the node handlers, and from whichever workspace is current at the time of
        /// the call.
        /// </summary>
        public void Dispose()
        {
            readyParams.CurrentWorkspaceModel.NodeAdded -= CurrentWorkspaceModel_NodesChanged;
            readyParams.CurrentWorkspaceModel.NodeRemoved -= CurrentWorkspaceModel_NodesChanged;
        }
        #endregion
    }
}
