/*
 * Holds the map's camera and robot parameters in static state and forwards camera settings to the
 * simulator as MSG_Manager text lines. CSRS_Help keeps one current MapPara, replaced by
 * UpdateMapPara or LoadMapParaEncrypt. It separately remembers the last main camera ID and the
 * overhead view, which arrives through NoteOverheadView, so GetMainCamWindowPara can report them.
 * FileAssociation answers whether a file extension has a default handler, through the registry on
 * Windows and through xdg-mime elsewhere.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using CS.Math3D;
using Microsoft.Win32;

namespace ZALVETIA.Rescue.Lib
{
    public class MainCamWindowPara
    {
        public int MainCameraFID { get; set; }

        public Vector3 OverheadCamPosition { get; set; }

        public Vector3 OverheadCamLookAt { get; set; }
    }

    public class MapPara
    {
        public Vector3 OverheadCamPosition1 { get; set; }

        public Vector3 OverheadCamLookAt1 { get; set; }

        public Vector3 OverheadCamPosition2 { get; set; }

        public Vector3 OverheadCamLookAt2 { get; set; }

        public MainCamWindowPara MCWPara { get; set; }

        public BotPara BlueBotPara { get; set; }

        public BotPara RedBotPara { get; set; }
    }

    public static class CSRS_Help
    {
        /// <summary>
        /// GetMapPara returns this instance itself, so callers see and change the same object until
        /// the next update or load replaces it.
        /// </summary>
        private static MapPara current = new MapPara();
        private static int mainCameraFID;
        private static Vector3 overheadPosition;
        private static Vector3 overheadLookAt;

        public static void UnloadScene()
        {
            MSG_Manager.Send("unload");
        }

        public static void Set_ShowStatus(bool bShow)
        {
            MSG_Manager.Send(MSG_Manager.Line("showstatus", bShow));
        }

        public static void Set_MainCamera_FID(int fid)
        {
            mainCameraFID = fid;
            MSG_Manager.Send(MSG_Manager.Line("maincam", fid));
        }

        /// <summary>
        /// Builds a fresh snapshot on each call, so changing the returned object does not alter the
        /// stored values.
        /// </summary>
        public static MainCamWindowPara GetMainCamWindowPara()
        {
            MainCamWindowPara para = new MainCamWindowPara();
            para.MainCameraFID = mainCameraFID;
            para.OverheadCamPosition = overheadPosition;
            para.OverheadCamLookAt = overheadLookAt;
            return para;
        }

        public static MapPara GetMapPara()
        {
            return current;
        }

        public static void UpdateMapPara(MapPara mp)
        {
            // A null argument becomes an empty MapPara, so both overhead lines are still sent.
            current = mp ?? new MapPara();
            MSG_Manager.Send(MSG_Manager.Line("mapoverhead", 1, current.OverheadCamPosition1, current.OverheadCamLookAt1));
            MSG_Manager.Send(MSG_Manager.Line("mapoverhead", 2, current.OverheadCamPosition2, current.OverheadCamLookAt2));
        }

        public static void LoadMapParaEncrypt(string file)
        {
            // Resets first, so a missing, unreadable or wrongly keyed file leaves an empty MapPara
            // instead of the previous map's values.
            current = new MapPara();
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
            {
                return;
            }
            // The key is normalised to 8 characters here, the same rule Cipher applies again.
            string key = CLR.Archive.GetMap();
            CLR.Archive.InitString(ref key, 8);
            // Read, permission, XML and decryption failures are swallowed, which leaves the empty
            // parameters set above; other exception types reach the caller.
            try
            {
                MapPara loaded = CLR.Archive.LoadObj(file, typeof(MapPara), key) as MapPara;
                if (loaded != null)
                {
                    current = loaded;
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (InvalidOperationException)
            {
            }
            catch (CryptographicException)
            {
            }
        }

        /// <summary>
        /// Called by ViewUpdateEntity each time it sends an overhead view, so GetMainCamWindowPara
        /// reports the latest one.
        /// </summary>
        internal static void NoteOverheadView(Vector3 pos, Vector3 lookAt)
        {
            overheadPosition = pos;
            overheadLookAt = lookAt;
        }
    }

    public static class FileAssociation
    {
        /// <summary>
        /// Bound in milliseconds on the wait for xdg-mime to exit.
        /// </summary>
        private const int QueryTimeoutMs = 3000;

        public static bool IsAssociated(string ext)
        {
            if (string.IsNullOrEmpty(ext))
            {
                return false;
            }
            // Extensions with or without the leading dot are treated alike: "pdf" and ".pdf" give
            // the same answer.
            if (!ext.StartsWith(".", StringComparison.Ordinal))
            {
                ext = "." + ext;
            }
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                return IsAssociatedInRegistry(ext);
            }
            // Outside Windows, only extensions that MimeType maps can count as associated; any
            // other extension gives null and so false.
            string mime = MimeType(ext);
            return mime != null && HasXdgDefault(mime);
        }

        private static string MimeType(string ext)
        {
            switch (ext.ToLowerInvariant())
            {
                case ".pdf":
                    return "application/pdf";
                case ".chm":
                    return "application/vnd.ms-htmlhelp";
                default:
                    return null;
            }
        }

        private static bool HasXdgDefault(string mime)
        {
            ProcessStartInfo info = new ProcessStartInfo("xdg-mime", "query default " + mime);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.CreateNoWindow = true;
            try
            {
                using (Process p = Process.Start(info))
                {
                    // Output is read before the wait so a full pipe does not keep the process from
                    // ending. ReadToEnd returns only when the stream closes, so the timeout
                    // applies after that point.
                    string output = p.StandardOutput.ReadToEnd();
                    p.StandardError.ReadToEnd();
                    if (!p.WaitForExit(QueryTimeoutMs))
                    {
                        return false;
                    }
                    // Counts as associated only when xdg-mime exits with 0 and prints a non-blank
                    // default entry.
                    return p.ExitCode == 0 && output.Trim().Length > 0;
                }
            }
            catch (Win32Exception)
            {
                return false;
            }
            catch (FileNotFoundException)
            {
                return false;
            }
        }

        private static bool IsAssociatedInRegistry(string ext)
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(ext))
            {
                if (key == null)
                {
                    return false;
                }
                // The extension key's unnamed default value holds the ProgID; an extension key
                // without one counts as unassociated.
                string progId = key.GetValue(null) as string;
                return !string.IsNullOrEmpty(progId);
            }
        }
    }
}
