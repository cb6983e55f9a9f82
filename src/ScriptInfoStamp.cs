/*
 * Builds a text stamp for the open Dynamo workspace from three parts: the script's file name, the
 * packages whose nodes appear in it, and the local time. InfoStamp scans the given package
 * directories for pkg.json files. For each package it collects the top-level category of every
 * custom-node definition beneath it. The constructor does all the work: it matches each workspace
 * node's top category against those lists, removes duplicate matches, and then either places a
 * note near the nodes through the command executive or copies the text to the clipboard.
 */
using Dynamo.Core;
using Dynamo.Extensions;
using Dynamo.Graph.Nodes;
using Dynamo.Models;
using Dynamo.ViewModels;
using System;
using System.IO;
using System.Xml;
using System.Linq;
using Newtonsoft.Json;
using System.Windows.Input;
using System.Collections.Generic;

namespace PritaLor
{
    public class ScriptInfoStamp : NotificationObject, IDisposable
    {
        #region PritaLor NodeModel Private vars

        // Identification properties
        private ReadyParams readyParams;
        private DynamoViewModel viewModel;
        //Command ICommands

        public ICommand createNote { get; set; }

        string ScriptInfoStampMessage;

        public string StampMessage { get { ScriptInfoStampMessage = ""; return ScriptInfoStampMessage; } }

        /// <summary>
        /// Maps keys shaped "name version: x" to lowercased first category segments, so a category
        /// "MyPkg.Lists.Flatten" is stored as "mypkg". A directory that does not exist makes
        /// EnumerateFiles throw, which ends the whole call.
        /// </summary>
        public Dictionary<string,List<string>> InfoStamp(List<string> pdirs){
            Dictionary<string,List<string>> pkgs = new Dictionary<string, List<string>>();

            foreach (string p in pdirs){

                // The search is recursive, so pkg.json files in nested folders are found too.
                IEnumerable<string> pkginfos = System.IO.Directory.EnumerateFiles(p, "pkg.json", System.IO.SearchOption.AllDirectories);

                foreach (string f in pkginfos)
                {
                    dynamic d = JsonConvert.DeserializeObject(File.ReadAllText(f));

                    string pkg_info_name = d.name + " version: " + d.version;

                    string dir = new System.IO.FileInfo(f).Directory.FullName;

                    // Custom-node files are searched from the folder holding pkg.json downward, so
                    // a package folder nested inside another is also counted under the outer
                    // package.
                    IEnumerable<string> dyfs = System.IO.Directory.EnumerateFiles(dir, "*.dyf", System.IO.SearchOption.AllDirectories);

                    List<string> categories = new List<string>();
                    foreach (string d_ in dyfs){
                        try {
                            XmlDocument doc = new XmlDocument();
                            string dyfContent = System.IO.File.ReadAllText(d_);
                            doc.LoadXml(dyfContent);
                            // "*" returns every element in document order, so index 0 is the root
                            // element, whose Category attribute is read.
                            XmlNodeList definitionNodes = doc.GetElementsByTagName("*");
                            String category = definitionNodes[0].Attributes["Category"].Value.Split('.')[0].ToLower();
                            categories.Add(category);
                        } catch {
                            // Files that fail to load as XML are read as JSON with a top-level
                            // Category, cut and lowercased the same way.
                            dynamic dyn = JsonConvert.DeserializeObject(File.ReadAllText(d_));
                            string category = dyn.Category;
                            categories.Add(category.Split('.')[0].ToLower());
                        }
                    }
                    
                    // Indexer assignment means a second package with the same name and version
                    // replaces the first entry.
                    pkgs[pkg_info_name] = categories;
                }
            }
            return pkgs;
        }

        public ScriptInfoStamp()
        {
        }

        public ScriptInfoStamp(
            ReadyParams p,
            DynamoViewModel vm,
            List<string> pdirs,
            Boolean Note)
        {
            this.readyParams = p;
            this.viewModel = vm;

            Double min_x;
            List<Double> x = new List<Double>();
            Double min_y;
            List<Double> y = new List<Double>();

            int node_count = 0;

            IEnumerable<NodeModel> nodes = readyParams.CurrentWorkspaceModel.Nodes;

            String script_name;
            try
            {
                // Splitting on both separators handles Windows and forward-slash paths, so
                // "C:\a\b.dyn" yields "b.dyn".
                script_name = readyParams.CurrentWorkspaceModel.FileName.Split('\\', '/').Last();

            } catch
            {
                script_name = readyParams.CurrentWorkspaceModel.FileName.Split('/').Last();
            }

            DateTime now = DateTime.Now;

            // Fields are not zero-padded, so 9:05 is written as "9:5".
            String noteTime = now.Year.ToString() + "/" + now.Month.ToString() + "/" + now.Day.ToString() + " " + now.Hour.ToString() + ":" + now.Minute.ToString();

            Dictionary<string,List<string>> pkgs = InfoStamp(pdirs);

            String message = "Script Name: " + script_name + "\n\nPackages used in this script: \n";

            List<string> pkg_pass = new List<string>();

            foreach (NodeModel node in nodes){
                
                node_count ++;

                
                foreach (KeyValuePair<string,List<string>> pkg in pkgs){
                    // A node counts toward a package when its lowercased first category segment is
                    // among that package's custom-node categories, or equals the package name cut
                    // before " version"; for example, node category "MyPkg.Lists" matches key
                    // "MyPkg version: 1.0".
                    if (pkg.Value.Contains(node.Category.Split('.')[0].ToLower()))
                    {
                        pkg_pass.Add(pkg.Key);
                    } else if (node.Category.Split('.')[0].ToLower() == pkg.Key.Split(new string[] {" version"},StringSplitOptions.None)[0].ToLower()){
                        pkg_pass.Add(pkg.Key);
                    }
                }
                

            }

            // Each matching node adds the key again, so the set keeps one line per package.
            HashSet<string> hash = new HashSet<string>(pkg_pass);
            string uniquePackage = string.Join("\n", hash);
            message = message + uniquePackage + "\n\nTimeStamp : " + noteTime;
            

            // Min throws on an empty list, hence the guard; an empty workspace places the note at
            // (-100, -100).
            if (node_count != 0){
                foreach (NodeModel node in nodes) {
                    x.Add(node.X);
                    y.Add(node.Y);
                }
                min_x = x.Min();
                min_y = y.Min();
            } else
            {
                min_x = 0;
                min_y = 0;
            }

            Guid guid = System.Guid.NewGuid();
            if (Note)
            {
                // Subtracting 100 from both coordinates puts the note above and to the left of the
                // top-left corner of the nodes.
                readyParams.CommandExecutive.ExecuteCommand(new DynamoModel.CreateNoteCommand(guid, message, min_x - 100, min_y - 100, false), Guid.NewGuid().ToString(), "PritaLor");

            } else
            {
                System.Windows.Clipboard.SetText(message);
            }

        }

        void CurrentWorkspaceModel_NodesChanged(NodeModel obj)
        {
            // Tells bindings to re-read StampMessage.
            RaisePropertyChanged("StampMessage");
        }

        public void Dispose()
        {
            readyParams.CurrentWorkspaceModel.NodeAdded -= CurrentWorkspaceModel_NodesChanged;
            readyParams.CurrentWorkspaceModel.NodeRemoved -= CurrentWorkspaceModel_NodesChanged;
        }


        #endregion
    }
}
