// Stands in for Windows' taskkill.exe: /f /im "<image name>" ends the processes running that image file.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace TaskKill
{
    /// <summary>
    /// Reads each process's command line from /proc, skips a leading mono host and its dash
    /// options, and kills every other process whose program file name equals the /im name; unlike
    /// Windows taskkill, /f is ignored and each match is always killed outright, and the name is
    /// compared whole, without wildcards.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string image = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (string.Equals(args[i], "/im", StringComparison.OrdinalIgnoreCase) && i + 1 < args.Length)
                {
                    image = args[i + 1].Trim('"');
                    i++;
                }
            }
            if (image == null)
            {
                Console.WriteLine("ERROR: Invalid syntax. Use: taskkill /f /im \"<image name>\"");
                return 1;
            }

            int self = Process.GetCurrentProcess().Id;
            int killed = 0;
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                int pid;
                if (!int.TryParse(Path.GetFileName(dir), out pid) || pid == self)
                {
                    continue;
                }
                if (!RunsImage(ReadCommandLine(dir), image))
                {
                    continue;
                }
                try
                {
                    Process.GetProcessById(pid).Kill();
                    Console.WriteLine("SUCCESS: The process \"{0}\" with PID {1} has been terminated.", image, pid);
                    killed++;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("ERROR: The process \"{0}\" with PID {1} could not be terminated: {2}", image, pid, ex.Message);
                }
            }
            if (killed == 0)
            {
                Console.WriteLine("ERROR: The process \"{0}\" not found.", image);
                return 128;
            }
            return 0;
        }

        static List<string> ReadCommandLine(string dir)
        {
            List<string> parts = new List<string>();
            try
            {
                byte[] bytes = File.ReadAllBytes(Path.Combine(dir, "cmdline"));
                foreach (string part in Encoding.UTF8.GetString(bytes).Split('\0'))
                {
                    if (part.Length > 0)
                    {
                        parts.Add(part);
                    }
                }
            }
            catch (Exception)
            {
            }
            return parts;
        }

        static bool RunsImage(List<string> parts, string image)
        {
            int i = 0;
            if (parts.Count > 1 && FileName(parts[0]).StartsWith("mono", StringComparison.OrdinalIgnoreCase))
            {
                i = 1;
                while (i < parts.Count - 1 && parts[i].StartsWith("-"))
                {
                    i++;
                }
            }
            return i < parts.Count && string.Equals(FileName(parts[i]), image, StringComparison.OrdinalIgnoreCase);
        }

        static string FileName(string path)
        {
            return path.Substring(path.LastIndexOfAny(new[] { '/', '\\' }) + 1);
        }
    }
}
