using System;
using System.Configuration;
using System.IO;
using System.Security.Principal;
using System.Threading;
using DGEST.Security.Shared.Models.Principal;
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
    /// rows of datos.json.
    /// </summary>
    public class Servidor : IDisposable
    {
        readonly ServidorMaestros mServidor;

        public Servidor()
        {
            var datos = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "datos.json"));
            mServidor = ServidorMaestros.Iniciar(ConfigurationManager.AppSettings["RootAddressServicios"], datos);
        }

        public void Dispose()
        {
            mServidor.Detener();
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
