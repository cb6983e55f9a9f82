// Stand-in for Dynamo (DynamoCoreWpf): the view-extension interface, its parameters, and the view models.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Dynamo.Extensions;
using Dynamo.Graph.Nodes;
using Dynamo.Graph.Workspaces;
using Dynamo.Models;

namespace Dynamo.Wpf.Extensions
{
    public interface IViewExtension : IDisposable
    {
        string UniqueId { get; }
        string Name { get; }
        void Startup(ViewStartupParams p);
        void Loaded(ViewLoadedParams p);
        void Shutdown();
    }

    public class ViewStartupParams : StartupParams
    {
        public ViewStartupParams(DynamoModel model) : base(model)
        {
        }
    }

    public class ViewLoadedParams : ReadyParams
    {
        public ViewLoadedParams(DynamoModel model, Window dynamoWindow, Menu dynamoMenu) : base(model)
        {
            DynamoWindow = dynamoWindow;
            this.dynamoMenu = dynamoMenu;
        }

        public Window DynamoWindow { get; }
        public readonly Menu dynamoMenu;
    }
}

namespace Dynamo.ViewModels
{
    public class DynamoViewModel
    {
        private readonly DynamoModel model;

        public DynamoViewModel(DynamoModel model)
        {
            this.model = model;
        }

        public WorkspaceViewModel CurrentSpaceViewModel => new WorkspaceViewModel(model.CurrentWorkspace);
    }

    public class WorkspaceViewModel
    {
        public WorkspaceViewModel(WorkspaceModel model)
        {
            Model = model;
        }

        private WorkspaceModel Model { get; }
        /// <summary>
        /// Each read wraps the nodes in new NodeViewModel objects in this stub, whereas Dynamo
        /// keeps one lasting view model per node in the workspace view model.
        /// </summary>
        public IEnumerable<NodeViewModel> Nodes => Model.Nodes.Select(n => new NodeViewModel(n));
    }

    public class NodeViewModel
    {
        public delegate void PreviewPinStatusHandler(bool pinned);

        private readonly NodeModel model;

        public NodeViewModel(NodeModel model)
        {
            this.model = model;
        }

        public double X
        {
            get { return model.X; }
            set { model.X = value; }
        }

        public bool PreviewPinned
        {
            get { return model.PreviewPinned; }
            set { model.PreviewPinned = value; }
        }
    }
}
