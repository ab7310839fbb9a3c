/*
 * Keeps a set of registered controls and forwards BeginUpdate and EndUpdate to each of them in
 * turn. The dictionary maps each control to itself and serves as a set: adding the same control
 * twice throws from Dictionary.Add, and removing one that was never added does nothing.
 */
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.Services;

namespace Vallevan.Practices.CompositeUI.Services {
    public class BatchUpdateService : IBatchUpdateService {

        #region Private Fields
        Dictionary<IBatchUpdateableControl,IBatchUpdateableControl> m_ControlList = new Dictionary<IBatchUpdateableControl, IBatchUpdateableControl>();
        #endregion

        #region IBatchUpdateService Members

        public void AddControl(IBatchUpdateableControl control) {
            m_ControlList.Add(control,control);
        }

        public void RemoveControl(IBatchUpdateableControl control) {
            m_ControlList.Remove(control);
        }

        public void BeginUpdate() {
            foreach (IBatchUpdateableControl control in m_ControlList.Keys) {
                control.BeginUpdate();
            }
        }

        public void EndUpdate() {
            foreach (IBatchUpdateableControl control in m_ControlList.Keys) {
                control.EndUpdate();
            }
        }

        #endregion
    }
    
}
