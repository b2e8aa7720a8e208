using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Web.Script.Serialization;
using DGEST.Security.Shared.Models.Principal;
using Shared.BusinessLogic.Nacional.Maestros;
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
                new List<EntZonaModel> { new EntZonaModel { Descripcion = "Norte" }, new EntZonaModel { Descripcion = "Este" }, new EntZonaModel { Descripcion = "Centro" } }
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
