using System.Security.Principal;

namespace Vallevan.Practices.CompositeUI.Services {
    /// <summary>
    /// Used to incorporate authorization services into modules
    /// </summary>
    public interface IAuthorizationService {
        /// <summary>
        /// Returns true if the user is authorized to perform a context
        /// </summary>
        /// <param name="principal">The users principal</param>
        /// <param name="context">The context to detect authorization for</param>
        /// <returns>true if authorized, false if unauthorized</returns>
        bool Authorize(IPrincipal principal, string context);
    }
}
