/*
 * Prefixes custom node names in the current workspace with the first dot-separated segment of
 * their category. The renaming happens whenever PrefixMessage is read, and that property always
 * reads as an empty string. Nodes whose category starts with one of the listed library prefixes
 * are left unchanged.
 */
using System;
using System.Linq;
using Dynamo.Core;
using Dynamo.Extensions;

namespace PritaLor
{
    public class PackagePrefix : NotificationObject, IDisposable
    {
        #region DataMembers
        private ReadyParams readyParams;
        private string PackagePrefixMessage;
        #endregion
        #region properties
        public string PrefixMessage
        {
            get
            {
                PackagePrefixMessage = renamestuff();

                return PackagePrefixMessage;
            }
        }

        #endregion

        #region methods
        public string renamestuff()
        {
            foreach (Dynamo.Graph.Nodes.NodeModel node in readyParams.CurrentWorkspaceModel.Nodes)
            {
                // A node is renamed only if its name lacks the first segment of its category and
                // its category starts with none of the listed prefixes. For category
                // "Pkg.Lists.Ops" and name "Flatten", the segment is "Pkg" and the new name is
                // "Pkg_Flatten". A later read finds "Pkg" in that name and skips it, so prefixes
                // do not stack. A category with no dot uses the whole category as the segment. An
                // empty category gives an empty segment, which every name contains, so that node
                // is skipped.
                if (!node.Name.Contains(node.Category.Split('.')[0]) 
                    && !node.Category.StartsWith("Core")
                    && !node.Category.StartsWith("Revit")
                    && !node.Category.StartsWith("Office")
                    && !node.Category.StartsWith("Operators")
                    && !node.Category.StartsWith("Geometry")
                    && !node.Category.StartsWith("Display")
                    && !node.Category.StartsWith("BuiltIn")
                    && !node.Category.StartsWith("Analyze"))
                {
                    node.Name = node.Category.Split('.')[0]+"_"+node.Name;
                    
                }                
            }
            return "";
        }
        #endregion
        #region constructor
        public PackagePrefix(ReadyParams p)
        {
            readyParams = p;
        }
        #endregion

        #region eventHandling
        /// <summary>
        /// Raises the change notification for PrefixMessage, so a bound view would read it again
        /// and rerun renamestuff.
        /// </summary>
        private void CurrentWorkspaceModel_NodesChanged(Dynamo.Graph.Nodes.NodeModel obj)
        {
            RaisePropertyChanged("PrefixMessage");
        }
        #endregion

        #region IDisposable Support


        public void Dispose()
        {
            readyParams.CurrentWorkspaceModel.NodeAdded -= CurrentWorkspaceModel_NodesChanged;
            readyParams.CurrentWorkspaceModel.NodeRemoved -= CurrentWorkspaceModel_NodesChanged;
        }
        #endregion
    }
}
