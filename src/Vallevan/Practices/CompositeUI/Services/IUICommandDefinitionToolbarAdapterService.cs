namespace Vallevan.Practices.CompositeUI.Services
{
    /// <summary>
    /// Service key of the adapter that puts a form's command definitions on its toolbar.
    /// </summary>
    public interface IUICommandDefinitionToolbarAdapterService : IUICommandDefinitionAdapterService
    {
    }
}
