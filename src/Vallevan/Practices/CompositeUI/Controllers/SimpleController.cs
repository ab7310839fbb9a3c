/*
 * Routes save and delete requests for one instance, kept in the controller's State under
 * "Instance", to typed Insert, Update and Delete methods that subclasses supply.
 * SimpleControllerBase gives callers a non-generic view.
 */
using Microsoft.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.WorkItems;
using Vallevan.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.EventBroker;
using System.Data.SqlClient;

namespace Vallevan.Practices.CompositeUI.Controllers
{
    public abstract class SimpleControllerBase : Controller
    {
        public abstract void Update(VallevanMode mode);
        public abstract void Delete();
        public abstract object Instance { get; }
    }

    public abstract class SimpleController<TSimpleType> : SimpleControllerBase
    {
        protected abstract void Update(TSimpleType simpleType);
        protected abstract void Insert(TSimpleType simpleType);
        protected abstract void Delete(TSimpleType simpleType);

        public override void Update(VallevanMode mode)
        {
            // Only Insert mode goes to Insert; every other mode, Delete and Select included, goes
            // to Update.
            if (mode == VallevanMode.Insert)
                Insert(this.TypedInstance);
            else
                Update(this.TypedInstance);
        }

        public override void Delete()
        {
            Delete(this.TypedInstance);
        }

        public TSimpleType TypedInstance
        {
            // Reading before anything is stored yields null, and for a value-type TSimpleType the
            // unboxing cast then throws.
            get { return (TSimpleType)State["Instance"]; }
            set { State["Instance"] = value; }
        }

        public override object Instance
        {
            get { return TypedInstance; }
        }
    }
}
