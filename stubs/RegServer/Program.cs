// Stands in for the registration server: answers every status and register request with a refusal.
using System;
using System.Net;
using System.Text;

namespace RegServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:20520/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("registration stand-in listening on " + prefix);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string reply = "REFUSED " + context.Request.Url.AbsolutePath.Trim('/') + " " + context.Request.QueryString["map"] + ": this registration server grants no registration";
                Console.WriteLine(context.Request.Url + " -> " + reply);
                byte[] body = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentType = "text/plain";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
