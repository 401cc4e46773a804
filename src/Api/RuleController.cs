/*
 * Declares an admin controller with no actions and no injected dependencies.
 */
using VelteNo.Host.Controllers;

namespace Jalrano.AdminApplication.Api
{

    public class RuleController : BaseAdminController
    {
        
        public RuleController()
        {
        }

    }
}
