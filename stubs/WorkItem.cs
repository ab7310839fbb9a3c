// Stand-in for the outside work-item framework: a small working replacement written from what
// this library calls, not the original.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
    public enum WorkItemStatus { Active, Inactive, Terminated }

    /// <summary>
    /// A node of the work-item tree: holds items, services, state, workspaces, commands and UI
    /// extension sites; objects that enter it are built up once.
    /// </summary>
    public class WorkItem
    {
        private static readonly ConditionalWeakTable<object, object> builtUp = new ConditionalWeakTable<object, object>();
        private WorkItem parent;
        private WorkItem activeChild;
        private string id = Guid.NewGuid().ToString();
        private WorkItemStatus status = WorkItemStatus.Inactive;
        private readonly Builder builder = new Builder();
        private readonly EventTopicCollection eventTopics = new EventTopicCollection();

        public WorkItem()
        {
            Items = new ManagedObjectCollection<object>(this, null);
            Workspaces = new ManagedObjectCollection<IWorkspace>(this, delegate { return parent == null ? null : parent.Workspaces; });
            Commands = new ManagedObjectCollection<Command>(this, null);
            Services = new ServiceCollection(this);
            UIExtensionSites = new UIExtensionSiteCollection(this);
            State = new State();
            Workspaces.Added += delegate(object sender, DataEventArgs<KeyValuePair<string, IWorkspace>> e)
            {
                e.Data.Value.SmartPartActivated += delegate(object s, WorkspaceEventArgs a) { ActivateHolder(a.SmartPart); };
            };
        }

        public string ID { get { return id; } }
        public WorkItem Parent { get { return parent; } }
        public WorkItem RootWorkItem { get { return parent == null ? this : parent.RootWorkItem; } }
        public WorkItemStatus Status { get { return status; } }
        public IPrincipal Principal { get; set; }
        public ManagedObjectCollection<object> Items { get; private set; }
        public ManagedObjectCollection<IWorkspace> Workspaces { get; private set; }
        public ManagedObjectCollection<Command> Commands { get; private set; }
        public ServiceCollection Services { get; private set; }
        public UIExtensionSiteCollection UIExtensionSites { get; private set; }
        public State State { get; private set; }

        /// <summary>The strategies that run last in every build-up of the tree.</summary>
        public Builder Builder { get { return RootWorkItem.builder; } }

        /// <summary>One set of topics for the whole tree.</summary>
        public EventTopicCollection EventTopics { get { return RootWorkItem.eventTopics; } }

        /// <summary>The items that are controls, by name.</summary>
        public IEnumerable<KeyValuePair<string, object>> SmartParts
        {
            get
            {
                foreach (KeyValuePair<string, object> pair in Items)
                    if (pair.Value is Control) yield return pair;
            }
        }

        protected virtual void InitializeServices() { }

        public virtual void OnBuiltUp(string id) { }

        protected virtual void OnActivated() { }

        protected virtual void OnDeactivated() { }

        /// <summary>
        /// Makes this the active child of its parent, deactivating the sibling that was active,
        /// and activates the parents.
        /// </summary>
        public void Activate()
        {
            // Activating raises no Activating or Activated event in this stub; the framework's
            // WorkItem raises both.
            if (status == WorkItemStatus.Terminated) return;
            bool changed = status != WorkItemStatus.Active;
            status = WorkItemStatus.Active;
            if (parent != null)
            {
                parent.Activate();
                WorkItem previous = parent.activeChild;
                parent.activeChild = this;
                if (previous != null && previous != this) previous.Deactivate();
            }
            if (changed) OnActivated();
        }

        private void Deactivate()
        {
            if (status != WorkItemStatus.Active) return;
            status = WorkItemStatus.Inactive;
            OnDeactivated();
        }

        /// <summary>
        /// Ends the child work items, disposes what the items hold and leaves the parent.
        /// </summary>
        public void Terminate()
        {
            // Terminating raises no Terminating or Terminated event in this stub; the framework's
            // WorkItem raises both.
            if (status == WorkItemStatus.Terminated) return;
            status = WorkItemStatus.Terminated;
            foreach (KeyValuePair<string, object> pair in new List<KeyValuePair<string, object>>(Items))
            {
                WorkItem child = pair.Value as WorkItem;
                if (child != null) child.Terminate();
                else if (pair.Value is IDisposable) ((IDisposable)pair.Value).Dispose();
            }
            if (parent != null)
            {
                parent.Items.Remove(this);
                if (parent.activeChild == this) parent.activeChild = null;
            }
        }

        private void ActivateHolder(object smartPart)
        {
            WorkItem holder = RootWorkItem.FindHolder(smartPart);
            if (holder != null) holder.Activate();
        }

        private WorkItem FindHolder(object item)
        {
            foreach (KeyValuePair<string, object> pair in Items)
            {
                if (ReferenceEquals(pair.Value, item)) return this;
                WorkItem child = pair.Value as WorkItem;
                WorkItem holder = child == null ? null : child.FindHolder(item);
                if (holder != null) return holder;
            }
            return null;
        }

        /// <summary>
        /// Injects service dependencies, hands a controller its work item, starts a child work
        /// item, then runs the builder strategies; each object only once.
        /// </summary>
        internal void BuildUp(object item, string name)
        {
            object seen;
            if (item == null || builtUp.TryGetValue(item, out seen)) return;
            builtUp.Add(item, null);
            foreach (PropertyInfo property in item.GetType().GetProperties())
            {
                foreach (ServiceDependencyAttribute dependency in property.GetCustomAttributes(typeof(ServiceDependencyAttribute), true))
                    if (property.CanWrite) property.SetValue(item, Services.Get(dependency.Type ?? property.PropertyType), null);
            }
            Controller controller = item as Controller;
            if (controller != null) controller.WorkItem = this;
            WorkItem child = item as WorkItem;
            if (child != null)
            {
                child.parent = this;
                child.id = name ?? child.id;
                child.InitializeServices();
                child.OnBuiltUp(child.id);
            }
            Builder.BuildUp(item.GetType(), item, name);
        }
    }
}
