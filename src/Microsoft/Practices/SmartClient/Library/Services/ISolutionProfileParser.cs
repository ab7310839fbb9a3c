/*
 * Declares parsing of module-list XML into an array of module descriptions.
 */
using Microsoft.Practices.CompositeUI.Configuration;

namespace Microsoft.Practices.SmartClient.Library.Services {
    public interface ISolutionProfileParser {
        IModuleInfo[] Parse(string xml);
    }
}
