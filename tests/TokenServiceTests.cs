/*
 * Checks that TokenService.UserToken carries the signed-in principal's user name and password, and
 * falls back to a fixed public account once Firmar(null) has signed out.
 */
using DGEST.Security.Shared.Models.Principal;
using Landanor.ClasesComunes.Code;
using Xunit;

namespace ClasesComunes.Tests
{
    [Collection("Servidor")]
    public class TokenServiceTests
    {
        [Fact]
        public void UserToken_lleva_el_usuario_firmado_o_la_cuenta_publica()
        {
            Servidor.Firmar(new CustomPrincipal { Id = 7, Usuario = "ana", Password = "secreta" });
            var token = TokenService.UserToken;
            Assert.Equal("ana", token.Usuario);
            Assert.Equal("secreta", token.Password);

            Servidor.Firmar(null);
            token = TokenService.UserToken;
            Assert.Equal("publico", token.Usuario);
            Assert.Equal("clave-publica", token.Password);
        }
    }
}
