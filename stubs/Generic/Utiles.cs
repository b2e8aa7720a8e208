// Stand-in for the Generic.Utiles library: certificate look-up and the reading of streamed answers.
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Web.Script.Serialization;

namespace Generic.Utiles
{
    public static class UtilesCertificado
    {
        /// <summary>
        /// Returns the certificates of the given store that match findType and findValue.
        /// </summary>
        public static X509Certificate2Collection findCert(StoreName storeName, StoreLocation storeLocation, OpenFlags openFlags, X509FindType findType, string findValue, bool validOnly)
        {
            var store = new X509Store(storeName, storeLocation);
            store.Open(openFlags);
            try
            {
                return store.Certificates.Find(findType, findValue, validOnly);
            }
            finally
            {
                store.Close();
            }
        }
    }

    public static class UtilesStream
    {
        /// <summary>
        /// Reads a stream written by ObjectToStream back into the object it holds.
        /// </summary>
        public static object StreamToObject(Stream stream)
        {
            using (var reader = new StreamReader(stream))
            {
                var tipo = Type.GetType(reader.ReadLine(), true);
                return new JavaScriptSerializer().Deserialize(reader.ReadToEnd(), tipo);
            }
        }

        /// <summary>
        /// Writes an object as its type name on the first line and its JSON after it.
        /// </summary>
        public static Stream ObjectToStream(object objeto)
        {
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            writer.WriteLine(objeto.GetType().AssemblyQualifiedName);
            writer.Write(new JavaScriptSerializer().Serialize(objeto));
            writer.Flush();
            stream.Position = 0;
            return stream;
        }
    }
}
