/*
 * Serves lists fetched from WCF services through a string-keyed Get(key, loader) overload, keyed
 * by the name of a TipoObjetoCache or TipoObjetoCacheShared value. Get maps each TipoObjetoCache
 * value to one loader wrapped in a delegate. GetBy does the same for filtered office lists, after
 * building a composite key from the type name and its filter strings. Each loader that reaches a
 * service opens its own WCFClient over NetTcpBinding, builds a request with optional filter and
 * ordering, calls the service, casts the result to the caller's T with as, and closes the client
 * in finally. The two Remove overloads drop entries either by exact type name or by every key in
 * HttpContext.Current.Cache that starts with the type name.
 */
using Landanor.ClasesComunes.Code;
using LandanorGest.Web.Common.Cache;
using LandanorGest.Web.Common.Enums;
using Generic.ModeledBusiness;
using Generic.Utiles;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Web;
using Shared.BusinessLogic.Doc;
using Shared.BusinessLogic.Nacional.Maestros;
using Shared.BusinessLogic.Nacional.Inmuebles;
using Shared.ServiceContracts.Nacional.Maestros;
using Shared.ServiceContracts.Nacional.Inmuebles;
using Shared.ServiceContracts.Doc;
using Shared.ServiceContracts.Skynet.Global;
using SharedInm = Shared.BusinessLogic.Skynet.Global;
using Shared.BusinessLogic.Nacional.Intranet;
using Shared.BusinessLogic.Nacional.Contabilidad.Proveedores;
using Shared.ServiceContracts.Nacional.Contabilidad.Proveedores;
using Shared.ServiceContracts.Nacional.Intranet;
using Shared.BusinessLogic.Portugal.Maestros;
using Shared.ServiceContracts.Portugal.Maestros;
using Shared.BusinessLogic.Skynet.Empresa;
using Shared.ServiceContracts.Skynet.Empresa;

namespace Landanor.ClasesComunes.Cache
{
    public class InMemoryCache : CacheBase
    {
        /// <summary>
        /// Takes no arguments and sets nothing; the class declares no fields of its own.
        /// </summary>
        public InMemoryCache()
        { }

