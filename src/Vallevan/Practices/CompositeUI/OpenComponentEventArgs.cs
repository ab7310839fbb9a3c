/*
 * Event data that carries a component name, its primary-key values keyed by name, and a
 * VallevanMode. All three can be replaced after construction.
 */
using System;
using System.Collections.Generic;

namespace Vallevan.Practices.CompositeUI{
	public class OpenComponentEventArgs: EventArgs{	
		private IDictionary<string, object> m_PrimaryKey;
		private string m_ComponentName;
		private VallevanMode m_Mode;

        /// <summary>
        /// Uses VallevanMode.Update as the default mode.
        /// </summary>
        public OpenComponentEventArgs(string componentName, IDictionary<string, object> primaryKey)
            : this(componentName, primaryKey, VallevanMode.Update)
        { }

        public OpenComponentEventArgs(string componentName, IDictionary<string, object> primaryKey, VallevanMode mode){
			// Stores the caller's dictionary reference itself, so later changes to that dictionary
			// are visible here.
			m_PrimaryKey = primaryKey;
			m_ComponentName = componentName;
			m_Mode= mode;
		}
		public IDictionary<string, object> PrimaryKey{
			get {return m_PrimaryKey;}
			set {m_PrimaryKey = value;}
		}
		public string ComponentName{
			get {return m_ComponentName;}
			set {m_ComponentName = value;}
		}

        public VallevanMode Mode{
            get {return m_Mode; }
            set { m_Mode = value; }
        }
	}
}
