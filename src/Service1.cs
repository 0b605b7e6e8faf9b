using System.Configuration;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace log.net.dranerio.galrinia
{
    /// <summary>
    /// Client of the hand-history web service. The address is the appSettings entry
    /// "Service1Url" of the host program's config, else the local stand-in service's.
    /// </summary>
    [WebServiceBinding(Name = "Service1Soap", Namespace = "http://tempuri.org/")]
    public class Service1 : SoapHttpClientProtocol
    {
        public Service1()
        {
            this.Url = ConfigurationManager.AppSettings["Service1Url"] ?? "http://localhost:8080/Service1.asmx";
        }

        [SoapDocumentMethod("http://tempuri.org/GetClientData")]
        public void GetClientData(string compressedHand, string siteId, string gameType, string level, string tableName, string key)
        {
            this.Invoke("GetClientData", new object[] { compressedHand, siteId, gameType, level, tableName, key });
        }

        [SoapDocumentMethod("http://tempuri.org/HelloWorld")]
        public string HelloWorld()
        {
            return (string)this.Invoke("HelloWorld", new object[0])[0];
        }
    }
}
