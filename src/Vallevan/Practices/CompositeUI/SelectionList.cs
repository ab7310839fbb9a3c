using System;
using System.Xml.Serialization;

namespace Vallevan.Practices.CompositeUI
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/SelectionList.xsd", IsNullable=false)]
	public partial class SelectionList {
		
		private string nameField;
		
		private Column[] viewFieldsField;
		
		private Source sourceField;
		
		private double versionField;

        private bool defaultListForDisplayFieldField;
		
		/// <remarks/>
		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
		
		/// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Column", IsNullable=false)]
		public Column[] ViewFields {
			get {
				return this.viewFieldsField;
			}
			set {
				this.viewFieldsField = value;
			}
		}
		
		/// <remarks/>
		public Source Source {
			get {
				return this.sourceField;
			}
			set {
				this.sourceField = value;
			}
		}
		
		/// <remarks/>
		public double Version {
			get {
				return this.versionField;
			}
			set {
				this.versionField = value;
			}
		}

        public bool DefaultListForDisplayField
        {
            get { return this.defaultListForDisplayFieldField; }
            set { this.defaultListForDisplayFieldField = value; }
        }
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public partial class Column {
		
		private string columnNameField;
		
		private System.Nullable<int> orderField;
		
		private string captionField;
		
		private int columnWidthField;
		
		private ColumnVisibility columnVisibilityField;
		
		/// <remarks/>
		public string ColumnName {
			get {
				return this.columnNameField;
			}
			set {
				this.columnNameField = value;
			}
		}
		
		/// <remarks/>
		public System.Nullable<int> Order {
			get {
				return this.orderField;
			}
			set {
				this.orderField = value;
			}
		}
		
		/// <remarks/>
		public string Caption {
			get {
				return this.captionField;
			}
			set {
				this.captionField = value;
			}
		}
		
		/// <remarks/>
		public int ColumnWidth {
			get {
				return this.columnWidthField;
			}
			set {
				this.columnWidthField = value;
			}
		}
		
		/// <remarks/>
		public ColumnVisibility ColumnVisibility {
			get {
				return this.columnVisibilityField;
			}
			set {
				this.columnVisibilityField = value;
			}
		}
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	public enum ColumnVisibility {
		
		/// <remarks/>
		Visible,
		
		/// <remarks/>
		Hidden,
		
		/// <remarks/>
		Retrieved,
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public partial class Source {
		
		private string viewField;
		
		private string fillMethodField;
		
		private string displayMemberField;
		
		private string valueMemberField;

        private bool sourceIsDataTableField;
		
		/// <remarks/>
		public string View {
			get {
				return this.viewField;
			}
			set {
				this.viewField = value;
			}
		}
		
		/// <remarks/>
		public string FillMethod {
			get {
				return this.fillMethodField;
			}
			set {
				this.fillMethodField = value;
			}
		}
		
		/// <remarks/>
		public string DisplayMember {
			get {
				return this.displayMemberField;
			}
			set {
				this.displayMemberField = value;
			}
		}
		
		/// <remarks/>
		public string ValueMember {
			get {
				return this.valueMemberField;
			}
			set {
				this.valueMemberField = value;
			}
		}

        /// <remarks/>
        public bool SourceIsDataTable
        {
            get {
                return this.sourceIsDataTableField;
			}
            set
            {
                this.sourceIsDataTableField = value;
			}
		}
	}
}
