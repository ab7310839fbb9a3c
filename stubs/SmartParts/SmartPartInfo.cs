// Stand-in for the outside work-item framework: a small working replacement written from what
// this library calls, not the original.
using System;
using System.ComponentModel;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    /// <summary>What a workspace shows about a smart part.</summary>
    public interface ISmartPartInfo
    {
        string Title { get; set; }
        string Description { get; set; }
    }

    /// <summary>A smart part that hands a workspace its own info of the type asked for.</summary>
    public interface ISmartPartInfoProvider
    {
        ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType);
    }

    public class SmartPartInfo : ISmartPartInfo
    {
        public SmartPartInfo() { }

        public SmartPartInfo(string title, string description)
        {
            Title = title;
            Description = description;
        }

        public string Title { get; set; }
        public string Description { get; set; }
        public WorkItem WorkItem { get; set; }
    }

    public class WorkspaceEventArgs : EventArgs
    {
        public WorkspaceEventArgs(object smartPart) { SmartPart = smartPart; }
        public object SmartPart { get; private set; }
    }

    public class WorkspaceCancelEventArgs : CancelEventArgs
    {
        public WorkspaceCancelEventArgs(object smartPart) { SmartPart = smartPart; }
        public object SmartPart { get; private set; }
    }
}
