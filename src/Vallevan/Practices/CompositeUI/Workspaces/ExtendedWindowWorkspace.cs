/*
 * Workspace that shows each smart part control in its own top-level form and keeps a
 * control-to-form map. When the ExtendedWindowSmartPartInfo names an IModalForm view, that form
 * hosts the control and receives the work item's command site and command elements. Otherwise a
 * private WindowForm is built around the control and sized to fit it. Form closing, closed and
 * activated events are routed back into the workspace's smart part events. Disposing or closing a
 * smart part removes its entry from the map.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Vallevan.Practices.CompositeUI.Services;

namespace Vallevan.Practices.CompositeUI.Workspaces {
    public class ExtendedWindowWorkspace
        : Workspace<Control, CompositeUI.ExtendedWindowSmartPartInfo> {
        /// <summary>
        /// Maps each shown smart part to its hosting form. OnActivate, OnHide, OnClose and
        /// OnApplySmartPartInfo index it directly, so they throw KeyNotFoundException for a control
        /// that has no form yet.
        /// </summary>
        private Dictionary<Control, Form> windowDictionary = new Dictionary<Control, Form>();
        /// <summary>
        /// Cleared while OnActivate brings a form forward, so activation caused by the workspace
        /// itself is not reported back through WindowFormActivated.
        /// </summary>
        private bool fireActivatedFromForm = true;

        /// <summary>
        /// Owner used by Show and ShowDialog; with the parameterless constructor it stays null, and
        /// forms are shown without an owner.
        /// </summary>
        IWin32Window ownerForm;

        public ExtendedWindowWorkspace() {}

        public ExtendedWindowWorkspace(IWin32Window ownerForm) {
            this.ownerForm = ownerForm;
        }

        Vallevan.Practices.CompositeUI.Services.IModalViewService m_ModalViewService;
        [ServiceDependency]
        public Vallevan.Practices.CompositeUI.Services.IModalViewService ModalViewService
        {
            set { this.m_ModalViewService = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public ReadOnlyDictionary<Control, Form> Windows {
            get { return new ReadOnlyDictionary<Control, Form>(windowDictionary); }
        }

        /// <summary>
        /// Overridable hook for choosing the hosting form; the default delegates to
        /// GetOrCreateWindowsForm.
        /// </summary>
        protected virtual Form GetOrCreateForm(Control control, CompositeUI.ExtendedWindowSmartPartInfo smartPartInfo) {
            
            
            
            return GetOrCreateWindowsForm(control, smartPartInfo);
        }

        /// <summary>
        /// A control already in the map reuses its form, so showing the same smart part again
        /// builds no second window. Otherwise the info's View chooses between a new WindowForm and
        /// the supplied IModalForm.
        /// </summary>
        private Form GetOrCreateWindowsForm(Control control, CompositeUI.ExtendedWindowSmartPartInfo smartPartInfo) {
            Form form;
            if (windowDictionary.ContainsKey(control)) {
                form = windowDictionary[control];
            }
            else if (smartPartInfo.View == null) {
                form = GetStandardWindowsForm(control, smartPartInfo);
            }
            else {
                form = GetExtendedWindowsForm(control, smartPartInfo);
            }
            return form;
        }

        private Form GetExtendedWindowsForm(Control control, CompositeUI.ExtendedWindowSmartPartInfo smartPartInfo) {
            IModalForm form = smartPartInfo.View;

            // Commands are wired only when both a work item and a site name are present. A site
            // already registered under that name is unregistered first, so the name ends up
            // pointing at this form's MenuEntrySite and not at one registered earlier.
            if (smartPartInfo.WorkItem != null && smartPartInfo.UICommandsSite != null)
            {
                if (smartPartInfo.WorkItem.UIExtensionSites.Contains(smartPartInfo.UICommandsSite))
                {
                    smartPartInfo.WorkItem.UIExtensionSites.UnregisterSite(smartPartInfo.UICommandsSite);
                }
                smartPartInfo.WorkItem.UIExtensionSites.RegisterSite(smartPartInfo.UICommandsSite, form.MenuEntrySite);
                // UICommandDefinitionAdapterService has no default, so it must be set whenever
                // WorkItem and UICommandsSite are. The view is passed as the host control, so it
                // must derive from Control.
                smartPartInfo.UICommandDefinitionAdapterService.AddElements(smartPartInfo.WorkItem, smartPartInfo.UICommandDefinitions, (Control) form);

            }
            
 
            // The view must be a Form; any other IModalForm implementation fails this cast with
            // InvalidCastException.
            Form formControl = (Form) form;
            // KeyPreview lets form_KeyDown see Escape even when a child control has focus.
            formControl.KeyPreview = true;
            formControl.KeyDown += new KeyEventHandler(form_KeyDown);
            windowDictionary.Add(control, formControl);

            if (form == null) {
                formControl.Controls.Add(control);
            }
            else {
                // The view receives the control through its UserControl setter instead of having
                // it added to Controls here, so the view decides where the control sits.
                form.UserControl = control;
            }
            // Disposing the smart part closes it in the workspace through ControlDisposed; OnClose
            // detaches this handler again.
            control.Disposed += ControlDisposed;
            WireUpForm(form);
            return formControl;
        }

        private Form GetStandardWindowsForm(Control control, CompositeUI.ExtendedWindowSmartPartInfo smartPartInfo) {
            WindowForm form = new WindowForm();
            windowDictionary.Add(control, form);

            // by default, add the smart part to the window
            form.Controls.Add(control);

            // The window is fitted to the control here, before SetWindowProperties may override it
            // with a non-zero Width or Height from the info.
            CalculateSize(control, form);

            control.Disposed += ControlDisposed;
            WireUpForm(form);
            return form;
        }

        private void form_KeyDown(object sender, KeyEventArgs e)
        {
            // Setting DialogResult to Cancel closes a form shown with ShowDialog; a form shown
            // modelessly stays open.
            if (e.KeyCode == Keys.Escape)
            {
                ((Form)sender).DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// A Width or Height of 0 keeps the form's current size. Every other setting is copied as
        /// given, so unset fields apply their defaults, such as a null icon or an empty location.
        /// </summary>
        protected void SetWindowProperties(Form form, CompositeUI.ExtendedWindowSmartPartInfo info) {
            form.Text = info.Title;
            form.Width = info.Width != 0 ? info.Width : form.Width;
            form.Height = info.Height != 0 ? info.Height : form.Height;
            form.ControlBox = info.ControlBox;
            form.MaximizeBox = info.MaximizeBox;
            form.MinimizeBox = info.MinimizeBox;
            form.Icon = info.Icon;
            form.Location = info.Location;
            form.StartPosition = info.StartPosition;
        }

        protected static void SetWindowLocation(Form form, CompositeUI.ExtendedWindowSmartPartInfo info) {
            form.Location = info.Location;
        }

        /// <summary>
        /// Only a control still listed in SmartParts is closed, so a disposal after the workspace
        /// has already dropped it does nothing.
        /// </summary>
        private void ControlDisposed(object sender, System.EventArgs e) {
            Control control = sender as Control;
            if (control != null)
            {
                if (SmartParts.Contains(sender))
                {
                    CloseInternal(control);
                }
            }
        }

        /// <summary>
        /// There are two overloads because WindowForm does not implement IModalForm; both subscribe
        /// the same three handlers.
        /// </summary>
        private void WireUpForm(IModalForm form) {
            form.WindowFormClosing += WindowFormClosing;
            form.WindowFormClosed += WindowFormClosed;
            form.WindowFormActivated += WindowFormActivated;
        }

        private void WireUpForm(WindowForm form) {
            form.WindowFormClosing += WindowFormClosing;
            form.WindowFormClosed += WindowFormClosed;
            form.WindowFormActivated += WindowFormActivated;
        }

        /// <summary>
        /// Activation is reported only while fireActivatedFromForm is set, that is, when something
        /// other than OnActivate activated the form.
        /// </summary>
        private void WindowFormActivated(object sender, WorkspaceEventArgs e) {
            if (fireActivatedFromForm) {
                RaiseSmartPartActivated(e.SmartPart);
                SetActiveSmartPart(e.SmartPart);
            }
        }

        /// <summary>
        /// Drops the map entry and the smart part from InnerSmartParts. OnClose removes the control
        /// before closing, so a WindowForm has no child then and does not raise this event.
        /// </summary>
        private void WindowFormClosed(object sender, WorkspaceEventArgs e) {
            RemoveEntry((Control)e.SmartPart);
            InnerSmartParts.Remove((Control)e.SmartPart);
        }

        /// <summary>
        /// Forwards to the workspace's SmartPartClosing event; a handler that sets Cancel keeps the
        /// form open.
        /// </summary>
        private void WindowFormClosing(object sender, WorkspaceCancelEventArgs e) {
            RaiseSmartPartClosing(e);
        }

        /// <summary>
        /// Client size is the control's preferred size plus 20 pixels of height: a preferred 300 by
        /// 200 gives a client area of 300 by 220.
        /// </summary>
        private static void CalculateSize(Control smartPart, Form form) {
            form.ClientSize = new Size(smartPart.PreferredSize.Width,
                                       smartPart.PreferredSize.Height + 20);
        }

        /// <summary>
        /// Removing a key that is absent just returns false, so the map can be cleared more than
        /// once for the same control.
        /// </summary>
        private void RemoveEntry(Control spcontrol) {
                windowDictionary.Remove(spcontrol);
        }

        /// <summary>
        /// A modal show blocks until the dialog closes and stores its result in the info's
        /// DialogResult; a non-modal show returns at once and raises the form.
        /// </summary>
        private void ShowForm(Form form, CompositeUI.ExtendedWindowSmartPartInfo smartPartInfo)
        {
            SetWindowProperties(form, smartPartInfo);

            if (smartPartInfo.Modal) {
                SetWindowLocation(form, smartPartInfo);
                smartPartInfo.DialogResult = form.ShowDialog(ownerForm);
            }
            else {
                SetWindowLocation(form, smartPartInfo);
                if(ownerForm!=null)
                    form.Show(ownerForm);
                else
                    form.Show();
                form.BringToFront();
            }

        }

        #region Workspace<Control, ExtendedWindowSmartPartInfo> Members

        /// <summary>
        /// The finally block restores the flag even when the map lookup throws, so later user
        /// activations are still reported.
        /// </summary>
        protected override void OnActivate(Control smartPart) {
            try {
                fireActivatedFromForm = false;
                Form form = windowDictionary[smartPart];
                form.BringToFront();
                form.Show();
            }
            finally {
                fireActivatedFromForm = true;
            }
        }

        /// <summary>
        /// Requires a form to exist already for the smart part, then reapplies the info's window
        /// properties and location to it.
        /// </summary>
        protected override void OnApplySmartPartInfo(Control smartPart, CompositeUI.ExtendedWindowSmartPartInfo smartPartInfo) {
            Form form = windowDictionary[smartPart];
            SetWindowProperties(form, smartPartInfo);
            SetWindowLocation(form, smartPartInfo);
        }

        /// <summary>
        /// By the time the check below runs, a modal ShowDialog has returned. Only WindowForm
        /// instances are disposed here; a modal IModalForm view is left to whoever supplied it.
        /// </summary>
        protected override void OnShow(Control smartPart, CompositeUI.ExtendedWindowSmartPartInfo smartPartInfo) {
            Form form = GetOrCreateForm(smartPart, smartPartInfo);
            smartPart.Show();
            ShowForm(form, smartPartInfo);
            if (smartPartInfo.Modal && form is WindowForm) {
                // A closed dialog is only hidden: it lets go of the smart part and is disposed.
                form.Controls.Remove(smartPart);
                form.Dispose();
            }
        }

        /// <summary>
        /// Hides without closing, so the form and its map entry remain, and a later OnShow or
        /// OnActivate reuses them.
        /// </summary>
        protected override void OnHide(Control smartPart) {
            Form form = windowDictionary[smartPart];
            form.Hide();
        }

        /// <summary>
        /// The Disposed handler is detached and the control removed before Close. Closing a
        /// modeless form disposes it and its children, so this keeps the smart part alive and
        /// avoids re-entering CloseInternal. The map entry is removed last.
        /// </summary>
        protected override void OnClose(Control smartPart) {
            Form form = windowDictionary[smartPart];
            smartPart.Disposed -= ControlDisposed;

            form.Controls.Remove(smartPart);
            form.Close();

            windowDictionary.Remove(smartPart);
        }

        #endregion

        #region Nested type: WindowForm

        /// <summary>
        /// Default host form, which raises the workspace events for its first child control; with
        /// no child, no event is raised.
        /// </summary>
        class WindowForm : Form {
            public event System.EventHandler<WorkspaceCancelEventArgs> WindowFormClosing;
            public event System.EventHandler<WorkspaceEventArgs> WindowFormClosed;
            public event System.EventHandler<WorkspaceEventArgs> WindowFormActivated;

            protected override void OnActivated(System.EventArgs e) {
                if (Controls.Count > 0) {
                    WindowFormActivated(this, new WorkspaceEventArgs(Controls[0]));
                }

                base.OnActivated(e);
            }

            protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
                if (Controls.Count > 0) {
                    WorkspaceCancelEventArgs args = FireWindowFormClosing(Controls[0]);
                    // The workspace's Cancel decides whether the form closes; when it goes ahead,
                    // the smart part is hidden first.
                    e.Cancel = args.Cancel;

                    if (args.Cancel == false) {
                        Controls[0].Hide();
                    }
                }
                base.OnClosing(e);
            }

            protected override void OnClosed(System.EventArgs e) {
                if (WindowFormClosed != null && Controls.Count > 0) {
                    WindowFormClosed(this, new WorkspaceEventArgs(Controls[0]));
                }

                base.OnClosed(e);
            }

            /// <summary>
            /// Returns the args even with no subscriber, in which case Cancel stays false and the
            /// close goes ahead.
            /// </summary>
            private WorkspaceCancelEventArgs FireWindowFormClosing(object smartPart) {
                WorkspaceCancelEventArgs e = new WorkspaceCancelEventArgs(smartPart);
                if (WindowFormClosing != null) {
                    WindowFormClosing(this, e);
                }
                return e;
            }
        }

        #endregion
    }
}
