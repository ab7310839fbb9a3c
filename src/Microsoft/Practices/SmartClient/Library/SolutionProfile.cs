using System.Xml.Serialization;

namespace Microsoft.Practices.SmartClient.Library
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.deleastechnologies.com/ModuleList.xsd", IsNullable=false)]
	public partial class SolutionProfile {
		
		private ModuleInfo[] moduleInfoGroupField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlArrayItemAttribute("ModuleInfo", IsNullable=false)]
		public ModuleInfo[] ModuleInfoGroup {
			get {
				return this.moduleInfoGroupField;
			}
			set {
				this.moduleInfoGroupField = value;
			}
		}
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public partial class ModuleInfo {
		
		private DependentModule[] dependentModulesField;
		
		private string assemblyFileField;
		
		private string deploymentFileField;
		
		private string typeField;
		
		public ModuleInfo() {
		}
		
		public ModuleInfo(string assemblyFile) {
			this.assemblyFileField = assemblyFile;
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlArrayItemAttribute("DependentModule", IsNullable=false)]
		public DependentModule[] DependentModules {
			get {
				return this.dependentModulesField;
			}
			set {
				this.dependentModulesField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string AssemblyFile {
			get {
				return this.assemblyFileField;
			}
			set {
				this.assemblyFileField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string DeploymentFile {
			get {
				return this.deploymentFileField;
			}
			set {
				this.deploymentFileField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Type {
			get {
				return this.typeField;
			}
			set {
				this.typeField = value;
			}
		}
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public partial class DependentModule {
		
		private string[] dependenciesField;
		
		private string nameField;
		
		private string assemblyFileField;
		
		private string deploymentFileField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlArrayItemAttribute("Dependency", IsNullable=false)]
		public string[] Dependencies {
			get {
				return this.dependenciesField;
			}
			set {
				this.dependenciesField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string AssemblyFile {
			get {
				return this.assemblyFileField;
			}
			set {
				this.assemblyFileField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string DeploymentFile {
			get {
				return this.deploymentFileField;
			}
			set {
				this.deploymentFileField = value;
			}
		}
	}
}