        /// <summary>
        /// Uses the enum member name as the key, so TipoObjetoCache.Zona is stored and looked up as
        /// "Zona". The loader delegate runs only if the string-keyed Get invokes it. All 24 members
        /// of TipoObjetoCache have a case, so the trailing null is returned only for an integer
        /// cast to TipoObjetoCache that names no member.
        /// </summary>
        public T Get<T>(TipoObjetoCache tipo) where T : class
        {
            switch (tipo)
            {
                case TipoObjetoCache.Provincia:
                    // The anonymous delegate captures T, so the loader hands back the service
                    // result already cast to the caller's type; asking for the wrong T yields null
                    // from the as cast inside the loader.
                    return this.Get<T>(tipo.ToString(), delegate { return GetProvincias<T>(); });
                case TipoObjetoCache.Municipio:
                    return this.Get<T>(tipo.ToString(), delegate { return GetMunicipios<T>(); });
                case TipoObjetoCache.Proveedor:
                    return this.Get<T>(tipo.ToString(), delegate { return GetProveedores<T>(); });
                case TipoObjetoCache.Delegacion:
                    return this.Get<T>(tipo.ToString(), delegate { return GetDelegaciones<T>(); });
                case TipoObjetoCache.Procedencia:
                    return this.Get<T>(tipo.ToString(), delegate { return GetProcedencias<T>(); });
                case TipoObjetoCache.Territorial:
                    return this.Get<T>(tipo.ToString(), delegate { return GetTerritoriales<T>(); });
                case TipoObjetoCache.Zona:
                    return this.Get<T>(tipo.ToString(), delegate { return GetZonas<T>(); });
                case TipoObjetoCache.Oficina:
                    return this.Get<T>(tipo.ToString(), delegate { return GetOficinas<T>(); });
                case TipoObjetoCache.ProcedenciaPDG:
                    return this.Get<T>(tipo.ToString(), delegate { return GetProcedenciasPDG<T>(); });
                case TipoObjetoCache.OficinaPDG:
                    return this.Get<T>(tipo.ToString(), delegate { return GetOficinasPDG<T>(); });
                case TipoObjetoCache.Empleado:
                    return this.Get<T>(tipo.ToString(), delegate { return GetEmpleados<T>(); });
                case TipoObjetoCache.TipoImpositivo:
                    return this.Get<T>(tipo.ToString(), delegate { return GetTiposImpositivos<T>(); });
                case TipoObjetoCache.TipoDocumento:
                    return this.Get<T>(tipo.ToString(), delegate { return GetTiposDocumento<T>(); });
                case TipoObjetoCache.TipoEstadoComercial:
                    // Calling Get without this. resolves to the same string-keyed overload as the
                    // other cases, because the first argument is a string, not a TipoObjetoCache;
                    // the same holds for the Skynet and Vertical cases below.
                    return Get<T>(tipo.ToString(), delegate { return GetTipoEstadoComercial<T>(); });
                case TipoObjetoCache.SkyNetMunicipio:
                    // SkyNetMunicipio is keyed as "SkyNetMunicipio" and loaded through a different
                    // service contract, so it is a separate entry from the "Municipio" one.
                    return this.Get<T>(tipo.ToString(), delegate { return GetMunicipiosSkynet<T>(); });
                case TipoObjetoCache.EstadoGestion:
                    return this.Get<T>(tipo.ToString(), delegate { return GetEstadoGestion<T>(); });
                case TipoObjetoCache.TipoFichero:
                    return this.Get<T>(tipo.ToString(), delegate { return GetTipoFichero<T>(); });
                case TipoObjetoCache.CategoriaFichero:
                    return this.Get<T>(tipo.ToString(), delegate { return GetCategoriaFichero<T>(); });
                case TipoObjetoCache.DocCategoriaFichero:
                    return this.Get<T>(tipo.ToString(), delegate { return GetDocCategoriaFichero<T>(); });
                case TipoObjetoCache.DocSubcategoriaFichero:
                    return this.Get<T>(tipo.ToString(), delegate { return GetDocSubcategoriaFichero<T>(); });
                case TipoObjetoCache.SkynetEquivalencias:
                    return this.Get<T>(tipo.ToString(), delegate { return GetSkynetEquivalencias<T>(); });
                case TipoObjetoCache.SkynetTipoAplicacionGrupoAD:
                    return Get<T>(tipo.ToString(), delegate { return GetSkynetTipoAplicacionGrupoAD<T>(); });
                case TipoObjetoCache.Vertical:
                    return Get<T>(tipo.ToString(), delegate { return GetSkynetVertical<T>(); });
                case TipoObjetoCache.TipoEstadoGestion:
                    return this.Get<T>(tipo.ToString(), delegate { return GetTipoEstadoGestion<T>(); });
            }
            return null;
        }

        /// <summary>
        /// Only OficinasPorProcedencia is handled; any other TipoObjetoCacheShared value returns
        /// null without calling Get.
        /// </summary>
        public T GetBy<T>(TipoObjetoCacheShared tipo, List<string> filters) where T : class
        {
            // Joins the type name and each filter with ¬, so OficinasPorProcedencia with filters
            // ["12"] gives "OficinasPorProcedencia¬12", and each procedencia code gets its own
            // entry.
            var keyFilters = tipo.ToString() + "¬" + string.Join("¬", filters);
            switch (tipo)
            {
                case TipoObjetoCacheShared.OficinasPorProcedencia:
                    // The whole list shapes the key, but the loader reads only filters[0]:
                    // ["12","x"] is keyed as "OficinasPorProcedencia¬12¬x" yet queries code 12,
                    // the same data as ["12"] under a different key.
                    return Get<T>(keyFilters, delegate { return GetOficinasByProcedencia<T>(filters); });
            }

            return null;
        }

        /// <summary>
        /// Removes the single entry whose key is the exact enum name, the same key that
        /// Get(TipoObjetoCache) builds.
        /// </summary>
        public void Remove(TipoObjetoCache tipo)
        {
            this.Remove(tipo.ToString());
        }

