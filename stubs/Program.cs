// Stand-in for the hand-history web service, an ASMX SOAP service that can't be had here.
// It answers Service1's two SOAP 1.1 calls, HelloWorld and GetClientData, and prints what
// each GetClientData call sends.
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace MyHandSender
{
    class Program
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Tempuri = "http://tempuri.org/";

        static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://localhost:8080/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.OutputEncoding = new UTF8Encoding(false);
            Console.WriteLine("Listening on " + prefix);
            Compressor compressor = new Compressor();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                // This dispatches on the body's first element and ignores the SOAPAction header,
                // which an ASMX service routes on by default.
                XElement call = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
                XElement response = new XElement(Tempuri + (call.Name.LocalName + "Response"));
                if (call.Name == Tempuri + "HelloWorld")
                {
                    response.Add(new XElement(Tempuri + "HelloWorldResult", "Hello World"));
                }
                else if (call.Name == Tempuri + "GetClientData")
                {
                    Console.WriteLine("{0} {1} {2} {3}: {4}",
                        (string)call.Element(Tempuri + "siteId"),
                        (string)call.Element(Tempuri + "gameType"),
                        (string)call.Element(Tempuri + "level"),
                        (string)call.Element(Tempuri + "tableName"),
                        compressor.Decompress((string)call.Element(Tempuri + "compressedHand")));
                }
                else
                {
                    // An unknown call gets a bare 404 here, whereas ASMX answers with a SOAP fault
                    // and status 500.
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                    continue;
                }
                byte[] body = Encoding.UTF8.GetBytes(new XElement(Soap + "Envelope", new XElement(Soap + "Body", response)).ToString());
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
