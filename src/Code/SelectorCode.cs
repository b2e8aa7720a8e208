/*
 * Runs the lookups behind modal selector searches. The filter names a search type as text, which
 * is parsed to Shared.Tipos.TipoBusqueda and routed through a switch. The matching case builds a
 * service-specific request, opens a WCFClient for that contract, calls it and projects the rows.
 * DoBusqueda fills requests by hand from Id, Nombre and the prefilters decoded by
 * ObtenerPrefiltros, returns ModalKeyValue items and may change the filter it receives.
 * DoBusquedaExtendido fills requests through FillFilter's reflection copy of filtro.Filtros and
 * returns one string dictionary per row. Both methods keep the one client they open in wcfClient
 * and close it in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.ServiceModel;
using DiagonalGest.Web.Common.Models.Base.Filters;
using DGEST.Shared;
using Shared.ServiceContracts.Nacional.Inmuebles;
using Shared.ServiceContracts.Nacional.Maestros;
using Shared.ServiceContracts.Nacional.RecuperacionPosesion;
using Shared.ServiceContracts.Nacional.Tramitaciones;
using Shared.BusinessLogic.Nacional.Maestros;
using Shared.BusinessLogic.Nacional.RecuperacionPosesion;
using Shared.BusinessLogic.Nacional.Inmuebles;
using Shared.BusinessLogic.Nacional.Tramitaciones;
using Shared.BusinessLogic.Skynet.Global;
using Shared.BusinessLogic.Skynet.Empresa;

namespace Landanor.ClasesComunes.Code
{
    /// <summary>
    /// Declares no fields, so nothing carries over between calls; every search case opens, uses and
    /// closes its own client within a single method call.
    /// </summary>
    public class SelectorCode
    {
        /// <summary>
        /// Returns the key/name rows for the search named in filtro.TipoBusqueda, or null when the
        /// parsed type has no case here. It also writes back into filtro. Cases that filter by
        /// numeric code clear an Id that is not an integer. Cases with a secondary column set
        /// MostrarColumnaSecundaria to true. Callers should read filtro again after the call.
        /// </summary>
        public IEnumerable<DiagonalGest.Web.Common.Models.Base.ModalKeyValue> DoBusqueda(ModalKeyValueFilter filtro)
        {
            // Typed as ICommunicationObject so the finally block can close whichever contract
            // client the chosen case opened. It stays null until a case creates one, so finally
            // closes nothing when parsing throws or the default branch is taken.
            ICommunicationObject wcfClient = null;
            try
            {
                // Decoded once before the switch, whatever the case. It is null when
                // ValoresPreFiltro is empty or cannot be decoded, so cases test it for null before
                // reading keys. Some cases fall back to the raw ValoresPreFiltro text when it is
                // null.
                Dictionary<string, object> prefiltros = ObtenerPrefiltros(filtro.ValoresPreFiltro);
                // Enum.Parse is case-sensitive and accepts either a member name or its numeric
                // text. An unknown name throws ArgumentException inside the try, before any client
                // exists, and leaves the method through the catch.
                switch (((Shared.Tipos.TipoBusqueda)Enum.Parse(typeof(Shared.Tipos.TipoBusqueda), filtro.TipoBusqueda)))
                {
                    #region Nacional

                    // General    
                    case Shared.Tipos.TipoBusqueda.NacionalProcedencia:
                        {
                            // The request starts without criteria; this case sets only the numeric
                            // code, the name and the name's match operator on it.
                            EntProcedenciaRequest clientFilterProcedencia = new EntProcedenciaRequest();
                            WCFClient<IServiceProcedencia> serviceConns = new WCFClient<IServiceProcedencia>("Procedencia", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                            // Registered before any service call, so the finally block still
                            // closes this client if Get throws.
                            wcfClient = serviceConns;
                            if (filtro.Id.Length > 0)
                            {
                                int filtrarpor = 0;
                                // The code filter applies only when Id parses as an int. "15" sets
                                // Codigo to 15. "15a" or "abc" leaves Codigo unset and blanks
                                // filtro.Id, so the caller's filter no longer carries that text.
                                // An empty Id skips both branches.
                                if (int.TryParse(filtro.Id, out filtrarpor)) 
                                {
                                    clientFilterProcedencia.Codigo.Value = filtrarpor;
                                }
                                else 
                                {
                                    //Hay que limpiar id porque viene con texto
                                    filtro.Id = "";
                                }                                
                            }                                                        
                            // Name is sent as a Contains condition rather than an equality, and
                            // the typed text goes in unchanged, empty included.
                            clientFilterProcedencia.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                            clientFilterProcedencia.Nombre.Value = filtro.Nombre;
                            // Get runs here, before return; only the Select projection is deferred
                            // and runs when the caller enumerates, after finally has closed the
                            // client, working on the rows Get already returned. This case alone
                            // also fills Data with two entries keyed "Codigo" and "Nombre", so the
                            // selector can read the chosen row's fields by name.
                            var data = serviceConns.Client.Get(clientFilterProcedencia).Select(c => new DiagonalGest.Web.Common.Models.Base.ModalKeyValue
                            {
                            Id = c.Codigo.ToString(),
                            Nombre = c.Nombre,
                            Data = new List<DiagonalGest.Web.Common.Models.Base.ModalKeyValue>
                                {
                                    new DiagonalGest.Web.Common.Models.Base.ModalKeyValue { Id = "Codigo", Nombre = c.Codigo.ToString() },
                                    new DiagonalGest.Web.Common.Models.Base.ModalKeyValue { Id = "Nombre", Nombre = c.Nombre },
                                }
                            });
                            return data;
                        }
                    case Shared.Tipos.TipoBusqueda.NacionalProcedenciaByRol:
                        // All switch sections share one declaration space, so each case names its
                        // request and client differently; filtrarpor can repeat because it lives
                        // inside an inner block. This case builds the same code/name filter as the
                        // one above but calls GetByRol, and its rows carry no Data list.
                        EntProcedenciaRequest clientFilter = new EntProcedenciaRequest();
                        WCFClient<IServiceProcedencia> service = new WCFClient<IServiceProcedencia>("Procedencia", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = service;
                        // Same integer rule as above: a non-numeric Id is cleared on the caller's
                        // filter instead of being sent.
                        if (filtro.Id.Length > 0)
                        {
                            int filtrarpor = 0;
                            if (int.TryParse(filtro.Id, out filtrarpor))
                            {
                                clientFilter.Codigo.Value = filtrarpor;
                            }
                            else
                            {
                                //Hay que limpiar id porque viene con texto
                                filtro.Id = "";
                            }
                        }
                        clientFilter.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilter.Nombre.Value = filtro.Nombre;

                        // Only Codigo and Nombre of each returned row reach the selector.
                        var data2 = service.Client.GetByRol(clientFilter).Select(c => new DiagonalGest.Web.Common.Models.Base.ModalKeyValue
                        {
                            Id = c.Codigo.ToString(),
                            Nombre = c.Nombre
                        });
                        return data2;

                    // Activity lookup by integer code and name, with the same parsing and clearing
                    // of filtro.Id as the origin cases.
                    case Shared.Tipos.TipoBusqueda.NacionalActividad:
                        EntActividadRequest clientFilterAct = new EntActividadRequest();
                        WCFClient<IServiceActividad> serviceActi = new WCFClient<IServiceActividad>("Actividad", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceActi;
                        if (filtro.Id.Length > 0)
                        {
                            int filtrarpor = 0;
                            if (int.TryParse(filtro.Id, out filtrarpor))
                            {
                                clientFilterAct.Codigo.Value = filtrarpor;
                            }
                            else
                            {
                                //Hay que limpiar id porque viene con texto
                                filtro.Id = "";
                            }
                        }
                        clientFilterAct.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterAct.Nombre.Value = filtro.Nombre;
                        var dataAct = serviceActi.Client.Get(clientFilterAct).Select(c => new DiagonalGest.Web.Common.Models.Base.ModalKeyValue
                        {
                            Id = c.Codigo.ToString(),
                            Nombre = c.Nombre
                        });
                        return dataAct;
                    case Shared.Tipos.TipoBusqueda.NacionalEmpresa:
                        // Company lookup by integer code and name; besides the usual code parsing,
                        // ValoresPreFiltro here acts only as a flag, as the next check shows.
                        EntEmpresaRequest clientFilterEmp = new EntEmpresaRequest();
                        WCFClient<IServiceEmpresa> serviceEmp = new WCFClient<IServiceEmpresa>("Empresa", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceEmp;
                        if (filtro.Id.Length > 0)
                        {
                            int filtrarpor = 0;
                            if (int.TryParse(filtro.Id, out filtrarpor))
                            {
                                clientFilterEmp.Codigo.Value = filtrarpor;
                            }
                            else
                            {
                                //Hay que limpiar id porque viene con texto
                                filtro.Id = "";
                            }
                        }
                        clientFilterEmp.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterEmp.Nombre.Value = filtro.Nombre;
                        // Any non-empty ValoresPreFiltro, whatever its content, restricts the
                        // search to CodigoGrupo 1. The decoded prefilter dictionary is not read in
                        // this case.
                        if (filtro.ValoresPreFiltro.Length > 0)
                        {
                            clientFilterEmp.CodigoGrupo.Value = 1;
                        }
                        var dataEmp = serviceEmp.Client.Get(clientFilterEmp).Select(c => new DiagonalGest.Web.Common.Models.Base.ModalKeyValue
                        {
                            Id = c.Codigo.ToString(),
                            Nombre = c.Nombre
                        });
                        return dataEmp;
                    case Shared.Tipos.TipoBusqueda.NacionalOficina:
                        // Office lookup. Unlike the numeric-code cases, Id is passed as text with
                        // a Contains condition, so a partial code such as "12" is neither parsed
                        // nor cleared.
                        EntOficinaRequest clientFilterOfi = new EntOficinaRequest();
                        WCFClient<IServiceOficina> serviceOfi = new WCFClient<IServiceOficina>("Oficina", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceOfi;
                        // Only CodigoProcedencia is read from the prefilters. Its value goes
                        // through ToString, so a JSON number 7 is sent as "7".
                        if (prefiltros != null && prefiltros.Count > 0 && prefiltros.ContainsKey("CodigoProcedencia"))
                        {
                            clientFilterOfi.CodigoProcedencia.Value = prefiltros["CodigoProcedencia"].ToString();
                        }
                        clientFilterOfi.Codigo.Value = filtro.Id;
                        clientFilterOfi.Codigo.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterOfi.Nombre.Value = filtro.Nombre;
                        clientFilterOfi.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        // Set on the caller's filter so the view shows ColumnaSecundaria, which
                        // here holds each office's NombreProcedencia.
                        filtro.MostrarColumnaSecundaria = true;
                        var dataOfi = serviceOfi.Client.Get(clientFilterOfi).Select(c => new DiagonalGest.Web.Common.Models.Base.ModalKeyValue
                        {
                            Id = c.Codigo.ToString(),
                            Nombre = c.Nombre,
                            ColumnaSecundaria = c.NombreProcedencia
                        });
                        return dataOfi;
                    // Both enum members share this body. The request type is fully qualified
                    // because the imported Skynet.Global namespace also declares an
                    // EntProvinciaRequest.
                    case Shared.Tipos.TipoBusqueda.Provincias:
                    case Shared.Tipos.TipoBusqueda.NacionalProvincia:
                        Shared.BusinessLogic.Nacional.Maestros.EntProvinciaRequest clientFilterPro = new Shared.BusinessLogic.Nacional.Maestros.EntProvinciaRequest();
                        WCFClient<IServiceProvincia> serviceProv = new WCFClient<IServiceProvincia>("Provincia", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceProv;
                        if (filtro.Id.Length > 0)
                        {
                            int filtrarpor = 0;
                            if (int.TryParse(filtro.Id, out filtrarpor))
                            {
                                clientFilterPro.Codigo.Value = filtrarpor;
                            }
                            else
                            {
                                //Hay que limpiar id porque viene con texto
                                filtro.Id = "";
                            }
                        }
                        clientFilterPro.Nombre.Value = filtro.Nombre;
                        clientFilterPro.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        // Prefilters apply only when ValoresPreFiltro is non-empty and decoded to
                        // a non-empty dictionary. Each key present is copied on its own, so a
                        // dictionary holding only CodigoPais narrows by country alone and leaves
                        // the other codes unset.
                        if (filtro.ValoresPreFiltro.Length > 0 && prefiltros != null && prefiltros.Count > 0)
                        {
                            // Keys are matched exactly as written, so the sender must use these
                            // spellings and casings; an unknown key is simply not applied.
                            if (prefiltros.ContainsKey("CodigoComunidadAutonoma"))
                            {
                                clientFilterPro.CodigoComunidadAutonoma.Value = prefiltros["CodigoComunidadAutonoma"].ToString();
                            }
                            if (prefiltros.ContainsKey("CodigoINEPais"))
                            {
                                clientFilterPro.CodigoINEPais.Value = prefiltros["CodigoINEPais"].ToString();
                            }
                            if (prefiltros.ContainsKey("CodigoPais"))
                            {
                                clientFilterPro.CodigoPais.Value = prefiltros["CodigoPais"].ToString();
                            }
                            if (prefiltros.ContainsKey("CodigoINEComunidadAutonoma"))
                            {
                                clientFilterPro.CodigoINEComunidadAutonoma.Value = prefiltros["CodigoINEComunidadAutonoma"].ToString();
                            }
                            if (prefiltros.ContainsKey("CodigoINE"))
                            {
                                clientFilterPro.CodigoINE.Value = prefiltros["CodigoINE"].ToString();
                            }
                        }
                        var dataProv = serviceProv.Client.Get(clientFilterPro).Select(c => new DiagonalGest.Web.Common.Models.Base.ModalKeyValue
                        {
                            Id = c.Codigo.ToString(),
                            Nombre = c.Nombre
                        });
                        return dataProv;
                    case Shared.Tipos.TipoBusqueda.Municipios:
                    // Municipality lookup. No code is taken from Id, only the name plus whatever
                    // location prefilters decoded. The request type is fully qualified for the
                    // same reason as the province case.
                    case Shared.Tipos.TipoBusqueda.NacionalMunicipio:
                        Shared.BusinessLogic.Nacional.Maestros.EntMunicipioRequest clientFilterMun = new Shared.BusinessLogic.Nacional.Maestros.EntMunicipioRequest();
                        WCFClient<IServiceMunicipio> serviceMun = new WCFClient<IServiceMunicipio>("Municipio", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceMun;
                        clientFilterMun.Nombre.Value = filtro.Nombre;
                        clientFilterMun.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;

                        if (prefiltros != null && prefiltros.Count > 0) //Se aplican prefiltros siempre
                        {
                            // Unlike the province case, this block does not require
                            // ValoresPreFiltro to be non-empty beyond decoding. It also spells
                            // "CodigoIneProvincia" with a casing that differs from the
                            // "CodigoINE..." keys, and the lookup uses that exact spelling.
                            if (prefiltros.ContainsKey("CodigoINEComunidadAutonoma"))
                            {
                                clientFilterMun.CodigoINEComunidadAutonoma.Value = prefiltros["CodigoINEComunidadAutonoma"].ToString();
                            }
                            if (prefiltros.ContainsKey("CodigoProvincia"))
                            {
                                clientFilterMun.CodigoProvincia.Value = prefiltros["CodigoProvincia"].ToString();
                            }
                            if (prefiltros.ContainsKey("CodigoIneProvincia"))
                            {
                                clientFilterMun.CodigoIneProvincia.Value = prefiltros["CodigoIneProvincia"].ToString();
                            }
                        }
                        // TopQuery is set to 500 here and in the Persona and service-group cases;
                        // the other DoBusqueda cases leave it as the request created it.
                        clientFilterMun.TopQuery = 500;
                        var dataMun = serviceMun.Client.Get(clientFilterMun).Select(c => new DiagonalGest.Web.Common.Models.Base.ModalKeyValue
                        {
                            Id = c.Codigo.ToString(),
                            Nombre = c.Nombre
                        });
                        return dataMun;

                    case Shared.Tipos.TipoBusqueda.NacionalTipoGrupoServicioProcedencia:
                        // Service lookup by group and origin. Unlike most cases, it uses the
                        // streamed binding configuration and passes TokenService.UserToken to Get.
                        EntGrupoServicioProcedenciaRequest clientFilterGSP = new EntGrupoServicioProcedenciaRequest();
                        WCFClient<IServiceGrupoServicioProcedencia> serviceGrupoServicioProcedencia = new WCFClient<IServiceGrupoServicioProcedencia>("GrupoServicioProcedencia", typeof(NetTcpBinding), "NetTcpBinding_Streamed");
                        wcfClient = serviceGrupoServicioProcedencia;

                        // The origin filter depends on whether a user is logged in, as traced in
                        // the two blocks below.
                        var user = DGEST.Security.Shared.Models.Principal.CustomPrincipal.GetLoggedUser();

                        if (user == null)
                        {
                            // Without a logged-in user, a value containing '#' anywhere has its
                            // first two characters dropped, so "x#15" becomes "15". With no '#',
                            // the origin defaults to TipoProcedencia.Transicion, and the next
                            // block may replace it.
                            if (filtro.ValoresPreFiltro.Contains("#"))
                                clientFilterGSP.CodigoProcedencia.Value = filtro.ValoresPreFiltro.Substring(2);
                            else
                                clientFilterGSP.CodigoProcedencia.Value = (int)Shared.Tipos.TipoProcedencia.Transicion;
                        }

                        // A non-empty ValoresPreFiltro without '#' (any, for a logged-in user) is
                        // taken whole as the origin, replacing the one set above.
                        if (filtro.ValoresPreFiltro != null && filtro.ValoresPreFiltro != string.Empty && (user != null || !filtro.ValoresPreFiltro.Contains("#")))
                        {
                            // Outcomes: no user with "x#15" keeps "15"; no user with "" keeps
                            // Transicion; no user with "9" ends as "9". A logged-in user with a
                            // non-empty value gets it whole, so "x#15" stays "x#15". A logged-in
                            // user with an empty value gets no origin filter at all.
                            clientFilterGSP.CodigoProcedencia.Value = filtro.ValoresPreFiltro;
                        }

                        // The typed text is matched against Servicio by containment; this case
                        // ignores filtro.Id.
                        clientFilterGSP.Servicio.Value = filtro.Nombre;
                        clientFilterGSP.Servicio.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;

                        // These lines set only display metadata on the request fields. Procedencia
                        // is hidden; Grupo and Servicio are shown with widths 180 and 220.
                        clientFilterGSP.Grupo.ColumnIsVisible = true;
                        clientFilterGSP.Grupo.ColumnWidth = 180;
                        clientFilterGSP.Procedencia.ColumnIsVisible = false;
                        clientFilterGSP.Procedencia.ColumnWidth = 200;
                        clientFilterGSP.Servicio.ColumnIsVisible = true;
                        clientFilterGSP.Servicio.ColumnWidth = 220;
                        clientFilterGSP.TopQuery= 500;

                        // Rows expose Servicio as Nombre and Codigo as Id; group and origin are
                        // not copied into the result.
                        var dataGSP = serviceGrupoServicioProcedencia.Client.Get(clientFilterGSP, TokenService.UserToken).Select(c => new DiagonalGest.Web.Common.Models.Base.ModalKeyValue
                        {
                            Id = c.Codigo.ToString(),
                            Nombre = c.Servicio
                        });
                        return dataGSP;
                    
                    //Se añade filtrado por prefiltros ya que hay un campo que no es la procedencia seleccionada sino el servicio
                    case Shared.Tipos.TipoBusqueda.NacionalTipoEstadoGestion:
                        // Management-state lookup. With decoded prefilters, the origin, service,
                        // code and state names come from the dictionary. Without them, a non-empty
                        // ValoresPreFiltro is taken raw as CodigoServicio. That fallback also
                        // applies when the value was present but could not be decoded.
                        EntEstadoGestionRequest clientFilterEGestions = new EntEstadoGestionRequest();
                        WCFClient<IServiceEstadoGestion> serviceEstadoGestion = new WCFClient<IServiceEstadoGestion>("EstadoGestion", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceEstadoGestion;
                        // Only this branch reads the dictionary; each key is copied independently
                        // and only when present.
                        if (prefiltros != null && prefiltros.Count > 0)
                        {
                            if (prefiltros != null && prefiltros.Count > 0 && prefiltros.ContainsKey("CodigoProcedencia"))
                            {
                                clientFilterEGestions.CodigoProcedencia.Value = prefiltros["CodigoProcedencia"].ToString();
                            }
                            if (prefiltros != null && prefiltros.Count > 0 && prefiltros.ContainsKey("CodigoServicio"))
                            {
                                clientFilterEGestions.CodigoServicio.Value = prefiltros["CodigoServicio"].ToString();                                
                            }
                            if (prefiltros != null && prefiltros.Count > 0 && prefiltros.ContainsKey("Codigo"))
                            {
                                clientFilterEGestions.Codigo.Value = prefiltros["Codigo"].ToString();
                            }
                            // Holds the state names to filter by, either one name or several
                            // joined with ';'. It starts empty, so no Nombre prefilter means no
                            // name restriction unless the tutor rule below adds one.
                            string strEstadosAux = "";
                            if (prefiltros != null && prefiltros.Count > 0 && prefiltros.ContainsKey("Nombre"))
                            {
                                strEstadosAux = prefiltros["Nombre"].ToString();
                            }
                            //Anyadimos un condicional adicional para poder crear sustituciones de estado gestion en excepciones en el flujo de trabajo
                            if(prefiltros.ContainsKey("UsuarioEsTutor") &&
                               prefiltros["UsuarioEsTutor"].ToString().ToUpperInvariant().Equals("FALSE"))
                            {
                                
                                //Caso: Activo ilocalizable, usuario no es tutor entonces el estado gestion "Activo ilocalizable" estara disponible para utilizar
                                if(clientFilterEGestions.CodigoProcedencia.Value.ToString() == ((int)Shared.Tipos.TipoProcedencia.Transicion).ToString() && 
                                   prefiltros.ContainsKey("Servicio") )
                                {
                                    // "Activo Ilocalizable" is added only when three conditions
                                    // hold. UsuarioEsTutor must be "false" in any casing. The
                                    // origin, rendered as text, must equal the integer of
                                    // TipoProcedencia.Transicion. Servicio must match one of the
                                    // two service names, ignoring case. A "true" flag or a missing
                                    // key skips the rule.
                                    if (prefiltros["Servicio"].ToString().ToUpperInvariant().Equals("INFORME DEUDOR HIPOTECARIO") || 
                                        prefiltros["Servicio"].ToString().ToUpperInvariant().Equals("INFORME DEUDOR HIPOTECARIO JUDICIALIZADO"))
                                    {
                                        string strActivoIlocalizable = "Activo Ilocalizable";
                                        if (!string.IsNullOrEmpty(strEstadosAux))
                                        {
                                            // Appends with ';'. A Nombre prefilter "Pendiente"
                                            // becomes "Pendiente;Activo Ilocalizable", which the
                                            // next step splits into two values. With no Nombre
                                            // prefilter, the added state is used alone as a single
                                            // name.
                                            strEstadosAux = string.Format("{0};{1}", strEstadosAux, strActivoIlocalizable);
                                        }
                                        else
                                        {
                                            strEstadosAux = strActivoIlocalizable;
                                        }
                                    }
                                }                                
                            }
                            // A ';' list goes into Nombre.Values as separate entries: "A;B;C" adds
                            // three values and leaves Nombre.Value unassigned. A single name is
                            // set as Value without a Contains operator, so it keeps the field's
                            // own operator.
                            if (!string.IsNullOrEmpty(strEstadosAux) && strEstadosAux.Contains(';'))
                            {
                                //Caso estados pero normales o encadenados con punoto y coma de forma genérica
                                clientFilterEGestions.Nombre.Values.AddRange(strEstadosAux.Split(';'));
                            }
                            else if(!string.IsNullOrEmpty(strEstadosAux))
                            {
                                //caso de un estado normal
                                clientFilterEGestions.Nombre.Value = strEstadosAux;
                            }
                        }
                        else
                        {
                            // Reached only when prefilters are null or empty. Here the whole
                            // ValoresPreFiltro string is trusted to be a service code as typed.
                            if (!string.IsNullOrEmpty(filtro.ValoresPreFiltro))
                            {
                                clientFilterEGestions.CodigoServicio.Value = filtro.ValoresPreFiltro;
                            }
                        }                        
                        // The typed search text is used only when no single state name was set
                        // from prefilters; it then goes in with Contains. In the ';' list case,
                        // Nombre.Value was not assigned, so this test reads whatever Value the
                        // request already held.
                        if (string.IsNullOrEmpty(clientFilterEGestions.Nombre.Value.ToString()))
                        {
                            clientFilterEGestions.Nombre.Value = filtro.Nombre;
                            clientFilterEGestions.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        }
                        // Display metadata only: Nombre is shown at width 250. The projection
                        // fills ColumnaSecundaria with the row's Procedencia, and this case leaves
                        // MostrarColumnaSecundaria unchanged.
                        clientFilterEGestions.Nombre.ColumnIsVisible = true;
                        clientFilterEGestions.Nombre.ColumnWidth = 250;

                        var dataEGestions = serviceEstadoGestion.Client.Get(clientFilterEGestions).Select(c => new DiagonalGest.Web.Common.Models.Base.ModalKeyValue
                        {
                            Id = c.Codigo.ToString(),
                            Nombre = c.Nombre,
                            ColumnaSecundaria = c.Procedencia
                        });
                        return dataEGestions;
                    //Inmuebles
                    case Shared.Tipos.TipoBusqueda.NacionalTipoPedido:
                        // Order-type lookup. With decoded prefilters, the origin comes from the
                        // CodigoProcedencia key, and a dictionary without that key sets no origin.
                        // Otherwise the raw ValoresPreFiltro text is used as the origin.
                        EntTipoPedidoRequest clientFilterTiPe = new EntTipoPedidoRequest();
                        WCFClient<IServiceTipoPedido> serviceTipoPedido = new WCFClient<IServiceTipoPedido>("TipoPedido", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceTipoPedido;

                        if (prefiltros != null && prefiltros.Count > 0)
                        {
                            if (prefiltros != null && prefiltros.Count > 0 && prefiltros.ContainsKey("CodigoProcedencia"))
                            {
                                clientFilterTiPe.CodigoProcedencia.Value = prefiltros["CodigoProcedencia"].ToString();
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(filtro.ValoresPreFiltro))
                            {
                                clientFilterTiPe.CodigoProcedencia.Value = filtro.ValoresPreFiltro;
                            }
                        }
                        // The typed text matches Nombre by containment, shown at width 250, with
                        // the row's Procedencia as secondary value.
                        clientFilterTiPe.Nombre.Value = filtro.Nombre;
                        clientFilterTiPe.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterTiPe.Nombre.ColumnIsVisible = true;
                        clientFilterTiPe.Nombre.ColumnWidth = 250;
                        var dataTiPe = serviceTipoPedido.Client.Get(clientFilterTiPe).Select(c => new DiagonalGest.Web.Common.Models.Base.ModalKeyValue
                        {
                            Id = c.Codigo.ToString(),
                            Nombre = c.Nombre,
                            ColumnaSecundaria = c.Procedencia
                        });
                        return dataTiPe;
                    case Shared.Tipos.TipoBusqueda.NacionalProcedenciaSituacionPosesoria:
                        // Possession situation per origin. filtro.Id is sent as text matched by
                        // containment against Procedencia rather than parsed as a code, and Nombre
                        // is matched against SituacionPosesoria. A CodigoProcedencia prefilter,
                        // when present, pins the origin code on top of that.
                        EntProcedenciaSituacionPosesoriaRequest clientFilterProcSitPos = new EntProcedenciaSituacionPosesoriaRequest();
                        WCFClient<IServiceProcedenciaSituacionPosesoria> serviceProcSitPos = new WCFClient<IServiceProcedenciaSituacionPosesoria>("ProcedenciaSituacionPosesoria", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceProcSitPos;
                        clientFilterProcSitPos.Procedencia.Value = filtro.Id;
                        clientFilterProcSitPos.Procedencia.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterProcSitPos.SituacionPosesoria.Value = filtro.Nombre;  
                        clientFilterProcSitPos.SituacionPosesoria.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        if (prefiltros != null && prefiltros.Count > 0 && prefiltros.ContainsKey("CodigoProcedencia"))
                        {
                            clientFilterProcSitPos.CodigoProcedencia.Value = prefiltros["CodigoProcedencia"].ToString();
                        }
                        // Shows each row's Procedencia next to the situation name.
                        filtro.MostrarColumnaSecundaria = true;
                        
                        var dataProSitPos = serviceProcSitPos.Client.Get(clientFilterProcSitPos).Select(c => new DiagonalGest.Web.Common.Models.Base.ModalKeyValue
                        {
                            Id = c.Codigo.ToString(),
                            Nombre = c.SituacionPosesoria,
                            ColumnaSecundaria = c.Procedencia
                        });
                        return dataProSitPos;
                    case Shared.Tipos.TipoBusqueda.NacionalProcedenciaRecuperacionTipoFinca:
                        // Same shape as the case above for property types per origin: Id is
                        // contains-matched on Procedencia, Nombre on TipoFinca, and the prefilter
                        // pins the origin code.
                        EntProcedenciaRecuperacionTipoFincaRequest clientFilterProcRecTipFin = new EntProcedenciaRecuperacionTipoFincaRequest();
                        WCFClient<IServiceProcedenciaRecuperacionTipoFinca> serviceProcRecTipFin = new WCFClient<IServiceProcedenciaRecuperacionTipoFinca>("ProcedenciaRecuperacionTipoFinca", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceProcRecTipFin;                        
                        clientFilterProcRecTipFin.Procedencia.Value = filtro.Id;
                        clientFilterProcRecTipFin.Procedencia.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterProcRecTipFin.TipoFinca.Value = filtro.Nombre;
                        clientFilterProcRecTipFin.TipoFinca.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        if (prefiltros != null && prefiltros.Count > 0 && prefiltros.ContainsKey("CodigoProcedencia"))
                        {
                            clientFilterProcRecTipFin.CodigoProcedencia.Value = prefiltros["CodigoProcedencia"].ToString();
                        }
                        filtro.MostrarColumnaSecundaria = true;

                        var dataProcRecTipFin = serviceProcRecTipFin.Client.Get(clientFilterProcRecTipFin).Select(c => new DiagonalGest.Web.Common.Models.Base.ModalKeyValue
                        {
                            Id = c.Codigo.ToString(),
                            Nombre = c.TipoFinca,
                            ColumnaSecundaria = c.Procedencia                            
                        });
                        return dataProcRecTipFin;
                    case Shared.Tipos.TipoBusqueda.NacionalTipoEstadoComercial:
                        // Commercial-state type lookup. It uses the integer code parsing and Id
                        // clearing of the first cases. Descripcion becomes the row name and
                        // Procedencia the secondary column.
                        EntTipoEstadoComercialRequest clientFilterTiEsCo = new EntTipoEstadoComercialRequest();
                        WCFClient<IServiceTipoEstadoComercial> serviceTipoEstCom = new WCFClient<IServiceTipoEstadoComercial>("TipoEstadoComercial", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceTipoEstCom;
                        if (filtro.Id.Length > 0)
                        {
                            int filtrarpor = 0;
                            if (int.TryParse(filtro.Id, out filtrarpor))
                            {
                                clientFilterTiEsCo.Codigo.Value = filtrarpor;
                            }
                            else
                            {
                                //Hay que limpiar id porque viene con texto
                                filtro.Id = "";
                            }
                        }
                        clientFilterTiEsCo.Descripcion.Value = filtro.Nombre;
                        clientFilterTiEsCo.Descripcion.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        // Only CodigoProcedencia is taken from the prefilters; other keys in the
                        // dictionary are ignored here.
                        if (prefiltros != null && prefiltros.Count > 0 && prefiltros.ContainsKey("CodigoProcedencia"))
                        {
                                clientFilterTiEsCo.CodigoProcedencia.Value = prefiltros["CodigoProcedencia"].ToString();
                        }
                        // Width metadata: code 50, description and origin 200 each, all visible.
                        clientFilterTiEsCo.Codigo.ColumnIsVisible = true;
                        clientFilterTiEsCo.Codigo.ColumnWidth = 50;
                        clientFilterTiEsCo.Descripcion.ColumnIsVisible = true;
                        clientFilterTiEsCo.Descripcion.ColumnWidth = 200;
                        clientFilterTiEsCo.Procedencia.ColumnIsVisible = true;
                        clientFilterTiEsCo.Procedencia.ColumnWidth = 200;
                        filtro.MostrarColumnaSecundaria = true;
                        var dataTiEsCo = serviceTipoEstCom.Client.Get(clientFilterTiEsCo).Select(c => new DiagonalGest.Web.Common.Models.Base.ModalKeyValue
                        {
                            Id = c.Codigo.ToString(),
                            Nombre = c.Descripcion,
                            ColumnaSecundaria = c.Procedencia
                        });
                        return dataTiEsCo;
                    case Shared.Tipos.TipoBusqueda.NacionalTipoGrupoServicioProcedenciaProveedor:
                        // Service/provider lookup. It is narrowed by up to four prefilter keys
                        // (province, origin, provider, delegation), each copied only when present.
                        // The typed text matches Servicio by containment.
                        EntGrupoServicioProcedenciaProveedorRequest clientFilterGsPrPr = new EntGrupoServicioProcedenciaProveedorRequest();
                        WCFClient<IServiceGrupoServicioProcedenciaProveedor> serviceGsPrPr = new WCFClient<IServiceGrupoServicioProcedenciaProveedor>("GrupoServicioProcedenciaProveedor", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceGsPrPr;                        
                        if (prefiltros != null && prefiltros.Count > 0)
                        {
                            if (prefiltros != null && prefiltros.Count > 0 && prefiltros.ContainsKey("CodigoProvincia"))
                            {
                                clientFilterGsPrPr.CodigoProvincia.Value = prefiltros["CodigoProvincia"].ToString();
                            }
                            if (prefiltros != null && prefiltros.Count > 0 && prefiltros.ContainsKey("CodigoProcedencia"))
                            {
                                clientFilterGsPrPr.CodigoProcedencia.Value = prefiltros["CodigoProcedencia"].ToString();
                            }
                            if (prefiltros != null && prefiltros.Count > 0 && prefiltros.ContainsKey("CodigoProveedor"))
                            {
                                clientFilterGsPrPr.CodigoProveedor.Value = prefiltros["CodigoProveedor"].ToString();
                            }
                            if (prefiltros != null && prefiltros.Count > 0 && prefiltros.ContainsKey("CodigoDelegacion"))
                            {
                                clientFilterGsPrPr.CodigoDelegacion.Value = prefiltros["CodigoDelegacion"].ToString();
                            }
                        }
                        clientFilterGsPrPr.Servicio.Value = filtro.Nombre;
                        clientFilterGsPrPr.Servicio.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        // Display metadata for three columns: Servicio 230, Tarifa 55 and Grupo
                        // 220.
                        clientFilterGsPrPr.Servicio.ColumnIsVisible = true;
                        clientFilterGsPrPr.Servicio.ColumnWidth = 230;
                        clientFilterGsPrPr.Tarifa.ColumnIsVisible = true;
                        clientFilterGsPrPr.Tarifa.ColumnWidth = 55;
                        clientFilterGsPrPr.Grupo.ColumnIsVisible = true;
                        clientFilterGsPrPr.Grupo.ColumnWidth = 220;
                        // Keeps rows whose FechaBajaGrupoServicioProcedencia equals
                        // DateTime.MinValue, the default DateTime, or is strictly later than
                        // today. A date of tomorrow passes; today or any earlier date is dropped.
                        // ToList materializes the kept rows before the deferred projection. That
                        // projection formats Tarifa with "C2", so 12.5 becomes a two-decimal
                        // amount in the current culture's currency format.
                        var dataGsPrPr = serviceGsPrPr.Client.Get(clientFilterGsPrPr).Where(grupoServicioProcedenciaProveedor => grupoServicioProcedenciaProveedor.FechaBajaGrupoServicioProcedencia == DateTime.MinValue || grupoServicioProcedenciaProveedor.FechaBajaGrupoServicioProcedencia > DateTime.Today).ToList().Select(c => new DiagonalGest.Web.Common.Models.Base.ModalKeyValue
                                {
                                    Id = c.Codigo.ToString(),
                                    Nombre = c.Servicio,
                                    ColumnaSecundaria = c.Tarifa.ToString("C2")
                                });
                        // Set after the query but before the caller reads filtro, so the formatted
                        // tariff shows as the secondary column.
                        filtro.MostrarColumnaSecundaria = true;
                        return dataGsPrPr;
                    case Shared.Tipos.TipoBusqueda.NacionalPersona:
                        // Person lookup by name only, with TopQuery 500 and each person's Nif as
                        // the secondary column; Id and prefilters are not used.
                        EntPersonaRequest clientFilterPer = new EntPersonaRequest();
                        WCFClient<IServicePersona> servicePer = new WCFClient<IServicePersona>("Persona", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = servicePer;                        
                        clientFilterPer.Nombre.Value = filtro.Nombre;
                        clientFilterPer.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterPer.TopQuery = 500;
                        filtro.MostrarColumnaSecundaria = true;

                        var dataPer = servicePer.Client.Get(clientFilterPer).Select(c => new DiagonalGest.Web.Common.Models.Base.ModalKeyValue
                        {
                            Id = c.Codigo.ToString(),
                            Nombre = c.Nombre,
                            ColumnaSecundaria = c.Nif
                        });
                        return dataPer;
                    case Shared.Tipos.TipoBusqueda.NacionalSituacionPrePosesoria:
                        // Pre-possession situation lookup. Descripcion is matched by containment,
                        // the origin comes from the prefilter when present, and Procedencia is
                        // shown beside each row.
                        EntSituacionPrePosesoriaRequest clientFilterSitPrePos = new EntSituacionPrePosesoriaRequest();
                        WCFClient<IServiceSituacionPrePosesoria> serviceSitPrePos = new WCFClient<IServiceSituacionPrePosesoria>("SituacionPrePosesoria", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceSitPrePos;
                        clientFilterSitPrePos.Descripcion.Value = filtro.Nombre;
                        clientFilterSitPrePos.Descripcion.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        if (prefiltros != null && prefiltros.Count > 0 && prefiltros.ContainsKey("CodigoProcedencia"))
                        {
                            clientFilterSitPrePos.CodigoProcedencia.Value = prefiltros["CodigoProcedencia"].ToString();
                        }
                        filtro.MostrarColumnaSecundaria = true;
                        var dataSitPrePos = serviceSitPrePos.Client.Get(clientFilterSitPrePos).Select(c => new DiagonalGest.Web.Common.Models.Base.ModalKeyValue
                        {
                            Id = c.Codigo.ToString(),
                            Nombre = c.Descripcion,
                            ColumnaSecundaria = c.Procedencia
                        });
                        return dataSitPrePos;                        
                    case Shared.Tipos.TipoBusqueda.NacionalSituacionJuridicaFinca:
                        // Legal-situation lookup filtered only by description; it reads no
                        // prefilters and fills no secondary column.
                        EntSituacionJuridicaFincaRequest clientFilterTiSiJuFi = new EntSituacionJuridicaFincaRequest();
                        WCFClient<IServiceSituacionJuridicaFinca> serviceTipoSitJur = new WCFClient<IServiceSituacionJuridicaFinca>("SituacionJuridicaFinca", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceTipoSitJur;
                        clientFilterTiSiJuFi.Descripcion.Value = filtro.Nombre;
                        clientFilterTiSiJuFi.Descripcion.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        var dataTiSiJu = serviceTipoSitJur.Client.Get(clientFilterTiSiJuFi).Select(c => new DiagonalGest.Web.Common.Models.Base.ModalKeyValue
                        {
                            Id = c.Codigo.ToString(),
                            Nombre = c.Descripcion
                        });
                        return dataTiSiJu;
                    case Shared.Tipos.TipoBusqueda.NacionalJuzgado:
                        // Court lookup by name, with each court's Municipio as the secondary
                        // column.
                        EntJuzgadoRequest clientFilterJuz = new EntJuzgadoRequest();
                        WCFClient<IServiceJuzgado> serviceJuzgado = new WCFClient<IServiceJuzgado>("Juzgado", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceJuzgado;                        
                        clientFilterJuz.Nombre.Value = filtro.Nombre;
                        clientFilterJuz.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        filtro.MostrarColumnaSecundaria = true;
                        var dataJuzgado = serviceJuzgado.Client.Get(clientFilterJuz).Select(c => new DiagonalGest.Web.Common.Models.Base.ModalKeyValue
                        {
                            Id = c.Codigo.ToString(),
                            Nombre = c.Nombre,
                            ColumnaSecundaria = c.Municipio
                        });
                        return dataJuzgado;

                    case Shared.Tipos.TipoBusqueda.NacionalPromocion:
                        // Promotion lookup. The typed text matches CodigoActivo, which also
                        // becomes the row name. Like the service-group case, it uses the streamed
                        // binding and passes the user token to Get.
                        EntPromocionRequest promoRequest = new EntPromocionRequest();
                        WCFClient<IServicePromocion> promoWcfClient = new WCFClient<IServicePromocion>("Promocion", typeof(NetTcpBinding), "NetTcpBinding_Streamed");
                        wcfClient = promoWcfClient;                        

                        promoRequest.CodigoActivo.Value = filtro.Nombre;
                        promoRequest.CodigoActivo.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        if (prefiltros != null && prefiltros.Count > 0 && prefiltros.ContainsKey("CodigoProcedencia"))
                        {
                            promoRequest.CodigoProcedencia.Value = prefiltros["CodigoProcedencia"].ToString();
                        }
                        filtro.MostrarColumnaSecundaria = true;
                        var dataPromocion = promoWcfClient.Client.Get(promoRequest, TokenService.UserToken).Select(c => new DiagonalGest.Web.Common.Models.Base.ModalKeyValue
                        {
                            Id = c.Codigo.ToString(),
                            Nombre = c.CodigoActivo,
                            ColumnaSecundaria = c.Municipio
                        });
                        return dataPromocion;
                    case Shared.Tipos.TipoBusqueda.Registros:
                        // Registry lookup by name, with each registry's Municipio as the secondary
                        // column.
                        EntRegistroRequest registroRequest = new EntRegistroRequest();
                        WCFClient<IServiceRegistro> registroPropWcfClient = new WCFClient<IServiceRegistro>("Registro", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = registroPropWcfClient;

                        registroRequest.Nombre.Value = filtro.Nombre;
                        registroRequest.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        filtro.MostrarColumnaSecundaria = true;
                        // The displayed name appends NumeroRegistro only when it is positive:
                        // "Centro" with 3 gives "Centro 3", and with 0 gives plain "Centro".
                        var dataRegistro = registroPropWcfClient.Client.Get(registroRequest).Select(c => new DiagonalGest.Web.Common.Models.Base.ModalKeyValue
                        {
                            Id = c.Codigo.ToString(),
                            Nombre = string.Format("{0}{1}", c.Nombre, c.NumeroRegistro > 0 ? " " + c.NumeroRegistro.ToString() : string.Empty),
                            ColumnaSecundaria = c.Municipio
                        });
                        return dataRegistro;
                    #endregion

                    // A type that parses but has no case here returns null rather than throwing,
                    // so callers must handle a null sequence.
                    default:
                        return null;
                }
            }
            catch (Exception exc)
            {
                // Every failure leaves the method through this rethrow; the finally block still
                // runs afterwards.
                throw exc;
            }
            finally
            {
                // Closes the one client the chosen case registered, after that case's service call
                // has already returned.
                if (wcfClient != null) 
                {
                    wcfClient.Close();
                }
            }
        }

        /// <summary>
        /// Returns one string dictionary per row with several named fields, for callers that need
        /// more than key and name. Requests are filled from filtro.Filtros through FillFilter, not
        /// from Id, Nombre or prefilters, and filtro itself is not modified. A parseable type with
        /// no case returns null; an unknown name throws from Enum.Parse.
        /// </summary>
        public IEnumerable<Dictionary<string, string>> DoBusquedaExtendido(ModalKeyValueFilter filtro)
        {
            // Same role as in DoBusqueda: the finally block closes whatever single client a case
            // stored here.
            ICommunicationObject wcfClient = null;
            try
            {
                switch (((Shared.Tipos.TipoBusqueda)Enum.Parse(typeof(Shared.Tipos.TipoBusqueda), filtro.TipoBusqueda)))
                {
                    #region Nacional

                    case Shared.Tipos.TipoBusqueda.NacionalTipoGrupoServicioProcedencia:
                        WCFClient<IServiceGrupoServicioProcedencia> serviceGSP = new WCFClient<IServiceGrupoServicioProcedencia>("GrupoServicioProcedencia", typeof(NetTcpBinding), "NetTcpBinding_Streamed");
                        wcfClient = serviceGSP;
                        // FillFilter copies each non-empty criterion onto the Field property of
                        // the same name. The following lines only add the match operator and
                        // TopQuery; they do not touch the values it copied.
                        var clientFilterGSP = FillFilter<EntGrupoServicioProcedenciaRequest>(new EntGrupoServicioProcedenciaRequest(), filtro);
                        clientFilterGSP.Servicio.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterGSP.TopQuery = 500;
                        // Every value is turned into text with ToString, so a code of 42 reaches
                        // the caller as "42".
                        var dataGSP = serviceGSP.Client.Get(clientFilterGSP, TokenService.UserToken).Select(c => new Dictionary<string, string>
                        {
                            { "Codigo", c.Codigo.ToString() },
                            { "CodigoServicio", c.CodigoServicio.ToString() },
                            { "CodigoProcedencia", c.CodigoProcedencia.ToString() },
                            { "Servicio", c.Servicio },
                            { "Procedencia", c.Procedencia }
                        });
                        return dataGSP;

                    // Management states with their service and origin codes and names in each row.
                    // None of DoBusqueda's tutor or "Activo Ilocalizable" handling applies here.
                    case Shared.Tipos.TipoBusqueda.NacionalTipoEstadoGestion:
                        WCFClient<IServiceEstadoGestion> serviceEstadoGestion = new WCFClient<IServiceEstadoGestion>("EstadoGestion", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceEstadoGestion;
                        var clientFilterEGestions = FillFilter<EntEstadoGestionRequest>(new EntEstadoGestionRequest(), filtro);
                        clientFilterEGestions.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterEGestions.TopQuery = 500;
                        var dataEGestions = serviceEstadoGestion.Client.Get(clientFilterEGestions).Select(c => new Dictionary<string, string>
                        {
                            {"Codigo", c.Codigo.ToString()},
                            {"Nombre",c.Nombre},
                            {"CodigoServicio", c.CodigoServicio.ToString() },
                            {"CodigoProcedencia", c.CodigoProcedencia.ToString() },
                            {"Servicio", c.Servicio },
                            {"Procedencia", c.Procedencia }
                        });
                        return dataEGestions;

                    // Order types with origin code and name per row, name by containment, capped
                    // through TopQuery 500.
                    case Shared.Tipos.TipoBusqueda.NacionalTipoPedido:
                        WCFClient<IServiceTipoPedido> serviceTipoPedido = new WCFClient<IServiceTipoPedido>("TipoPedido", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceTipoPedido;
                        var clientFilterTiPe = FillFilter<EntTipoPedidoRequest>(new EntTipoPedidoRequest(), filtro);
                        clientFilterTiPe.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterTiPe.TopQuery = 500;
                        var dataTiPe = serviceTipoPedido.Client.Get(clientFilterTiPe).Select(c => new Dictionary<string, string>
                        {
                            { "Codigo", c.Codigo.ToString() },
                            { "CodigoProcedencia", c.CodigoProcedencia.ToString() },
                            { "Nombre", c.Nombre },
                            { "Procedencia", c.Procedencia }
                        });
                        return dataTiPe;                  

                    // This member is NacionalGrupoServicioProcedenciaProveedor, not the
                    // NacionalTipoGrupoServicioProcedenciaProveedor handled in DoBusqueda. It
                    // calls GetGestorServicio, matches Delegacion by containment, and returns
                    // provider, delegation, user and manager type for each row.
                    case Shared.Tipos.TipoBusqueda.NacionalGrupoServicioProcedenciaProveedor:
                        
                        WCFClient<IServiceGrupoServicioProcedenciaProveedor> serviceGSPP = new WCFClient<IServiceGrupoServicioProcedenciaProveedor>("GrupoServicioProcedenciaProveedor", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceGSPP;
                        var clientFilterGSPP = FillFilter<EntGrupoServicioProcedenciaProveedorRequest>(new EntGrupoServicioProcedenciaProveedorRequest(), filtro);
                        clientFilterGSPP.Delegacion.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterGSPP.TopQuery = 500;
                        var dataGSPP = serviceGSPP.Client.GetGestorServicio(clientFilterGSPP).Select(c => new Dictionary<string, string>
                        {
                            {"CodigoProveedor", c.CodigoProveedor.ToString()},
                            {"CodigoDelegacion", c.CodigoDelegacion.ToString()},
                            {"CodigoUsuario", c.CodigoUsuario.ToString()},
                            {"TipoGestor", c.TipoGestor.ToString()},
                            {"Proveedor",c.Proveedor},
                            {"Delegacion",c.Delegacion},
							{"Usuario",c.Usuario},
                        });
                        return dataGSPP;

                    #region SkyNet
                    // SkyNet province search, with Nombre marked ascending and added to OrderList.
                    // Each row carries its community and country ids for chained selectors.
                    case Shared.Tipos.TipoBusqueda.SkyNetProvincia:
                        
                        WCFClient<DGEST.Shared.ServiceContracts.Skynet.Global.IServiceProvincia> serviceProvincia = new WCFClient<DGEST.Shared.ServiceContracts.Skynet.Global.IServiceProvincia>("SkyNetProvincia", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceProvincia;
                        var clientFilterProvincia = FillFilter<Shared.BusinessLogic.Skynet.Global.EntProvinciaRequest>(new Shared.BusinessLogic.Skynet.Global.EntProvinciaRequest(), filtro);
                        clientFilterProvincia.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterProvincia.TopQuery = 500;
                        clientFilterProvincia.Nombre.ColumnOrder = Generic.ModeledBusiness.ColumnOrderType.Ascending;
                        clientFilterProvincia.OrderList.Add(clientFilterProvincia.Nombre);
                        var dataProvincia = serviceProvincia.Client.Get(clientFilterProvincia).Select(c => new Dictionary<string, string>
                        {
                            { "Id", c.Id.ToString() },
                            { "Nombre", c.Nombre.ToString() },
                            { "IdComunidadAutonoma", c.IdComunidadAutonoma.ToString()},
                            { "IdPais", c.IdPais.ToString()}
                        });
                        return dataProvincia;
                    // SkyNet municipality search by name with TopQuery 500; only Id and Nombre are
                    // returned.
                    case Shared.Tipos.TipoBusqueda.SkyNetMunicipio:
                        
                        WCFClient<DGEST.Shared.ServiceContracts.Skynet.Global.IServiceMunicipio> serviceMunicipio = new WCFClient<DGEST.Shared.ServiceContracts.Skynet.Global.IServiceMunicipio>("SkyNetMunicipio", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceMunicipio;
                        var clientFilterMunicipio = FillFilter<Shared.BusinessLogic.Skynet.Global.EntMunicipioRequest>(new Shared.BusinessLogic.Skynet.Global.EntMunicipioRequest(), filtro);
                        clientFilterMunicipio.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterMunicipio.TopQuery = 500;
                        var dataMunicipio = serviceMunicipio.Client.Get(clientFilterMunicipio).Select(c => new Dictionary<string, string>
                        {
                            { "Id", c.Id.ToString() },
                            { "Nombre", c.Nombre.ToString() }
                        });
                        return dataMunicipio;
                    // Operating-unit search whose rows include the default mortgage responsibility
                    // and the operating client id alongside the names.
                    case Shared.Tipos.TipoBusqueda.SkyNetUnidadOperativa:
                        
                        WCFClient<DGEST.Shared.ServiceContracts.Skynet.Empresa.IServiceUnidadOperativa> serviceUO = new WCFClient<DGEST.Shared.ServiceContracts.Skynet.Empresa.IServiceUnidadOperativa>("SkyNetUnidadOperativa", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceUO;
                        var clientFilterUO = FillFilter<EntUnidadOperativaRequest>(new EntUnidadOperativaRequest(), filtro);
                        // A ';'-separated Id becomes a multi-value filter. "4;9" adds "4" and "9"
                        // to Id.Values and blanks Id.Value, so the combined text is not also sent
                        // as one value. A single Id such as "4" stays in Value.
                        if (clientFilterUO.Id.Value != null && clientFilterUO.Id.Value.ToString().Contains(";"))
                        {
                            clientFilterUO.Id.Values.AddRange(clientFilterUO.Id.Value.ToString().Split(';').ToList());
                            clientFilterUO.Id.Value = "";
                        }
                        clientFilterUO.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterUO.TopQuery = 500;

                        // Both Nombre and NombreComercial match by containment; rows are ordered
                        // ascending by NombreComercial.
                        clientFilterUO.NombreComercial.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterUO.TopQuery = 500;
                        clientFilterUO.NombreComercial.ColumnOrder = Generic.ModeledBusiness.ColumnOrderType.Ascending;
                        clientFilterUO.OrderList.Add(clientFilterUO.NombreComercial);
                        var dataUO = serviceUO.Client.Get(clientFilterUO).Select(c => new Dictionary<string, string>
                        {
                            { "Id", c.Id.ToString() },
                            { "Nombre", c.Nombre.ToString() },
                            { "ResponsabilidadHipotecariaDefecto", c.ResponsabilidadHipotecariaDefecto.ToString() },
                            { "NombreComercial", c.NombreComercial.ToString() },
                            { "IdClienteOperativo", c.IdClienteOperativo.ToString() },
                        });
                        return dataUO;
                        
                    // Notary search by name with TopQuery 500, returning Id and Nombre.
                    case Shared.Tipos.TipoBusqueda.SkyNetNotaria:
                        
                        WCFClient<DGEST.Shared.ServiceContracts.Skynet.Global.IServiceNotaria> serviceNotaria = new WCFClient<DGEST.Shared.ServiceContracts.Skynet.Global.IServiceNotaria>("SkynetNotaria", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceNotaria;
                        var clientFilterNot = FillFilter<EntNotariaRequest>(new EntNotariaRequest(), filtro);
                        clientFilterNot.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterNot.TopQuery = 500;
                        var dataNotaria = serviceNotaria.Client.Get(clientFilterNot).Select(c => new Dictionary<string, string>
                        {
                            { "Id", c.Id.ToString() },
                            { "Nombre", c.Nombre.ToString() }
                        });
                        return dataNotaria;
                    // Product search by name with TopQuery 500, returning Id and Nombre.
                    case Shared.Tipos.TipoBusqueda.SkyNetProducto:
                        
                        WCFClient<DGEST.Shared.ServiceContracts.Skynet.Empresa.IServiceProducto> serviceProducto = new WCFClient<DGEST.Shared.ServiceContracts.Skynet.Empresa.IServiceProducto>("SkyNetProducto", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceProducto;
                        var clientFilterProd = FillFilter<EntProductoRequest>(new EntProductoRequest(), filtro);
                        clientFilterProd.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterProd.TopQuery = 500;
                        var dataProducto = serviceProducto.Client.Get(clientFilterProd).Select(c => new Dictionary<string, string>
                        {
                            { "Id", c.Id.ToString() },
                            { "Nombre", c.Nombre.ToString() }
                        });
                        return dataProducto;

                    case Shared.Tipos.TipoBusqueda.SkyNetProductoActo:

                        // Searches the acts of products. It uses the same product service as the
                        // case above but calls GetWithSubItems instead of Get.
                        WCFClient<DGEST.Shared.ServiceContracts.Skynet.Empresa.IServiceProducto> serviceProductoActo = new WCFClient<DGEST.Shared.ServiceContracts.Skynet.Empresa.IServiceProducto>("SkyNetProducto", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceProductoActo;
                        EntProductoRequest clientFilterProdActo = FillFilter<EntProductoRequest>(new EntProductoRequest(), filtro);
                        clientFilterProdActo.TopQuery = 500;
                        // The typed Nombre is saved and removed from the server request. Products
                        // are then fetched by the other criteria, and the text is applied locally
                        // to act names instead of product names.
                        string strNombreActoFiltro = clientFilterProdActo.Nombre.Value.ToString();
                        clientFilterProdActo.Nombre.Value = "";

                        // Flattens the acts of every product that has any, then keeps acts whose
                        // name contains the saved text, ignoring case; "venta" keeps
                        // "COMPRAVENTA". An empty saved text keeps all acts. ToList runs the
                        // flattening before the lazy name filter and projection.
                        var dataProductoActo = serviceProductoActo.Client.GetWithSubItems(clientFilterProdActo, true, true, true).Where(p => p.Actos != null && p.Actos.Count > 0)
                            .SelectMany(p => p.Actos).ToList().Where(a => string.IsNullOrEmpty(strNombreActoFiltro) || a.Acto.ToUpperInvariant().Contains(strNombreActoFiltro.ToUpperInvariant()))
                            .Select(a => new Dictionary<string, string>
                            {
                                { "Id", a.IdActo.ToString() },
                                { "Acto", a.Acto.ToString() },
                                { "ActoAplicaRH", a.ActoAplicaRH.ToString() },
                                { "Principal", a.Principal.ToString() },
                                {"AplicaCalculoHonorarios", a.AplicaCalculoHonorarios.ToString()},
                                {"CombinaCalculoAranceles", a.CombinaCalculoAranceles.ToString()}
                            });
                        return dataProductoActo;

                    // Contact search where the person's name and both surnames match by
                    // containment; each row carries the Persona text.
                    case Shared.Tipos.TipoBusqueda.SkyNetContactoPersona:
                        
                        WCFClient<DGEST.Shared.ServiceContracts.Skynet.Global.IServiceContacto> serviceContacto = new WCFClient<DGEST.Shared.ServiceContracts.Skynet.Global.IServiceContacto>("SkynetContacto", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceContacto;
                        var clientFilterCnt = FillFilter<EntContactoRequest>(new EntContactoRequest(), filtro);
                        clientFilterCnt.PersonaNombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterCnt.PersonaPrimerApellido.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterCnt.PersonaSegundoApellido.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterCnt.TopQuery = 500;
                        var dataContacto = serviceContacto.Client.Get(clientFilterCnt).Select(c => new Dictionary<string, string>
                        {
                            { "Id", c.Id.ToString() },
                            { "Persona", c.Persona.ToString() }
                        });
                        return dataContacto;
                    

                    // Product per operating unit, ordered by Alias and limited to web-visible
                    // rows, with no TopQuery set.
                    case Shared.Tipos.TipoBusqueda.SkyNetProductoUnidadOperativa:
                        
                        WCFClient<DGEST.Shared.ServiceContracts.Skynet.Empresa.IServiceProductoUnidadOperativa> serviceProdUnOp = new WCFClient<DGEST.Shared.ServiceContracts.Skynet.Empresa.IServiceProductoUnidadOperativa>("SkyNetProductoUnidadOperativa", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceProdUnOp;
                        var clientFilterProdUnOp = FillFilter<EntProductoUnidadOperativaRequest>(new EntProductoUnidadOperativaRequest(), filtro);
                        clientFilterProdUnOp.Alias.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterProdUnOp.Alias.ColumnOrder = Generic.ModeledBusiness.ColumnOrderType.Ascending;
                        clientFilterProdUnOp.OrderList.Add(clientFilterProdUnOp.Alias);
                        // Requests rows visible on the web.
                        clientFilterProdUnOp.VisibleWeb.Value = (int)Shared.Tipos.TipoSiNo.Si;

                        // The whole list is fetched first; the date filter below then runs in
                        // memory on it.
                        var dataProductoUnidadOperativa = serviceProdUnOp.Client.Get(clientFilterProdUnOp);
                        // The date comes from the criterion whose DisplayValue is "Fecha", not
                        // from its Property. DateTime.TryParse uses the current culture, so the
                        // text must follow its date format. When the criterion is absent or
                        // unparsable, every fetched row is kept; otherwise only rows whose
                        // EsAplicable returns true for that date remain.
                        var fil = filtro.Filtros.Where(f => f.DisplayValue == "Fecha").FirstOrDefault();
                        DateTime dtFechaVigenteProductoUO;
                        if (fil!= null && DateTime.TryParse(fil.Value, out dtFechaVigenteProductoUO))
                        {
                            dataProductoUnidadOperativa = dataProductoUnidadOperativa.Where(p => p.EsAplicable(dtFechaVigenteProductoUO)).ToList();
                        }
                        return dataProductoUnidadOperativa.Select(c => new Dictionary<string, string>
                        {
                            { "Id", c.Id.ToString() },
                            { "Alias", c.Alias.ToString() },
                            { "IdProducto", c.IdProducto.ToString() }
                        });      
                    // Operations of a product per unit, fetched with sub-items. Each operation's
                    // Actos list is serialized with JavaScriptSerializer into one JSON string so
                    // it fits the string dictionary; the caller must parse it back.
                    case Shared.Tipos.TipoBusqueda.SkyNetProductoUnidadOperativaOperacion:
                        WCFClient<Shared.ServiceContracts.Skynet.Empresa.IServiceProductoUnidadOperativaOperacion> serviceProdUnOpOper = new WCFClient<Shared.ServiceContracts.Skynet.Empresa.IServiceProductoUnidadOperativaOperacion>("SkynetProductoUnidadOperativaOperacion", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceProdUnOpOper;
                        var clientFilterProdUnOpOper = FillFilter<EntProductoUnidadOperativaOperacionRequest>(new EntProductoUnidadOperativaOperacionRequest(), filtro);
                        clientFilterProdUnOpOper.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterProdUnOpOper.TopQuery = 500;
                        var dataProductoUnidadOperativaOperacion = serviceProdUnOpOper.Client.GetWithSubItems(clientFilterProdUnOpOper, true).Select(c => new Dictionary<string, string>
                        {
                            { "Id", c.Id.ToString() },
                            { "Nombre", c.Nombre.ToString() },
                            { "IdForma", c.IdForma.ToString() },
                            { "Forma", c.Forma.ToString() },
                            { "IdProductoUnidadOperativa", c.IdProductoUnidadOperativa.ToString() },
                            { "Actos", (new JavaScriptSerializer()).Serialize(c.Actos) },
                        });
                        return dataProductoUnidadOperativaOperacion;
                    // Acts of an operation, matched by containment on Acto with TopQuery 500. Each
                    // row carries the act's flags and its operation id as text.
                    case Shared.Tipos.TipoBusqueda.SkyNetProductoUnidadOperativaOperacionActo:
                        WCFClient<Shared.ServiceContracts.Skynet.Empresa.IServiceProductoUnidadOperativaOperacionActo> serviceProdUnOpOperAct = new WCFClient<Shared.ServiceContracts.Skynet.Empresa.IServiceProductoUnidadOperativaOperacionActo>("SkynetProductoUnidadOperativaOperacionActo", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceProdUnOpOperAct;
                        var clientFilterProdUnOpOperAct = FillFilter<EntProductoUOOperacionActoRequest>(new EntProductoUOOperacionActoRequest(), filtro);
                        clientFilterProdUnOpOperAct.Acto.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        clientFilterProdUnOpOperAct.TopQuery = 500;
                        var dataProductoUnidadOperativaOperacionActo = serviceProdUnOpOperAct.Client.Get(clientFilterProdUnOpOperAct).Select(c => new Dictionary<string, string>
                        {
                            { "IdActo", c.IdActo.ToString() },
                            { "Acto", c.Acto.ToString() },
                            { "IdProductoUOOperacion", c.IdProductoUOOperacion.ToString() },
                            { "ActoAplicaRH", c.ActoAplicaRH.ToString() },
                            {"AplicaCalculoHonorarios", c.AplicaCalculoHonorarios.ToString()},
                            {"CombinaCalculoAranceles", c.CombinaCalculoAranceles.ToString()}
                        });
                        return dataProductoUnidadOperativaOperacionActo;
                    #endregion

                    // Follow-up type search by name, with no TopQuery, returning Codigo and
                    // Nombre.
                    case Shared.Tipos.TipoBusqueda.NacionalTipoSeguimiento:
                        WCFClient<IServiceTipoSeguimiento> serviceTipoSeguimiento = new WCFClient<IServiceTipoSeguimiento>("TipoSeguimiento", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceTipoSeguimiento;
                        var clientFilterTipoSeguimiento = FillFilter<EntTipoSeguimientoRequest>(new EntTipoSeguimientoRequest(), filtro);
                        clientFilterTipoSeguimiento.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;

                        var dataEntTipoSeguimiento = serviceTipoSeguimiento.Client.Get(clientFilterTipoSeguimiento).Select(c => new Dictionary<string, string>
                        {
                            { "Codigo", c.Codigo.ToString() },
                            { "Nombre", c.Nombre.ToString() }
                        });
                        return dataEntTipoSeguimiento;

                    //**Inicio Llaves*
                    case Shared.Tipos.TipoBusqueda.NacionalTipoEstadoGestionLlaves:
                        // Key management-state types. For a user whose TipoAcceso is the Proveedor
                        // login type, Descripcion is overwritten with "Finalizado proveedor"
                        // whatever FillFilter copied. Such users therefore get only states whose
                        // description contains that text.
                        WCFClient<IServiceTipoEstadoGestion> serviceTipoEstadoGestion = new WCFClient<IServiceTipoEstadoGestion>("TipoEstadoGestion", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceTipoEstadoGestion;
                        var clientFilterTipoEstadoGestion = FillFilter<EntTipoEstadoGestionRequest>(new EntTipoEstadoGestionRequest(), filtro);
                        clientFilterTipoEstadoGestion.Descripcion.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        if (DGEST.Security.Shared.Models.Principal.CustomPrincipal.GetLoggedUser().TipoAcceso == (int)DGEST.Security.Shared.Models.Principal.TipoLoginAcceso.Proveedor)
                        {
                            clientFilterTipoEstadoGestion.Descripcion.Value = "Finalizado proveedor";
                        }
                        var dataTipoEstadoGestion = serviceTipoEstadoGestion.Client.Get(clientFilterTipoEstadoGestion).Select(c => new Dictionary<string, string>
                        {
                            { "Codigo", c.Codigo.ToString() },
                            { "Descripcion", c.Descripcion }
                        });
                        return dataTipoEstadoGestion;
                    // Key origins by name, returning Codigo and Nombre.
                    case Shared.Tipos.TipoBusqueda.NacionalOrigenLlaves:
                        WCFClient<IServiceOrigenLlaves> serviceOrigenLlaves = new WCFClient<IServiceOrigenLlaves>("OrigenLlaves", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceOrigenLlaves;
                        var clientFilterOrigenLlaves = FillFilter<EntOrigenLlavesRequest>(new EntOrigenLlavesRequest(), filtro);
                        clientFilterOrigenLlaves.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        var dataEntOrigenLlaves = serviceOrigenLlaves.Client.Get(clientFilterOrigenLlaves).Select(c => new Dictionary<string, string>
                        {
                            { "Codigo", c.Codigo.ToString() },
                            { "Nombre", c.Nombre }
                        });
                        return dataEntOrigenLlaves;
                    // Key types by name, returning Codigo and Nombre.
                    case Shared.Tipos.TipoBusqueda.NacionalTipoLlaves:
                        WCFClient<IServiceTipoLlaves> serviceTipoLlaves = new WCFClient<IServiceTipoLlaves>("TipoLlaves", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceTipoLlaves;
                        var clientFilterTipoLlaves = FillFilter<EntTipoLlavesRequest>(new EntTipoLlavesRequest(), filtro);
                        clientFilterTipoLlaves.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        var dataTipoLlaves = serviceTipoLlaves.Client.Get(clientFilterTipoLlaves).Select(c => new Dictionary<string, string>
                        {
                            { "Codigo", c.Codigo.ToString() },
                            { "Nombre", c.Nombre }
                        });
                        return dataTipoLlaves;
                    // Opening types by name, returning Codigo and Nombre.
                    case Shared.Tipos.TipoBusqueda.NacionalTipoApertura:
                        WCFClient<IServiceTipoApertura> serviceTipoApertura = new WCFClient<IServiceTipoApertura>("TipoApertura", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceTipoApertura;
                        var clientFilterTipoApertura = FillFilter<EntTipoAperturaRequest>(new EntTipoAperturaRequest(), filtro);
                        clientFilterTipoApertura.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        var dataEntTipoApertura = serviceTipoApertura.Client.Get(clientFilterTipoApertura).Select(c => new Dictionary<string, string>
                        {
                            { "Codigo", c.Codigo.ToString() },
                            { "Nombre", c.Nombre }
                        });
                        return dataEntTipoApertura;
                    // Bank managers matched by containment on Gestor, returning Codigo and Gestor.
                    case Shared.Tipos.TipoBusqueda.NacionalGestorBanco:
                        WCFClient<IServiceGestorBanco> serviceTipoGestorBanco = new WCFClient<IServiceGestorBanco>("GestorBanco", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceTipoGestorBanco;
                        var clientFilterTipoGestorBanco = FillFilter<EntGestorBancoRequest>(new EntGestorBancoRequest(), filtro);
                        clientFilterTipoGestorBanco.Gestor.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        var dataEntGestorBanco = serviceTipoGestorBanco.Client.Get(clientFilterTipoGestorBanco).Select(c => new Dictionary<string, string>
                        {
                            { "Codigo", c.Codigo.ToString() },
                            { "Gestor", c.Gestor }
                        });
                        return dataEntGestorBanco;
                    // Contact types by name, returning Codigo and Nombre.
                    case Shared.Tipos.TipoBusqueda.NacionalTipoContacto:
                        WCFClient<IServiceTipoContacto> serviceTipoContacto = new WCFClient<IServiceTipoContacto>("TipoContacto", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
                        wcfClient = serviceTipoContacto;
                        var clientFilterTipoContacto = FillFilter<EntTipoContactoRequest>(new EntTipoContactoRequest(), filtro);
                        clientFilterTipoContacto.Nombre.ConditionOperatorType = Generic.ModeledBusiness.ConditionOperatorType.Contains;
                        var dataTipoContacto = serviceTipoContacto.Client.Get(clientFilterTipoContacto).Select(c => new Dictionary<string, string>
                        {
                            { "Codigo", c.Codigo.ToString() },
                            { "Nombre", c.Nombre.ToString() }
                        });
                        return dataTipoContacto;
                    #endregion

                    // As in DoBusqueda, an unhandled but parseable type yields null.
                    default:
                        return null;
                }
            }
            catch (Exception exc)
            {
                // Rethrows any failure from parsing, FillFilter or the service call; finally still
                // closes the client.
                throw exc;
            }
            finally
            {
                // Closes the single client registered by the chosen case once its service call has
                // returned.
                if (wcfClient != null) 
                {
                    wcfClient.Close();
                }
            }
        }

        /// <summary>
        /// Turns ValoresPreFiltro into a key/value dictionary: the text is Base64, its bytes are
        /// read as ASCII, and the result is parsed as a JSON object. Any failure returns null
        /// instead of throwing, from a null or non-Base64 string to text that is not a JSON object.
        /// An empty string also gives null, which DoBusqueda's cases treat as no prefilters.
        /// </summary>
        private Dictionary<string, object> ObtenerPrefiltros(string pValorPrefiltro)
        {
            Dictionary<string, object> prefiltros = null;
            try
            {
                // A null argument throws on Length here, and the catch returns null.
                if (pValorPrefiltro.Length > 0)
                {
                    // FromBase64String throws FormatException for text that is not valid Base64,
                    // which the catch turns into null.
                    byte[] aux = Convert.FromBase64String(pValorPrefiltro);

                    if (aux != null)
                    {
                        // ASCII decoding replaces every byte above 127 with '?', so non-ASCII
                        // characters in the JSON, such as accented letters, arrive altered.
                        string auxStr = System.Text.Encoding.ASCII.GetString(aux);
                        // JSON numbers come back boxed, so 7 arrives as an int, and strings stay
                        // strings; DoBusqueda converts every value it reads with ToString.
                        prefiltros = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(auxStr);
                    }
                }
                return prefiltros;
            }
            catch (Exception)
            {
                // Any decoding or parsing error is reported as null, the same as an empty input.
                return null;
            }
        }

        /// <summary>
        /// Copies filter criteria onto a request by reflection and returns the same instance it
        /// received. Only public properties declared exactly as Generic.ModeledBusiness.Field are
        /// targets. Only criteria with a non-empty Value are used, so a blank criterion leaves its
        /// field as the request created it.
        /// </summary>
        private T FillFilter<T>(T filterRequest, ModalKeyValueFilter filtro)
        {
            // Deferred over filtro.Filtros; the loop below enumerates it once.
            var filters = filtro.Filtros.Where(c => !String.IsNullOrEmpty(c.Value));
            // GetProperties runs once here; the Where is re-evaluated over that array for each
            // criterion. A property typed as a subclass of Field would not match the exact type
            // test.
            var properties = filterRequest.GetType().GetProperties().Where(c => c.PropertyType == typeof(Generic.ModeledBusiness.Field));

            foreach (var criteria in filters)
            {
                // Names are compared case-sensitively. A criterion whose Property matches no Field
                // is skipped silently. When two criteria name the same property, the later one
                // overwrites the earlier value.
                var property = properties.Where(c => c.Name == criteria.Property).FirstOrDefault();
                // Value is set as the criterion's text; the caller sets the match operator
                // afterwards.
                if (property != default(System.Reflection.PropertyInfo))
                    (property.GetValue(filterRequest, null) as Generic.ModeledBusiness.Field).Value = criteria.Value;
            }

            // The caller's request object is returned with its matching Field values set in place.
            return filterRequest;
        }
    }
}
