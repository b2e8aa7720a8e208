using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Web.Script.Serialization;
using DGEST.Security.Shared.Models.Principal;
using Shared.BusinessLogic.Doc;
using Shared.BusinessLogic.Nacional.Contabilidad.Proveedores;
using Shared.BusinessLogic.Nacional.Inmuebles;
using Shared.BusinessLogic.Nacional.Intranet;
using Shared.BusinessLogic.Nacional.Maestros;
using Shared.BusinessLogic.Nacional.RecuperacionPosesion;
using Shared.BusinessLogic.Nacional.Tramitaciones;
using Shared.BusinessLogic.Portugal.Maestros;
using Shared.BusinessLogic.Skynet.Empresa;
using Global = Shared.BusinessLogic.Skynet.Global;
using Stubs.Servidor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClasesComunes.Tests
{
    [CollectionDefinition("Servidor")]
    public class ServidorCollection : ICollectionFixture<Servidor>
    { }

    /// <summary>
    /// Starts the stand-in master-data server once, at the tests' RootAddressServicios, with the
    /// rows the tests read.
    /// </summary>
    public class Servidor : IDisposable
    {
        readonly ServidorMaestros mServidor;

        public Servidor()
        {
            mServidor = ServidorMaestros.Iniciar(ConfigurationManager.AppSettings["RootAddressServicios"], Datos(
                new List<EntProvinciaModel> { new EntProvinciaModel { Codigo = 1, Nombre = "Madrid", CodigoPais = 1 }, new EntProvinciaModel { Codigo = 2, Nombre = "Barcelona", CodigoPais = 1 }, new EntProvinciaModel { Codigo = 3, Nombre = "Lisboa", CodigoPais = 2 } },
                new List<EntMunicipioModel> { new EntMunicipioModel { Codigo = 1, Nombre = "Getafe", CodigoProvincia = 1 }, new EntMunicipioModel { Codigo = 2, Nombre = "Alcala", CodigoProvincia = 1 }, new EntMunicipioModel { Codigo = 3, Nombre = "Badalona", CodigoProvincia = 2 } },
                new List<EntProcedenciaModel> { new EntProcedenciaModel { Codigo = 1, Nombre = "Transicion" }, new EntProcedenciaModel { Codigo = 2, Nombre = "Banco Norte" } },
                new List<EntOficinaModel> { new EntOficinaModel { Codigo = 105, Nombre = "Centro", CodigoProcedencia = 1, NombreProcedencia = "Transicion" }, new EntOficinaModel { Codigo = 210, Nombre = "Puerto", CodigoProcedencia = 2, NombreProcedencia = "Banco Norte" }, new EntOficinaModel { Codigo = 215, Nombre = "Plaza", CodigoProcedencia = 2, NombreProcedencia = "Banco Norte" } },
                new List<EntActividadModel> { new EntActividadModel { Codigo = 1, Nombre = "Tasacion" } },
                new List<EntEmpresaModel> { new EntEmpresaModel { Codigo = 1, Nombre = "Landa SA", CodigoGrupo = 1 }, new EntEmpresaModel { Codigo = 2, Nombre = "Otra SL", CodigoGrupo = 2 } },
                new List<EntJuzgadoModel> { new EntJuzgadoModel { Codigo = 1, Nombre = "Juzgado 1", Municipio = "Madrid" } },
                new List<EntRegistroModel> { new EntRegistroModel { Codigo = 1, Nombre = "Registro de Getafe", NumeroRegistro = 2, Municipio = "Getafe" } },
                new List<EntDelegacionCentralizadaModel> { new EntDelegacionCentralizadaModel { Abreviatura = "ES", Nombre = "Espana" }, new EntDelegacionCentralizadaModel { Abreviatura = "PT", Nombre = "Portugal" } },
                new List<EntProcedenciaTerritorialModel> { new EntProcedenciaTerritorialModel { Nombre = "Sur" }, new EntProcedenciaTerritorialModel { Nombre = "Norte" } },
                new List<EntZonaModel> { new EntZonaModel { Descripcion = "Norte" }, new EntZonaModel { Descripcion = "Este" }, new EntZonaModel { Descripcion = "Centro" } },
                new List<EntTipoDocumentoModel> { new EntTipoDocumentoModel(), new EntTipoDocumentoModel() },
                new List<EntTipoImpositivoModel> { new EntTipoImpositivoModel { Codigo600 = "IVA21" }, new EntTipoImpositivoModel { Codigo600 = "MANU" } },
                new List<EntTipoEstadoGestionModel> { new EntTipoEstadoGestionModel { Codigo = 1, Descripcion = "Finalizado proveedor" }, new EntTipoEstadoGestionModel { Codigo = 2, Descripcion = "En curso" } },
                new List<EntEstadoGestionModel> { new EntEstadoGestionModel { Codigo = 1, Nombre = "Pendiente", CodigoProcedencia = 1, Procedencia = "Transicion", CodigoServicio = 5 }, new EntEstadoGestionModel { Codigo = 2, Nombre = "Activo Ilocalizable", CodigoProcedencia = 1, Procedencia = "Transicion", CodigoServicio = 5 }, new EntEstadoGestionModel { Codigo = 3, Nombre = "Cerrado", CodigoProcedencia = 1, Procedencia = "Transicion", CodigoServicio = 5 } },
                new List<EntTipoEstadoComercialModel> { new EntTipoEstadoComercialModel { Codigo = 1, Descripcion = "Libre", CodigoProcedencia = 1, Procedencia = "Transicion" } },
                new List<EntGrupoServicioProcedenciaModel> { new EntGrupoServicioProcedenciaModel { Codigo = 1, CodigoServicio = 5, Servicio = "Tasacion", CodigoProcedencia = 1, Procedencia = "Transicion" }, new EntGrupoServicioProcedenciaModel { Codigo = 2, CodigoServicio = 6, Servicio = "Limpieza", CodigoProcedencia = 2, Procedencia = "Banco Norte" } },
                new List<EntGrupoServicioProcedenciaProveedorModel> { new EntGrupoServicioProcedenciaProveedorModel { Codigo = 1, Servicio = "Tasacion", Tarifa = 100 }, new EntGrupoServicioProcedenciaProveedorModel { Codigo = 2, Servicio = "Tasacion urgente", Tarifa = 150, FechaBajaGrupoServicioProcedencia = new DateTime(2000, 1, 1) }, new EntGrupoServicioProcedenciaProveedorModel { Codigo = 3, Servicio = "Tasacion express", Tarifa = 120, FechaBajaGrupoServicioProcedencia = new DateTime(2999, 1, 1) } },
                new List<EntGestorServicioModel> { new EntGestorServicioModel { CodigoProveedor = 7, CodigoDelegacion = 1, CodigoUsuario = 9, TipoGestor = 1, Proveedor = "Tasa SL", Delegacion = "Madrid", Usuario = "luis" }, new EntGestorServicioModel { CodigoProveedor = 8, CodigoDelegacion = 2, Proveedor = "Sur SL", Delegacion = "Sevilla" } },
                new List<EntTipoPedidoModel> { new EntTipoPedidoModel { Codigo = 1, Nombre = "Urgente", CodigoProcedencia = 1, Procedencia = "Transicion" }, new EntTipoPedidoModel { Codigo = 2, Nombre = "Normal", CodigoProcedencia = 2, Procedencia = "Banco Norte" } },
                new List<EntPromocionModel> { new EntPromocionModel { Codigo = 1, CodigoActivo = "A-100", CodigoProcedencia = 1, Municipio = "Getafe" } },
                new List<EntTipoSeguimientoModel> { new EntTipoSeguimientoModel { Codigo = 1, Nombre = "Llamada" } },
                new List<EntTipoContactoModel> { new EntTipoContactoModel { Codigo = 1, Nombre = "Email" } },
                new List<EntOrigenLlavesModel> { new EntOrigenLlavesModel { Codigo = 1, Nombre = "Banco" } },
                new List<EntTipoLlavesModel> { new EntTipoLlavesModel { Codigo = 1, Nombre = "Maestra" } },
                new List<EntTipoAperturaModel> { new EntTipoAperturaModel { Codigo = 1, Nombre = "Cerrajero" } },
                new List<EntGestorBancoModel> { new EntGestorBancoModel { Codigo = 1, Gestor = "Marta" } },
                new List<EntTipoFicheroModel> { new EntTipoFicheroModel() },
                new List<EntProcedenciaCategoriaFicheroModel> { new EntProcedenciaCategoriaFicheroModel() },
                new List<EntProcedenciaSituacionPosesoriaModel> { new EntProcedenciaSituacionPosesoriaModel { Codigo = 1, SituacionPosesoria = "Ocupado", CodigoProcedencia = 1, Procedencia = "Transicion" } },
                new List<EntProcedenciaRecuperacionTipoFincaModel> { new EntProcedenciaRecuperacionTipoFincaModel { Codigo = 1, TipoFinca = "Vivienda", CodigoProcedencia = 1, Procedencia = "Transicion" } },
                new List<EntSituacionPrePosesoriaModel> { new EntSituacionPrePosesoriaModel { Codigo = 1, Descripcion = "Previa", CodigoProcedencia = 1, Procedencia = "Transicion" } },
                new List<EntSituacionJuridicaFincaModel> { new EntSituacionJuridicaFincaModel { Codigo = 1, Descripcion = "Libre de cargas" } },
                new List<EntPersonaModel> { new EntPersonaModel { Codigo = 1, Nombre = "Ana Ruiz", Nif = "123A" } },
                new List<EntProveedorModel> { new EntProveedorModel { TipoProveedor = 1, Nombre = "Pisos Uno" }, new EntProveedorModel { TipoProveedor = 2, Nombre = "Limpiezas" }, new EntProveedorModel { TipoProveedor = 1, Nombre = "Casas Dos" } },
                new List<EntEmpleadoModel> { new EntEmpleadoModel { Apellidos = "Ruiz" }, new EntEmpleadoModel { Apellidos = "Alonso" } },
                new List<EntProcedenciaPDGModel> { new EntProcedenciaPDGModel { Nombre = "Porto", Delegacion = "PT" }, new EntProcedenciaPDGModel { Nombre = "Braga", Delegacion = "PT" }, new EntProcedenciaPDGModel { Nombre = "Madrid", Delegacion = "ES" } },
                new List<EntOficinaPDGModel> { new EntOficinaPDGModel { Codigo = 7, Nombre = "Baixa", Delegacion = "PT" }, new EntOficinaPDGModel { Codigo = 8, Nombre = "Centro", Delegacion = "ES" } },
                new List<EntCategoriaModel> { new EntCategoriaModel() },
                new List<EntSubcategoriaModel> { new EntSubcategoriaModel() },
                new List<Global.EntProvinciaModel> { new Global.EntProvinciaModel { Id = 2, Nombre = "Toledo" }, new Global.EntProvinciaModel { Id = 1, Nombre = "Avila" } },
                new List<Global.EntMunicipioModel> { new Global.EntMunicipioModel { Id = 1, Nombre = "Getafe" } },
                new List<Global.EntEquivalenciaModel> { new Global.EntEquivalenciaModel() },
                new List<Global.EntNotariaModel> { new Global.EntNotariaModel { Id = 1, Nombre = "Notaria Sol" } },
                new List<Global.EntContactoModel> { new Global.EntContactoModel { Id = 1, Persona = "Ana Ruiz Gil", PersonaNombre = "Ana", PersonaPrimerApellido = "Ruiz", PersonaSegundoApellido = "Gil" } },
                new List<EntTipoAplicacionGrupoADModel> { new EntTipoAplicacionGrupoADModel { GrupoAD = "GRP-VENTAS", IdVertical = 4 } },
                new List<EntVerticalModel> { new EntVerticalModel() },
                new List<EntUnidadOperativaModel> { new EntUnidadOperativaModel { Id = 1, Nombre = "UO1", NombreComercial = "Comercial B" }, new EntUnidadOperativaModel { Id = 2, Nombre = "UO2", NombreComercial = "Comercial A" }, new EntUnidadOperativaModel { Id = 3, Nombre = "UO3", NombreComercial = "Comercial C" } },
                new List<EntProductoModel> { new EntProductoModel { Id = 1, Nombre = "Hipoteca", Actos = new List<EntProductoActoModel> { new EntProductoActoModel { IdActo = 1, Acto = "Compraventa" }, new EntProductoActoModel { IdActo = 2, Acto = "Prestamo" } } }, new EntProductoModel { Id = 2, Nombre = "Sin actos" } },
                new List<EntProductoUnidadOperativaModel> { new EntProductoUnidadOperativaModel { Id = 1, Alias = "Alias B", IdProducto = 1, VisibleWeb = 1, FechaAlta = new DateTime(2020, 1, 1), FechaBaja = new DateTime(2025, 12, 31) }, new EntProductoUnidadOperativaModel { Id = 2, Alias = "Alias A", IdProducto = 1, VisibleWeb = 1, FechaAlta = new DateTime(2026, 1, 1) }, new EntProductoUnidadOperativaModel { Id = 3, Alias = "Oculto", IdProducto = 1 } },
                new List<EntProductoUnidadOperativaOperacionModel> { new EntProductoUnidadOperativaOperacionModel { Id = 1, Nombre = "Firma", IdForma = 1, Forma = "Presencial", IdProductoUnidadOperativa = 1, Actos = new List<EntProductoUOOperacionActoModel> { new EntProductoUOOperacionActoModel { IdActo = 1, Acto = "Compraventa" } } } },
                new List<EntProductoUOOperacionActoModel> { new EntProductoUOOperacionActoModel { IdActo = 1, Acto = "Compraventa", IdProductoUOOperacion = 1 } }
            ));
        }

        public void Dispose()
        {
            mServidor.Detener();
        }

        static string Datos(params IList[] listas)
        {
            return new JavaScriptSerializer().Serialize(listas.ToDictionary(l => l.GetType().GetGenericArguments()[0].FullName, l => (object)l));
        }

        /// <summary>
        /// Signs a user in as the web application's login does, or signs out with null.
        /// </summary>
        public static void Firmar(CustomPrincipal usuario)
        {
            Thread.CurrentPrincipal = (IPrincipal)usuario ?? new GenericPrincipal(new GenericIdentity(""), new string[0]);
        }
    }
}
