// Stand-in for the outside SMTP server that EmailHelper sends through (System.Net.Mail.SmtpClient, EnableSsl):
// SMTP with STARTTLS (TLS 1.0 to 1.2, Mono's SmtpClient negotiates TLS 1.0) and AUTH LOGIN/PLAIN (any
// user and password). Each message received is stored as <time>-<n>.eml in the folder given at the start.
// The certificate (server.pfx, SAN localhost and 127.0.0.1) comes from stubs/install-certs.sh.
// usage: mono SmtpStandIn.exe <mail folder> [port (default 2525)] [server.pfx (default /var/lib/eigenbeleg-standins/server.pfx)]
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace SmtpStandIn
{
    public static class Program
    {
        private static string _folder;
        private static X509Certificate2 _certificate;
        private static int _count;

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: SmtpStandIn.exe <mail folder> [port] [server.pfx]");
                return 2;
            }
            _folder = Directory.CreateDirectory(args[0]).FullName;
            int port = args.Length > 1 ? int.Parse(args[1]) : 2525;
            _certificate = new X509Certificate2(args.Length > 2 ? args[2] : "/var/lib/eigenbeleg-standins/server.pfx", "");

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"SmtpStandIn listening on 127.0.0.1:{port}, mails to {_folder}");
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private static void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    Stream stream = client.GetStream();
                    var session = new Session(stream);
                    session.Reply("220 localhost SmtpStandIn ready");
                    bool tls = false;
                    while (true)
                    {
                        string line = session.ReadLine();
                        if (line == null)
                            return;
                        string verb = line.Split(' ')[0].ToUpperInvariant();
                        switch (verb)
                        {
                            case "EHLO":
                                session.Reply(tls ? "250-localhost\r\n250-AUTH LOGIN PLAIN\r\n250 8BITMIME" : "250-localhost\r\n250-STARTTLS\r\n250 8BITMIME");
                                break;
                            case "HELO":
                                session.Reply("250 localhost");
                                break;
                            case "STARTTLS":
                                session.Reply("220 Ready to start TLS");
                                var ssl = new SslStream(stream, false);
                                ssl.AuthenticateAsServer(_certificate, false, SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12, false);
                                Console.WriteLine("STARTTLS: " + ssl.SslProtocol);
                                stream = ssl;
                                session = new Session(stream);
                                tls = true;
                                break;
                            case "AUTH":
                                if (line.ToUpperInvariant().StartsWith("AUTH LOGIN"))
                                {
                                    session.Reply("334 VXNlcm5hbWU6");
                                    session.ReadLine();
                                    session.Reply("334 UGFzc3dvcmQ6");
                                    session.ReadLine();
                                }
                                else if (line.Split(' ').Length < 3)
                                {
                                    session.Reply("334 ");
                                    session.ReadLine();
                                }
                                session.Reply("235 Authentication successful");
                                break;
                            case "MAIL":
                            case "RCPT":
                            case "RSET":
                            case "NOOP":
                                // These commands are accepted in any order and with any address,
                                // so DATA is taken even with no MAIL or RCPT before it, where an
                                // RFC 5321 server answers 503.
                                session.Reply("250 OK");
                                break;
                            case "DATA":
                                session.Reply("354 End data with <CR><LF>.<CR><LF>");
                                var message = new StringBuilder();
                                string dataLine;
                                // If the client disconnects before the final dot, what arrived is
                                // still stored as a mail and only the reply fails. RFC 5321 has a
                                // server drop such an unfinished message.
                                while ((dataLine = session.ReadLine()) != null && dataLine != ".")
                                    message.Append(dataLine.StartsWith(".") ? dataLine.Substring(1) : dataLine).Append("\r\n");
                                string file = Path.Combine(_folder, $"{DateTime.Now:yyyyMMdd-HHmmss-fff}-{Interlocked.Increment(ref _count)}.eml");
                                File.WriteAllText(file, message.ToString(), Encoding.GetEncoding("ISO-8859-1"));
                                Console.WriteLine("stored " + file);
                                session.Reply("250 OK stored");
                                break;
                            case "QUIT":
                                session.Reply("221 Bye");
                                return;
                            default:
                                session.Reply("502 Command not implemented");
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("SMTP session failed: " + ex.Message);
            }
        }

        /// <summary>Line-based reading/writing on the (plain or TLS) stream; Latin-1 keeps 8-bit bytes as they are.</summary>
        private class Session
        {
            private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");
            private readonly Stream _stream;

            public Session(Stream stream) => _stream = stream;

            public string ReadLine()
            {
                var bytes = new MemoryStream();
                int b;
                while ((b = _stream.ReadByte()) != -1)
                {
                    if (b == '\n')
                        return Latin1.GetString(bytes.ToArray()).TrimEnd('\r');
                    bytes.WriteByte((byte)b);
                }
                return bytes.Length > 0 ? Latin1.GetString(bytes.ToArray()) : null;
            }

            public void Reply(string text)
            {
                byte[] bytes = Latin1.GetBytes(text + "\r\n");
                _stream.Write(bytes, 0, bytes.Length);
                _stream.Flush();
            }
        }
    }
}
