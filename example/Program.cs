// Example host: plays the web application's part for the library. It starts the stand-in
// master-data server (stubs/) with the rows of a data file, signs a user in as the login would, and
// prints a cached list and the rows of the selection-dialog searches.
//   mono example/bin/Debug/net48/Ejemplo.exe [datos.json] [TipoBusqueda] [texto]
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using DGEST.Security.Shared.Models.Principal;
using DiagonalGest.Web.Common.Models.Base.Filters;
using Landanor.ClasesComunes.Cache;
using Landanor.ClasesComunes.Code;
using Shared.BusinessLogic.Nacional.Maestros;
using Stubs.Servidor;

namespace Ejemplo
{
    class Program
    {
        static int Main(string[] args)
        {
            var datos = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "datos-ejemplo.json");
            var tipoBusqueda = args.Length > 1 ? args[1] : "NacionalOficina";
            var texto = args.Length > 2 ? args[2] : "";
            var servidor = ServidorMaestros.Iniciar(ConfigurationManager.AppSettings["RootAddressServicios"], File.ReadAllText(datos));
            try
            {
                Thread.CurrentPrincipal = new CustomPrincipal { Id = 1, Usuario = "demo", Password = "demo" };

                Console.WriteLine("Oficinas (CacheManager.MemoryCache):");
                foreach (var oficina in CacheManager.MemoryCache.Get<List<EntOficinaModel>>(TipoObjetoCache.Oficina))
                    Console.WriteLine("  " + oficina.Nombre);

                Console.WriteLine("DoBusqueda {0} \"{1}\":", tipoBusqueda, texto);
                var filas = new SelectorCode().DoBusqueda(new ModalKeyValueFilter { TipoBusqueda = tipoBusqueda, Nombre = texto });
                if (filas == null)
                    Console.WriteLine("  (DoBusqueda no trata este tipo)");
                else
                    foreach (var fila in filas)
                        Console.WriteLine("  {0} | {1} | {2}", fila.Id, fila.Nombre, fila.ColumnaSecundaria);

                Console.WriteLine("DoBusquedaExtendido SkyNetProvincia:");
                foreach (var fila in new SelectorCode().DoBusquedaExtendido(new ModalKeyValueFilter { TipoBusqueda = "SkyNetProvincia" }))
                    Console.WriteLine("  " + string.Join(" | ", fila.Select(c => c.Key + "=" + c.Value)));
            }
            finally
            {
                servidor.Detener();
            }
            return 0;
        }
    }
}
