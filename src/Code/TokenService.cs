/*
 * Supplies credential tokens for service calls and the vertical id of the current user. UserToken
 * prefers the logged-in principal's user name and password and falls back to ServiceToken.
 * ServiceToken is built from the public-services user and password in app settings. UserIdVertical
 * looks up the identity user's AD group in the cached group list and returns that entry's
 * IdVertical.
 */
using DGEST.Security.Shared.Models.Principal;
using Shared.BusinessLogic.Skynet.Empresa;
using Landanor.ClasesComunes.Cache;
using DGEST.Security.Shared.Services.Manager;
using Shared.Security;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;

namespace Landanor.ClasesComunes.Code
{
    #region Clase TokenService
    public class TokenService
    {
        #region Propieadades
        /// <summary>
        /// Token del usuario actual
        /// </summary>
        public static StreamedServiceUserToken UserToken
        {
            get
            {
                CustomPrincipal logged = CustomPrincipal.GetLoggedUser();

                if (logged != null)
                    return new StreamedServiceUserToken(logged.Usuario, logged.Password);
                else
                    return ServiceToken;
            }
        }
        public static StreamedServiceUserToken ServiceToken
        {
            get
            {
                NameValueCollection appSettings = WebConfigurationManager.AppSettings;
                // Each read builds a new token from the settings, and a missing key makes ToString
                // throw on the null value.
                return new StreamedServiceUserToken(appSettings["UserServiciosWebPublicos"].ToString(), appSettings["PasswordServiciosWebPublicos"].ToString());
            }
        }
        public static int? UserIdVertical
        {
            get
            {
                // Any exception raised inside is swallowed and the property returns null, for
                // example a null list from the cache making Where throw.
                try
                {
                    var user = UserService.GetIdentityUserInfo();
                    if (user != null)
                    {
                        // Takes the first cached group whose GrupoAD equals the user's
                        // ClientGroupAD; later matches are ignored, and no match leaves infoAD
                        // null so the property returns null.
                        var infoAD = CacheManager.MemoryCache.Get<List<EntTipoAplicacionGrupoADModel>>(TipoObjetoCache.SkynetTipoAplicacionGrupoAD).Where(g => g.GrupoAD.Equals(user.ClientGroupAD)).FirstOrDefault();
                        if (infoAD != null)
                            return infoAD.IdVertical;
                    }
                }
                catch (Exception ex)
                { }
                return null;
            }
        }	 
        #endregion
    }
    #endregion
}
