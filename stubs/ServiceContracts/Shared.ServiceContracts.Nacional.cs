// Stand-in for the Shared.ServiceContracts library, the national areas: the WCF contracts of the
// national master-data services.
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using Shared.Security;

namespace Shared.ServiceContracts.Nacional.Maestros
{
    using Shared.BusinessLogic.Nacional.Maestros;

    [ServiceContract]
    public interface IServiceProvincia
    {
        [OperationContract]
        List<EntProvinciaModel> Get(EntProvinciaRequest request);
    }

    [ServiceContract]
    public interface IServiceMunicipio
    {
        [OperationContract]
        List<EntMunicipioModel> Get(EntMunicipioRequest request);
    }

    [ServiceContract]
    public interface IServiceProcedencia
    {
        [OperationContract]
        List<EntProcedenciaModel> Get(EntProcedenciaRequest request);
        /// <summary>
        /// The procedencias that the caller's role may see.
        /// </summary>
        [OperationContract]
        List<EntProcedenciaModel> GetByRol(EntProcedenciaRequest request);
    }

    [ServiceContract]
    public interface IServiceOficina
    {
        [OperationContract]
        List<EntOficinaModel> Get(EntOficinaRequest request);
        [OperationContract]
        List<EntOficinaModel> GetWithSubItems(EntOficinaRequest request, bool subItems);
    }

    [ServiceContract]
    public interface IServiceActividad
    {
        [OperationContract]
        List<EntActividadModel> Get(EntActividadRequest request);
    }

    [ServiceContract]
    public interface IServiceEmpresa
    {
        [OperationContract]
        List<EntEmpresaModel> Get(EntEmpresaRequest request);
    }

    [ServiceContract]
    public interface IServiceJuzgado
    {
        [OperationContract]
        List<EntJuzgadoModel> Get(EntJuzgadoRequest request);
    }

    [ServiceContract]
    public interface IServiceRegistro
    {
        [OperationContract]
        List<EntRegistroModel> Get(EntRegistroRequest request);
    }

    [ServiceContract]
    public interface IServiceDelegacionCentralizada
    {
        [OperationContract]
        List<EntDelegacionCentralizadaModel> Get(EntDelegacionCentralizadaRequest request);
    }

    [ServiceContract]
    public interface IServiceProcedenciaTerritorial
    {
        [OperationContract]
        List<EntProcedenciaTerritorialModel> Get(EntProcedenciaTerritorialRequest request);
    }

    [ServiceContract]
    public interface IServiceZona
    {
        [OperationContract]
        List<EntZonaModel> Get(EntZonaRequest request);
    }

    [ServiceContract]
    public interface IServiceTipoDocumento
    {
        [OperationContract]
        List<EntTipoDocumentoModel> Get(EntTipoDocumentoRequest request);
    }

    [ServiceContract]
    public interface IServiceTipoImpositivo
    {
        [OperationContract]
        List<EntTipoImpositivoModel> GetWithSubItems(EntTipoImpositivoRequest request, bool subItems, bool subSubItems);
    }
}

namespace Shared.ServiceContracts.Nacional.Inmuebles
{
    using Shared.BusinessLogic.Nacional.Inmuebles;

    [ServiceContract]
    public interface IServiceTipoEstadoGestion
    {
        [OperationContract]
        List<EntTipoEstadoGestionModel> Get(EntTipoEstadoGestionRequest request);
    }

    [ServiceContract]
    public interface IServiceEstadoGestion
    {
        [OperationContract]
        List<EntEstadoGestionModel> Get(EntEstadoGestionRequest request);
    }

    [ServiceContract]
    public interface IServiceTipoEstadoComercial
    {
        [OperationContract]
        List<EntTipoEstadoComercialModel> Get(EntTipoEstadoComercialRequest request);
    }

    [ServiceContract]
    public interface IServiceGrupoServicioProcedencia
    {
        [OperationContract]
        List<EntGrupoServicioProcedenciaModel> Get(EntGrupoServicioProcedenciaRequest request, StreamedServiceUserToken token);
    }

    [ServiceContract]
    public interface IServiceGrupoServicioProcedenciaProveedor
    {
        [OperationContract]
        List<EntGrupoServicioProcedenciaProveedorModel> Get(EntGrupoServicioProcedenciaProveedorRequest request);
        /// <summary>
        /// The managers of the suppliers' services that the request selects.
        /// </summary>
        [OperationContract]
        List<EntGestorServicioModel> GetGestorServicio(EntGrupoServicioProcedenciaProveedorRequest request);
    }

