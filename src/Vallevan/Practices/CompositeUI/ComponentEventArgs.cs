/*
 * Event data that pairs a component's name with its DataSet. FormControllerBase.RaiseEvents fills
 * it from the instance DataSet, and both values stay settable so handlers can replace them.
 */
using System;
using System.Data;

namespace Vallevan.Practices.CompositeUI
{
    public class ComponentEventArgs : EventArgs
    {
        private string m_ComponentName;
        private DataSet m_DataSet;

        public ComponentEventArgs(string componentName, DataSet dataSet)
        {
            m_ComponentName = componentName;
            m_DataSet = dataSet;
        }

        public DataSet DataSet
        {
            get { return m_DataSet; }
            set { m_DataSet = value; }
        }

        public string ComponentName
        {
            get { return m_ComponentName; }
            set { m_ComponentName = value; }
        }
    }
}
