using System.Linq;
using System.ServiceModel;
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
        public void El_cliente_recibe_las_filas_del_servicio_ordenadas()
        {
            var srv = new WCFClient<IServiceZona>("Zona", typeof(NetTcpBinding), "NetTcpBinding_BufferedSecuredUserName");
            try
            {
                var rqst = new EntZonaRequest();
                rqst.OrderList.Add(rqst.Descripcion);
                Assert.Equal(new[] { "Centro", "Este", "Norte" }, srv.Client.Get(rqst).Select(z => z.Descripcion));
            }
            finally
            {
                srv.Close();
            }
        }
    }
}
