// Stand-in for Dynamo (DynamoCore): the model, its commands, and the parameters handed to extensions.
using System;
using System.Collections.Generic;
using Dynamo.Graph.Notes;
using Dynamo.Graph.Workspaces;

namespace Dynamo.Models
{
    public class DynamoModel
    {
        private WorkspaceModel currentWorkspace = new WorkspaceModel();

        public Greg.IAuthProvider AuthProvider { get; } = new Dynamo.Core.SignInProvider();
        public Dynamo.Extensions.PreferenceSettings PreferenceSettings { get; } = new Dynamo.Extensions.PreferenceSettings();
        public event Action<IWorkspaceModel> WorkspaceChanged;

        public WorkspaceModel CurrentWorkspace
        {
            get { return currentWorkspace; }
            set
            {
                currentWorkspace = value;
                WorkspaceChanged?.Invoke(value);
            }
        }

        public void ExecuteCommand(RecordableCommand command)
        {
            command.Execute(this);
        }

        public abstract class RecordableCommand
        {
            internal abstract void Execute(DynamoModel model);
        }

        public class RunCancelCommand : RecordableCommand
        {
            private readonly bool cancelRun;

            public RunCancelCommand(bool showErrors, bool cancelRun)
            {
                this.cancelRun = cancelRun;
            }

            /// <summary>Runs the current workspace: each node marked modified is evaluated once.</summary>
            internal override void Execute(DynamoModel model)
            {
                if (cancelRun) return;
                foreach (var node in model.CurrentWorkspace.Nodes)
                {
                    if (node.IsModified) node.Evaluate();
                }
            }
        }

        public class CreateNoteCommand : RecordableCommand
        {
            private readonly NoteModel note;

            /// <summary>
            /// defaultPosition is ignored in this stub, so the note always takes x and y. In
            /// Dynamo, a true value places the note at a default spot instead.
            /// </summary>
            public CreateNoteCommand(Guid nodeId, string noteText, double x, double y, bool defaultPosition)
            {
                note = new NoteModel { GUID = nodeId, Text = noteText, X = x, Y = y };
            }

            internal override void Execute(DynamoModel model)
            {
                model.CurrentWorkspace.Notes.Add(note);
            }
        }
    }
}

namespace Dynamo.Extensions
{
    using Dynamo.Models;

    public class PreferenceSettings
    {
        public List<string> CustomPackageFolders { get; } = new List<string>();
    }

    public class StartupParams
    {
        public StartupParams(DynamoModel model)
        {
            AuthProvider = model.AuthProvider;
            Preferences = model.PreferenceSettings;
        }

        public Greg.IAuthProvider AuthProvider { get; }
        public PreferenceSettings Preferences { get; }
    }

    public class CommandExecutive
    {
        private readonly DynamoModel model;

        public CommandExecutive(DynamoModel model)
        {
            this.model = model;
        }

        public void ExecuteCommand(DynamoModel.RecordableCommand command, string uniqueId, string extensionName)
        {
            model.ExecuteCommand(command);
        }
    }

    public class ReadyParams
    {
        private readonly DynamoModel model;

        public ReadyParams(DynamoModel model)
        {
            this.model = model;
            CommandExecutive = new CommandExecutive(model);
            StartupParams = new StartupParams(model);
            model.WorkspaceChanged += ws => CurrentWorkspaceChanged?.Invoke(ws);
        }

        public IWorkspaceModel CurrentWorkspaceModel => model.CurrentWorkspace;
        public CommandExecutive CommandExecutive { get; }
        public StartupParams StartupParams { get; }
        public event Action<IWorkspaceModel> CurrentWorkspaceChanged;
    }
}
