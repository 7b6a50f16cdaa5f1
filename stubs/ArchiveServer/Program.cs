// Stand-in for the maker's archive web service, which can't be had here. It answers the calls that
// the WebApi replacement (stubs/WebApi) sends, for one user and password, from an archive folder:
// one folder per year holding .eml files named by mail id; settings.json there holds "rights",
// "products" and "addinsettings"; set-private, black/white list and spam-report requests are
// appended to requests.log there. Every answer carries the JSON body {status, error, data}.
// Start: mono ArchiveServer.exe PORT USER PASSWORD FOLDER
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using MimeKit;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ArchiveServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: ArchiveServer.exe PORT USER PASSWORD FOLDER");
                return 2;
            }

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("Listening on http://127.0.0.1:" + args[0] + "/");
            while (true)
            {
                var context = listener.GetContext();
                object data = null;
                int code;
                try
                {
                    code = Handle(context.Request, args[1], args[2], args[3], out data);
                }
                catch (Exception ex)
                {
                    code = 500;
                    data = ex.Message;
                }
                try
                {
                    Answer(context.Response, code, data);
                }
                catch (Exception ex)
                {
                    // The caller went away, or the listener answered it already.
                    Console.Error.WriteLine(ex.Message);
                }
            }
        }

        private static int Handle(HttpListenerRequest request, string user, string password, string folder, out object data)
        {
            data = null;
            if (request.Headers["Authorization"] != "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password)))
                return 401;

            var path = request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            string call = request.HttpMethod + " " + string.Join("/", path.Take(path[0] == "archive" ? 2 : 1));
            switch (call)
            {
                case "POST login":
                case "POST logout":
                    return 200;
                case "POST blackwhitelist":
                    return Log(folder, "blackwhitelist " + path[1] + " " + request.QueryString["address"]);
                case "POST spamreport":
                    return Log(folder, "spamreport");
                case "POST archive/private":
                    return Directory.GetDirectories(folder).Any(year => File.Exists(Path.Combine(year, path[2] + ".eml"))) ? Log(folder, "private " + path[2]) : 404;
                case "GET rights":
                case "GET products":
                case "GET internal":
                    var settings = Path.Combine(folder, "settings.json");
                    data = File.Exists(settings) ? JObject.Parse(File.ReadAllText(settings))[path.Last()] : null;
                    return data == null ? 404 : 200;
                case "GET archive/years":
                    data = Directory.GetDirectories(folder).Select(Path.GetFileName).Where(name => name.All(char.IsDigit)).OrderBy(name => name).ToArray();
                    return 200;
            }
            if (request.HttpMethod != "GET" || path[0] != "archive" || path.Length < 3 || !path[1].All(char.IsDigit) || !Directory.Exists(Path.Combine(folder, path[1])))
                return 404;

            if (path[2] == "search")
            {
                data = Directory.GetFiles(Path.Combine(folder, path[1]), "*.eml").Select(file =>
                {
                    var message = MimeMessage.Load(file);
                    return new { id = Path.GetFileNameWithoutExtension(file), date = message.Date, sender = message.From.ToString(), subject = message.Subject, size = new FileInfo(file).Length };
                }).ToArray();
                return 200;
            }

            var mail = Path.Combine(folder, path[1], path[2] + ".eml");
            if (!File.Exists(mail))
                return 404;
            if (path.Length == 3)
            {
                data = File.ReadAllText(mail);
                return 200;
            }
            var mime = MimeMessage.Load(mail);
            switch (path[3])
            {
                case "plain":
                    data = mime.TextBody;
                    return 200;
                case "body":
                    data = mime.HtmlBody ?? mime.TextBody;
                    return 200;
                case "attachment":
                    var part = mime.Attachments.OfType<MimePart>().FirstOrDefault(a => a.FileName == request.QueryString["name"]);
                    if (part == null)
                        return 404;
                    var content = new MemoryStream();
                    part.Content.DecodeTo(content);
                    data = content.ToArray();
                    return 200;
            }
            return 404;
        }

        private static int Log(string folder, string line)
        {
            File.AppendAllText(Path.Combine(folder, "requests.log"), DateTime.Now.ToString("s") + " " + line + Environment.NewLine);
            return 200;
        }

        private static void Answer(HttpListenerResponse response, int code, object data)
        {
            string message = ((HttpStatusCode)code).ToString();
            var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new
            {
                status = new { code = code == 200 ? 0 : 1, message },
                error = new { code = code == 200 ? 0 : code, message = code == 200 ? "" : message },
                data
            }));
            response.StatusCode = code;
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }
}
