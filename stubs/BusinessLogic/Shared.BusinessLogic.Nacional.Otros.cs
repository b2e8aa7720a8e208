// Stand-in for the Shared.BusinessLogic library, the other national areas (RecuperacionPosesion,
// Tramitaciones, Contabilidad.Proveedores, Intranet): requests and rows of their services.
using Generic.ModeledBusiness;

namespace Shared.BusinessLogic.Nacional.RecuperacionPosesion
{
    public class EntProcedenciaSituacionPosesoriaRequest : EntRequestBase
    {
        public Field Procedencia { get; set; }
        public Field SituacionPosesoria { get; set; }
        public Field CodigoProcedencia { get; set; }
    }

    public class EntProcedenciaSituacionPosesoriaModel
    {
        public int Codigo { get; set; }
        public string SituacionPosesoria { get; set; }
        public int CodigoProcedencia { get; set; }
        public string Procedencia { get; set; }
    }

    public class EntProcedenciaRecuperacionTipoFincaRequest : EntRequestBase
    {
        public Field Procedencia { get; set; }
        public Field TipoFinca { get; set; }
        public Field CodigoProcedencia { get; set; }
    }

    public class EntProcedenciaRecuperacionTipoFincaModel
    {
        public int Codigo { get; set; }
        public string TipoFinca { get; set; }
        public int CodigoProcedencia { get; set; }
        public string Procedencia { get; set; }
    }

    public class EntSituacionPrePosesoriaRequest : EntRequestBase
    {
        public Field Descripcion { get; set; }
        public Field CodigoProcedencia { get; set; }
    }

    public class EntSituacionPrePosesoriaModel
    {
        public int Codigo { get; set; }
        public string Descripcion { get; set; }
        public int CodigoProcedencia { get; set; }
        public string Procedencia { get; set; }
    }

    public class EntSituacionJuridicaFincaRequest : EntRequestBase
    {
        public Field Descripcion { get; set; }
    }

    public class EntSituacionJuridicaFincaModel
    {
        public int Codigo { get; set; }
        public string Descripcion { get; set; }
    }
}

namespace Shared.BusinessLogic.Nacional.Tramitaciones
{
    public class EntPersonaRequest : EntRequestBase
    {
        public Field Nombre { get; set; }
    }

    public class EntPersonaModel
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
        public string Nif { get; set; }
    }
}

namespace Shared.BusinessLogic.Nacional.Contabilidad.Proveedores
{
    public class EntProveedorRequest : EntRequestBase
    {
        public Field TipoProveedor { get; set; }
        public Field Nombre { get; set; }
    }

    public class EntProveedorModel
    {
        public int TipoProveedor { get; set; }
        public string Nombre { get; set; }
    }
}

namespace Shared.BusinessLogic.Nacional.Intranet
{
    public class EntEmpleadoRequest : EntRequestBase
    {
        public Field Apellidos { get; set; }
    }

    public class EntEmpleadoModel
    {
        public string Apellidos { get; set; }
    }
}
