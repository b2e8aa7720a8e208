// Stand-in for the Shared.ServiceContracts library, Portugal.Maestros, Doc and Skynet: the WCF
// contracts of those services.
using System.Collections.Generic;
using System.ServiceModel;

namespace Shared.ServiceContracts.Portugal.Maestros
{
    using Shared.BusinessLogic.Portugal.Maestros;

    [ServiceContract]
    public interface IServiceProcedenciaPDG
    {
        [OperationContract]
        List<EntProcedenciaPDGModel> Get(EntProcedenciaPDGRequest request, Shared.Tipos.TipoDelegacion delegacion);
    }

    [ServiceContract]
    public interface IServiceOficinaPDG
    {
        [OperationContract]
        List<EntOficinaPDGModel> Get(EntOficinaPDGRequest request, Shared.Tipos.TipoDelegacion delegacion);
    }
}

namespace Shared.ServiceContracts.Doc
{
    using Shared.BusinessLogic.Doc;

    [ServiceContract]
    public interface IServiceCategoria
    {
        [OperationContract]
        List<EntCategoriaModel> Get(EntCategoriaRequest request);
    }

    [ServiceContract]
    public interface IServiceSubcategoria
    {
        [OperationContract]
        List<EntSubcategoriaModel> Get(EntSubcategoriaRequest request);
    }
}

namespace Shared.ServiceContracts.Skynet.Global
{
    using Shared.BusinessLogic.Skynet.Global;

    [ServiceContract]
    public interface IServiceEquivalencia
    {
        [OperationContract]
        List<EntEquivalenciaModel> Get(EntEquivalenciaRequest request);
    }
}

namespace Shared.ServiceContracts.Skynet.Empresa
{
    using Shared.BusinessLogic.Skynet.Empresa;

    [ServiceContract]
    public interface IServiceProductoUnidadOperativaOperacion
    {
        [OperationContract]
        List<EntProductoUnidadOperativaOperacionModel> GetWithSubItems(EntProductoUnidadOperativaOperacionRequest request, bool subItems);
    }

    [ServiceContract]
    public interface IServiceProductoUnidadOperativaOperacionActo
    {
        [OperationContract]
        List<EntProductoUOOperacionActoModel> Get(EntProductoUOOperacionActoRequest request);
    }

    [ServiceContract]
    public interface IServiceVertical
    {
        [OperationContract]
        List<EntVerticalModel> Get(EntVerticalRequest request);
    }
}
