// Stand-in for the maker's web server that hosts SetGetURL.asmx, which can't be had: a small
// HTTP server on 127.0.0.1 that answers SOAP 1.1 document/literal calls in the namespace
// http://tempuri.org/. SetGetURL.cs names the maker's host, so the program reaches this one
// through its own proxy setting (Tools > Proxy Settings: server 127.0.0.1, the port given here),
// and the requests come with the absolute URL in the request line.
// Run: mono MediaExtractorService.exe PORT
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace MediaExtractorService
{
	public class Program
	{
		private const string STR_SOAPNS = "http://schemas.xmlsoap.org/soap/envelope/";
		private const string STR_XSINS = "http://www.w3.org/2001/XMLSchema-instance";
		private const string STR_SERVICENS = "http://tempuri.org/";

		private static SetGetURL m_Service = new SetGetURL();

		public static int Main(string[] args)
		{
			int iPort;
			if (args.Length < 1 || !Int32.TryParse(args[0], out iPort))
			{
				Console.Error.WriteLine("usage: mono MediaExtractorService.exe PORT");
				return 2;
			}

			TcpListener listener = new TcpListener(IPAddress.Loopback, iPort);
			listener.Start();
			Console.WriteLine("SetGetURL stand-in listening on 127.0.0.1:" + iPort);
			Console.Out.Flush();

			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				Thread thread = new Thread(new ParameterizedThreadStart(Serve));
				thread.IsBackground = true;
				thread.Start(client);
			}
		}

		/// <summary>
		/// Answers the requests of one connection until the client closes it
		/// </summary>
		private static void Serve(object oClient)
		{
			TcpClient client = (TcpClient)oClient;
			try
			{
				NetworkStream stream = client.GetStream();
				while (ServeOne(stream))
				{
				}
			}
			catch (IOException)
			{
			}
			catch (SocketException)
			{
			}
			finally
			{
				client.Close();
			}
		}

		/// <summary>
		/// Reads one request and writes its answer; false once the connection is to be closed
		/// </summary>
		private static bool ServeOne(NetworkStream stream)
		{
			string sRequestLine = ReadLine(stream);
			if (sRequestLine == null)
				return false;

			Hashtable htHeaders = new Hashtable(StringComparer.OrdinalIgnoreCase);
			string sLine;
			while ((sLine = ReadLine(stream)) != null && sLine != "")
			{
				int iColon = sLine.IndexOf(':');
				if (iColon > 0)
					htHeaders[sLine.Substring(0, iColon).Trim()] = sLine.Substring(iColon + 1).Trim();
			}

			// The path in the request line is only logged, and every method and path reaches the
			// SOAP dispatch. An ASP.NET .asmx service instead answers a GET with its HTML help
			// page, but here a GET with no body fails to parse and gets a soap:Client fault.
			string[] parts = sRequestLine.Split(' ');
			bool bKeepAlive = parts[2] == "HTTP/1.1" && !"close".Equals(htHeaders["Connection"] as string, StringComparison.OrdinalIgnoreCase) && !"close".Equals(htHeaders["Proxy-Connection"] as string, StringComparison.OrdinalIgnoreCase);

			if ("100-continue".Equals(htHeaders["Expect"] as string, StringComparison.OrdinalIgnoreCase))
			{
				byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
				stream.Write(cont, 0, cont.Length);
			}
			// Only a body sized by Content-Length is read; a chunked request body is not decoded
			// here, whereas a real web server accepts chunked bodies.
			byte[] body = ReadBody(stream, htHeaders);

			Console.WriteLine(parts[0] + " " + parts[1]);

			byte[] answer;
			string sStatus = "200 OK";
			try
			{
				answer = Call(body);
			}
			catch (Exception e)
			{
				Console.WriteLine("  fault: " + e.Message);
				sStatus = "500 Internal Server Error";
				answer = Fault(e is XmlException || e is ArgumentException ? "soap:Client" : "soap:Server", e.Message);
			}
			WriteAnswer(stream, sStatus, "text/xml; charset=utf-8", answer, bKeepAlive);
			return bKeepAlive;
		}

		/// <summary>
		/// Runs the SOAP call held in the request's envelope and returns the answer's envelope
		/// </summary>
		private static byte[] Call(byte[] body)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(new MemoryStream(body));
			XmlNamespaceManager nsm = new XmlNamespaceManager(doc.NameTable);
			nsm.AddNamespace("soap", STR_SOAPNS);
			XmlElement method = doc.SelectSingleNode("/soap:Envelope/soap:Body/*", nsm) as XmlElement;
			if (method == null || method.NamespaceURI != STR_SERVICENS)
				throw new ArgumentException("No call in the namespace " + STR_SERVICENS);

			object result;
			lock (m_Service)
			{
				// The call is chosen by the local name of the body's first element, and the
				// SOAPAction header is ignored. An ASP.NET .asmx service routes by SOAPAction by
				// default.
				switch (method.LocalName)
				{
					case "SetUserRegistration":
						result = m_Service.SetUserRegistration(GetString(method, "sFirstName"), GetString(method, "sLastName"), GetString(method, "sMail"), GetString(method, "ProdName"), GetString(method, "VerNumber"));
						break;
					case "GetUrlID":
						result = m_Service.GetUrlID(GetString(method, "strKeyWord"), GetString(method, "strCat"));
						break;
					case "GetUrlFromID":
						result = m_Service.GetUrlFromID(GetStrings(method, "strID"));
						break;
					case "SetUrl":
						result = m_Service.SetUrl(GetStrings(method, "strURLs"), GetString(method, "sKey"));
						break;
					case "GetKeyWords":
						result = m_Service.GetKeyWords(GetString(method, "sKey"));
						break;
					default:
						throw new ArgumentException("Unknown method " + method.LocalName);
				}
			}
			Console.WriteLine("  " + method.LocalName + " -> " + (result is string[] ? ((string[])result).Length + " item(s)" : result == null ? "null" : result.ToString()));

			MemoryStream ms = new MemoryStream();
			XmlWriter writer = StartEnvelope(ms);
			writer.WriteStartElement(method.LocalName + "Response", STR_SERVICENS);
			if (result != null)
			{
				writer.WriteStartElement(method.LocalName + "Result", STR_SERVICENS);
				if (result is string[])
				{
					foreach (string s in (string[])result)
						writer.WriteElementString("string", STR_SERVICENS, s);
				}
				else
					writer.WriteString((string)result);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			return EndEnvelope(writer, ms);
		}

		private static byte[] Fault(string sCode, string sMessage)
		{
			MemoryStream ms = new MemoryStream();
			XmlWriter writer = StartEnvelope(ms);
			writer.WriteStartElement("soap", "Fault", STR_SOAPNS);
			writer.WriteElementString("faultcode", sCode);
			writer.WriteElementString("faultstring", sMessage);
			writer.WriteEndElement();
			return EndEnvelope(writer, ms);
		}

		private static XmlWriter StartEnvelope(MemoryStream ms)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = new UTF8Encoding(false);
			XmlWriter writer = XmlWriter.Create(ms, settings);
			writer.WriteStartDocument();
			writer.WriteStartElement("soap", "Envelope", STR_SOAPNS);
			writer.WriteAttributeString("xmlns", "xsi", null, STR_XSINS);
			writer.WriteStartElement("soap", "Body", STR_SOAPNS);
			return writer;
		}

		private static byte[] EndEnvelope(XmlWriter writer, MemoryStream ms)
		{
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Flush();
			return ms.ToArray();
		}

		/// <summary>
		/// A string parameter; null when it is left out or nil
		/// </summary>
		private static string GetString(XmlElement method, string sName)
		{
			XmlElement param = method[sName, STR_SERVICENS];
			if (param == null || param.GetAttribute("nil", STR_XSINS) == "true")
				return null;
			return param.InnerText;
		}

		/// <summary>
		/// A string array parameter: its &lt;string&gt; items; null when it is left out or nil
		/// </summary>
		private static string[] GetStrings(XmlElement method, string sName)
		{
			XmlElement param = method[sName, STR_SERVICENS];
			if (param == null || param.GetAttribute("nil", STR_XSINS) == "true")
				return null;
			ArrayList arrItems = new ArrayList();
			foreach (XmlNode node in param.ChildNodes)
			{
				XmlElement item = node as XmlElement;
				if (item != null && item.LocalName == "string")
					arrItems.Add(item.GetAttribute("nil", STR_XSINS) == "true" ? null : item.InnerText);
			}
			return (string[])arrItems.ToArray(typeof(string));
		}

		private static void WriteAnswer(NetworkStream stream, string sStatus, string sContentType, byte[] body, bool bKeepAlive)
		{
			string sHead = "HTTP/1.1 " + sStatus + "\r\n" +
				"Content-Type: " + sContentType + "\r\n" +
				"Content-Length: " + body.Length + "\r\n" +
				(bKeepAlive ? "" : "Connection: close\r\n") +
				"\r\n";
			byte[] head = Encoding.ASCII.GetBytes(sHead);
			stream.Write(head, 0, head.Length);
			stream.Write(body, 0, body.Length);
			stream.Flush();
		}

		/// <summary>
		/// The request's body, sized by Content-Length
		/// </summary>
		private static byte[] ReadBody(NetworkStream stream, Hashtable htHeaders)
		{
			MemoryStream ms = new MemoryStream();
			if (htHeaders["Content-Length"] != null)
				ReadBytes(stream, ms, Int32.Parse((string)htHeaders["Content-Length"]));
			return ms.ToArray();
		}

		private static void ReadBytes(NetworkStream stream, MemoryStream ms, int iCount)
		{
			byte[] buffer = new byte[8192];
			while (iCount > 0)
			{
				int iRead = stream.Read(buffer, 0, Math.Min(buffer.Length, iCount));
				if (iRead <= 0)
					throw new IOException("Connection closed in the request's body");
				ms.Write(buffer, 0, iRead);
				iCount -= iRead;
			}
		}

		/// <summary>
		/// One line of the request's head, without its CRLF; null at the end of the connection
		/// </summary>
		private static string ReadLine(NetworkStream stream)
		{
			StringBuilder sb = new StringBuilder();
			int b;
			while ((b = stream.ReadByte()) != -1)
			{
				if (b == '\n')
					return sb.ToString().TrimEnd('\r');
				sb.Append((char)b);
			}
			return sb.Length > 0 ? sb.ToString() : null;
		}
	}
}
