// Stand-in for Dynamo (DynamoCore): nodes, ports, notes and workspaces.
using System;
using System.Collections.Generic;

namespace Dynamo.Graph.Nodes
{
    public class PortModel
    {
        public string ToolTip { get; set; } = "";
        public bool UsingDefaultValue { get; set; }
    }

    public class NodeModel
    {
        public string Name { get; set; }
        public string Category { get; set; } = "";
        public List<PortModel> InPorts { get; } = new List<PortModel>();
        public double X { get; set; }
        public double Y { get; set; }
        public bool PreviewPinned { get; set; }
        public bool IsModified { get; private set; }
        /// <summary>How many times a run has evaluated this node.</summary>
        public int EvaluationCount { get; private set; }

        /// <summary>Ports live in InPorts; there is nothing more to register here.</summary>
        public void RegisterAllPorts()
        {
        }

        /// <summary>
        /// forceExecute is ignored in this stub. In Dynamo it also flags the node to run on the
        /// next evaluation even when nothing upstream changed.
        /// </summary>
        public void MarkNodeAsModified(bool forceExecute = false)
        {
            IsModified = true;
        }

        internal void Evaluate()
        {
            EvaluationCount++;
            IsModified = false;
        }
    }
}

namespace Dynamo.Graph.Notes
{
    public class NoteModel
    {
        public Guid GUID { get; set; }
        public string Text { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
    }
}

namespace Dynamo.Graph.Workspaces
{
    using Dynamo.Graph.Nodes;
    using Dynamo.Graph.Notes;

    public interface IWorkspaceModel
    {
        IEnumerable<NodeModel> Nodes { get; }
        string FileName { get; }
        event Action<NodeModel> NodeAdded;
        event Action<NodeModel> NodeRemoved;
    }

    public class WorkspaceModel : IWorkspaceModel
    {
        private readonly List<NodeModel> nodes = new List<NodeModel>();
        public IEnumerable<NodeModel> Nodes => nodes;
        public List<NoteModel> Notes { get; } = new List<NoteModel>();
        public string FileName { get; set; } = "";
        public event Action<NodeModel> NodeAdded;
        public event Action<NodeModel> NodeRemoved;

        public void AddNode(NodeModel node)
        {
            nodes.Add(node);
            NodeAdded?.Invoke(node);
        }

        public void RemoveNode(NodeModel node)
        {
            if (nodes.Remove(node)) NodeRemoved?.Invoke(node);
        }
    }
}
