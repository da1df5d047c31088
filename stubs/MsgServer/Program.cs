// Stands in for the messages server: serves the message list (ID|Title|Web|Time records) and each message's page from messages.txt, dated from today.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

namespace MsgServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:20540/";
            string file = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "messages.txt");
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("messages stand-in listening on " + prefix + ", messages from " + file);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string path = context.Request.Url.AbsolutePath.Trim('/');
                string reply = null;
                string type = "text/plain; charset=utf-8";
                if (path == "api/index/getMSG")
                {
                    reply = List(file, prefix, context.Request.QueryString["lan"] ?? "", context.Request.QueryString["platform"] ?? "");
                }
                else if (path.StartsWith("msg/", StringComparison.Ordinal))
                {
                    reply = Page(file, path.Substring(4));
                    type = "text/html; charset=utf-8";
                }
                Console.WriteLine(context.Request.Url + " -> " + (reply == null ? "404" : reply.Length + " characters"));
                context.Response.StatusCode = reply == null ? 404 : 200;
                byte[] body = Encoding.UTF8.GetBytes(reply ?? "no such message");
                context.Response.ContentType = type;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        static string List(string file, string prefix, string lan, string platform)
        {
            StringBuilder list = new StringBuilder();
            foreach (string[] msg in Read(file))
            {
                bool bLanguage = msg[0].Contains(lan) || (!msg[0].Contains("EN") && !msg[0].Contains("CN"));
                if (!bLanguage || Array.IndexOf(msg[1].Split(','), platform) < 0)
                {
                    continue;
                }
                string date = DateTime.Today.AddDays(-int.Parse(msg[2], CultureInfo.InvariantCulture)).ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                list.Append(msg[0]).Append('|').Append(msg[3]).Append('|').Append(prefix).Append("msg/").Append(msg[0]).Append('|').Append(date).Append("||");
            }
            return list.ToString();
        }

        static string Page(string file, string id)
        {
            foreach (string[] msg in Read(file))
            {
                if (msg[0] == id)
                {
                    string title = WebUtility.HtmlEncode(msg[3]);
                    return "<html><head><meta charset=\"utf-8\"><title>" + title + "</title></head><body><h1>" + title + "</h1><p>" + WebUtility.HtmlEncode(msg[4]) + "</p></body></html>";
                }
            }
            return null;
        }

        static string[][] Read(string file)
        {
            string[] lines = File.ReadAllLines(file, Encoding.UTF8);
            return Array.ConvertAll(Array.FindAll(lines, l => l.Trim().Length > 0 && !l.StartsWith("#", StringComparison.Ordinal)), l => l.Split('|'));
        }
    }
}
