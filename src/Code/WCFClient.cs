/*
 * Wraps a WCF channel of contract type T, built through ChannelProxy, and exposes it as Client.
 * The constructor reads the service root address, certificate serial and default service
 * credentials from app settings. It swaps in the logged-in user's credentials when that user
 * qualifies, finds the identity certificate in the local machine's personal store and creates the
 * channel with it. Among the ICommunicationObject members, Close, Abort and State forward to the
 * proxy, so callers take the channel from Client and release it with Close or Abort.
 */
using System;
using Generic.WCF;
using System.ServiceModel;
using Shared.Security;
using Generic.Utiles;
using DGEST.Security.Shared.Models.Principal;
using System.Web.Configuration;
using System.Security.Cryptography.X509Certificates;
namespace Landanor.ClasesComunes.Code
{
    public class WCFClient<T> : ICommunicationObject
    {
        ChannelProxy<T> mProxyAcceso;
        T mChannel;

        public WCFClient(string Address, Type BindingType, string BindingConfigName)
        {
            System.Collections.Specialized.NameValueCollection appSettings = WebConfigurationManager.AppSettings;

            var serialCertificado = appSettings["SerialCertificadoIdentidad"].ToString();
            // The endpoint is the plain concatenation of the root setting and Address, so a root
            // "R/" and Address "S" give "R/S"; any separator must come from one of the two.
            var identificadorWeb = string.Format("{0}{1}", appSettings["RootAddressServicios"].ToString(), Address);
            var usuario = appSettings["UserServiciosWebPublicos"].ToString();
            var pass = appSettings["PasswordServiciosWebPublicos"].ToString();

            CustomPrincipal userLogged = CustomPrincipal.GetLoggedUser();
            // A logged-in user replaces the configured account only when it has a positive Id and
            // a non-empty password; otherwise the public-services account from settings is used.
            if (userLogged != null && userLogged.Id > 0 && !string.IsNullOrEmpty(userLogged.Password))
            {
                usuario = userLogged.Usuario;
                pass = userLogged.Password;
            }
            X509Certificate2 certificado = null;
            var certCollection = UtilesCertificado.findCert(StoreName.My, StoreLocation.LocalMachine, OpenFlags.ReadOnly, X509FindType.FindBySerialNumber, serialCertificado, true);
            // With no match, the setting is read again and the lookup repeated; if that is also
            // empty the constructor throws with the serial in the message, so no client is built
            // without a certificate.
            if (certCollection.Count == 0)
            {
                serialCertificado = appSettings["SerialCertificadoIdentidad"].ToString();
                certCollection = UtilesCertificado.findCert(StoreName.My, StoreLocation.LocalMachine, OpenFlags.ReadOnly, X509FindType.FindBySerialNumber, serialCertificado, true);
                if (certCollection.Count == 0)
                    throw new Exception("El servidor no tiene conexión a los servicios debido a que ha imposible encontrar el certificado necesario instalado en la máquina (" + serialCertificado + ")");
            }
            // The first match is passed to GetChannel twice, in both certificate arguments.
            certificado = certCollection[0];
            this.mProxyAcceso = new ChannelProxy<T>();
            // The channel is created here, so Client returns it right after construction without
            // any call to Open.
            this.mChannel = mProxyAcceso.GetChannel(identificadorWeb, BindingConfigName, BindingType, certificado, certificado, usuario, pass);
        }

        public T Client
        {
            get { return this.mChannel; }
        }

        #region ICommunicationObject

        public void Close(TimeSpan timeout)
        {
            throw new NotImplementedException();
        }

        public void Close()
        {
            try
            {
                // When closing fails, a message containing "Faulted" makes it abort the channel
                // instead; any other close error is ignored.
                this.mProxyAcceso.CloseChannel();
            }
            catch (Exception ex)
            {
                if(ex.Message.Contains("Faulted"))
                    this.mProxyAcceso.AbortChannel();
            }
        }

        public IAsyncResult BeginClose(TimeSpan timeout, AsyncCallback callback, object state)
        {
            throw new NotImplementedException();
        }

        public IAsyncResult BeginClose(AsyncCallback callback, object state)
        {
            throw new NotImplementedException();
        }

        public void EndClose(IAsyncResult result)
        {
            throw new NotImplementedException();
        }

        public event EventHandler Closed;

        public event EventHandler Closing;


        public void Abort()
        {
            try
            {
                // An exception from AbortChannel reaches the caller.
                this.mProxyAcceso.AbortChannel();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public IAsyncResult BeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
        {
            throw new NotImplementedException();
        }

        public IAsyncResult BeginOpen(AsyncCallback callback, object state)
        {
            throw new NotImplementedException();
        }

        public void EndOpen(IAsyncResult result)
        {
            throw new NotImplementedException();
        }

        public event EventHandler Faulted;

        public void Open(TimeSpan timeout)
        {
            throw new NotImplementedException();
        }

        public void Open()
        {
            throw new NotImplementedException();
        }

        public event EventHandler Opened;

        public event EventHandler Opening;

        public CommunicationState State
        {
            // Reports the proxy's current state, which callers can read to choose between Close
            // and Abort.
            get { return this.mProxyAcceso.State; }
        }

        #endregion
    }
}
