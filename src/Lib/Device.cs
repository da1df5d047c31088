/*
 * Tracks which serial ports are present and flags when one disappears. Update_COMPortsInfo
 * rescans, records an unplug when a previously listed port is missing, and replaces the list under
 * a lock. GetUSBComPort copies that list into new ComPortPara objects, and
 * CsDevManager.DetectUnplug consumes the unplug flag through TakeUnplugged.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Ports;

namespace CS.Device
{
    public class ComPortPara
    {
        public string PortName;
        /// <summary>
        /// Defaults to 115200 baud unless the caller sets another rate.
        /// </summary>
        public int BaudRate = 115200;
    }

    public static class ComPortInfo
    {
        private static readonly object sync = new object();
        private static List<string> ports = new List<string>();
        private static bool bUnplugged;

        public static List<ComPortPara> GetUSBComPort()
        {
            List<ComPortPara> result = new List<ComPortPara>();
            lock (sync)
            {
                foreach (string name in ports)
                {
                    ComPortPara para = new ComPortPara();
                    para.PortName = name;
                    result.Add(para);
                }
            }
            return result;
        }

        public static void Update_COMPortsInfo()
        {
            // The scan runs outside the lock so slow filesystem or configuration reads do not
            // block readers of the list.
            List<string> found = ScanPorts();
            lock (sync)
            {
                foreach (string name in ports)
                {
                    if (!found.Contains(name))
                    {
                        // The flag stays set until TakeUnplugged clears it, so several scans in
                        // between still report the unplug once.
                        bUnplugged = true;
                    }
                }
                ports = found;
            }
        }

        /// <summary>
        /// Reads and clears the flag in one locked step, so an unplug returned to one caller is not
        /// returned again to the next.
        /// </summary>
        internal static bool TakeUnplugged()
        {
            lock (sync)
            {
                bool result = bUnplugged;
                bUnplugged = false;
                return result;
            }
        }

        private static List<string> ScanPorts()
        {
            List<string> found = new List<string>();
            // On Unix and macOS, USB serial devices are found by listing /dev and system stays
            // empty. Elsewhere SerialPort.GetPortNames supplies the names.
            bool bUnix = Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX;
            string[] system = bUnix ? new string[0] : SerialPort.GetPortNames();
            if (bUnix)
            {
                AddDevices(found, "ttyUSB*");
                AddDevices(found, "ttyACM*");
            }
            else
            {
                found.AddRange(system);
            }
            // ExtraComPorts is a semicolon-separated app setting. Each entry is added only when it
            // exists as a file or was reported by GetPortNames; blanks and duplicates are skipped.
            string extra = ConfigurationManager.AppSettings["ExtraComPorts"];
            if (!string.IsNullOrEmpty(extra))
            {
                foreach (string part in extra.Split(';'))
                {
                    string name = part.Trim();
                    if (name.Length == 0 || found.Contains(name))
                    {
                        continue;
                    }
                    if (File.Exists(name) || Array.IndexOf(system, name) >= 0)
                    {
                        found.Add(name);
                    }
                }
            }
            return found;
        }

        private static void AddDevices(List<string> found, string pattern)
        {
            string[] names;
            try
            {
                names = Directory.GetFiles("/dev", pattern);
            }
            catch (IOException)
            {
                return;
            }
            catch (UnauthorizedAccessException)
            {
                return;
            }
            // Ordinal sorting keeps the order stable between scans, with /dev/ttyUSB0 before
            // /dev/ttyUSB1.
            Array.Sort(names, StringComparer.Ordinal);
            found.AddRange(names);
        }
    }

    public static class CsDevManager
    {
        public static int DetectUnplug()
        {
            // Returns -1 once for each recorded unplug, and 0 otherwise.
            return ComPortInfo.TakeUnplugged() ? -1 : 0;
        }
    }
}
