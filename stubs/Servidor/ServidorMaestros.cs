// Stand-in for the remote master-data services: one net.tcp host on loopback that serves every
// contract of stubs/ at the endpoint name that the library gives WCFClient for it, answering each
// request from rows handed to it as JSON when it starts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Web.Script.Serialization;
using Generic.ModeledBusiness;
using Generic.Utiles;
using Shared.Security;
using Shared.Tipos;
using Shared.BusinessLogic.Nacional.Maestros;
using Shared.BusinessLogic.Nacional.Inmuebles;
using Shared.BusinessLogic.Nacional.RecuperacionPosesion;
using Shared.BusinessLogic.Nacional.Tramitaciones;
using Shared.BusinessLogic.Nacional.Contabilidad.Proveedores;
using Shared.BusinessLogic.Nacional.Intranet;
using Shared.BusinessLogic.Portugal.Maestros;
using Shared.BusinessLogic.Doc;
using Shared.BusinessLogic.Skynet.Empresa;
using Shared.ServiceContracts.Nacional.Maestros;
using Shared.ServiceContracts.Nacional.Inmuebles;
using Shared.ServiceContracts.Nacional.RecuperacionPosesion;
using Shared.ServiceContracts.Nacional.Tramitaciones;
using Shared.ServiceContracts.Nacional.Contabilidad.Proveedores;
using Shared.ServiceContracts.Nacional.Intranet;
using Shared.ServiceContracts.Portugal.Maestros;
using Shared.ServiceContracts.Doc;
using Shared.ServiceContracts.Skynet.Global;
using Shared.ServiceContracts.Skynet.Empresa;
using DGEST.Shared.ServiceContracts.Skynet.Empresa;
using Global = Shared.BusinessLogic.Skynet.Global;
using GlobalSC = DGEST.Shared.ServiceContracts.Skynet.Global;

