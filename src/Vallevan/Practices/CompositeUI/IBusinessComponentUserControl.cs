/*
 * Declares setup of a user control from a mode, a foreign-key row and a copy flag.
 */
namespace Vallevan.Practices.CompositeUI
{
	using System.Windows.Forms;

    public interface IBusinessComponentUserControl
    {
        void Initialize(VallevanMode mode, System.Data.DataRow foreignKeys, bool isCopy);
    }
}
