/*
 * Exercises the command layer through what it exposes: a definition container that builds a site
 * tree, filters it by permission and deletion and places inserted batches; filtering by mode; the
 * standard command tables; batch updating; shortcut dispatch; attribute-wired local handlers; and
 * the OnBuiltUp build step. Every test builds its own WorkItem, services and commands, so no state
 * passes between tests and they can run in any order. Names flattens any definition sequence to
 * its names, so the expected order can be compared as a list, and Container gives a container
 * whose authorization service grants only the listed permissions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Example;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Vallevan.Practices.CompositeUI.BuilderStrategies;
using Vallevan.Practices.CompositeUI.Commands;
using Vallevan.Practices.CompositeUI.Constants;
using Vallevan.Practices.CompositeUI.Services;
using Vallevan.Practices.CompositeUI.WorkItems;
using Xunit;

namespace Vallevan.Practices.CompositeUI.Tests
{
    public class CommandTests
    {
        private static List<string> Names(IEnumerable<UICommandDefinition> definitions)
        {
            List<string> names = new List<string>();
            foreach (UICommandDefinition definition in definitions) names.Add(definition.Name);
            return names;
        }

        /// <summary>
        /// With no arguments nothing is granted, so only definitions with no permission requirement
        /// can show.
        /// </summary>
        private static UICommandDefinitionContainer Container(params string[] granted)
        {
            WorkItem workItem = new WorkItem();
            workItem.Services.Add<IAuthorizationService>(new AuthorizationService(granted));
            return new UICommandDefinitionContainer(workItem);
        }

        [Fact]
        public void ContainerGroupsBySiteAndHidesDeletedAndUnpermitted()
        {
            // Read and Write are granted and Admin is not; the permission strings below are
            // semicolon lists in which a leading ! asks for a permission to be absent, so Paste
            // passes, Secret fails for lack of Admin and Blocked fails because Write is granted.
            UICommandDefinitionContainer container = Container("Read", "Write");
            // A child's site is its folder's site and name joined by a dot, so Main.Edit puts the
            // commands below under Edit, which the Parent check at the end confirms.
            UICommandDefinition edit = new UICommandDefinition("Edit", "Edit", "Main", false, true);
            container.Add(edit);
            container.Add(new UICommandDefinition[] {
                new UICommandDefinition("Cut", "Cut", "Main.Edit", 0, null, "Read"),
                new UICommandDefinition("Paste", "Paste", "Main.Edit", 0, null, "Write; Read; !Admin"),
                new UICommandDefinition("Secret", "Secret", "Main.Edit", 0, null, "Admin"),
                new UICommandDefinition("Blocked", "Blocked", "Main.Edit", 0, null, "Read; !Write") });
            // The trailing 0 puts this pair ahead of the Main.Edit commands added earlier, and the
            // expected order shows the pair keeps its own order, Copy before Undo.
            container.Add(new UICommandDefinition[] { new UICommandDefinition("Copy", "Copy", "Main.Edit", 0, null, ""), new UICommandDefinition("Undo", "Undo", "Main.Edit", 0, null, "") }, 0);
            // Cut would pass the Read check, so its absence from the result comes from the delete
            // alone.
            container.Delete("Cut");

            Assert.Equal(new string[] { "Edit", "Copy", "Undo", "Paste" }, Names(container));
            // Every shown definition other than the folder is expected to hold the folder as its
            // Parent.
            foreach (UICommandDefinition definition in container)
            {
                if (definition != edit) Assert.Same(edit, definition.Parent);
            }
        }

        [Fact]
        public void FolderIsShownWhenOnlyASubfolderHoldsVisibleCommands()
        {
            // Nothing is granted here; Deep needs no permission, so Tools shows only because its
            // subfolder Sub leads to Deep.
            UICommandDefinitionContainer container = Container();
            container.Add(new UICommandDefinition("Tools", "Tools", "Main", false, true));
            container.Add(new UICommandDefinition("Sub", "Sub", "Main.Tools", false, true));
            container.Add(new UICommandDefinition("Deep", "Deep", "Main.Tools.Sub", 0, null, ""));
            container.Add(new UICommandDefinition("Empty", "Empty", "Main", false, true));
            container.Add(new UICommandDefinition("Gone", "Gone", "Main.Empty", false, true));
            container.Add(new UICommandDefinition("Lost", "Lost", "Main.Empty.Gone", 0, null, ""));
            // A folder that needs Admin hides Purge as well, even though Purge itself asks for
            // nothing.
            container.Add(new UICommandDefinition("Admin", "Admin", "Main", false, true) { PermissionName = "Admin" });
            container.Add(new UICommandDefinition("Purge", "Purge", "Main.Admin", 0, null, ""));
            // Deleting the Gone folder hides Lost beneath it, which leaves Empty with nothing
            // visible, so Empty is dropped too.
            container.Delete("Gone");

            Assert.Equal(new string[] { "Tools", "Sub", "Deep" }, Names(container));
        }

        [Fact]
        public void VisibleCommandsNeedEveryFlagOfTheMode()
        {
            UICommandDefinitionContainer container = Container();
            // The last argument lists the modes a command accepts, and a mode shows it only when
            // the command has every flag of that mode: under Update, Save qualifies and New does
            // not; under Delete only Any does; under Insert all three do.
            container.Add(new UICommandDefinition("Save", "Save", "S", 0, null, VallevanMode.Insert | VallevanMode.Update));
            container.Add(new UICommandDefinition("New", "New", "S", 0, null, VallevanMode.Insert));
            container.Add(new UICommandDefinition("Any", "Any", "S", 0, null, VallevanMode.All));

            Assert.Equal(new string[] { "Save", "Any" }, Names(new VisibleCommandEnumerable(VallevanMode.Update, container)));
            Assert.Equal(new string[] { "Any" }, Names(new VisibleCommandEnumerable(VallevanMode.Delete, container)));
            Assert.Equal(new string[] { "Save", "New", "Any" }, Names(new VisibleCommandEnumerable(VallevanMode.Insert, container)));
        }

        [Fact]
        public void StandardCommandSetsComeFromTheTableWithResourceTexts()
        {
            // The Tasks folder sits at the given site and the commands after it sit under S.Tasks;
            // in the expected list index 2 is Insert and index 6 is Refresh, which carries F5.
            List<UICommandDefinition> workWith = new List<UICommandDefinition>(StandardCommandDefinitions.GetBusinessComponentWorkWithComands("S", true));
            Assert.Equal(new string[] { "Tasks", "Select", "Insert", "Update", "Delete", "Copy", "Refresh", "Print", "Export", "ExportExcel", "Relationships" }, Names(workWith));
            Assert.Equal("S.Tasks", workWith[2].Site);
            // Texts differ from names, Insert reading New and Update reading Edit, so a text comes
            // from the resource texts and not from the name.
            Assert.Equal("New", workWith[2].Text);
            Assert.Equal("Edit", workWith[3].Text);
            Assert.Equal("S", workWith[0].Site);
            Assert.Equal(Keys.F5, workWith[6].ShortcutKeys);
            // With false the Select command is left out of the work-with set.
            Assert.DoesNotContain("Select", Names(StandardCommandDefinitions.GetBusinessComponentWorkWithComands("S", false)));
            Assert.Equal(new string[] { "SaveAndClose", "Save" }, Names(StandardCommandDefinitions.GetBasicFormCommands("S")));
            Assert.Equal(new string[] { "Close", "DeleteInstance", "Save", "SaveAndClose", "SaveAndNew", "New", "View" }, Names(StandardCommandDefinitions.GetFormCommands("S")));
            Assert.Equal(new string[] { "Close", "DeleteInstance", "SaveAndClose", "SaveAndNew", "New", "View" }, Names(StandardCommandDefinitions.GetSimpleFormCommands("S")));
            Assert.Equal(new string[] { "Tasks", "Refresh", "Print", "Export", "ExportExcel" }, Names(StandardCommandDefinitions.GetDataProviderCommands("S")));
            // The first argument prefixes every name, and an empty prefix leaves the names plain.
            Assert.Equal(new string[] { "SaveAndClose", "AddLine", "AddLineAndNew", "DeleteInstance" }, Names(StandardCommandDefinitions.GetSubLevelCommands("", "S")));
            Assert.Equal(new string[] { "LinesSaveAndClose", "LinesAddLine", "LinesAddLineAndNew", "LinesDeleteInstance" }, Names(StandardCommandDefinitions.GetSubLevelCommands("Lines", "S")));
            Assert.Equal("Save and Close", new List<UICommandDefinition>(StandardCommandDefinitions.GetBasicFormCommands("S"))[0].Text);
        }

        /// <summary>
        /// Logs each call so the test can check both the order and the count of calls.
        /// </summary>
        private class Control2 : IBatchUpdateableControl
        {
            public readonly List<string> Calls = new List<string>();
            public void BeginUpdate() { Calls.Add("Begin"); }
            public void EndUpdate() { Calls.Add("End"); }
        }

        [Fact]
        public void BatchUpdatePassesBeginAndEndToRegisteredControls()
        {
            BatchUpdateService service = new BatchUpdateService();
            Control2 kept = new Control2();
            Control2 removed = new Control2();
            service.AddControl(kept);
            service.AddControl(removed);
            // A removed control must receive neither call.
            service.RemoveControl(removed);
            service.BeginUpdate();
            service.EndUpdate();

            Assert.Equal(new string[] { "Begin", "End" }, kept.Calls);
            Assert.Empty(removed.Calls);
            // Registering a control that is already registered throws ArgumentException.
            Assert.Throws<ArgumentException>(delegate { service.AddControl(kept); });
        }

        [Fact]
        public void ShortcutKeyRunsTheFirstCommandWithThatKeyAndHost()
        {
            // The box sits inside the form, so a command hosted on the box counts for a key
            // pressed in the form, while OtherHost's separate form does not.
            Form form = new Form();
            TextBox box = new TextBox();
            form.Controls.Add(box);
            WorkItem workItem = new WorkItem();
            List<string> ran = new List<string>();
            // Registration order matters: OtherHost comes first but fails the host test, First is
            // the first match, and Second, though it also matches, must not run because dispatch
            // stops at the first.
            workItem.Commands.Add(new ShortcutCommand(Keys.F5, new Form()), "OtherHost").ExecuteAction += delegate { ran.Add("OtherHost"); };
            workItem.Commands.Add(new ShortcutCommand(Keys.F5, box), "First").ExecuteAction += delegate { ran.Add("First"); };
            workItem.Commands.Add(new ShortcutCommand(Keys.F5, form), "Second").ExecuteAction += delegate { ran.Add("Second"); };
            // OtherKey shares the host but not the key.
            workItem.Commands.Add(new ShortcutCommand(Keys.F6, form), "OtherKey").ExecuteAction += delegate { ran.Add("OtherKey"); };

            new ShortcutCommandInvokerService(workItem).ExecuteKeyCommand(Keys.F5, form);
            // An invoker made without a work item finds no commands, so the log still holds only
            // First.
            new ShortcutCommandInvokerService().ExecuteKeyCommand(Keys.F5, form);

            Assert.Equal(new string[] { "First" }, ran);
        }

        public class Handlers
        {
            public readonly List<string> Ran = new List<string>();

            /// <summary>
            /// One method can carry several attributes, one for each command name it handles.
            /// </summary>
            [LocalCommandHandler("Save")]
            [LocalCommandHandler("SaveAndClose")]
            public void OnSave(object sender, EventArgs e) { Ran.Add("Save"); }

            /// <summary>
            /// Without the attribute a method is never wired, even when its name equals a command
            /// name.
            /// </summary>
            public void NotAHandler(object sender, EventArgs e) { Ran.Add("Not"); }
        }

        [Fact]
        public void LocalCommandHandlersRunWhicheverCameFirst()
        {
            // Save exists before the handlers are added and SaveAndClose only after, so wiring has
            // to work in both orders.
            LocalCommandWorkItem workItem = new WorkItem().Items.AddNew<LocalCommandWorkItem>();
            Command save = workItem.Commands.Add(new Command(), "Save");
            Handlers handlers = workItem.Items.AddNew<Handlers>();
            // Adding the same object a second time must not wire it twice; the expected log holds
            // exactly one entry per execution.
            workItem.Items.Add(handlers);
            Command saveAndClose = workItem.Commands.Add(new Command(), "SaveAndClose");
            // Executing a command whose only name match is the unattributed method must leave the
            // log empty.
            workItem.Commands.Add(new Command(), "NotAHandler").Execute();

            save.Execute();
            saveAndClose.Execute();

            Assert.Equal(new string[] { "Save", "Save" }, handlers.Ran);
        }

        /// <summary>
        /// Init records the injected service it sees, so the test can show that injection came
        /// before the call.
        /// </summary>
        public class Initialized
        {
            public readonly List<string> Calls = new List<string>();
            public IAuthorizationService ServiceSeen;

            [ServiceDependency]
            public IAuthorizationService Authorization { get; set; }

            [OnBuiltUp]
            public void Init() { ServiceSeen = Authorization; Calls.Add("Init"); }

            public void Other() { Calls.Add("Other"); }
        }

        [Fact]
        public void OnBuiltUpMethodsRunOnceAfterInjection()
        {
            WorkItem root = new WorkItem();
            // OnBuiltUpStrategy is appended to the root builder's chain, after any strategy
            // already in it.
            root.Builder.Strategies.Add(new OnBuiltUpStrategy());
            AuthorizationService authorization = new AuthorizationService();
            root.Services.Add<IAuthorizationService>(authorization);
            Initialized initialized = root.Items.AddNew<Initialized>();
            // Adding the same object again under a second key must not run Init again.
            root.Items.Add(initialized, "again");

            // Init saw the registered service, so injection had already run when Init was called.
            Assert.Same(authorization, initialized.ServiceSeen);
            Assert.Equal(new string[] { "Init" }, initialized.Calls);
        }
    }
}
