// Stand-in for the outside work-item framework: a small working replacement written from what
// this library calls, not the original.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI.Services
{
    /// <summary>Services by type; a lookup climbs to the parent work items.</summary>
    public class ServiceCollection
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        private readonly WorkItem workItem;

        internal ServiceCollection(WorkItem workItem)
        {
            this.workItem = workItem;
        }

        public void Add<TService>(TService service)
        {
            services[typeof(TService)] = service;
            workItem.BuildUp(service, null);
        }

        public TService Get<TService>()
        {
            return (TService)Get(typeof(TService));
        }

        /// <summary>Null when no work item up the tree holds the service.</summary>
        public object Get(Type serviceType)
        {
            object service;
            if (services.TryGetValue(serviceType, out service)) return service;
            return workItem.Parent == null ? null : workItem.Parent.Services.Get(serviceType);
        }
    }
}
