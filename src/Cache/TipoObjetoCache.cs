/*
 * Lists the kinds of data that InMemoryCache.Get can load; each member's name is also the key
 * passed to the string-keyed Get.
 */
namespace Landanor.ClasesComunes.Cache
{
    public enum TipoObjetoCache
    {
        Provincia,
        Municipio,
        Proveedor,
        Delegacion,
        Procedencia,
        Territorial,
        Zona,
        Oficina,
        ProcedenciaPDG,
        OficinaPDG,
        Empleado,
        TipoImpositivo,
        TipoDocumento,
        TipoEstadoComercial,
        /// <summary>
        /// Spelled SkyNet, unlike the Skynet members below; since keys come from ToString, renaming
        /// any member changes its key.
        /// </summary>
        SkyNetMunicipio,
        EstadoGestion,
        TipoFichero,
        CategoriaFichero,
        DocCategoriaFichero,
        DocSubcategoriaFichero,
        SkynetEquivalencias,
        SkynetTipoAplicacionGrupoAD,
        Vertical,
        TipoEstadoGestion
    }
}
