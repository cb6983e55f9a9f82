/*
 * Adds a PritaLor menu to Dynamo's menu bar. Each of its items opens a small window, owned by the
 * Dynamo window, that is bound to a view model acting on the current workspace. The items activate
 * default input values, force a run, stamp script information, prefix custom node names, unpin
 * previews and query the package manager. Startup only keeps the view startup parameters, which
 * the script info stamp later reads for the custom package folders. Loaded also checks the open
 * workspace once for PritaLor nodes whose defaults are off, and shifts every node view to the
 * right.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

using Dynamo.Extensions;
using Dynamo.Wpf.Extensions;
using Dynamo.ViewModels;
using CalvoLor;

namespace PritaLor
{
    /// <summary>
    /// View extension that adds the PritaLor menu to the Dynamo window. Each menu click builds a
    /// fresh view model and binds it to the MainGrid of a new window.
    /// </summary>
    public class PritaLorVE : IViewExtension
    {
        #region datamembers
        /// <summary>
        /// Generated once per instance, so the identifier that UniqueId reports differs each time
        /// the extension is created.
        /// </summary>
        private readonly string uniqueId = Guid.NewGuid().ToString();
        private MenuItem ActivateValuesMenuItem;
        private MenuItem ScriptInfoStampMenuItem;
        private MenuItem PackagePrefixMenuItem;
        private MenuItem PackageStuffMenuItem;
        private MenuItem UnpinPreviewsMenuItem;
        private MenuItem PritaLorMenuItem;
        private MenuItem ForceRunMenuItem;
        /// <summary>
        /// Set by Startup and read only by the script info stamp click handler.
        /// </summary>
        private ViewStartupParams startupParams;
        #endregion

        #region Dynamo Interface
        public void Dispose()
        {

        }

        public void Startup(ViewStartupParams p)
        {
            startupParams = p;
        }
        #endregion

        /// <summary>
        /// Builds the menu items, checks the open workspace for PritaLor nodes whose defaults are
        /// off, and only then attaches the PritaLor menu to Dynamo's menu bar.
        /// </summary>
        public void Loaded(ViewLoadedParams p)
        {
            #region initializemenuiItems
            PritaLorMenuItem = new System.Windows.Controls.MenuItem
            {
                Header = "PritaLor",
            };
            ActivateValuesMenuItem = new System.Windows.Controls.MenuItem
            {
                Header = "Activate Default Values",
            };
            ActivateValuesMenuItem.ToolTip = new System.Windows.Controls.ToolTip
            {
                Content = "Activates default values for all inputs in the canvass. Helps with input addition in custom nodes.",
            };
            // Each click builds a new view model that subscribes to workspace events. The Closed
            // handler disposes it, so its subscriptions end with the window. The window is placed
            // 400 to the right of and 200 below the Dynamo window's top-left corner.
            ActivateValuesMenuItem.Click += (sender, args) =>
            {
                
                var viewModel = new ActivateDefaultValues(p);
                var WpfUImainWindow = new ActivateDefaultValuesWindow();
                WpfUImainWindow.MainGrid.DataContext = viewModel;
                WpfUImainWindow.Closed += (s, a) => viewModel.Dispose();
                WpfUImainWindow.Owner = p.DynamoWindow;
                WpfUImainWindow.Left = WpfUImainWindow.Owner.Left + 400;
                WpfUImainWindow.Top = WpfUImainWindow.Owner.Top + 200;
                WpfUImainWindow.Show();
            };
            PritaLorMenuItem.Items.Add(ActivateValuesMenuItem);
            #endregion

            // Runs once, at load, over the nodes present at that moment. Only nodes whose category
            // starts with "PritaLor" can raise the notification.
            foreach (Dynamo.Graph.Nodes.NodeModel node in p.CurrentWorkspaceModel.Nodes)
            {
                if (node.Category.StartsWith("PritaLor"))
                {
                    foreach (Dynamo.Graph.Nodes.PortModel iPort in node.InPorts)
                    {
                        if (iPort.ToolTip.Contains("Default value") && !iPort.UsingDefaultValue)
                        {
                            // Built with the constructor that stores nothing, so it serves only as
                            // the window's data context.
                            var viewModel = new ActivateDefaultValues(p, false);
                            var Uwindow = new UpdateNotification
                            {
                                MainGrid = { DataContext = viewModel },
                                Owner = p.DynamoWindow,
                            };
                            Uwindow.Left = Uwindow.Owner.Left + 400;
                            Uwindow.Top = Uwindow.Owner.Top + 200;
                            Uwindow.Show();
                            // The button switches on defaults for every node in the workspace, not
                            // only PritaLor nodes, and re-registers each node's ports.
                            Uwindow.ActivateBut.Click += (s, a) =>
                            {
                                // Reads the workspace when the button is pressed, not at load, so
                                // nodes added after load are included too.
                                foreach (Dynamo.Graph.Nodes.NodeModel node1 in p.CurrentWorkspaceModel.Nodes)
                                {
                                    foreach (Dynamo.Graph.Nodes.PortModel iPort1 in node1.InPorts)
                                    {
                                        if (iPort1.ToolTip.Contains("Default value") && !iPort1.UsingDefaultValue) 
                                        {
                                            iPort1.UsingDefaultValue = true;
                                        }

                                    }
                                    node1.RegisterAllPorts();
                                }
                                // Closes the notification after the pass. Pressing the button in
                                // another open notification window runs the pass again, which only
                                // switches ports that are still off.
                                Uwindow.Close();
                            };
                            // Leaves the port loop after the first match, so each qualifying
                            // PritaLor node opens at most one window.
                            break;
                        }
                    }
                }
            }
            
            #region changeMenuOrientation
            // Moves every node view 50 units to the right, once at load, using the view model
            // taken from the Dynamo window's data context.
            var dynamoVM = p.DynamoWindow.DataContext as DynamoViewModel;
            foreach (NodeViewModel nodeVM in dynamoVM.CurrentSpaceViewModel.Nodes)
            {
                nodeVM.X += 50;
            }
            #endregion
            #region ForceRunButton
            ForceRunMenuItem = new System.Windows.Controls.MenuItem
            {
                Header = "Force Run Script",
            };
            ForceRunMenuItem.ToolTip = new System.Windows.Controls.ToolTip
            {
                Content = "Forces your script to run even if no changes have been made. Use in manual mode only.",
            };

            // The window's context is the parameterless ForceRun, which performs no work. Each
            // press of frButton constructs a ForceRun with the parameters, and that construction
            // marks the nodes and starts the run. Nothing is disposed when this window closes.
            ForceRunMenuItem.Click += (sender, args) =>
            {
                var viewModel = new ForceRun();
                var WpfUImainWindow = new ForceRunWindow();
                WpfUImainWindow.MainGrid.DataContext = viewModel;
                WpfUImainWindow.Owner = p.DynamoWindow;
                WpfUImainWindow.frButton.Click += (s, a) =>
                {
                    new ForceRun(p);
                };
                WpfUImainWindow.Left = WpfUImainWindow.Owner.Left + 400;
                WpfUImainWindow.Top = WpfUImainWindow.Owner.Top + 200;
                WpfUImainWindow.Show();
            };
            PritaLorMenuItem.Items.Add(ForceRunMenuItem);
            #endregion
            #region scriptInfoStamp
            ScriptInfoStampMenuItem = new System.Windows.Controls.MenuItem
            {
                Header = "Sript Info Stamp",
            };
            ScriptInfoStampMenuItem.ToolTip = new System.Windows.Controls.ToolTip
            {
                Content = "Create a note displaying informations about the current scipt : packages in use, date and time of stamp etc.",
            };

            // The view model and package folders are captured when the menu item is clicked, and
            // every later button press in that window reuses them. The two buttons differ only in
            // the final flag passed to ScriptInfoStamp.
            ScriptInfoStampMenuItem.Click += (sender, args) =>
            {
                var VM = p.DynamoWindow.DataContext as DynamoViewModel;
                List<string> packagedirs = startupParams.Preferences.CustomPackageFolders;
                var viewModel = new ScriptInfoStamp();
                var WpfUImainWindow = new ScriptInfoStampWindow();
                WpfUImainWindow.MainGrid.DataContext = viewModel;
                WpfUImainWindow.Owner = p.DynamoWindow;
                WpfUImainWindow.Show();
                WpfUImainWindow.noteButton.Click += (s, a) =>
                {                    
                    new ScriptInfoStamp(p, VM, packagedirs, true);
                };
                WpfUImainWindow.ClipBoardButton.Click += (s, a) =>
                {
                    new ScriptInfoStamp(p, VM, packagedirs, false);
                };

            };
            PritaLorMenuItem.Items.Add(ScriptInfoStampMenuItem);
            #endregion

            #region packageprefix
            PackagePrefixMenuItem = new System.Windows.Controls.MenuItem
            {
                Header = "Prefix Custom Nodes",
            };
            PackagePrefixMenuItem.ToolTip = new System.Windows.Controls.ToolTip
            {
                Content = "Adds the name of the package to each custom node on the graph. This functionnality keeps nicknames.",
            };
            // The view model is created with the parameters only. The renaming runs whenever its
            // PrefixMessage property is read.
            PackagePrefixMenuItem.Click += (sender, args) =>
            {
                var repNames = new PackagePrefix(p);
                var window = new PackagePrefixWindow();
                window.MainGrid.DataContext = repNames;
                window.Owner = p.DynamoWindow;
                window.Show();
            };
            PritaLorMenuItem.Items.Add(PackagePrefixMenuItem);
            #endregion

            #region unpinPreviews
            UnpinPreviewsMenuItem = new System.Windows.Controls.MenuItem
            {
                Header = "Unpin Node Previews",
            };
            UnpinPreviewsMenuItem.ToolTip = new System.Windows.Controls.ToolTip
            {
                Content = "Unpins the preview of all nodes in canvass, saving you time and performance!.",
            };
            // Constructing UnpinPreviews is what unpins: its constructor clears the pin on every
            // node view before the window opens.
            UnpinPreviewsMenuItem.Click += (sender, args) =>
            {
                var dynamoViewModel = p.DynamoWindow.DataContext as DynamoViewModel;
                var unpinPreviews = new UnpinPreviews(p,dynamoViewModel);
                var window = new UnpinPreviewsWindow();
                window.MainGrid.DataContext = unpinPreviews;
                window.Owner = p.DynamoWindow;
                window.Show();

            };
            PritaLorMenuItem.Items.Add(UnpinPreviewsMenuItem);
            #endregion
            #region packageStuff
            PackageStuffMenuItem = new System.Windows.Controls.MenuItem
            {
                Header = "PackageStuff",
            };
            PackageStuffMenuItem.ToolTip = new System.Windows.Controls.ToolTip
            {
                Content = "Getting data using package manager client",
            };
            // The package requests are sent when packagestuffstring is read, not at construction.
            // Closing the window detaches the node handlers through Dispose.
            PackageStuffMenuItem.Click += (sender, args) =>
            {
                var packageStuff = new PackageStuff(p);
                var window = new PackageStuffWindow();
                window.MainGrid.DataContext = packageStuff;
                window.Closed += (s, a) => packageStuff.Dispose();
                window.Owner = p.DynamoWindow;
                window.Left = window.Owner.Left + 400;
                window.Top = window.Owner.Top + 200;
                window.Show();

            };
            PritaLorMenuItem.Items.Add(PackageStuffMenuItem);
            #endregion

            p.dynamoMenu.Items.Add(PritaLorMenuItem);
        }

        public void Shutdown()
        {
        }

        public string UniqueId
        {
            get
            {
                return uniqueId;
            }
        }

        public string Name
        {
            get
            {
                return "PritaLor";
            }
        }
    }
}
