/*
 * Clears the pinned-preview flag on every node view in the current workspace when it is
 * constructed, then reports each node's pin state as text. For each node the constructor also
 * starts an asynchronous call to unpinIt through the preview-pin delegate type. That call passes
 * the node view as its state object and uses async as its completion callback. Reading
 * UnpinMessage rebuilds the report from the workspace model each time.
 */
using System;
using Dynamo.Core;
using Dynamo.Extensions;
using Dynamo.Models;

namespace PritaLor
{
    public class UnpinPreviews : NotificationObject, IDisposable
    {
        #region DataMembers
        private ReadyParams readyParams;
        private string UnpinPreviewMessage;
        #endregion
        #region properties
        public string UnpinMessage
        {
            get
            {
                UnpinPreviewMessage = UnpinPrevs();

                return UnpinPreviewMessage;
            }
        }

        #endregion

        #region methods
        public string UnpinPrevs()
        {
            string StringMessage = "";
            foreach (Dynamo.Graph.Nodes.NodeModel node in readyParams.CurrentWorkspaceModel.Nodes)
            {
                // Writes one line per node in workspace order: name, colon, pin flag. Nodes "A"
                // pinned and "B" not pinned give "A : True\nB : False\n". An empty workspace gives
                // an empty string.
                StringMessage += node.Name + " : " + node.PreviewPinned.ToString()+"\n";
            }
            return StringMessage;
        }

        public void unpinIt(bool val=false)
        {

        }
        public void async(IAsyncResult ar)
        {

        }
        #endregion
        

        #region constructor
        public UnpinPreviews(ReadyParams p, Dynamo.ViewModels.DynamoViewModel VM)
        {
            readyParams = p;
            // Node views come from the view model, while the report in UnpinPrevs reads node
            // models from readyParams.
            Dynamo.ViewModels.WorkspaceViewModel CurrentWorkspaceView = VM.CurrentSpaceViewModel;
            AsyncCallback cb = async;
            foreach (Dynamo.ViewModels.NodeViewModel nodeView in CurrentWorkspaceView.Nodes)
            {
                
                nodeView.PreviewPinned = false;
                
                Dynamo.ViewModels.NodeViewModel.PreviewPinStatusHandler del1 = unpinIt;
                // BeginInvoke queues the call on a thread-pool thread and returns at once. When
                // the call finishes, cb receives nodeView as the AsyncState of its IAsyncResult.
                del1.BeginInvoke(false,cb, nodeView);

            }
        }
        #endregion

        #region eventHandling
        private void CurrentWorkspaceModel_NodesChanged(Dynamo.Graph.Nodes.NodeModel obj)
        {
            // Raises the change notification for UnpinMessage, so a bound view would rebuild the
            // report.
            RaisePropertyChanged("UnpinMessage");
        }
        #endregion

        #region IDisposable Support


        public void Dispose()
        {
        }
        #endregion
    }
}
