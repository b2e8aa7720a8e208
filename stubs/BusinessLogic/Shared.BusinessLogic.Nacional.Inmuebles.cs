// Stand-in for the Shared.BusinessLogic library, Nacional.Inmuebles: requests and rows of the real
// estate services.
using System;
using Generic.ModeledBusiness;

namespace Shared.BusinessLogic.Nacional.Inmuebles
{
    public class EntTipoEstadoGestionRequest : EntRequestBase
    {
        public Field Descripcion { get; set; }
    }

    public class EntTipoEstadoGestionModel
    {
        public int Codigo { get; set; }
        public string Descripcion { get; set; }
    }

    public class EntEstadoGestionRequest : EntRequestBase
    {
        public Field CodigoProcedencia { get; set; }
        public Field CodigoServicio { get; set; }
        public Field Codigo { get; set; }
        public Field Nombre { get; set; }
    }

    public class EntEstadoGestionModel
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
        public int CodigoProcedencia { get; set; }
        public string Procedencia { get; set; }
        public int CodigoServicio { get; set; }
        public string Servicio { get; set; }
    }

    public class EntTipoEstadoComercialRequest : EntRequestBase
    {
        public Field Codigo { get; set; }
        public Field Descripcion { get; set; }
        public Field CodigoProcedencia { get; set; }
        public Field Procedencia { get; set; }
    }

    public class EntTipoEstadoComercialModel
    {
        public int Codigo { get; set; }
        public string Descripcion { get; set; }
        public int CodigoProcedencia { get; set; }
        public string Procedencia { get; set; }
    }

    public class EntGrupoServicioProcedenciaRequest : EntRequestBase
    {
        public Field CodigoProcedencia { get; set; }
        public Field Servicio { get; set; }
        public Field Grupo { get; set; }
        public Field Procedencia { get; set; }
    }

    public class EntGrupoServicioProcedenciaModel
    {
        public int Codigo { get; set; }
        public int CodigoServicio { get; set; }
        public string Servicio { get; set; }
        public int CodigoProcedencia { get; set; }
        public string Procedencia { get; set; }
        public string Grupo { get; set; }
    }

    public class EntGrupoServicioProcedenciaProveedorRequest : EntRequestBase
    {
        public Field CodigoProvincia { get; set; }
        public Field CodigoProcedencia { get; set; }
        public Field CodigoProveedor { get; set; }
        public Field CodigoDelegacion { get; set; }
        public Field Servicio { get; set; }
        public Field Tarifa { get; set; }
        public Field Grupo { get; set; }
        public Field Delegacion { get; set; }
    }

    public class EntGrupoServicioProcedenciaProveedorModel
    {
        public int Codigo { get; set; }
        public int CodigoProvincia { get; set; }
        public int CodigoProcedencia { get; set; }
        public int CodigoProveedor { get; set; }
        public int CodigoDelegacion { get; set; }
        public string Servicio { get; set; }
        public decimal Tarifa { get; set; }
        public string Grupo { get; set; }
        public string Delegacion { get; set; }
        public DateTime FechaBajaGrupoServicioProcedencia { get; set; }
    }

    /// <summary>
    /// A manager of a supplier's service in one delegation.
    /// </summary>
    public class EntGestorServicioModel
    {
        public int CodigoProveedor { get; set; }
        public int CodigoDelegacion { get; set; }
        public int CodigoUsuario { get; set; }
        public int TipoGestor { get; set; }
        public string Proveedor { get; set; }
        public string Delegacion { get; set; }
        public string Usuario { get; set; }
    }

    public class EntTipoPedidoRequest : EntRequestBase
    {
        public Field CodigoProcedencia { get; set; }
        public Field Nombre { get; set; }
    }

    public class EntTipoPedidoModel
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
        public int CodigoProcedencia { get; set; }
        public string Procedencia { get; set; }
    }

    public class EntPromocionRequest : EntRequestBase
    {
        public Field CodigoActivo { get; set; }
        public Field CodigoProcedencia { get; set; }
    }

    public class EntPromocionModel
    {
        public int Codigo { get; set; }
        public string CodigoActivo { get; set; }
        public int CodigoProcedencia { get; set; }
        public string Municipio { get; set; }
    }

    public class EntTipoSeguimientoRequest : EntRequestBase
    {
        public Field Nombre { get; set; }
    }

    public class EntTipoSeguimientoModel
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
    }

    public class EntTipoContactoRequest : EntRequestBase
    {
        public Field Nombre { get; set; }
    }

    public class EntTipoContactoModel
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
    }

    public class EntOrigenLlavesRequest : EntRequestBase
    {
        public Field Nombre { get; set; }
    }

    public class EntOrigenLlavesModel
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
    }

    public class EntTipoLlavesRequest : EntRequestBase
    {
        public Field Nombre { get; set; }
    }

    public class EntTipoLlavesModel
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
    }

    public class EntTipoAperturaRequest : EntRequestBase
    {
        public Field Nombre { get; set; }
    }

    public class EntTipoAperturaModel
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
    }

    public class EntGestorBancoRequest : EntRequestBase
    {
        public Field Gestor { get; set; }
    }

    public class EntGestorBancoModel
    {
        public int Codigo { get; set; }
        public string Gestor { get; set; }
    }

    public class EntTipoFicheroRequest : EntRequestBase
    { }

    public class EntTipoFicheroModel
    { }

    public class EntProcedenciaCategoriaFicheroRequest : EntRequestBase
    { }

    public class EntProcedenciaCategoriaFicheroModel
    { }
}
