// Stand-in for the outside work-item framework: a small working replacement written from what
// this library calls, not the original.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI
{
    public class DataEventArgs<TData> : EventArgs
    {
        public DataEventArgs(TData data) { Data = data; }
        public TData Data { get; private set; }
    }

    /// <summary>
    /// Named objects of a work item. Each added object is built up by the work item; a name not
    /// found here is looked up in the parent collection, where there is one.
    /// </summary>
    public class ManagedObjectCollection<TItem> : IEnumerable<KeyValuePair<string, TItem>>
    {
        private readonly Dictionary<string, TItem> items = new Dictionary<string, TItem>();
        private readonly WorkItem workItem;
        private readonly Func<ManagedObjectCollection<TItem>> parentCollection;

        internal ManagedObjectCollection(WorkItem workItem, Func<ManagedObjectCollection<TItem>> parentCollection)
        {
            this.workItem = workItem;
            this.parentCollection = parentCollection;
        }

        /// <summary>Hands on each added object with its name.</summary>
        public event EventHandler<DataEventArgs<KeyValuePair<string, TItem>>> Added;

        public TItem Add(TItem item)
        {
            return Add(item, null);
        }

        /// <summary>An object already held is not added again.</summary>
        public TItem Add(TItem item, string name)
        {
            if (KeyOf(item) != null) return item;
            string key = name ?? Guid.NewGuid().ToString();
            items.Add(key, item);
            workItem.BuildUp(item, name);
            if (Added != null) Added(this, new DataEventArgs<KeyValuePair<string, TItem>>(new KeyValuePair<string, TItem>(key, item)));
            return item;
        }

        public T AddNew<T>() where T : TItem
        {
            return (T)Add(Activator.CreateInstance<T>());
        }

        public void Remove(TItem item)
        {
            string key = KeyOf(item);
            if (key != null) items.Remove(key);
        }

        /// <summary>The name the object itself is held under, or null.</summary>
        private string KeyOf(TItem item)
        {
            foreach (KeyValuePair<string, TItem> pair in items)
                if (ReferenceEquals(pair.Value, item)) return pair.Key;
            return null;
        }

        public TItem this[string name]
        {
            get
            {
                TItem item;
                if (items.TryGetValue(name, out item)) return item;
                ManagedObjectCollection<TItem> parent = parentCollection == null ? null : parentCollection();
                return parent == null ? default(TItem) : parent[name];
            }
        }

        public IEnumerator<KeyValuePair<string, TItem>> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>Values kept by key; a missing key reads as null.</summary>
    public class State
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object this[string key]
        {
            get
            {
                object value;
                values.TryGetValue(key, out value);
                return value;
            }
            set { values[key] = value; }
        }
    }

    /// <summary>Gets its work item when it is built up in one.</summary>
    public class Controller
    {
        public WorkItem WorkItem { get; internal set; }

        public State State { get { return WorkItem.State; } }
    }

    /// <summary>Marks a property to be set from the work item's services at build-up.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ServiceDependencyAttribute : Attribute
    {
        /// <summary>The service key; the property type when null.</summary>
        public Type Type { get; set; }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public class ModuleAttribute : Attribute
    {
        public ModuleAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class ModuleDependencyAttribute : Attribute
    {
        public ModuleDependencyAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }
}
