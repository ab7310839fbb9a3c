using System;
using System.Windows.Forms;
using System.Drawing;

namespace Vallevan.Practices.CompositeUI
{
    /// <summary>
	/// Class to encapsulates UICommandDefinition for showing a workitem menu entries, toolbar entries
	/// </summary>
	public class UICommandDefinition 
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UICommandDefinition"/> class with only a name.
        /// </summary>
        /// <param name="name">The name of the command.</param>
        public UICommandDefinition(string name)
        {
            // Only the name is set; every other member keeps its default, and ImageListIndex stays
            // null.
            this.Name = name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UICommandDefinition"/> class.
        /// </summary>
        /// <param name="name">The name of the command.</param>
        /// <param name="text">The text to be displayed in the UI menu item.</param>
        /// <param name="site">The site of the command.</param>
        /// <param name="isCategory">True only if this is a category (not command).</param>
        public UICommandDefinition(string name, string text, string site, bool isCategory)
        {
            this.m_Name = name;
            this.m_Text = text;
            this.m_Site = site;
            this.m_IsCategory = isCategory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UICommandDefinition"/> class.
        /// </summary>
        /// <param name="name">The name of the command.</param>
        /// <param name="text">The text to be displayed in the UI menu item.</param>
        /// <param name="site">The site of the command.</param>
        /// <param name="isCategory">True only if this is a category (not command).</param>
        /// <param name="isFolder">True if this is a folder.</param>
        public UICommandDefinition( string name, string text, string site, bool isCategory, bool isFolder )
            : this( name, text, site, isCategory )
        {
            this.m_IsFolder = isFolder;
        }


        /// <summary>
        /// Constructs a new instance of the UICommandDefinition.
        /// </summary>
        /// <param name="name">Name for the instance.</param>
        /// <param name="text">Text for the instance.</param>
        /// <param name="site">The site of the command.</param>
        /// <param name="isCategory">This itme is a category instead of a command.</param>
        /// <param name="isFolder">True if this is a folder.</param>
        /// <param name="appliesTo">Forms modes where this command is appropriate.</param>
        public UICommandDefinition(string name, string text, string site, bool isCategory, bool isFolder, VallevanMode appliesTo) : this(name, text, site, isCategory, isFolder)
        {
            this.m_AppliesTo = appliesTo;
        }

   		/// <summary>
		/// Initializes a new instance of the UICommandDefinition class.
		/// </summary>
		/// <param name="name">The name of the command.</param>
		/// <param name="text">The text.</param>
		/// <param name="site">The site.</param>
		/// <param name="imageListIndex">Index of the image list.</param>
        /// <param name="isCategory">True if the definition is for a category instead of a command.</param>
        /// <param name="isFolder">True if this is a folder.</param>
        /// <param name="appliesTo">The mode.</param>
        public UICommandDefinition(string name, string text, string site, int imageListIndex, bool isCategory, bool isFolder, VallevanMode appliesTo)
            : this(name, text, site, isCategory, isFolder, appliesTo)
		{
            this.m_ImageListIndex = imageListIndex;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UICommandDefinition"/> class.
        /// </summary>
        /// <param name="name">The name of the command.</param>
        /// <param name="text">The text of the command.</param>
        /// <param name="site">The site to be associated with the object.</param>
        /// <param name="imageListIndex">Index of the image list.</param>
        /// <param name="shortcutKeys">The shortcut keys.</param>
        public UICommandDefinition(string name, string text, string site, System.Int32 imageListIndex, Keys? shortcutKeys) : this(name, text, site, imageListIndex, shortcutKeys, "")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UICommandDefinition"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="text">The text.</param>
        /// <param name="site">The site.</param>
        /// <param name="imageListIndex">Index of the image list.</param>
        /// <param name="shortcutKeys">The shortcut keys.</param>
        /// <param name="permissionName">Used to set the Enabled state of the UICommandDefinition</param>
        public UICommandDefinition(string name, string text, string site, int imageListIndex, Keys? shortcutKeys, string permissionName)
        {
            // This constructor does not set AppliesTo, IsCategory or IsFolder; they keep their
            // defaults.
            this.m_Name = name;
            this.m_Text = text;
            this.m_Site = site;
            this.m_ImageListIndex = imageListIndex;
            this.m_PermissionName = permissionName;
            this.m_ShortcutKeys = shortcutKeys;
        }

        /// <summary>
        /// The image is stored as an untyped object; the adapter decides how to use it.
        /// </summary>
        public UICommandDefinition(string name, string text, string site, object image, Keys? shortcutKeys, string permissionName)
        {
            this.m_Name = name;
            this.m_Text = text;
            this.m_Site = site;
            this.m_Image = image;
            this.m_PermissionName = permissionName;
            this.m_ShortcutKeys = shortcutKeys;
        }

        /// <summary>
        /// This overload exists so an Icon argument picks it rather than the object overload; both
        /// store the icon in Image.
        /// </summary>
        public UICommandDefinition(string name, string text, string site, Icon image, Keys? shortcutKeys, string permissionName)
        {
            this.m_Name = name;
            this.m_Text = text;
            this.m_Site = site;
            this.m_Image = image;
            this.m_PermissionName = permissionName;
            this.m_ShortcutKeys = shortcutKeys;
        }

        /// <summary>
        /// Delegates with an empty permission name, then sets the mode.
        /// </summary>
        public UICommandDefinition(string name, string text, string site, int imageListIndex, Keys? shortcutKeys, VallevanMode appliesTo) : this(name, text, site, imageListIndex, shortcutKeys)
        {
            this.m_AppliesTo = appliesTo;
        }

        /// <summary>
        /// PermissionName stays null here, unlike the overload above, which sets it to an empty
        /// string.
        /// </summary>
        public UICommandDefinition(string name, string text, string site, object image, Keys? shortcutKeys, VallevanMode appliesTo)
        {
            this.m_Name = name;
            this.m_Text = text;
            this.m_Site = site;
            this.m_Image = image;
            this.m_ShortcutKeys = shortcutKeys;
            this.m_AppliesTo = appliesTo;

        }

        #endregion

        #region Private Members
        private Keys? m_ShortcutKeys;
        private string m_Site;
        /// <summary>
        /// Nullable so that "no image list index" can be told apart from index 0.
        /// </summary>
        private System.Int32? m_ImageListIndex;
        private string m_Text;

        private object m_Image;
        private bool m_IsFolder;

        private VallevanMode m_AppliesTo;
        private string m_Name;

        private bool m_IsCategory;
        private string m_PermissionName;

        private UICommandDefinition m_Parent;

        private string m_ContextName;
        private bool m_HasFolderChild;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the permission name for the UICommandDefinition.
        /// </summary>
        /// <value>The name of the permission.</value>
        public string PermissionName
        {
            get { return m_PermissionName; }
            set { this.m_PermissionName = value; }
        }

        public string Site
        {
            get { return m_Site; }
            set { m_Site = value; }
        }

        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>The mode.</value>
        public VallevanMode AppliesTo
        {
            get { return m_AppliesTo; }
            set { this.m_AppliesTo = value; }
        }

        /// <summary>
        /// Gets or sets the shortcut keys.
        /// </summary>
        /// <value>The shortcut keys.</value>
        public Keys? ShortcutKeys
        {
            get { return m_ShortcutKeys; }
            set { m_ShortcutKeys = value; }
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }


        public object Image
        {
            get { return m_Image; }
            set { m_Image = value; }
        }


        public bool IsFolder
        {
            get { return m_IsFolder; }
            set { m_IsFolder = value; }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Gets or sets the index of the image list.
        /// </summary>
        /// <value>Index of the image list.</value>
        public System.Int32? ImageListIndex
        {
            get { return m_ImageListIndex; }
            set { m_ImageListIndex = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is category or not.
        /// </summary>
        /// <value><c>true</c> if this is a category; otherwise, <c>false</c>.</value>
        public bool IsCategory
        {
            get { return m_IsCategory; }
            set { m_IsCategory = value; }
        }

        /// <summary>
        /// True for both categories and folders; the container entries are treated alike here.
        /// </summary>
        public bool IsCategoryOrFolder
        {
            get { return this.IsFolder || this.IsCategory; }
        }

        public UICommandDefinition Parent
        {
            get { return m_Parent; }
            set { this.m_Parent = value; }
        }

        public string ContextName
        {
            get { return m_ContextName; }
            set { this.m_ContextName = value; }
        }

        public bool HasFolderChild
        {
            get
            {
                // Inherited: returns true if this entry or any ancestor has been marked.
                return this.m_HasFolderChild || (this.m_Parent != null && this.m_Parent.HasFolderChild);
            }
            set
            {
                this.m_HasFolderChild = value;
            }
        }

        #endregion

        #region Public Methods
        public UICommandDefinition Copy()
        {
            // A shallow copy: Parent and Image are shared with the original instance.
            return (UICommandDefinition)this.MemberwiseClone();
        }
        #endregion
    }

}
