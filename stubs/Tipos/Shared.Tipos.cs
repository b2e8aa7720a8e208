// Stand-in for the Shared.Tipos library: the enumerations shared by the services and the web
// application.
namespace Shared.Tipos
{
    /// <summary>
    /// The search types of the selection dialogs, parsed by name.
    /// </summary>
    public enum TipoBusqueda
    {
        Municipios,
        Provincias,
        Registros,
        NacionalActividad,
        NacionalEmpresa,
        NacionalGestorBanco,
        NacionalGrupoServicioProcedenciaProveedor,
        NacionalJuzgado,
        NacionalMunicipio,
        NacionalOficina,
        NacionalOrigenLlaves,
        NacionalPersona,
        NacionalProcedencia,
        NacionalProcedenciaByRol,
        NacionalProcedenciaRecuperacionTipoFinca,
        NacionalProcedenciaSituacionPosesoria,
        NacionalPromocion,
        NacionalProvincia,
        NacionalSituacionJuridicaFinca,
        NacionalSituacionPrePosesoria,
        NacionalTipoApertura,
        NacionalTipoContacto,
        NacionalTipoEstadoComercial,
        NacionalTipoEstadoGestion,
        NacionalTipoEstadoGestionLlaves,
        NacionalTipoGrupoServicioProcedencia,
        NacionalTipoGrupoServicioProcedenciaProveedor,
        NacionalTipoLlaves,
        NacionalTipoPedido,
        NacionalTipoSeguimiento,
        SkyNetContactoPersona,
        SkyNetMunicipio,
        SkyNetNotaria,
        SkyNetProducto,
        SkyNetProductoActo,
        SkyNetProductoUnidadOperativa,
        SkyNetProductoUnidadOperativaOperacion,
        SkyNetProductoUnidadOperativaOperacionActo,
        SkyNetProvincia,
        SkyNetUnidadOperativa
    }

    public enum TipoDelegacion
    {
        PT
    }

    public enum TipoProcedencia
    {
        Transicion = 1
    }

    public enum TipoSiNo
    {
        Si = 1
    }
}

namespace Shared.Tipos.Maestros
{
    public enum TipoProveedor
    {
        Fotocasa = 1
    }
}
