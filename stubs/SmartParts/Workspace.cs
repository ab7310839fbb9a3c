// Stand-in for the outside work-item framework: a small working replacement written from what
// this library calls, not the original.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    /// <summary>A place where smart parts are shown.</summary>
    public interface IWorkspace
    {
        event EventHandler<WorkspaceEventArgs> SmartPartActivated;
        event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;
        ReadOnlyCollection<object> SmartParts { get; }
        object ActiveSmartPart { get; }
        void Show(object smartPart);
        void Show(object smartPart, ISmartPartInfo smartPartInfo);
        void Activate(object smartPart);
        void Hide(object smartPart);
        void Close(object smartPart);
        void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo);
    }

    /// <summary>
    /// Keeps the shown smart parts and the active one, raises the events, and leaves the
    /// showing itself to the derived class.
    /// </summary>
    public abstract class Workspace<TSmartPart, TSmartPartInfo> : IWorkspace
        where TSmartPartInfo : ISmartPartInfo, new()
    {
        private readonly List<TSmartPart> innerSmartParts = new List<TSmartPart>();
        private object activeSmartPart;

        public event EventHandler<WorkspaceEventArgs> SmartPartActivated;
        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

        protected List<TSmartPart> InnerSmartParts { get { return innerSmartParts; } }

        public ReadOnlyCollection<object> SmartParts
        {
            get { return new List<object>(innerSmartParts.ConvertAll(delegate(TSmartPart part) { return (object)part; })).AsReadOnly(); }
        }

        public object ActiveSmartPart { get { return activeSmartPart; } }

        /// <summary>Asks a smart part that provides info for its info of this workspace's type.</summary>
        public void Show(object smartPart)
        {
            ISmartPartInfoProvider provider = smartPart as ISmartPartInfoProvider;
            ISmartPartInfo info = provider == null ? null : provider.GetSmartPartInfo(typeof(TSmartPartInfo));
            Show(smartPart, info ?? new TSmartPartInfo());
        }

        /// <summary>An info of this workspace's type reaches OnShow itself.</summary>
        public void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            TSmartPart part = (TSmartPart)smartPart;
            if (!innerSmartParts.Contains(part)) innerSmartParts.Add(part);
            OnShow(part, Convert(smartPartInfo));
        }

        public void Activate(object smartPart)
        {
            OnActivate((TSmartPart)smartPart);
            SetActiveSmartPart(smartPart);
            RaiseSmartPartActivated(smartPart);
        }

        public void Hide(object smartPart)
        {
            OnHide((TSmartPart)smartPart);
        }

        /// <summary>A closing handler may cancel.</summary>
        public void Close(object smartPart)
        {
            WorkspaceCancelEventArgs e = new WorkspaceCancelEventArgs(smartPart);
            RaiseSmartPartClosing(e);
            if (!e.Cancel) CloseInternal((TSmartPart)smartPart);
        }

        public void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo)
        {
            OnApplySmartPartInfo((TSmartPart)smartPart, Convert(smartPartInfo));
        }

        protected void CloseInternal(TSmartPart smartPart)
        {
            OnClose(smartPart);
            innerSmartParts.Remove(smartPart);
            if (Equals(activeSmartPart, smartPart)) activeSmartPart = null;
        }

        protected void SetActiveSmartPart(object smartPart)
        {
            activeSmartPart = smartPart;
        }

        protected void RaiseSmartPartActivated(object smartPart)
        {
            if (SmartPartActivated != null) SmartPartActivated(this, new WorkspaceEventArgs(smartPart));
        }

        protected void RaiseSmartPartClosing(WorkspaceCancelEventArgs e)
        {
            if (SmartPartClosing != null) SmartPartClosing(this, e);
        }

        private static TSmartPartInfo Convert(ISmartPartInfo info)
        {
            if (info is TSmartPartInfo) return (TSmartPartInfo)info;
            TSmartPartInfo converted = new TSmartPartInfo();
            converted.Title = info.Title;
            converted.Description = info.Description;
            return converted;
        }

        protected abstract void OnActivate(TSmartPart smartPart);
        protected abstract void OnApplySmartPartInfo(TSmartPart smartPart, TSmartPartInfo smartPartInfo);
        protected abstract void OnShow(TSmartPart smartPart, TSmartPartInfo smartPartInfo);
        protected abstract void OnHide(TSmartPart smartPart);
        protected abstract void OnClose(TSmartPart smartPart);
    }
}
