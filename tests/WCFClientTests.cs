/*
 * Opens WCFClient<IServiceZona> against the server over the named NetTcpBinding configuration and
 * checks that a Zona request's ordering and row limit reach the service. It also checks that
 * creating a client when the configured identity certificate serial isn't installed throws, with a
 * message naming that serial.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Web;
using System.Web.Configuration;
using Landanor.ClasesComunes.Code;
using Shared.BusinessLogic.Nacional.Maestros;
using Shared.ServiceContracts.Nacional.Maestros;
using Xunit;

namespace ClasesComunes.Tests
{
    [Collection("Servidor")]
    public class WCFClientTests
    {
        [Fact]
        public void El_cliente_recibe_las_filas_pedidas_ordenadas_y_limitadas()
        {
            var srv = new WCFClient<IServiceZona>("Zona", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
            try
            {
                var rqst = new EntZonaRequest();
                // Ordering by Descripcion with TopQuery 2 should return only the first two zones
                // in description order.
                rqst.OrderList.Add(rqst.Descripcion);
                rqst.TopQuery = 2;
                Assert.Equal(new[] { "Centro", "Este" }, srv.Client.Get(rqst).Select(z => z.Descripcion));
                // The channel stays open after the call, and the finally closes it even when an
                // assertion fails.
                Assert.Equal(CommunicationState.Opened, srv.State);
            }
            finally
            {
                srv.Close();
            }
        }

        [Fact]
        public void Sin_el_certificado_instalado_el_error_nombra_su_serial()
        {
            // As in a web application, System.Web's runtime is up, so the settings are the web
            // application's, read once and kept.
            var cache = HttpRuntime.Cache;
            var ajustes = WebConfigurationManager.AppSettings;
            // AppSettings is read-only, so the test clears the non-public IsReadOnly flag to swap
            // in a serial that isn't installed. The finally restores both the value and the flag
            // so later tests see the real setting.
            var soloLectura = typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance);
            var serial = ajustes["SerialCertificadoIdentidad"];
            soloLectura.SetValue(ajustes, false, null);
            ajustes["SerialCertificadoIdentidad"] = "0BADC0DE";
            try
            {
                // Assert.Throws<Exception> requires that exact type, so a derived exception type
                // would fail the test.
                var error = Assert.Throws<Exception>(() => new WCFClient<IServiceZona>("Zona", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName"));
                Assert.Contains("(0BADC0DE)", error.Message);
            }
            finally
            {
                ajustes["SerialCertificadoIdentidad"] = serial;
                soloLectura.SetValue(ajustes, true, null);
            }
        }
    }
}
