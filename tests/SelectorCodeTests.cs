/*
 * Drives SelectorCode's DoBusqueda and DoBusquedaExtendido, the searches behind the selection
 * dialogs, with ModalKeyValueFilter values built as a dialog sends them. It checks the rows
 * against the server's data. Filtro, Campo and Base64 build the request, its named filters and its
 * Base64 JSON prefilter. Ids and PrimerasColumnas reduce results to comma-joined strings so a
 * whole case compares in one assertion. xUnit builds a new instance per test, so the constructor
 * signs in before each test and Dispose signs out after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DGEST.Security.Shared.Models.Principal;
using DiagonalGest.Web.Common.Models.Base;
using DiagonalGest.Web.Common.Models.Base.Filters;
using Landanor.ClasesComunes.Code;
using Xunit;

namespace ClasesComunes.Tests
{
    [Collection("Servidor")]
    public class SelectorCodeTests : IDisposable
    {
        readonly SelectorCode mSelector = new SelectorCode();

        public SelectorCodeTests()
        {
            // Every test starts with this principal. A test that needs a different one signs in
            // again, and Dispose signs out whichever principal is current.
            Servidor.Firmar(new CustomPrincipal { Id = 3, Usuario = "ana", Password = "secreta" });
        }

        public void Dispose()
        {
            Servidor.Firmar(null);
        }

        /// <summary>
        /// With no filters given, params yields an empty array, so Filtros becomes an empty list
        /// rather than null.
        /// </summary>
        static ModalKeyValueFilter Filtro(string tipo, string nombre = "", string prefiltro = "", params ModalKeyValueFilterItem[] filtros)
        {
            return new ModalKeyValueFilter { TipoBusqueda = tipo, Nombre = nombre, ValoresPreFiltro = prefiltro, Filtros = filtros.ToList() };
        }

        static ModalKeyValueFilterItem Campo(string propiedad, string valor)
        {
            return new ModalKeyValueFilterItem { Property = propiedad, Value = valor };
        }

        /// <summary>
        /// Encodes the JSON the way the dialog carries its prefilter in ValoresPreFiltro.
        /// </summary>
        static string Base64(string json)
        {
            return Convert.ToBase64String(Encoding.ASCII.GetBytes(json));
        }

        /// <summary>
        /// Passes null through, so a search type that DoBusqueda doesn't handle compares as null
        /// instead of throwing. Otherwise it gives, for example, "1,2,3".
        /// </summary>
        string Ids(ModalKeyValueFilter filtro)
        {
            var filas = mSelector.DoBusqueda(filtro);
            return filas == null ? null : string.Join(",", filas.Select(f => f.Id));
        }

        /// <summary>
        /// Each extended row is a dictionary of columns. This takes the first value the dictionary
        /// yields, which for NacionalTipoPedido rows is Codigo.
        /// </summary>
        string PrimerasColumnas(ModalKeyValueFilter filtro)
        {
            var filas = mSelector.DoBusquedaExtendido(filtro);
            return filas == null ? null : string.Join(",", filas.Select(f => f.Values.First()));
        }

        [Fact]
        public void DoBusqueda_devuelve_las_filas_que_casan_con_el_dialogo()
        {
            // The Id, the name text and a prefilter on procedencia 2 all apply together. Office
            // 105 fails both the procedencia and the Id, which leaves 210 and 215, here ordered by
            // code.
            var filtro = Filtro("NacionalOficina", "p", Base64("{\"CodigoProcedencia\":2}"));
            filtro.Id = "21";
            var filas = mSelector.DoBusqueda(filtro).ToList();
            Assert.Equal(new[] { "210", "215" }, filas.Select(f => f.Id));
            Assert.Equal(new[] { "Puerto", "Plaza" }, filas.Select(f => f.Nombre));
            Assert.All(filas, f => Assert.Equal("Banco Norte", f.ColumnaSecundaria));
            // DoBusqueda writes back into the filter and turns on the secondary column, which
            // holds the company name for offices.
            Assert.True(filtro.MostrarColumnaSecundaria);
        }

        [Fact]
        public void DoBusquedaExtendido_devuelve_las_columnas_de_cada_fila()
        {
            // "urg" matches "Urgente" regardless of case, and a filter on a property the rows lack
            // is ignored rather than failing the search.
            var filas = mSelector.DoBusquedaExtendido(Filtro("NacionalTipoPedido", filtros: new[] { Campo("Nombre", "urg"), Campo("CodigoProcedencia", "1"), Campo("NoExiste", "x") })).ToList();
            var fila = Assert.Single(filas);
            Assert.Equal(new Dictionary<string, string> { { "Codigo", "1" }, { "CodigoProcedencia", "1" }, { "Nombre", "Urgente" }, { "Procedencia", "Transicion" } }, fila);
        }

        [Fact]
        public void Cada_tipo_de_busqueda_da_las_filas_de_su_servicio()
        {
            var doBusqueda = new Dictionary<string, string>
            {
                { "NacionalProcedencia", "1,2" }, { "NacionalProcedenciaByRol", "1,2" }, { "NacionalActividad", "1" }, { "NacionalEmpresa", "1,2" },
                { "NacionalOficina", "105,210,215" }, { "Provincias", "1,2,3" }, { "NacionalProvincia", "1,2,3" }, { "Municipios", "1,2,3" },
                { "NacionalMunicipio", "1,2,3" }, { "NacionalTipoGrupoServicioProcedencia", "1,2" }, { "NacionalTipoEstadoGestion", "1,2,3" },
                { "NacionalTipoPedido", "1,2" }, { "NacionalProcedenciaSituacionPosesoria", "1" }, { "NacionalProcedenciaRecuperacionTipoFinca", "1" },
                { "NacionalTipoEstadoComercial", "1" }, { "NacionalTipoGrupoServicioProcedenciaProveedor", "1,3" }, { "NacionalPersona", "1" },
                { "NacionalSituacionPrePosesoria", "1" }, { "NacionalSituacionJuridicaFinca", "1" }, { "NacionalJuzgado", "1" },
                { "NacionalPromocion", "1" }, { "Registros", "1" }
            };
            var extendido = new Dictionary<string, string>
            {
                { "NacionalTipoGrupoServicioProcedencia", "1,2" }, { "NacionalTipoEstadoGestion", "1,2,3" }, { "NacionalTipoPedido", "1,2" },
                { "NacionalGrupoServicioProcedenciaProveedor", "7,8" }, { "SkyNetProvincia", "1,2" }, { "SkyNetMunicipio", "1" },
                { "SkyNetUnidadOperativa", "2,1,3" }, { "SkyNetNotaria", "1" }, { "SkyNetProducto", "1,2" }, { "SkyNetProductoActo", "1,2" },
                { "SkyNetContactoPersona", "1" }, { "SkyNetProductoUnidadOperativa", "2,1" }, { "SkyNetProductoUnidadOperativaOperacion", "1" },
                { "SkyNetProductoUnidadOperativaOperacionActo", "1" }, { "NacionalTipoSeguimiento", "1" }, { "NacionalTipoEstadoGestionLlaves", "1,2" },
                { "NacionalOrigenLlaves", "1" }, { "NacionalTipoLlaves", "1" }, { "NacionalTipoApertura", "1" }, { "NacionalGestorBanco", "1" },
                { "NacionalTipoContacto", "1" }
            };
            // The two tables together must name every TipoBusqueda member, so a new member fails
            // here until it has an expected result. Types listed in both tables are checked by
            // both methods.
            Assert.Equal(Enum.GetNames(typeof(Shared.Tipos.TipoBusqueda)).OrderBy(n => n), doBusqueda.Keys.Union(extendido.Keys).OrderBy(n => n));
            // Building a dictionary of actual results and comparing it whole means one failure
            // reports every type at once. Expected orders such as "2,1,3" are the service's order,
            // not sorted codes.
            Assert.Equal(doBusqueda, doBusqueda.ToDictionary(b => b.Key, b => Ids(Filtro(b.Key))));
            Assert.Equal(extendido, extendido.ToDictionary(b => b.Key, b => PrimerasColumnas(Filtro(b.Key))));
        }

        [Fact]
        public void Un_Id_numerico_filtra_por_codigo_y_uno_de_texto_se_limpia()
        {
            // A numeric Id filters by code. A non-numeric Id is cleared to "" on the filter itself
            // and then matches all three rows.
            var filtro = Filtro("NacionalProvincia");
            filtro.Id = "1";
            Assert.Equal("1", Ids(filtro));
            filtro.Id = "abc";
            Assert.Equal("1,2,3", Ids(filtro));
            Assert.Equal("", filtro.Id);
        }

        [Fact]
        public void El_prefiltro_se_aplica_si_se_decodifica_y_se_ignora_si_no()
        {
            // A prefilter that decodes keeps only the provinces of country 2, while text that
            // isn't valid Base64 is ignored and leaves all rows.
            Assert.Equal("3", Ids(Filtro("Provincias", prefiltro: Base64("{\"CodigoPais\":\"2\"}"))));
            Assert.Equal("1,2,3", Ids(Filtro("Provincias", prefiltro: "no es base64!")));
            // What does not decode is taken whole as the procedencia's code.
            Assert.Equal("2", Ids(Filtro("NacionalTipoPedido", prefiltro: "2")));
        }

        [Fact]
        public void Las_listas_con_punto_y_coma_casan_con_cualquiera_de_sus_valores()
        {
            // A value split by semicolons matches a row holding any one of its parts, both in a
            // decoded prefilter and in a named filter.
            Assert.Equal("1,3", Ids(Filtro("NacionalTipoEstadoGestion", prefiltro: Base64("{\"Nombre\":\"Pendiente;Cerrado\"}"))));
            Assert.Equal("1,3", PrimerasColumnas(Filtro("SkyNetUnidadOperativa", filtros: Campo("Id", "1;3"))));
        }

        [Fact]
        public void Activo_Ilocalizable_se_anade_solo_para_quien_no_es_tutor()
        {
            // The doubled braces leave literal JSON braces after string.Format, which fills {0}
            // with the UsuarioEsTutor flag. For a non-tutor the search also returns row 2, while
            // for a tutor only row 1 is left.
            const string prefiltro = "{{\"CodigoProcedencia\":\"1\",\"Nombre\":\"Pendiente\",\"Servicio\":\"Informe deudor hipotecario\",\"UsuarioEsTutor\":\"{0}\"}}";
            Assert.Equal("1,2", Ids(Filtro("NacionalTipoEstadoGestion", prefiltro: Base64(string.Format(prefiltro, "false")))));
            Assert.Equal("1", Ids(Filtro("NacionalTipoEstadoGestion", prefiltro: Base64(string.Format(prefiltro, "true")))));
        }

        [Fact]
        public void El_texto_de_SkyNetProductoActo_filtra_los_actos_no_los_productos()
        {
            // "COMP" matches an act's name, and the product owning that act is returned even
            // though the product's own name is not what matched.
            Assert.Equal("1", PrimerasColumnas(Filtro("SkyNetProductoActo", filtros: Campo("Nombre", "COMP"))));
        }

        [Fact]
        public void Las_fechas_dejan_fuera_lo_que_no_esta_vigente()
        {
            // The Fecha filter keeps only rows in force on that date: the earlier date leaves row
            // 1 and the later one leaves row 2.
            var fecha = new ModalKeyValueFilterItem { Property = "Fecha", DisplayValue = "Fecha", Value = "2025-06-01" };
            Assert.Equal("1", PrimerasColumnas(Filtro("SkyNetProductoUnidadOperativa", filtros: fecha)));
            fecha.Value = "2026-06-01";
            Assert.Equal("2", PrimerasColumnas(Filtro("SkyNetProductoUnidadOperativa", filtros: fecha)));
            var tarifas = mSelector.DoBusqueda(Filtro("NacionalTipoGrupoServicioProcedenciaProveedor")).Select(f => f.ColumnaSecundaria);
            // The tariffs come formatted as currency under the current culture, so the expected
            // strings are built the same way rather than written out.
            Assert.Equal(new[] { 100m.ToString("C2"), 120m.ToString("C2") }, tarifas);
        }

        [Fact]
        public void Un_proveedor_solo_ve_el_estado_Finalizado_proveedor()
        {
            // With TipoAcceso set to Proveedor the states offered are narrowed, so the "curso"
            // filter leaves a single row whose first column is 1.
            Servidor.Firmar(new CustomPrincipal { Id = 5, Usuario = "tasa", TipoAcceso = (int)TipoLoginAcceso.Proveedor });
            Assert.Equal("1", PrimerasColumnas(Filtro("NacionalTipoEstadoGestionLlaves", filtros: Campo("Descripcion", "curso"))));
        }

        [Fact]
        public void Un_tipo_desconocido_llega_al_llamante_y_uno_sin_caso_da_null()
        {
            // A type name that isn't in TipoBusqueda throws ArgumentException out to the caller
            // from both methods.
            Assert.Throws<ArgumentException>(() => mSelector.DoBusqueda(Filtro("NoExiste")));
            Assert.Throws<ArgumentException>(() => mSelector.DoBusquedaExtendido(Filtro("NoExiste")));
            // A valid type with no case in the called method gives null, not an empty list.
            Assert.Null(mSelector.DoBusqueda(Filtro("SkyNetNotaria")));
            Assert.Null(mSelector.DoBusquedaExtendido(Filtro("Registros")));
        }
    }
}
