using System;
using System.Windows;
using System.Windows.Controls;
using Dynamo.Graph.Nodes;
using Dynamo.Models;
using Dynamo.ViewModels;
using Dynamo.Wpf.Extensions;

namespace PritaLor.Example
{
    /// <summary>
    /// Does the host's part: a small workspace in the stand-in model, a window holding a menu, and
    /// the Startup and Loaded calls, Loaded once the window is shown, as Dynamo makes them.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var model = new DynamoModel();
            model.CurrentWorkspace.FileName = @"C:\Scripts\Example.dyn";
            var range = new NodeModel { Name = "Range", Category = "PritaLor.Lists", PreviewPinned = true };
            range.InPorts.Add(new PortModel { ToolTip = "Default value : 10" });
            model.CurrentWorkspace.AddNode(range);
            model.CurrentWorkspace.AddNode(new NodeModel { Name = "Flatten", Category = "MyPkg.Lists", X = 300 });

            var menu = new Menu();
            var window = new Window { Title = "Dynamo", Content = menu, DataContext = new DynamoViewModel(model), Width = 800, Height = 600 };
            var extension = new PritaLorVE();
            extension.Startup(new ViewStartupParams(model));
            window.Loaded += (s, a) => extension.Loaded(new ViewLoadedParams(model, window, menu));
            new Application().Run(window);
        }
    }
}