    [ServiceContract]
    public interface IServiceTipoPedido
    {
        [OperationContract]
        List<EntTipoPedidoModel> Get(EntTipoPedidoRequest request);
    }

    [ServiceContract]
    public interface IServicePromocion
    {
        [OperationContract]
        List<EntPromocionModel> Get(EntPromocionRequest request, StreamedServiceUserToken token);
    }

    [ServiceContract]
    public interface IServiceTipoSeguimiento
    {
        [OperationContract]
        List<EntTipoSeguimientoModel> Get(EntTipoSeguimientoRequest request);
    }

    [ServiceContract]
    public interface IServiceTipoContacto
    {
        [OperationContract]
        List<EntTipoContactoModel> Get(EntTipoContactoRequest request);
    }

    [ServiceContract]
    public interface IServiceOrigenLlaves
    {
        [OperationContract]
        List<EntOrigenLlavesModel> Get(EntOrigenLlavesRequest request);
    }

    [ServiceContract]
    public interface IServiceTipoLlaves
    {
        [OperationContract]
        List<EntTipoLlavesModel> Get(EntTipoLlavesRequest request);
    }

    [ServiceContract]
    public interface IServiceTipoApertura
    {
        [OperationContract]
        List<EntTipoAperturaModel> Get(EntTipoAperturaRequest request);
    }

    [ServiceContract]
    public interface IServiceGestorBanco
    {
        [OperationContract]
        List<EntGestorBancoModel> Get(EntGestorBancoRequest request);
    }

    [ServiceContract]
    public interface IServiceTipoFichero
    {
        [OperationContract]
        List<EntTipoFicheroModel> Get(EntTipoFicheroRequest request);
    }

    [ServiceContract]
    public interface IServiceProcedenciaCategoriaFichero
    {
        [OperationContract]
        List<EntProcedenciaCategoriaFicheroModel> Get(EntProcedenciaCategoriaFicheroRequest request);
    }
}

namespace Shared.ServiceContracts.Nacional.RecuperacionPosesion
{
    using Shared.BusinessLogic.Nacional.RecuperacionPosesion;

    [ServiceContract]
    public interface IServiceProcedenciaSituacionPosesoria
    {
        [OperationContract]
        List<EntProcedenciaSituacionPosesoriaModel> Get(EntProcedenciaSituacionPosesoriaRequest request);
    }

    [ServiceContract]
    public interface IServiceProcedenciaRecuperacionTipoFinca
    {
        [OperationContract]
        List<EntProcedenciaRecuperacionTipoFincaModel> Get(EntProcedenciaRecuperacionTipoFincaRequest request);
    }

    [ServiceContract]
    public interface IServiceSituacionPrePosesoria
    {
        [OperationContract]
        List<EntSituacionPrePosesoriaModel> Get(EntSituacionPrePosesoriaRequest request);
    }

    [ServiceContract]
    public interface IServiceSituacionJuridicaFinca
    {
        [OperationContract]
        List<EntSituacionJuridicaFincaModel> Get(EntSituacionJuridicaFincaRequest request);
    }
}

namespace Shared.ServiceContracts.Nacional.Tramitaciones
{
    using Shared.BusinessLogic.Nacional.Tramitaciones;

    [ServiceContract]
    public interface IServicePersona
    {
        [OperationContract]
        List<EntPersonaModel> Get(EntPersonaRequest request);
    }
}

namespace Shared.ServiceContracts.Nacional.Contabilidad.Proveedores
{
    using Shared.BusinessLogic.Nacional.Contabilidad.Proveedores;

    [ServiceContract]
    public interface IServiceProveedor
    {
        /// <summary>
        /// The suppliers as a List of EntProveedorModel written into a stream (see UtilesStream).
        /// </summary>
        [OperationContract]
        Stream Get(EntProveedorRequest request, StreamedServiceUserToken token);
    }
}

namespace Shared.ServiceContracts.Nacional.Intranet
{
    using Shared.BusinessLogic.Nacional.Intranet;

    [ServiceContract]
    public interface IServiceEmpleado
    {
        [OperationContract]
        List<EntEmpleadoModel> Get(EntEmpleadoRequest request);
    }
}
