/*
 * Turns module-list XML into IModuleInfo entries. Parse deserializes a schema-validated
 * SolutionProfile, then expands every ModuleInfo in its group twice: once for its assembly file
 * and once for its deployment file. Each pass adds a ModuleInfoWrapper followed by one
 * DependentModuleInfo per dependent module, so results keep document order with each module's
 * dependents right after it.
 */
using System.Xml.Serialization;
using System.Reflection;
using Microsoft.Practices.CompositeUI.Configuration;
using System.Collections.Generic;
using Microsoft.Practices.SmartClient.Library.Services;

namespace Microsoft.Practices.SmartClient.Library {
    public class SolutionProfileParser : ISolutionProfileParser {
        public IModuleInfo[] Parse(string xml) {
            // get the solutionProfile (required wrapping element)
            SolutionProfile solutionProfile = XmlValidationHelper.DeserializeXml<SolutionProfile>(xml, "ModuleList.xsd", "http://www.deleastechnologies.com/ModuleList.xsd");

            return CreateModuleInfosFromSolutionConfig(solutionProfile);
        }

        private IModuleInfo[] CreateModuleInfosFromSolutionConfig(SolutionProfile config) {
            List<IModuleInfo> returnModuleInfoList = new List<IModuleInfo>();
            // For a module with an assembly file and two dependent modules this adds six entries:
            // wrapper plus two dependents for Assembly, then the same three for Deployment.
            foreach (ModuleInfo moduleConfig in config.ModuleInfoGroup)
            {
                PopulateModuleInfos(moduleConfig, returnModuleInfoList, ModuleFileType.Assembly);
                PopulateModuleInfos(moduleConfig, returnModuleInfoList, ModuleFileType.Deployment);
            }
            return returnModuleInfoList.ToArray();
        }

        private void PopulateModuleInfos(ModuleInfo moduleConfig, List<IModuleInfo> returnModuleInfoList, ModuleFileType fileType) {
            // Only AssemblyFile is tested. A null or empty one skips the whole Assembly pass,
            // dependents included, but the Deployment pass still adds the wrapper and its
            // dependents; the example module would then give three entries.
            bool fileEmpty = moduleConfig.AssemblyFile == null || moduleConfig.AssemblyFile.Length == 0;
            if (fileEmpty && fileType == ModuleFileType.Assembly) {
                return;
            }
            ModuleInfoWrapper wrapper = new ModuleInfoWrapper(moduleConfig, fileType);
            returnModuleInfoList.Add(wrapper);
            // A module without a DependentModules collection contributes just its wrapper for this
            // pass.
            if (moduleConfig.DependentModules == null) {
                return;
            }
            foreach (DependentModule dependentModuleConfig in moduleConfig.DependentModules) {
                DependentModuleInfo dependentModuleInfo = new DependentModuleInfo(dependentModuleConfig, fileType);
                returnModuleInfoList.Add(dependentModuleInfo);
            }
        }
    }
}
