// Stand-in for the outside work-item framework: a small working replacement written from what
// this library calls, not the original.
namespace Microsoft.Practices.CompositeUI.Configuration
{
    /// <summary>A module to load: its assembly, the file of one file type, and its type.</summary>
    public interface IModuleInfo
    {
        string Assembly { get; }
        string FileName { get; }
        string ModuleType { get; }
    }
}
