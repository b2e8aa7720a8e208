// Stand-in for the Generic.WCF library: opens and closes the client channel of a contract.
using System;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Generic.WCF
{
    public class ChannelProxy<T>
    {
        ChannelFactory<T> mFactory;
        T mChannel;

        /// <summary>
        /// Builds the binding of bindingType from its named configuration and opens a channel of
        /// contract T to address with the certificates and the user name as credentials.
        /// </summary>
        public T GetChannel(string address, string bindingConfigName, Type bindingType, X509Certificate2 clientCertificate, X509Certificate2 serviceCertificate, string user, string pass)
        {
            var binding = (Binding)Activator.CreateInstance(bindingType, bindingConfigName);
            mFactory = new ChannelFactory<T>(binding, new EndpointAddress(address));
            mFactory.Credentials.ClientCertificate.Certificate = clientCertificate;
            mFactory.Credentials.ServiceCertificate.DefaultCertificate = serviceCertificate;
            mFactory.Credentials.UserName.UserName = user;
            mFactory.Credentials.UserName.Password = pass;
            mChannel = mFactory.CreateChannel();
            ((ICommunicationObject)mChannel).Open();
            return mChannel;
        }

        public CommunicationState State
        {
            get { return ((ICommunicationObject)mChannel).State; }
        }

        public void CloseChannel()
        {
            ((ICommunicationObject)mChannel).Close();
            mFactory.Close();
        }

        public void AbortChannel()
        {
            ((ICommunicationObject)mChannel).Abort();
            mFactory.Abort();
        }
    }
}
