/*
 * Declares adding command definitions as UI elements for a work item on a host control.
 * ExtendedWindowWorkspace calls it with the modal form as the host.
 */
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using System.Windows.Forms;
using System.Xml.Serialization;
using Vallevan.Practices.CompositeUI;


namespace Vallevan.Practices.CompositeUI.Services
{
	public interface IUICommandDefinitionAdapterService
	{
		void AddElements(WorkItem workItem, IEnumerable<UICommandDefinition> menuEntryEnumerable, Control host);
	}
}
