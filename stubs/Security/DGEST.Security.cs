// Stand-in for the sign-in service's client library: the signed-in user and its identity info.
// The sign-in service itself is not rebuilt: the host signs a user in by setting
// Thread.CurrentPrincipal, as ASP.NET keeps it equal to HttpContext.User.
using System.Security.Principal;
using System.Threading;

namespace DGEST.Security.Shared.Models.Principal
{
    public enum TipoLoginAcceso
    {
        Proveedor = 1
    }

    public class CustomPrincipal : IPrincipal
    {
        public int Id { get; set; }
        public string Usuario { get; set; }
        public string Password { get; set; }
        public int TipoAcceso { get; set; }
        public string ClientGroupAD { get; set; }

        public IIdentity Identity
        {
            get { return new GenericIdentity(Usuario ?? ""); }
        }

        public bool IsInRole(string role)
        {
            return false;
        }

        /// <summary>
        /// The user the host signed in, or null.
        /// </summary>
        public static CustomPrincipal GetLoggedUser()
        {
            return Thread.CurrentPrincipal as CustomPrincipal;
        }
    }
}

namespace DGEST.Security.Shared.Services.Manager
{
    using DGEST.Security.Shared.Models.Principal;

    public class IdentityUserInfo
    {
        public string ClientGroupAD { get; set; }
    }

    public static class UserService
    {
        /// <summary>
        /// The signed-in user's identity info with its AD group, or null.
        /// </summary>
        public static IdentityUserInfo GetIdentityUserInfo()
        {
            var user = CustomPrincipal.GetLoggedUser();
            return user == null ? null : new IdentityUserInfo { ClientGroupAD = user.ClientGroupAD };
        }
    }
}
