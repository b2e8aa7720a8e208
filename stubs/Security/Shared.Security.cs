// Stand-in for the Shared.Security library: the credentials sent to the streamed services.
namespace Shared.Security
{
    public class StreamedServiceUserToken
    {
        public StreamedServiceUserToken()
        { }

        public StreamedServiceUserToken(string user, string password)
        {
            Usuario = user;
            Password = password;
        }

        public string Usuario { get; set; }
        public string Password { get; set; }
    }
}
