/*
 * Declares a source that returns the module list as one XML string.
 */
namespace Microsoft.Practices.SmartClient.Library.Services {
    public interface IModuleInfoStore {
        string GetModuleListXml();
    }
}
