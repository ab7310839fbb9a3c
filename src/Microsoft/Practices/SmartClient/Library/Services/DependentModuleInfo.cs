/*
 * Describes a module entry that adds a name, a list of dependency names and a file type to
 * ModuleInfo. The constructor taking a DependentModule copies its assembly file, deployment file,
 * name and dependencies, and the file type then decides which path FileName reports. Assembly and
 * ModuleType pass straight through to AssemblyFile and Type.
 */
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.Configuration;
using Microsoft.Practices.CompositeUI;

namespace Microsoft.Practices.SmartClient.Library.Services
{
    public class DependentModuleInfo : ModuleInfo, IDependentModuleInfo
    {
        /// <summary>
        /// Created once and never replaced, so both Dependencies properties return this same list,
        /// and additions made through either show up in both.
        /// </summary>
        private List<string> _dependencies = new List<string>();
        private string _name;
        private ModuleFileType _fileType;

        public DependentModuleInfo()
        {

        }

        public DependentModuleInfo(string assemblyFilename)
            : base(assemblyFilename)
        {
        }

        /// <summary>
        /// The dependent module's name, dependencies and files, as an entry of the given file type.
        /// </summary>
        public DependentModuleInfo(DependentModule dependentModule, ModuleFileType fileType)
            : this(dependentModule.AssemblyFile)
        {
            DeploymentFile = dependentModule.DeploymentFile;
            _fileType = fileType;
            SetName(dependentModule.Name);
            // A null list leaves the entry with no dependencies instead of making AddRange throw.
            if (dependentModule.Dependencies != null)
            {
                _dependencies.AddRange(dependentModule.Dependencies);
            }
        }

        string IModuleInfo.Assembly
        {
            get { return AssemblyFile; }
        }

        string IModuleInfo.FileName
        {
            // As in ModuleInfoWrapper: the Assembly type gives AssemblyFile, any other DeploymentFile.
            get { return _fileType == ModuleFileType.Assembly ? AssemblyFile : DeploymentFile; }
        }

        string IModuleInfo.ModuleType
        {
            get { return Type; }
        }

        public List<string> Dependencies
        {
            get { return _dependencies; }
        }

        IList<string> IDependentModuleInfo.Dependencies
        {
            get
            {
                return Dependencies;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Name has no setter, so this is the only way to change it after construction; the other
        /// two constructors leave it null.
        /// </summary>
        public void SetName(string name)
        {
            _name = name;
        }
    }
}
