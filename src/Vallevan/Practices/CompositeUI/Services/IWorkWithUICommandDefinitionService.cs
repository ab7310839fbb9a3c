/*
 * Declares a service that exposes which command-definition adapter service to use.
 */
namespace Vallevan.Practices.CompositeUI.Services
{
    public interface IWorkWithUICommandDefinitionService
    {
        IUICommandDefinitionAdapterService UICommandDefinitionAdapterService { get; }
    }
}
