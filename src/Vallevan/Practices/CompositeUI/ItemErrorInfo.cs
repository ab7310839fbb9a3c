namespace Vallevan.Practices.CompositeUI
{
    /// <summary>
    /// Held by ValleVanSmartPartInfo for a view; it has no members of its own.
    /// </summary>
    public class ItemErrorInfo
    {
    }
}
