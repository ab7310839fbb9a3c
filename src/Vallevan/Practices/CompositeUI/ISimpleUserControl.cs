/*
 * Declares a smart-part-info provider that exposes its underlying control and initializes itself
 * from a VallevanMode.
 */
namespace Vallevan.Practices.CompositeUI
{
    using System.Windows.Forms;
    using Microsoft.Practices.CompositeUI.SmartParts;

    public interface ISimpleUserControl: ISmartPartInfoProvider
    {
        Control Control { get; }
        void Initialize(VallevanMode mode);
    }
}
