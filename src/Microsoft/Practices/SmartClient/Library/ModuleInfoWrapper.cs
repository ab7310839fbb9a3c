/*
 * Adapts one ModuleInfo configuration entry to IModuleInfo. The file type fixed at construction
 * picks which of the entry's two files FileName reports, while Assembly and ModuleType read
 * straight through to the configuration.
 */
using System;
using Microsoft.Practices.CompositeUI.Configuration;

namespace Microsoft.Practices.SmartClient.Library {
    class ModuleInfoWrapper : IModuleInfo {
        private ModuleInfo moduleConfig;
        private ModuleFileType fileType;

        public ModuleInfoWrapper(ModuleInfo moduleConfig, ModuleFileType fileType) {
            this.moduleConfig = moduleConfig;
            this.fileType = fileType;
        }

        public string Assembly {
            get { return moduleConfig.AssemblyFile; }
        }

        /// <summary>
        /// ModuleFileType.Assembly yields AssemblyFile, and any other file type yields
        /// DeploymentFile.
        /// </summary>
        public string FileName {
            get { return fileType == ModuleFileType.Assembly ? moduleConfig.AssemblyFile : moduleConfig.DeploymentFile; }
        }

        public string ModuleType {
            get { return moduleConfig.Type; }
        }
    }
}
