using System;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CS.Math3D;

namespace ZALVETIA.Rescue.Lib
{
    public static class MSG_Manager
    {
        private const int DefaultSimPort = 20510;
        private const int ReadyTimeoutMs = 5000;
        private const int ReadyPollMs = 100;

        public static event Action<string> Received;

        private static readonly object sync = new object();
        private static UdpClient sender;
        private static IPEndPoint simEndPoint;
        private static UdpClient listener;
        private static Thread receiveThread;
        private static volatile bool bReceiving;
        private static readonly ManualResetEvent heard = new ManualResetEvent(false);

        internal static int SimPort
        {
            get
            {
                int port;
                string text = ConfigurationManager.AppSettings["SimPort"];
                if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out port) && port > 0 && port < IPEndPoint.MaxPort)
                {
                    return port;
                }
                return DefaultSimPort;
            }
        }

        public static void Start()
        {
            lock (sync)
            {
                int port = SimPort;
                if (listener == null)
                {
                    listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, port + 1));
                    listener.Client.ReceiveTimeout = 250;
                }
                if (sender == null)
                {
                    sender = new UdpClient();
                    simEndPoint = new IPEndPoint(IPAddress.Loopback, port);
                }
                if (receiveThread == null || !receiveThread.IsAlive)
                {
                    bReceiving = true;
                    receiveThread = new Thread(ReceiveLoop);
                    receiveThread.IsBackground = true;
                    receiveThread.Name = "MSG_Manager receive";
                    receiveThread.Start(listener);
                }
            }
            WaitForSimulator();
        }

        public static void Send(string line)
        {
            UdpClient client = sender;
            IPEndPoint target = simEndPoint;
            if (client == null || target == null || string.IsNullOrEmpty(line))
            {
                return;
            }
            byte[] data = Encoding.UTF8.GetBytes(line);
            try
            {
                client.Send(data, data.Length, target);
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }

        public static void StopMSGThread()
        {
            Thread thread;
            lock (sync)
            {
                bReceiving = false;
                thread = receiveThread;
                receiveThread = null;
            }
            if (thread != null && thread != Thread.CurrentThread)
            {
                thread.Join(1000);
            }
        }

        public static void Close()
        {
            StopMSGThread();
            lock (sync)
            {
                if (listener != null)
                {
                    listener.Close();
                    listener = null;
                }
                if (sender != null)
                {
                    sender.Close();
                    sender = null;
                }
                simEndPoint = null;
            }
        }

        internal static string Line(params object[] parts)
        {
            StringBuilder sb = new StringBuilder();
            foreach (object part in parts)
            {
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }
                sb.Append(Text(part));
            }
            return sb.ToString();
        }

        internal static string Token(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return "-";
            }
            StringBuilder sb = new StringBuilder(name.Length);
            foreach (char c in name)
            {
                sb.Append(char.IsWhiteSpace(c) ? '_' : c);
            }
            return sb.ToString();
        }

        private static string Text(object part)
        {
            if (part == null)
            {
                return "";
            }
            if (part is float)
            {
                return ((float)part).ToString("R", CultureInfo.InvariantCulture);
            }
            if (part is Vector3)
            {
                Vector3 v = (Vector3)part;
                return Text(v.X) + " " + Text(v.Y) + " " + Text(v.Z);
            }
            if (part is bool)
            {
                return (bool)part ? "1" : "0";
            }
            IFormattable formattable = part as IFormattable;
            if (formattable != null)
            {
                return formattable.ToString(null, CultureInfo.InvariantCulture);
            }
            return part.ToString();
        }

        private static void WaitForSimulator()
        {
            heard.Reset();
            Stopwatch clock = Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < ReadyTimeoutMs)
            {
                Send("hello");
                if (heard.WaitOne(ReadyPollMs))
                {
                    return;
                }
            }
        }

        private static void ReceiveLoop(object state)
        {
            UdpClient client = (UdpClient)state;
            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
            while (bReceiving)
            {
                byte[] data;
                try
                {
                    data = client.Receive(ref from);
                }
                catch (SocketException)
                {
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                if (!bReceiving)
                {
                    return;
                }
                heard.Set();
                string text = Encoding.UTF8.GetString(data);
                foreach (string raw in text.Split('\n'))
                {
                    string line = raw.TrimEnd('\r');
                    Action<string> handler = Received;
                    if (line.Length > 0 && handler != null)
                    {
                        handler(line);
                    }
                }
            }
        }
    }
}
