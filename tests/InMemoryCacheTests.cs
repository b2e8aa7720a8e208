/*
 * Checks the shared in-memory master-data cache against the server that the Servidor collection
 * fixture starts. Each list should load once and then come back as the same instance, and each
 * loader should keep and order the rows the expected way. GetBy should keep one entry per filter
 * value, and each Remove overload should drop only what it names. All tests go through
 * CacheManager.MemoryCache, so a test that needs a fresh load removes its type first rather than
 * counting on test order. The last test reads TokenService.UserIdVertical under several principals
 * and signs out in a finally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using DGEST.Security.Shared.Models.Principal;
using Landanor.ClasesComunes.Cache;
using Landanor.ClasesComunes.Code;
using LandanorGest.Web.Common.Enums;
using Shared.BusinessLogic.Doc;
using Shared.BusinessLogic.Nacional.Contabilidad.Proveedores;
using Shared.BusinessLogic.Nacional.Inmuebles;
using Shared.BusinessLogic.Nacional.Intranet;
using Shared.BusinessLogic.Nacional.Maestros;
using Shared.BusinessLogic.Portugal.Maestros;
using Shared.BusinessLogic.Skynet.Empresa;
using Xunit;
using Global = Shared.BusinessLogic.Skynet.Global;

namespace ClasesComunes.Tests
{
    /// <summary>
    /// Joining the collection gives these tests the one running server and keeps them from running
    /// at the same time as other tests that change Thread.CurrentPrincipal.
    /// </summary>
    [Collection("Servidor")]
    public class InMemoryCacheTests
    {
        static InMemoryCache Cache
        {
            get { return CacheManager.MemoryCache; }
        }

        /// <summary>
        /// Removing before reading forces the loader to run, so the result shows the loader's
        /// current rules even if another test cached this type earlier.
        /// </summary>
        static List<T> Recargar<T>(TipoObjetoCache tipo) where T : class
        {
            Cache.Remove(tipo);
            return Cache.Get<List<T>>(tipo);
        }

        [Fact]
        public void Cada_lista_llega_del_servicio_una_vez_y_luego_de_la_cache()
        {
            // Maps each cache type to the element type its list holds, because Get<List<T>> needs
            // T and reflection only learns it here at run time.
            var listas = new Dictionary<TipoObjetoCache, Type>
            {
                { TipoObjetoCache.Provincia, typeof(EntProvinciaModel) }, { TipoObjetoCache.Municipio, typeof(EntMunicipioModel) },
                { TipoObjetoCache.Proveedor, typeof(EntProveedorModel) }, { TipoObjetoCache.Delegacion, typeof(EntDelegacionCentralizadaModel) },
                { TipoObjetoCache.Procedencia, typeof(EntProcedenciaModel) }, { TipoObjetoCache.Territorial, typeof(EntProcedenciaTerritorialModel) },
                { TipoObjetoCache.Zona, typeof(EntZonaModel) }, { TipoObjetoCache.Oficina, typeof(EntOficinaModel) },
                { TipoObjetoCache.ProcedenciaPDG, typeof(EntProcedenciaPDGModel) }, { TipoObjetoCache.OficinaPDG, typeof(EntOficinaPDGModel) },
                { TipoObjetoCache.Empleado, typeof(EntEmpleadoModel) }, { TipoObjetoCache.TipoImpositivo, typeof(EntTipoImpositivoModel) },
                { TipoObjetoCache.TipoDocumento, typeof(EntTipoDocumentoModel) }, { TipoObjetoCache.TipoEstadoComercial, typeof(EntTipoEstadoComercialModel) },
                { TipoObjetoCache.SkyNetMunicipio, typeof(Global.EntMunicipioModel) }, { TipoObjetoCache.EstadoGestion, typeof(EntEstadoGestionModel) },
                { TipoObjetoCache.TipoFichero, typeof(EntTipoFicheroModel) }, { TipoObjetoCache.CategoriaFichero, typeof(EntProcedenciaCategoriaFicheroModel) },
                { TipoObjetoCache.DocCategoriaFichero, typeof(EntCategoriaModel) }, { TipoObjetoCache.DocSubcategoriaFichero, typeof(EntSubcategoriaModel) },
                { TipoObjetoCache.SkynetEquivalencias, typeof(Global.EntEquivalenciaModel) }, { TipoObjetoCache.SkynetTipoAplicacionGrupoAD, typeof(EntTipoAplicacionGrupoADModel) },
                { TipoObjetoCache.Vertical, typeof(EntVerticalModel) }, { TipoObjetoCache.TipoEstadoGestion, typeof(EntTipoEstadoGestionModel) }
            };
            // Expected row counts, paired by position with the entries above in the order they are
            // written. For example, the first 3 is for Provincia, the fourth value, 1, is for
            // Delegacion, and the last 2 is for TipoEstadoGestion.
            var filas = new[] { 3, 3, 2, 1, 2, 2, 3, 3, 2, 1, 2, 1, 2, 1, 1, 3, 1, 1, 1, 1, 1, 1, 1, 2 };
            // Fails as soon as TipoObjetoCache gains a member with no entry in the table above, so
            // no list goes unchecked.
            Assert.Equal(Enum.GetValues(typeof(TipoObjetoCache)).Length, listas.Count);
            // Picking the overload by its single TipoObjetoCache parameter finds the generic Get,
            // which MakeGenericMethod then closes with List<element type> for each entry.
            var get = typeof(InMemoryCache).GetMethod("Get", new[] { typeof(TipoObjetoCache) });
            // Select with an index pairs each table entry with filas[i].
            foreach (var lista in listas.Select((l, i) => new { Tipo = l.Key, Metodo = get.MakeGenericMethod(typeof(List<>).MakeGenericType(l.Value)), Filas = filas[i] }))
            {
                Cache.Remove(lista.Tipo);
                // Invoke returns object, so the list is cast to the non-generic IList to read its
                // Count.
                var primera = (IList)lista.Metodo.Invoke(Cache, new object[] { lista.Tipo });
                // The type name is the failure message, so a wrong count names the list that
                // broke.
                Assert.True(primera != null && primera.Count == lista.Filas, lista.Tipo.ToString());
                // Getting the same instance on the second call shows that it came from the cache
                // rather than from a second load.
                Assert.Same(primera, lista.Metodo.Invoke(Cache, new object[] { lista.Tipo }));
            }
        }

        [Fact]
        public void Los_cargadores_aplican_sus_reglas()
        {
            // Each expected sequence fixes both the rows a loader keeps and their order. Oficina
            // names join the code and the name with a hyphen.
            Assert.Equal(new[] { "105-Centro", "215-Plaza", "210-Puerto" }, Recargar<EntOficinaModel>(TipoObjetoCache.Oficina).Select(o => o.Nombre));
            Assert.Equal(new[] { "7-Baixa" }, Recargar<EntOficinaPDGModel>(TipoObjetoCache.OficinaPDG).Select(o => o.Nombre));
            Assert.Equal(new[] { "Braga", "Porto" }, Recargar<EntProcedenciaPDGModel>(TipoObjetoCache.ProcedenciaPDG).Select(p => p.Nombre));
            Assert.Equal(new[] { "ES" }, Recargar<EntDelegacionCentralizadaModel>(TipoObjetoCache.Delegacion).Select(d => d.Abreviatura));
            Assert.Equal(new[] { "IVA21" }, Recargar<EntTipoImpositivoModel>(TipoObjetoCache.TipoImpositivo).Select(t => t.Codigo600));
            Assert.Equal(new[] { "Casas Dos", "Pisos Uno" }, Recargar<EntProveedorModel>(TipoObjetoCache.Proveedor).Select(p => p.Nombre));
            Assert.Equal(new[] { "Barcelona", "Lisboa", "Madrid" }, Recargar<EntProvinciaModel>(TipoObjetoCache.Provincia).Select(p => p.Nombre));
            Assert.Equal(new[] { "Alonso", "Ruiz" }, Recargar<EntEmpleadoModel>(TipoObjetoCache.Empleado).Select(e => e.Apellidos));
        }

        [Fact]
        public void GetBy_guarda_las_oficinas_de_cada_procedencia()
        {
            // Procedencia 2 owns two of the three offices cached under Oficina, so its filtered
            // entry holds just 215 and 210, in that order.
            var oficinas = Cache.GetBy<List<EntOficinaModel>>(TipoObjetoCacheShared.OficinasPorProcedencia, new List<string> { "2" });
            Assert.Equal(new[] { "215-Plaza", "210-Puerto" }, oficinas.Select(o => o.Nombre));
            // A repeated filter value gets the entry already cached, not a new list.
            Assert.Same(oficinas, Cache.GetBy<List<EntOficinaModel>>(TipoObjetoCacheShared.OficinasPorProcedencia, new List<string> { "2" }));
            // A non-numeric value and a code with no offices both give an empty list. The list is
            // not null, since Assert.Empty fails on null.
            Assert.Empty(Cache.GetBy<List<EntOficinaModel>>(TipoObjetoCacheShared.OficinasPorProcedencia, new List<string> { "abc" }));
            Assert.Empty(Cache.GetBy<List<EntOficinaModel>>(TipoObjetoCacheShared.OficinasPorProcedencia, new List<string> { "0" }));
        }

        [Fact]
        public void Remove_por_tipo_hace_que_la_lista_se_cargue_de_nuevo()
        {
            var primera = Cache.Get<List<EntZonaModel>>(TipoObjetoCache.Zona);
            Cache.Remove(TipoObjetoCache.Zona);
            var segunda = Cache.Get<List<EntZonaModel>>(TipoObjetoCache.Zona);
            // A different instance after Remove shows that the list was loaded again, and the
            // count shows that the reload kept all three zones.
            Assert.NotSame(primera, segunda);
            Assert.Equal(3, segunda.Count);
        }

        [Fact]
        public void Remove_compartido_quita_todas_las_entradas_filtradas_y_nada_mas()
        {
            // Caches one plain list and two filtered entries so the test can tell what the shared
            // Remove drops from what it keeps.
            var zonas = Cache.Get<List<EntZonaModel>>(TipoObjetoCache.Zona);
            var de1 = Cache.GetBy<List<EntOficinaModel>>(TipoObjetoCacheShared.OficinasPorProcedencia, new List<string> { "1" });
            var de2 = Cache.GetBy<List<EntOficinaModel>>(TipoObjetoCacheShared.OficinasPorProcedencia, new List<string> { "2" });

            // The shared Remove runs with a current HttpContext, as it would inside a request. The
            // finally clears it so later tests run without one even if Remove throws.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null));
            try
            {
                Cache.Remove(TipoObjetoCacheShared.OficinasPorProcedencia);
            }
            finally
            {
                HttpContext.Current = null;
            }

            // New instances for both filter values show that every filtered entry of the shared
            // type was removed, while Zona below stays the same instance.
            Assert.NotSame(de1, Cache.GetBy<List<EntOficinaModel>>(TipoObjetoCacheShared.OficinasPorProcedencia, new List<string> { "1" }));
            Assert.NotSame(de2, Cache.GetBy<List<EntOficinaModel>>(TipoObjetoCacheShared.OficinasPorProcedencia, new List<string> { "2" }));
            Assert.Same(zonas, Cache.Get<List<EntZonaModel>>(TipoObjetoCache.Zona));
        }

        [Fact]
        public void UserIdVertical_sale_del_grupo_AD_del_usuario()
        {
            try
            {
                // A principal in group GRP-VENTAS yields vertical 4, a principal in any other
                // group yields null, and no signed-in user also yields null.
                Servidor.Firmar(new CustomPrincipal { Id = 1, Usuario = "ana", ClientGroupAD = "GRP-VENTAS" });
                Assert.Equal(4, TokenService.UserIdVertical);
                Servidor.Firmar(new CustomPrincipal { Id = 1, Usuario = "ana", ClientGroupAD = "GRP-OTRO" });
                Assert.Null(TokenService.UserIdVertical);
                Servidor.Firmar(null);
                Assert.Null(TokenService.UserIdVertical);
            }
            finally
            {
                // Signs out even when an assertion fails, so this principal doesn't carry over
                // into later tests in the collection.
                Servidor.Firmar(null);
            }
        }
    }
}
