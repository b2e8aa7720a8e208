// Stand-in for the Skynet service-contract library (DGEST.Shared.ServiceContracts): the WCF contracts
// of the Skynet Global and Empresa services.
using System.Collections.Generic;
using System.ServiceModel;

namespace DGEST.Shared.ServiceContracts.Skynet.Global
{
    using global::Shared.BusinessLogic.Skynet.Global;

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
    public interface IServiceNotaria
    {
        [OperationContract]
        List<EntNotariaModel> Get(EntNotariaRequest request);
    }

    [ServiceContract]
    public interface IServiceContacto
    {
        [OperationContract]
        List<EntContactoModel> Get(EntContactoRequest request);
    }
}

namespace DGEST.Shared.ServiceContracts.Skynet.Empresa
{
    using global::Shared.BusinessLogic.Skynet.Empresa;

    [ServiceContract]
    public interface IServiceTipoAplicacionGrupoAD
    {
        [OperationContract]
        List<EntTipoAplicacionGrupoADModel> Get(EntTipoAplicacionGrupoADRequest request);
    }

    [ServiceContract]
    public interface IServiceUnidadOperativa
    {
        [OperationContract]
        List<EntUnidadOperativaModel> Get(EntUnidadOperativaRequest request);
    }

    [ServiceContract]
    public interface IServiceProducto
    {
        [OperationContract]
        List<EntProductoModel> Get(EntProductoRequest request);
        [OperationContract]
        List<EntProductoModel> GetWithSubItems(EntProductoRequest request, bool subItems, bool subSubItems, bool subSubSubItems);
    }

    [ServiceContract]
    public interface IServiceProductoUnidadOperativa
    {
        [OperationContract]
        List<EntProductoUnidadOperativaModel> Get(EntProductoUnidadOperativaRequest request);
    }
}