        /// <summary>
        /// Removes every key that starts with the type name, which covers all filter combinations
        /// GetBy stored, for example both "OficinasPorProcedencia¬12" and
        /// "OficinasPorProcedencia¬7". The match is a plain prefix test, so any other key beginning
        /// with the same text goes too. Needs a current HTTP request, because it reads
        /// HttpContext.Current.
        /// </summary>
        public void Remove(TipoObjetoCacheShared tipo)
        {
            foreach (var item in HttpContext.Current.Cache)
            {
                // The ASP.NET Cache enumerates its entries as DictionaryEntry, hence the cast to
                // reach the string key.
                if (((DictionaryEntry)item).Key.ToString().StartsWith(tipo.ToString()))
                {
                    this.Remove(((DictionaryEntry)item).Key.ToString());
                }
            }
        }

        #region Recursos

        /// <summary>
        /// Fetches the Provincia list with a request that sets no filter, only ordering by Nombre.
        /// </summary>
        protected T GetProvincias<T>() where T : class
        {
            // srv starts as null so the finally block can tell whether a client was built; if the
            // WCFClient constructor throws, Close is skipped.
            WCFClient<IServiceProvincia> srv = null;
            try
            {
                srv = new WCFClient<IServiceProvincia>("Provincia", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new EntProvinciaRequest();
                rqst.OrderList.Add(rqst.Nombre);
                // Respuesta
                var result = srv.Client.Get(rqst) as T;
                return result;
            }
            catch (Exception ex)
            {
                // Rethrows to the caller; the finally block still runs as the exception leaves the
                // method.
                throw ex;
            }
            finally
            {
                // Closes the client on success and on failure; on success the return value has
                // already been computed by then.
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Same shape as GetProvincias, against the Municipio service and ordered by Nombre.
        /// </summary>
        protected T GetMunicipios<T>() where T : class
        {
            WCFClient<IServiceMunicipio> srv = null;
            try
            {
                srv = new WCFClient<IServiceMunicipio>("Municipio", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new EntMunicipioRequest();
                rqst.OrderList.Add(rqst.Nombre);
                // Respuesta
                var result = srv.Client.Get(rqst) as T;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Differs from the other loaders in three ways. It uses the NetTcpBinding_Streamed
        /// configuration, passes TokenService.ServiceToken with the request, and turns the returned
        /// stream into an object with UtilesStream.StreamToObject before the as cast.
        /// </summary>
        protected T GetProveedores<T>() where T : class
        {
            WCFClient<IServiceProveedor> srv = null;
            try
            {
                srv = new WCFClient<IServiceProveedor>("Proveedor", typeof(NetTcpBinding), "NetTcpBinding_Streamed");
                // Query
                var rqst = new EntProveedorRequest();
                // For an int-backed enum, GetHashCode returns the underlying integer, so this
                // filters on the numeric value of that TipoProveedor member.
                rqst.TipoProveedor.Value = Shared.Tipos.Maestros.TipoProveedor.Fotocasa.GetHashCode();
                rqst.OrderList.Add(rqst.Nombre);
                // Respuesta
                return UtilesStream.StreamToObject(srv.Client.Get(rqst, TokenService.ServiceToken)) as T;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Excludes the delegation whose Abreviatura equals "PT", the name of TipoDelegacion.PT,
        /// and orders the rest by Nombre.
        /// </summary>
        protected T GetDelegaciones<T>() where T : class
        {
            WCFClient<IServiceDelegacionCentralizada> srv = null;
            try
            {
                srv = new WCFClient<IServiceDelegacionCentralizada>("DelegacionCentralizada", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new EntDelegacionCentralizadaRequest();
                rqst.Abreviatura.Value = Shared.Tipos.TipoDelegacion.PT.ToString();
                // Value and NotEquals together form the condition Abreviatura <> "PT"; both must
                // be set for the exclusion to hold.
                rqst.Abreviatura.ConditionOperatorType = ConditionOperatorType.NotEquals;
                rqst.OrderList.Add(rqst.Nombre);
                // Respuesta
                var result = srv.Client.Get(rqst) as T;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Same shape as GetProvincias, against the Procedencia service and ordered by Nombre.
        /// </summary>
        protected T GetProcedencias<T>() where T : class
        {
            WCFClient<IServiceProcedencia> srv = null;
            try
            {
                srv = new WCFClient<IServiceProcedencia>("Procedencia", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new EntProcedenciaRequest();
                rqst.OrderList.Add(rqst.Nombre);
                // Respuesta
                var result = srv.Client.Get(rqst) as T;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Same shape as GetProvincias, against the ProcedenciaTerritorial service and ordered by
        /// Nombre.
        /// </summary>
        protected T GetTerritoriales<T>() where T : class
        {
            WCFClient<IServiceProcedenciaTerritorial> srv = null;
            try
            {
                srv = new WCFClient<IServiceProcedenciaTerritorial>("ProcedenciaTerritorial", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new EntProcedenciaTerritorialRequest();
                rqst.OrderList.Add(rqst.Nombre);
                // Respuesta
                var result = srv.Client.Get(rqst) as T;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Orders by Descripcion rather than Nombre; no filter is set.
        /// </summary>
        protected T GetZonas<T>() where T : class
        {
            WCFClient<IServiceZona> srv = null;
            try
            {
                srv = new WCFClient<IServiceZona>("Zona", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new EntZonaRequest();
                rqst.OrderList.Add(rqst.Descripcion);
                // Respuesta
                var result = srv.Client.Get(rqst) as T;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Calls GetWithSubItems with false instead of Get, then rewrites each office's Nombre
        /// before the cast.
        /// </summary>
        protected T GetOficinas<T>() where T : class
        {
            WCFClient<IServiceOficina> srv = null;
            try
            {
                srv = new WCFClient<IServiceOficina>("Oficina", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new EntOficinaRequest();
                rqst.OrderList.Add(rqst.Nombre);
                // Respuesta
                var respo = srv.Client.GetWithSubItems(rqst, false);
                // Mutates the returned list in place, so the value returned already carries the
                // prefix: Codigo 15 with Nombre "Centro" becomes "15-Centro". The rewrite runs
                // even when the as cast below then yields null.
                respo.ForEach(oficina => oficina.Nombre = string.Format("{0}-{1}", oficina.Codigo, oficina.Nombre));
                return respo as T;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Queries offices only when filters[0] parses as an integer greater than zero; every later
        /// filter is ignored.
        /// </summary>
        protected T GetOficinasByProcedencia<T>(List<string> filters) where T : class
        {
            WCFClient<IServiceOficina> srv = null;
            try
            {
                var intFilter = 0;
                // Example: ["12"] queries procedencia 12. Null, an empty list, "0", "-3" or "abc"
                // all take the else branch without opening a client, so srv stays null and the
                // finally block skips Close.
                if (filters != null && filters.Any() && int.TryParse(filters[0], out intFilter) && intFilter > 0)
                {
                    srv = new WCFClient<IServiceOficina>("Oficina", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                    // Query
                    var rqst = new EntOficinaRequest();
                    rqst.OrderList.Add(rqst.Nombre);
                    // The parsed code filters offices by CodigoProcedencia, on top of the Nombre
                    // ordering.
                    rqst.CodigoProcedencia.Value = intFilter;
                    // Respuesta
                    var respo = srv.Client.GetWithSubItems(rqst, false);
                    // Applies the same Codigo-Nombre rewrite as GetOficinas, so names in both
                    // lists share one format.
                    respo.ForEach(oficina => oficina.Nombre = string.Format("{0}-{1}", oficina.Codigo, oficina.Nombre));
                    return respo as T;
                }
                else
                {
                    // Returns an empty List<EntOficinaModel> instead of calling the service; the
                    // as cast still yields null if T is neither that list type nor one of its base
                    // types or interfaces.
                    return new List<Shared.BusinessLogic.Nacional.Maestros.EntOficinaModel>() as T;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Uses the ProcedenciaPDG service, passes TipoDelegacion.PT as a second argument to Get,
        /// and orders by Nombre.
        /// </summary>
        protected T GetProcedenciasPDG<T>() where T : class
        {
            WCFClient<IServiceProcedenciaPDG> srv = null;
            try
            {
                srv = new WCFClient<IServiceProcedenciaPDG>("ProcedenciaPDG", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new EntProcedenciaPDGRequest();
                rqst.OrderList.Add(rqst.Nombre);
                // Respuesta
                var result = srv.Client.Get(rqst, Shared.Tipos.TipoDelegacion.PT) as T;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Combines the PT argument of GetProcedenciasPDG with the Codigo-Nombre rewrite of
        /// GetOficinas; here the rewrite follows a plain Get rather than GetWithSubItems.
        /// </summary>
        protected T GetOficinasPDG<T>() where T : class
        {
            WCFClient<IServiceOficinaPDG> srv = null;
            try
            {
                srv = new WCFClient<IServiceOficinaPDG>("OficinaPDG", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new EntOficinaPDGRequest();
                rqst.OrderList.Add(rqst.Nombre);
                // Respuesta
                var respo = srv.Client.Get(rqst, Shared.Tipos.TipoDelegacion.PT);
                respo.ForEach(oficina => oficina.Nombre = string.Format("{0}-{1}", oficina.Codigo, oficina.Nombre));
                return respo as T;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Same shape as GetProvincias against the Empleado service, but ordered by Apellidos.
        /// </summary>
        protected T GetEmpleados<T>() where T : class
        {
            WCFClient<IServiceEmpleado> srv = null;
            try
            {
                srv = new WCFClient<IServiceEmpleado>("Empleado", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new EntEmpleadoRequest();
                rqst.OrderList.Add(rqst.Apellidos);
                // Respuesta
                var result = srv.Client.Get(rqst) as T;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Excludes rows whose Codigo600 equals "MANU" and sets no ordering; GetWithSubItems is
        /// called with two true flags, unlike the single false flag in the office loaders.
        /// </summary>
        protected T GetTiposImpositivos<T>() where T : class
        {
            WCFClient<IServiceTipoImpositivo> srv = null;
            try
            {
                srv = new WCFClient<IServiceTipoImpositivo>("TipoImpositivo", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new EntTipoImpositivoRequest();
                rqst.Codigo600.ConditionOperatorType = ConditionOperatorType.NotEquals;
                rqst.Codigo600.Value = "MANU";
                // Respuesta
                var result = srv.Client.GetWithSubItems(rqst, true, true) as T;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Sends an empty request with no filter and no ordering, so the list comes back in
        /// whatever order the service returns; the loaders for the remaining types down to
        /// GetTipoEstadoGestion follow this same pattern.
        /// </summary>
        protected T GetTiposDocumento<T>() where T : class
        {
            WCFClient<IServiceTipoDocumento> srv = null;
            try
            {
                srv = new WCFClient<IServiceTipoDocumento>("TipoDocumento", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new EntTipoDocumentoRequest();
                // Respuesta
                var result = srv.Client.Get(rqst) as T;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Private, unlike the other loaders, so a derived class reaches this list only through
        /// Get(TipoObjetoCache.TipoEstadoComercial); the request is empty.
        /// </summary>
        private T GetTipoEstadoComercial<T>() where T : class
        {
            WCFClient<IServiceTipoEstadoComercial> srv = null;
            try
            {
                srv = new WCFClient<IServiceTipoEstadoComercial>("TipoEstadoComercial", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new EntTipoEstadoComercialRequest();
                // Respuesta
                var result = srv.Client.Get(rqst) as T;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Uses the IServiceMunicipio contract from the DGEST Skynet namespace and the SharedInm
        /// request type, both distinct from those in GetMunicipios, ordered by Nombre.
        /// </summary>
        protected T GetMunicipiosSkynet<T>() where T : class
        {
            WCFClient<DGEST.Shared.ServiceContracts.Skynet.Global.IServiceMunicipio> srv = null;
            try
            {
                srv = new WCFClient<DGEST.Shared.ServiceContracts.Skynet.Global.IServiceMunicipio>("SkyNetMunicipio", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new SharedInm.EntMunicipioRequest();
                rqst.OrderList.Add(rqst.Nombre);
                // Respuesta
                var result = srv.Client.Get(rqst) as T;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Returns the cast result directly instead of through a local; otherwise the same as the
        /// other unfiltered loaders.
        /// </summary>
        protected T GetEstadoGestion<T>() where T : class
        {
            WCFClient<IServiceEstadoGestion> srv = null;
            try
            {
                srv = new WCFClient<IServiceEstadoGestion>("EstadoGestion", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new EntEstadoGestionRequest();
                // Respuesta
                return srv.Client.Get(rqst) as T;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Fetches the TipoFichero list with an empty request.
        /// </summary>
        protected T GetTipoFichero<T>() where T : class
        {
            WCFClient<IServiceTipoFichero> srv = null;
            try
            {
                srv = new WCFClient<IServiceTipoFichero>("TipoFichero", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new EntTipoFicheroRequest();
                // Respuesta
                var result = srv.Client.Get(rqst) as T;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Reached from TipoObjetoCache.CategoriaFichero but calls the ProcedenciaCategoriaFichero
        /// service, whereas GetDocCategoriaFichero calls the DocCategoria service.
        /// </summary>
        protected T GetCategoriaFichero<T>() where T : class
        {
            WCFClient<IServiceProcedenciaCategoriaFichero> srv = null;
            try
            {
                srv = new WCFClient<IServiceProcedenciaCategoriaFichero>("ProcedenciaCategoriaFichero", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new EntProcedenciaCategoriaFicheroRequest();
                // Respuesta
                var result = srv.Client.Get(rqst) as T;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Fetches from the DocCategoria service with an empty EntCategoriaRequest; it is keyed as
        /// "DocCategoriaFichero".
        /// </summary>
        protected T GetDocCategoriaFichero<T>() where T : class
        {
            WCFClient<IServiceCategoria> srv = null;
            try
            {
                srv = new WCFClient<IServiceCategoria>("DocCategoria", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new EntCategoriaRequest();
                // Respuesta
                var result = srv.Client.Get(rqst) as T;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Fetches from the DocSubcategoria service with an empty request; it is keyed as
        /// "DocSubcategoriaFichero".
        /// </summary>
        protected T GetDocSubcategoriaFichero<T>() where T : class
        {
            WCFClient<IServiceSubcategoria> srv = null;
            try
            {
                srv = new WCFClient<IServiceSubcategoria>("DocSubcategoria", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new EntSubcategoriaRequest();
                // Respuesta
                var result = srv.Client.Get(rqst) as T;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Builds its request from the SharedInm alias, the same namespace as the Skynet municipio
        /// request.
        /// </summary>
        protected T GetSkynetEquivalencias<T>() where T : class
        {
            WCFClient<IServiceEquivalencia> srv = null;
            try
            {
                srv = new WCFClient<IServiceEquivalencia>("SkynetEquivalencia", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new SharedInm.EntEquivalenciaRequest();
                // Respuesta
                var result = srv.Client.Get(rqst) as T;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Names the contract by its full DGEST path for both the declaration and the constructor;
        /// the request is empty.
        /// </summary>
        protected T GetSkynetTipoAplicacionGrupoAD<T>() where T : class
        {
            WCFClient<DGEST.Shared.ServiceContracts.Skynet.Empresa.IServiceTipoAplicacionGrupoAD> srv = null;
            try
            {
                srv = new WCFClient<DGEST.Shared.ServiceContracts.Skynet.Empresa.IServiceTipoAplicacionGrupoAD>("SkynetTipoAplicacionGrupoAD", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new EntTipoAplicacionGrupoADRequest();
                // Respuesta
                var result = srv.Client.Get(rqst) as T;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// Reached from TipoObjetoCache.Vertical, so its entry is keyed as "Vertical", not by the
        /// service name "SkynetVertical".
        /// </summary>
        protected T GetSkynetVertical<T>() where T : class
        {
            WCFClient<IServiceVertical> srv = null;
            try
            {
                srv = new WCFClient<IServiceVertical>("SkynetVertical", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new EntVerticalRequest();
                // Respuesta
                var result = srv.Client.Get(rqst) as T;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }

        /// <summary>
        /// srv is declared with the imported IServiceTipoEstadoGestion and assigned a client built
        /// on the fully qualified Shared.ServiceContracts.Nacional.Inmuebles one; the assignment
        /// compiles only because both names resolve to the same type.
        /// </summary>
        protected T GetTipoEstadoGestion<T>() where T : class
        {
            WCFClient<IServiceTipoEstadoGestion> srv = null;
            try
            {
                srv = new WCFClient<Shared.ServiceContracts.Nacional.Inmuebles.IServiceTipoEstadoGestion>("TipoEstadoGestion", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                // Query
                var rqst = new EntTipoEstadoGestionRequest();
                // Respuesta
                var result = srv.Client.Get(rqst) as T;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (srv != null)
                    srv.Close();
            }
        }
        #endregion
    }
}
