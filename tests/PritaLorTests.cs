using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Dynamo.Extensions;
using Dynamo.Graph.Nodes;
using Dynamo.Graph.Workspaces;
using Dynamo.Models;
using Dynamo.ViewModels;
using Dynamo.Wpf.Extensions;
using Xunit;

namespace PritaLor.Tests
{
    public class PritaLorTests
    {
        private readonly DynamoModel model = new DynamoModel();
        private readonly ReadyParams readyParams;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from an empty model.
        /// ReadyParams subscribes to this model's WorkspaceChanged, so it must wrap the same model
        /// the tests change.
        /// </summary>
        public PritaLorTests()
        {
            readyParams = new ReadyParams(model);
        }

        private NodeModel AddNode(string name, string category, params PortModel[] ports)
        {
            var node = new NodeModel { Name = name, Category = category };
            node.InPorts.AddRange(ports);
            model.CurrentWorkspace.AddNode(node);
            return node;
        }

        [Fact]
        public void DefinitionFileNamesTheExtensionClass()
        {
            var doc = new XmlDocument();
            doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PritaLor_ViewExtensionDefinition.xml"));
            // The assembly path from the definition is resolved against the test output folder, so
            // both the XML file and the assembly must be copied there.
            var assembly = System.Reflection.Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, doc.SelectSingleNode("//AssemblyPath").InnerText));
            // throwOnError is true, so a TypeName that does not resolve fails the test with an
            // exception rather than giving a null type.
            var type = assembly.GetType(doc.SelectSingleNode("//TypeName").InnerText, true);
            Assert.Contains(typeof(IViewExtension), type.GetInterfaces());
        }

        [Fact]
        public void ActivateDefaultValuesSwitchesOnOnlyPortsWithADefaultThatIsOff()
        {
            var off = new PortModel { ToolTip = "Default value : 1" };
            var on = new PortModel { ToolTip = "Default value : 2", UsingDefaultValue = true };
            var lowerCase = new PortModel { ToolTip = "default value : 3" };
            AddNode("A", "Core.Input", off, on, lowerCase);
            AddNode("B", "MyPkg.Lists", new PortModel { ToolTip = "Default value : 4" });

            // Worked count of 2: port off and node B's port both have a default that is off. Port
            // on is already on. Port lowerCase has a tooltip that differs only in case and is
            // expected to stay off.
            var vm = new ActivateDefaultValues(readyParams);

            Assert.Equal("2 default values activated.", vm.ActiveNodeTypes);
            Assert.True(off.UsingDefaultValue);
            Assert.False(lowerCase.UsingDefaultValue);
            // The first read switched those ports on, so a second read finds none left and reports
            // 0.
            Assert.Equal("0 default values activated.", vm.ActiveNodeTypes);
        }

        [Fact]
        public void ActivateDefaultValuesIsReRaisedOnNodeAndWorkspaceChangesUntilDisposed()
        {
            var vm = new ActivateDefaultValues(readyParams);
            var raised = new List<string>();
            vm.PropertyChanged += (s, a) => raised.Add(a.PropertyName);

            var node = AddNode("A", "Core.Input");
            model.CurrentWorkspace.RemoveNode(node);
            var first = model.CurrentWorkspace;
            model.CurrentWorkspace = new WorkspaceModel();
            // The three events come from the node being added, the node being removed and the
            // workspace being swapped.
            Assert.Equal(new[] { "ActiveNodeTypes", "ActiveNodeTypes", "ActiveNodeTypes" }, raised);

            // The first workspace is restored before the list is cleared, so that swap is not
            // counted. The node added after Dispose goes into that workspace and must raise
            // nothing.
            model.CurrentWorkspace = first;
            raised.Clear();
            vm.Dispose();
            AddNode("B", "Core.Input");
            Assert.Empty(raised);
        }

        [Fact]
        public void ForceRunEvaluatesEveryNodeEvenWhenNothingChanged()
        {
            var a = AddNode("A", "Core.Input");
            var b = AddNode("B", "MyPkg.Lists");

            // AddNode never marks nodes modified, and RunCancelCommand evaluates only modified
            // nodes. A count of 2 per node therefore shows that each construction marked every
            // node and ran it once.
            new ForceRun(readyParams);
            new ForceRun(readyParams);

            Assert.All(new[] { a, b }, n => Assert.Equal(2, n.EvaluationCount));
            // Evaluate clears IsModified, so no node stays marked after the runs.
            Assert.All(new[] { a, b }, n => Assert.False(n.IsModified));
        }

        [Fact]
        public void PrefixCustomNodesPrefixesOnceWithTheCategoryRoot()
        {
            var dotted = AddNode("Flatten", "MyPkg.Lists");
            var plain = AddNode("Sort", "Tools");
            var empty = AddNode("Thing", "");

            var vm = new PackagePrefix(readyParams);

            // PrefixMessage is read twice so that a double prefix, such as MyPkg_MyPkg_Flatten,
            // would show in the names.
            Assert.Equal("", vm.PrefixMessage);
            Assert.Equal("", vm.PrefixMessage);
            // The prefix is the category's part before the first dot, so "MyPkg.Lists" gives
            // MyPkg_Flatten. "Tools" has no dot and is used whole, while an empty category leaves
            // Thing unchanged.
            Assert.Equal("MyPkg_Flatten", dotted.Name);
            Assert.Equal("Tools_Sort", plain.Name);
            Assert.Equal("Thing", empty.Name);
        }

        [Theory]
        [InlineData("Core.Input")]
        [InlineData("Revit.Elements")]
        [InlineData("Office.Excel")]
        [InlineData("Operators.Arithmetic")]
        [InlineData("Geometry.Points")]
        [InlineData("Display.Color")]
        [InlineData("BuiltIn.Functions")]
        [InlineData("Analyze.Render")]
        public void PrefixCustomNodesLeavesBuiltInCategoriesAlone(string category)
        {
            var node = AddNode("Add", category);

            // Each category here has a root that is expected to count as built in, so the name
            // must stay Add.
            Assert.Equal("", new PackagePrefix(readyParams).PrefixMessage);

            Assert.Equal("Add", node.Name);
        }

        [Fact]
        public void UnpinNodePreviewsUnpinsEveryNodeAndListsThem()
        {
            AddNode("A", "Core.Input").PreviewPinned = true;
            AddNode("B", "MyPkg.Lists");

            var vm = new UnpinPreviews(readyParams, new DynamoViewModel(model));

            // Nodes are listed in workspace order, one "name : pinned" line each ending in \n, and
            // all show False after unpinning, including B, which was never pinned.
            Assert.Equal("A : False\nB : False\n", vm.UnpinMessage);
        }

        [Fact]
        public void PackageStuffLogsInAndRunsTheRequestThroughBothClients()
        {
            Assert.Equal(" This is a wip", new PackageStuff(readyParams).packagestuffstring);
            // SignInProvider is logged in only through Login, so this shows that the constructor
            // called Login on the model's provider.
            Assert.True(model.AuthProvider.IsLoggedIn);
        }

        [Fact]
        public void ScriptInfoStampMapsEachPackageToItsCustomNodeCategories()
        {
            // A new Guid folder keeps each run apart, and the finally block deletes it even when
            // an assert fails.
            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var first = Path.Combine(root, "first", "MyPkg");
            var second = Path.Combine(root, "second", "MyPkg");
            Directory.CreateDirectory(Path.Combine(first, "dyf"));
            Directory.CreateDirectory(second);
            try
            {
                File.WriteAllText(Path.Combine(first, "pkg.json"), "{\"name\": \"MyPkg\", \"version\": \"1.0.0\"}");
                // One custom node is written as XML and one as JSON, both in the dyf folder. Each
                // category is expected to appear as its root before the first dot, in lower case.
                File.WriteAllText(Path.Combine(first, "dyf", "a.dyf"), "<Workspace Category=\"Abc.Def\" Name=\"A\"><Elements /></Workspace>");
                File.WriteAllText(Path.Combine(first, "dyf", "b.dyf"), "{\"Category\": \"Xyz.Q\"}");
                File.WriteAllText(Path.Combine(second, "pkg.json"), "{\"name\": \"MyPkg\", \"version\": \"1.0.0\"}");
                // This copy of the package keeps its custom node at the package root, not in a dyf
                // folder.
                File.WriteAllText(Path.Combine(second, "c.dyf"), "<Workspace Category=\"Later\" />");

                var one = new ScriptInfoStamp().InfoStamp(new List<string> { Path.Combine(root, "first") });
                // Both folders hold a package with the same name and version, so they share one
                // key. The expected single "later" means the second folder's categories replace
                // the first's.
                var both = new ScriptInfoStamp().InfoStamp(new List<string> { Path.Combine(root, "first"), Path.Combine(root, "second") });

                Assert.Equal(new[] { "MyPkg version: 1.0.0" }, one.Keys);
                // Sorted because the order of categories inside one package is not part of what is
                // checked.
                Assert.Equal(new[] { "abc", "xyz" }, one["MyPkg version: 1.0.0"].OrderBy(c => c, StringComparer.Ordinal));
                Assert.Equal(new[] { "later" }, both["MyPkg version: 1.0.0"]);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
