// Stand-in for the Shared.BusinessLogic library, Nacional.Maestros: requests and rows of the national
// master-data services.
using Generic.ModeledBusiness;

namespace Shared.BusinessLogic.Nacional.Maestros
{
    public class EntProvinciaRequest : EntRequestBase
    {
        public Field Codigo { get; set; }
        public Field Nombre { get; set; }
        public Field CodigoComunidadAutonoma { get; set; }
        public Field CodigoINEPais { get; set; }
        public Field CodigoPais { get; set; }
        public Field CodigoINEComunidadAutonoma { get; set; }
        public Field CodigoINE { get; set; }
    }

    public class EntProvinciaModel
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
        public int CodigoComunidadAutonoma { get; set; }
        public string CodigoINEPais { get; set; }
        public int CodigoPais { get; set; }
        public string CodigoINEComunidadAutonoma { get; set; }
        public string CodigoINE { get; set; }
    }

    public class EntMunicipioRequest : EntRequestBase
    {
        public Field Nombre { get; set; }
        public Field CodigoINEComunidadAutonoma { get; set; }
        public Field CodigoProvincia { get; set; }
        public Field CodigoIneProvincia { get; set; }
    }

    public class EntMunicipioModel
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
        public string CodigoINEComunidadAutonoma { get; set; }
        public int CodigoProvincia { get; set; }
        public string CodigoIneProvincia { get; set; }
    }

    public class EntProcedenciaRequest : EntRequestBase
    {
        public Field Codigo { get; set; }
        public Field Nombre { get; set; }
    }

    public class EntProcedenciaModel
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
    }

    public class EntOficinaRequest : EntRequestBase
    {
        public Field CodigoProcedencia { get; set; }
        public Field Codigo { get; set; }
        public Field Nombre { get; set; }
    }

    public class EntOficinaModel
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
        public int CodigoProcedencia { get; set; }
        public string NombreProcedencia { get; set; }
    }

    public class EntActividadRequest : EntRequestBase
    {
        public Field Codigo { get; set; }
        public Field Nombre { get; set; }
    }

    public class EntActividadModel
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
    }

    public class EntEmpresaRequest : EntRequestBase
    {
        public Field Codigo { get; set; }
        public Field Nombre { get; set; }
        public Field CodigoGrupo { get; set; }
    }

    public class EntEmpresaModel
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
        public int CodigoGrupo { get; set; }
    }

    public class EntJuzgadoRequest : EntRequestBase
    {
        public Field Nombre { get; set; }
    }

    public class EntJuzgadoModel
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
        public string Municipio { get; set; }
    }

    public class EntRegistroRequest : EntRequestBase
    {
        public Field Nombre { get; set; }
    }

    public class EntRegistroModel
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
        public int NumeroRegistro { get; set; }
        public string Municipio { get; set; }
    }

    public class EntDelegacionCentralizadaRequest : EntRequestBase
    {
        public Field Abreviatura { get; set; }
        public Field Nombre { get; set; }
    }

    public class EntDelegacionCentralizadaModel
    {
        public string Abreviatura { get; set; }
        public string Nombre { get; set; }
    }

    public class EntProcedenciaTerritorialRequest : EntRequestBase
    {
        public Field Nombre { get; set; }
    }

    public class EntProcedenciaTerritorialModel
    {
        public string Nombre { get; set; }
    }

    public class EntZonaRequest : EntRequestBase
    {
        public Field Descripcion { get; set; }
    }

    public class EntZonaModel
    {
        public string Descripcion { get; set; }
    }

    public class EntTipoDocumentoRequest : EntRequestBase
    { }

    public class EntTipoDocumentoModel
    { }

    public class EntTipoImpositivoRequest : EntRequestBase
    {
        public Field Codigo600 { get; set; }
    }

    public class EntTipoImpositivoModel
    {
        public string Codigo600 { get; set; }
    }
}
