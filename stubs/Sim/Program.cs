// Stands in for the 3D simulator that CSRSimForm starts and embeds in its window.
using System;
using System.IO;
using System.Threading;

namespace Sim
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Log("started with arguments: " + string.Join(" ", args));
            while (true)
            {
                Thread.Sleep(1000);
            }
        }

        static void Log(string text)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text;
            Console.WriteLine(line);
            string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', '/'));
            File.AppendAllText(Path.Combine(folder, "Sim.log"), line + Environment.NewLine);
        }
    }
}
