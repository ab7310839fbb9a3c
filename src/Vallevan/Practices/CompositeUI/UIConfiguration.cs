using System;
using System.Xml.Serialization;
using Vallevan.Practices.CompositeUI.Constants;
using Vallevan.Practices.CompositeUI;

namespace Vallevan.Practices.CompositeUI
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://tempuri.org/UIConfiguration.xsd", IsNullable = false)]
	public partial class BusinessComponentProject
	{

		private UICommandDefinitionElement[] uICommandDefinitionsField;

		private BusinessComponent[] businessComponentField;

		/// <remarks/>
		[System.Xml.Serialization.XmlArrayItemAttribute("UICommandDefinition", IsNullable = false)]
		public UICommandDefinitionElement[] UICommandDefinitions
		{
			get
			{
				return this.uICommandDefinitionsField;
			}
			set
			{
				this.uICommandDefinitionsField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("BusinessComponent")]
		public BusinessComponent[] Components
		{
			get
			{
				return this.businessComponentField;
			}
			set
			{
				this.businessComponentField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public partial class UICommandDefinitionElement
	{

		private string commandNameField;

		private UICommandPlacement placementField;

		private PresentationMode presentationModeField;

		private string viewNameField;

		private string groupNameField;

		private string iconNameField;

		private string fileIconNameField;

		private string dbImageSourceField;

		private string resourceImageSourceField;

		private string invokedControllerActionField;

		private string globalCommandNameField;

		private string viewTitleField;

		private string actionCommandNameField;

		private string authorizationContextField;

		private WorkWithModeNames workWithModeField;

		private string shortcutKeysField;

		private string itemNameField;

		private string imageSourceTypeField;

		private string batchCommandNamesField;

		private string menuPlacementField;

		private System.Xml.XmlNode[] anyField;

		private string iconField;

		private string mdiChildActivationField;

		private bool usePermissionsField;

		private string permissionContextNameField;

		private string keyNameField;

		private string textField;

		/// <remarks/>
		public string CommandName
		{
			get
			{
				return this.commandNameField;
			}
			set
			{
				this.commandNameField = value;
			}
		}

		/// <remarks/>
		public UICommandPlacement Placement
		{
			get
			{
				return this.placementField;
			}
			set
			{
				this.placementField = value;
			}
		}

		/// <remarks/>
		public PresentationMode PresentationMode
		{
			get
			{
				return this.presentationModeField;
			}
			set
			{
				this.presentationModeField = value;
			}
		}

		/// <remarks/>
		public string ViewName
		{
			get
			{
				return this.viewNameField;
			}
			set
			{
				this.viewNameField = value;
			}
		}

		/// <remarks/>
		public string GroupName
		{
			get
			{
				return this.groupNameField;
			}
			set
			{
				this.groupNameField = value;
			}
		}

		/// <remarks/>
		public string IconName
		{
			get
			{
				return this.iconNameField;
			}
			set
			{
				this.iconNameField = value;
			}
		}

		/// <remarks/>
		public string FileIconName
		{
			get
			{
				return this.fileIconNameField;
			}
			set
			{
				this.fileIconNameField = value;
			}
		}

		/// <remarks/>
		public string DBImageSource
		{
			get
			{
				return this.dbImageSourceField;
			}
			set
			{
				this.dbImageSourceField = value;
			}
		}

		/// <remarks/>
		public string ResourceImageSource
		{
			get
			{
				return this.resourceImageSourceField;
			}
			set
			{
				this.resourceImageSourceField = value;
			}
		}

		/// <summary>
		/// This property allows "developers" to define an action that is invokved always at the "Execute" event
		/// of a given command. This can be used in scenarios uch as "OpenFileDialog" and such, where we always need
		/// to create a dialog invocation befora calling the specific application_service invocation. This can be acomplished
		/// creating a "Global_command_handler" in the abstractControllers class. 
		/// In the value of this property
		/// the developer specifies the exact name of the virtual method used, and depending on the returned "enumerated"
		/// value from that method, the workflow will be modified.
		/// </summary>
		public string InvokedControllerAction
		{
			get
			{
				return this.invokedControllerActionField;
			}
			set
			{
				this.invokedControllerActionField = value;
			}
		}

		/// <remarks/>
		public string GlobalCommandName
		{
			get
			{
				return this.globalCommandNameField;
			}
			set
			{
				this.globalCommandNameField = value;
			}
		}

		/// <remarks/>
		public string ViewTitle
		{
			get
			{
				return this.viewTitleField;
			}
			set
			{
				this.viewTitleField = value;
			}
		}

		/// <remarks/>
		public string ActionCommandName
		{
			get
			{
				return this.actionCommandNameField;
			}
			set
			{
				this.actionCommandNameField = value;
			}
		}

		/// <remarks/>
		public string AuthorizationContext
		{
			get
			{
				return this.authorizationContextField;
			}
			set
			{
				this.authorizationContextField = value;
			}
		}

		/// <remarks/>
		public WorkWithModeNames WorkWithMode
		{
			get
			{
				return this.workWithModeField;
			}
			set
			{
				this.workWithModeField = value;
			}
		}

		/// <remarks/>
		public string ShortcutKeys
		{
			get
			{
				return this.shortcutKeysField;
			}
			set
			{
				this.shortcutKeysField = value;
			}
		}

		/// <remarks/>
		public string ItemName
		{
			get
			{
				return this.itemNameField;
			}
			set
			{
				this.itemNameField = value;
			}
		}

		/// <remarks/>
		public string ImageSourceType
		{
			get
			{
				return this.imageSourceTypeField;
			}
			set
			{
				this.imageSourceTypeField = value;
			}
		}

		/// <remarks/>
		public string BatchCommandNames
		{
			get
			{
				return this.batchCommandNamesField;
			}
			set
			{
				this.batchCommandNamesField = value;
			}
		}

		/// <remarks/>
		public string MenuPlacement
		{
			get
			{
				return this.menuPlacementField;
			}
			set
			{
				this.menuPlacementField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAnyElementAttribute()]
		public System.Xml.XmlNode[] Any
		{
			get
			{
				return this.anyField;
			}
			set
			{
				this.anyField = value;
			}
		}

		/// <remarks/>
		public string Icon
		{
			get
			{
				return this.iconField;
			}
			set
			{
				this.iconField = value;
			}
		}

		/// <remarks/>
		public string MdiChildActivation
		{
			get
			{
				return this.mdiChildActivationField;
			}
			set
			{
				this.mdiChildActivationField = value;
			}
		}

		/// <remarks/>
		public bool UsePermissions
		{
			get
			{
				return this.usePermissionsField;
			}
			set
			{
				this.usePermissionsField = value;
			}
		}

		/// <remarks/>
		public string PermissionContextName
		{
			get
			{
				return this.permissionContextNameField;
			}
			set
			{
				this.permissionContextNameField = value;
			}
		}

		/// <remarks/>
		public string KeyName
		{
			get
			{
				return this.keyNameField;
			}
			set
			{
				this.keyNameField = value;
			}
		}

		/// <remarks/>
		public string Text
		{
			get
			{
				return this.textField;
			}
			set
			{
				this.textField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	public enum PresentationMode
	{

		/// <remarks/>
		Modal,

		/// <remarks/>
		NonModal,

		/// <remarks/>
		AppWindow,

		/// <remarks/>
		TaskPanel,

		/// <remarks/>
		PropertyPanel,

		/// <remarks/>
		NewWindow,
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	public enum WorkWithModeNames
	{

		/// <remarks/>
		WorkWith,

		/// <remarks/>
		SelectionList,
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	public partial class BusinessComponent
	{

		private Service serviceField;

		private string nameField;

		private string rootFormNameField;

		private string formExplorerNameField;

		private string displayNameField;

		private string descriptionField;

		/// <remarks/>
		public Service Service
		{
			get
			{
				return this.serviceField;
			}
			set
			{
				this.serviceField = value;
			}
		}

		/// <remarks/>
		public string Name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
			}
		}

		/// <remarks/>
		public string RootFormName
		{
			get
			{
				return this.rootFormNameField;
			}
			set
			{
				this.rootFormNameField = value;
			}
		}

		/// <remarks/>
		public string FormExplorerName
		{
			get
			{
				return this.formExplorerNameField;
			}
			set
			{
				this.formExplorerNameField = value;
			}
		}

		/// <remarks/>
		public string DisplayName
		{
			get
			{
				return this.displayNameField;
			}
			set
			{
				this.displayNameField = value;
			}
		}

		/// <remarks/>
		public string Description
		{
			get
			{
				return this.descriptionField;
			}
			set
			{
				this.descriptionField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	public partial class Service
	{

		private string projectNameField;

		private string nameField;

		/// <remarks/>
		public string ProjectName
		{
			get
			{
				return this.projectNameField;
			}
			set
			{
				this.projectNameField = value;
			}
		}

		/// <remarks/>
		public string Name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
			}
		}
	}
}
