/*
 * Bit flags for combinable modes; All is 0, the value with no bit set.
 */
namespace Vallevan.Practices.CompositeUI
{
	[System.Flags]
	[System.Serializable]
	public enum VallevanMode
    {
        All = 0,
        Insert = 0x1,
        Update = 0x2,
        Delete = 0x4,
        Select = 0x8,
    }
}