namespace Stubs.Servidor
{
    /// <summary>
    /// Serves the rows of each model type (keyed by the type's full name in the JSON object) and
    /// does the query work of the real services: the request's fields filter them, OrderList sorts
    /// them and TopQuery caps them.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true)]
    public class ServidorMaestros :
        IServiceProvincia, IServiceMunicipio, IServiceProcedencia, IServiceOficina, IServiceActividad, IServiceEmpresa,
        IServiceJuzgado, IServiceRegistro, IServiceDelegacionCentralizada, IServiceProcedenciaTerritorial, IServiceZona,
        IServiceTipoDocumento, IServiceTipoImpositivo,
        IServiceTipoEstadoGestion, IServiceEstadoGestion, IServiceTipoEstadoComercial, IServiceGrupoServicioProcedencia,
        IServiceGrupoServicioProcedenciaProveedor, IServiceTipoPedido, IServicePromocion, IServiceTipoSeguimiento,
        IServiceTipoContacto, IServiceOrigenLlaves, IServiceTipoLlaves, IServiceTipoApertura, IServiceGestorBanco,
        IServiceTipoFichero, IServiceProcedenciaCategoriaFichero,
        IServiceProcedenciaSituacionPosesoria, IServiceProcedenciaRecuperacionTipoFinca, IServiceSituacionPrePosesoria,
        IServiceSituacionJuridicaFinca, IServicePersona, IServiceProveedor, IServiceEmpleado,
        IServiceProcedenciaPDG, IServiceOficinaPDG, IServiceCategoria, IServiceSubcategoria, IServiceEquivalencia,
        IServiceProductoUnidadOperativaOperacion, IServiceProductoUnidadOperativaOperacionActo, IServiceVertical,
        GlobalSC.IServiceProvincia, GlobalSC.IServiceMunicipio, GlobalSC.IServiceNotaria, GlobalSC.IServiceContacto,
        IServiceTipoAplicacionGrupoAD, IServiceUnidadOperativa, IServiceProducto, IServiceProductoUnidadOperativa
    {
        /// <summary>
        /// The endpoint name under RootAddressServicios of each contract, as src/ names it.
        /// </summary>
        static readonly Dictionary<Type, string> Endpoints = new Dictionary<Type, string>
        {
            { typeof(IServiceProvincia), "Provincia" }, { typeof(IServiceMunicipio), "Municipio" },
            { typeof(IServiceProcedencia), "Procedencia" }, { typeof(IServiceOficina), "Oficina" },
            { typeof(IServiceActividad), "Actividad" }, { typeof(IServiceEmpresa), "Empresa" },
            { typeof(IServiceJuzgado), "Juzgado" }, { typeof(IServiceRegistro), "Registro" },
            { typeof(IServiceDelegacionCentralizada), "DelegacionCentralizada" },
            { typeof(IServiceProcedenciaTerritorial), "ProcedenciaTerritorial" }, { typeof(IServiceZona), "Zona" },
            { typeof(IServiceTipoDocumento), "TipoDocumento" }, { typeof(IServiceTipoImpositivo), "TipoImpositivo" },
            { typeof(IServiceTipoEstadoGestion), "TipoEstadoGestion" }, { typeof(IServiceEstadoGestion), "EstadoGestion" },
            { typeof(IServiceTipoEstadoComercial), "TipoEstadoComercial" },
            { typeof(IServiceGrupoServicioProcedencia), "GrupoServicioProcedencia" },
            { typeof(IServiceGrupoServicioProcedenciaProveedor), "GrupoServicioProcedenciaProveedor" },
            { typeof(IServiceTipoPedido), "TipoPedido" }, { typeof(IServicePromocion), "Promocion" },
            { typeof(IServiceTipoSeguimiento), "TipoSeguimiento" }, { typeof(IServiceTipoContacto), "TipoContacto" },
            { typeof(IServiceOrigenLlaves), "OrigenLlaves" }, { typeof(IServiceTipoLlaves), "TipoLlaves" },
            { typeof(IServiceTipoApertura), "TipoApertura" }, { typeof(IServiceGestorBanco), "GestorBanco" },
            { typeof(IServiceTipoFichero), "TipoFichero" },
            { typeof(IServiceProcedenciaCategoriaFichero), "ProcedenciaCategoriaFichero" },
            { typeof(IServiceProcedenciaSituacionPosesoria), "ProcedenciaSituacionPosesoria" },
            { typeof(IServiceProcedenciaRecuperacionTipoFinca), "ProcedenciaRecuperacionTipoFinca" },
            { typeof(IServiceSituacionPrePosesoria), "SituacionPrePosesoria" },
            { typeof(IServiceSituacionJuridicaFinca), "SituacionJuridicaFinca" },
            { typeof(IServicePersona), "Persona" }, { typeof(IServiceProveedor), "Proveedor" },
            { typeof(IServiceEmpleado), "Empleado" }, { typeof(IServiceProcedenciaPDG), "ProcedenciaPDG" },
            { typeof(IServiceOficinaPDG), "OficinaPDG" }, { typeof(IServiceCategoria), "DocCategoria" },
            { typeof(IServiceSubcategoria), "DocSubcategoria" }, { typeof(IServiceEquivalencia), "SkynetEquivalencia" },
            { typeof(IServiceProductoUnidadOperativaOperacion), "SkynetProductoUnidadOperativaOperacion" },
            { typeof(IServiceProductoUnidadOperativaOperacionActo), "SkynetProductoUnidadOperativaOperacionActo" },
            { typeof(IServiceVertical), "SkynetVertical" },
            { typeof(GlobalSC.IServiceProvincia), "SkyNetProvincia" }, { typeof(GlobalSC.IServiceMunicipio), "SkyNetMunicipio" },
            { typeof(GlobalSC.IServiceNotaria), "SkynetNotaria" }, { typeof(GlobalSC.IServiceContacto), "SkynetContacto" },
            { typeof(IServiceTipoAplicacionGrupoAD), "SkynetTipoAplicacionGrupoAD" },
            { typeof(IServiceUnidadOperativa), "SkyNetUnidadOperativa" }, { typeof(IServiceProducto), "SkyNetProducto" },
            { typeof(IServiceProductoUnidadOperativa), "SkyNetProductoUnidadOperativa" }
        };

        Dictionary<string, object> mDatos;
        ServiceHost mHost;

        /// <summary>
        /// Starts serving every contract under rootAddress (the RootAddressServicios setting, ending
        /// in '/') with the rows of datosJson.
        /// </summary>
        public static ServidorMaestros Iniciar(string rootAddress, string datosJson)
        {
            var servidor = new ServidorMaestros();
            servidor.mDatos = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(datosJson);
            servidor.mHost = new ServiceHost(servidor, new Uri(rootAddress));
            var binding = new NetTcpBinding(SecurityMode.None);
            foreach (var endpoint in Endpoints)
                servidor.mHost.AddServiceEndpoint(endpoint.Key, binding, endpoint.Value);
            // One session at a time: Mono's net.tcp listener can drop a connection accepted while the
            // previous session's channel is still closing, and that client's Open() then waits for ever.
            servidor.mHost.Description.Behaviors.Add(new ServiceThrottlingBehavior { MaxConcurrentSessions = 1 });
            servidor.mHost.Open();
            return servidor;
        }

        public void Detener()
        {
            mHost.Close();
        }

        #region Consulta

        /// <summary>
        /// The rows of T that the request selects, sorted and capped as it asks; condicion, when
        /// given, is one more filter.
        /// </summary>
        List<T> Consultar<T>(EntRequestBase request, Func<T, bool> condicion = null)
        {
            object datos;
            IEnumerable<T> filas = mDatos.TryGetValue(typeof(T).FullName, out datos) ? new JavaScriptSerializer().ConvertToType<List<T>>(datos) : new List<T>();
            if (condicion != null)
                filas = filas.Where(condicion);
            var campos = request.GetType().GetProperties().Where(p => p.PropertyType == typeof(Field)).Select(p => (Field)p.GetValue(request, null));
            foreach (var campo in campos)
            {
                var propiedad = typeof(T).GetProperty(campo.Name);
                if (propiedad == null)
                    continue;
                if (campo.Values != null && campo.Values.Count > 0)
                    filas = filas.Where(f => campo.Values.Any(v => Cumple(ConditionOperatorType.Equals, propiedad.GetValue(f, null), v)));
                var valor = Texto(campo.Value);
                if (valor != "")
                    filas = filas.Where(f => Cumple(campo.ConditionOperatorType, propiedad.GetValue(f, null), valor));
            }
            IOrderedEnumerable<T> ordenadas = null;
            foreach (var campo in request.OrderList.Select(c => typeof(T).GetProperty(c.Name)).Where(p => p != null))
                ordenadas = ordenadas == null ? filas.OrderBy(f => campo.GetValue(f, null)) : ordenadas.ThenBy(f => campo.GetValue(f, null));
            filas = ordenadas ?? filas;
            if (request.TopQuery > 0)
                filas = filas.Take(request.TopQuery);
            return filas.ToList();
        }

        static string Texto(object valor)
        {
            return Convert.ToString(valor, CultureInfo.InvariantCulture) ?? "";
        }

        /// <summary>
        /// Compares a row's value with a field's value as text, ignoring case.
        /// </summary>
        static bool Cumple(ConditionOperatorType operador, object valorFila, string valor)
        {
            var texto = Texto(valorFila);
            switch (operador)
            {
                case ConditionOperatorType.Contains:
                    return texto.IndexOf(valor, StringComparison.OrdinalIgnoreCase) >= 0;
                case ConditionOperatorType.NotEquals:
                    return !string.Equals(texto, valor, StringComparison.OrdinalIgnoreCase);
                default:
                    return string.Equals(texto, valor, StringComparison.OrdinalIgnoreCase);
            }
        }

        #endregion

        #region Nacional.Maestros
        public List<EntProvinciaModel> Get(EntProvinciaRequest request) { return Consultar<EntProvinciaModel>(request); }
        public List<EntMunicipioModel> Get(EntMunicipioRequest request) { return Consultar<EntMunicipioModel>(request); }
        public List<EntProcedenciaModel> Get(EntProcedenciaRequest request) { return Consultar<EntProcedenciaModel>(request); }
        // The caller's role belongs to the sign-in service, which is not rebuilt: same query as Get.
        public List<EntProcedenciaModel> GetByRol(EntProcedenciaRequest request) { return Consultar<EntProcedenciaModel>(request); }
        public List<EntOficinaModel> Get(EntOficinaRequest request) { return Consultar<EntOficinaModel>(request); }
        public List<EntOficinaModel> GetWithSubItems(EntOficinaRequest request, bool subItems) { return Consultar<EntOficinaModel>(request); }
        public List<EntActividadModel> Get(EntActividadRequest request) { return Consultar<EntActividadModel>(request); }
        public List<EntEmpresaModel> Get(EntEmpresaRequest request) { return Consultar<EntEmpresaModel>(request); }
        public List<EntJuzgadoModel> Get(EntJuzgadoRequest request) { return Consultar<EntJuzgadoModel>(request); }
        public List<EntRegistroModel> Get(EntRegistroRequest request) { return Consultar<EntRegistroModel>(request); }
        public List<EntDelegacionCentralizadaModel> Get(EntDelegacionCentralizadaRequest request) { return Consultar<EntDelegacionCentralizadaModel>(request); }
        public List<EntProcedenciaTerritorialModel> Get(EntProcedenciaTerritorialRequest request) { return Consultar<EntProcedenciaTerritorialModel>(request); }
        public List<EntZonaModel> Get(EntZonaRequest request) { return Consultar<EntZonaModel>(request); }
        public List<EntTipoDocumentoModel> Get(EntTipoDocumentoRequest request) { return Consultar<EntTipoDocumentoModel>(request); }
        public List<EntTipoImpositivoModel> GetWithSubItems(EntTipoImpositivoRequest request, bool subItems, bool subSubItems) { return Consultar<EntTipoImpositivoModel>(request); }
        #endregion

        #region Nacional.Inmuebles
        public List<EntTipoEstadoGestionModel> Get(EntTipoEstadoGestionRequest request) { return Consultar<EntTipoEstadoGestionModel>(request); }
        public List<EntEstadoGestionModel> Get(EntEstadoGestionRequest request) { return Consultar<EntEstadoGestionModel>(request); }
        public List<EntTipoEstadoComercialModel> Get(EntTipoEstadoComercialRequest request) { return Consultar<EntTipoEstadoComercialModel>(request); }
        public List<EntGrupoServicioProcedenciaModel> Get(EntGrupoServicioProcedenciaRequest request, StreamedServiceUserToken token) { return Consultar<EntGrupoServicioProcedenciaModel>(request); }
        public List<EntGrupoServicioProcedenciaProveedorModel> Get(EntGrupoServicioProcedenciaProveedorRequest request) { return Consultar<EntGrupoServicioProcedenciaProveedorModel>(request); }
        public List<EntGestorServicioModel> GetGestorServicio(EntGrupoServicioProcedenciaProveedorRequest request) { return Consultar<EntGestorServicioModel>(request); }
        public List<EntTipoPedidoModel> Get(EntTipoPedidoRequest request) { return Consultar<EntTipoPedidoModel>(request); }
        public List<EntPromocionModel> Get(EntPromocionRequest request, StreamedServiceUserToken token) { return Consultar<EntPromocionModel>(request); }
        public List<EntTipoSeguimientoModel> Get(EntTipoSeguimientoRequest request) { return Consultar<EntTipoSeguimientoModel>(request); }
        public List<EntTipoContactoModel> Get(EntTipoContactoRequest request) { return Consultar<EntTipoContactoModel>(request); }
        public List<EntOrigenLlavesModel> Get(EntOrigenLlavesRequest request) { return Consultar<EntOrigenLlavesModel>(request); }
        public List<EntTipoLlavesModel> Get(EntTipoLlavesRequest request) { return Consultar<EntTipoLlavesModel>(request); }
        public List<EntTipoAperturaModel> Get(EntTipoAperturaRequest request) { return Consultar<EntTipoAperturaModel>(request); }
        public List<EntGestorBancoModel> Get(EntGestorBancoRequest request) { return Consultar<EntGestorBancoModel>(request); }
        public List<EntTipoFicheroModel> Get(EntTipoFicheroRequest request) { return Consultar<EntTipoFicheroModel>(request); }
        public List<EntProcedenciaCategoriaFicheroModel> Get(EntProcedenciaCategoriaFicheroRequest request) { return Consultar<EntProcedenciaCategoriaFicheroModel>(request); }
        #endregion

        #region Nacional, otras areas
        public List<EntProcedenciaSituacionPosesoriaModel> Get(EntProcedenciaSituacionPosesoriaRequest request) { return Consultar<EntProcedenciaSituacionPosesoriaModel>(request); }
        public List<EntProcedenciaRecuperacionTipoFincaModel> Get(EntProcedenciaRecuperacionTipoFincaRequest request) { return Consultar<EntProcedenciaRecuperacionTipoFincaModel>(request); }
        public List<EntSituacionPrePosesoriaModel> Get(EntSituacionPrePosesoriaRequest request) { return Consultar<EntSituacionPrePosesoriaModel>(request); }
        public List<EntSituacionJuridicaFincaModel> Get(EntSituacionJuridicaFincaRequest request) { return Consultar<EntSituacionJuridicaFincaModel>(request); }
        public List<EntPersonaModel> Get(EntPersonaRequest request) { return Consultar<EntPersonaModel>(request); }
        public Stream Get(EntProveedorRequest request, StreamedServiceUserToken token) { return UtilesStream.ObjectToStream(Consultar<EntProveedorModel>(request)); }
        public List<EntEmpleadoModel> Get(EntEmpleadoRequest request) { return Consultar<EntEmpleadoModel>(request); }
        #endregion

        #region Portugal y Doc
        public List<EntProcedenciaPDGModel> Get(EntProcedenciaPDGRequest request, TipoDelegacion delegacion) { return Consultar<EntProcedenciaPDGModel>(request, p => p.Delegacion == delegacion.ToString()); }
        public List<EntOficinaPDGModel> Get(EntOficinaPDGRequest request, TipoDelegacion delegacion) { return Consultar<EntOficinaPDGModel>(request, o => o.Delegacion == delegacion.ToString()); }
        public List<EntCategoriaModel> Get(EntCategoriaRequest request) { return Consultar<EntCategoriaModel>(request); }
        public List<EntSubcategoriaModel> Get(EntSubcategoriaRequest request) { return Consultar<EntSubcategoriaModel>(request); }
        #endregion

        #region Skynet
        public List<Global.EntEquivalenciaModel> Get(Global.EntEquivalenciaRequest request) { return Consultar<Global.EntEquivalenciaModel>(request); }
        public List<Global.EntProvinciaModel> Get(Global.EntProvinciaRequest request) { return Consultar<Global.EntProvinciaModel>(request); }
        public List<Global.EntMunicipioModel> Get(Global.EntMunicipioRequest request) { return Consultar<Global.EntMunicipioModel>(request); }
        public List<Global.EntNotariaModel> Get(Global.EntNotariaRequest request) { return Consultar<Global.EntNotariaModel>(request); }
        public List<Global.EntContactoModel> Get(Global.EntContactoRequest request) { return Consultar<Global.EntContactoModel>(request); }
        public List<EntTipoAplicacionGrupoADModel> Get(EntTipoAplicacionGrupoADRequest request) { return Consultar<EntTipoAplicacionGrupoADModel>(request); }
        public List<EntVerticalModel> Get(EntVerticalRequest request) { return Consultar<EntVerticalModel>(request); }
        public List<EntUnidadOperativaModel> Get(EntUnidadOperativaRequest request) { return Consultar<EntUnidadOperativaModel>(request); }
        // Get leaves out the acts; GetWithSubItems keeps them.
        public List<EntProductoModel> Get(EntProductoRequest request) { return Consultar<EntProductoModel>(request).Select(p => { p.Actos = null; return p; }).ToList(); }
        public List<EntProductoModel> GetWithSubItems(EntProductoRequest request, bool subItems, bool subSubItems, bool subSubSubItems) { return Consultar<EntProductoModel>(request); }
        public List<EntProductoUnidadOperativaModel> Get(EntProductoUnidadOperativaRequest request) { return Consultar<EntProductoUnidadOperativaModel>(request); }
        public List<EntProductoUnidadOperativaOperacionModel> GetWithSubItems(EntProductoUnidadOperativaOperacionRequest request, bool subItems) { return Consultar<EntProductoUnidadOperativaOperacionModel>(request); }
        public List<EntProductoUOOperacionActoModel> Get(EntProductoUOOperacionActoRequest request) { return Consultar<EntProductoUOOperacionActoModel>(request); }
        #endregion
    }
}
