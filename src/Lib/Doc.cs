/*
 * Resolves installation folders, picks English or Chinese text, keeps per-user defaults in an XML
 * file and queries a registration server over HTTP. CSF.Get builds each folder path from an
 * install root read from app settings and creates the folder on the way. RscSYS holds the static
 * platform list, current language and defaults. Init fills the platform list, LoadDeafaultInfo and
 * SaveDeafaultInfo round-trip DefaultInfo through the user folder, and the map-library
 * registration methods all go through AskRegServer. GP_SYS and AD_SYS simply pass calls on to
 * RscSYS.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace CS.Base.Doc
{
    public enum CSFolder
    {
        Object,
        CLR_DataFolder,
        CLR_FieldPack,
        XmlD,
        Cfg,
        Rsc_Map,
        SaveDir,
        RoboLibRoot,
        CurUser,
        MapLibRoot,
        Configuration
    }

    public class CSF
    {
        public static string CoreVersion
        {
            get { return "1.0.0"; }
        }

        /// <summary>
        /// InstallRoot is resolved against the executable's folder and defaults to its parent.
        /// Trailing slashes are trimmed and one backslash is appended, so with base /app/bin/ and
        /// no setting the result is "/app\".
        /// </summary>
        static string Root()
        {
            string root = ConfigurationManager.AppSettings["InstallRoot"];
            if (string.IsNullOrEmpty(root))
                root = "..";
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, root)).TrimEnd('/', '\\') + "\\";
        }

        public static string Get(CSFolder folder)
        {
            // An enum value not listed leaves sub empty, so the root itself is returned.
            string sub = "";
            switch (folder)
            {
                case CSFolder.Object: sub = "Object\\"; break;
                case CSFolder.CLR_DataFolder: sub = "RSC\\Data\\"; break;
                case CSFolder.CLR_FieldPack: sub = "RSC\\FieldPack\\"; break;
                case CSFolder.XmlD: sub = "RSC\\XmlD\\"; break;
                case CSFolder.Cfg: sub = "Cfg\\"; break;
                case CSFolder.Rsc_Map: sub = "RSC\\Map\\"; break;
                case CSFolder.SaveDir: sub = "Save\\"; break;
                case CSFolder.RoboLibRoot: sub = "RoboLib\\"; break;
                case CSFolder.CurUser: sub = "User\\"; break;
                case CSFolder.MapLibRoot: sub = "RSC\\MapLib\\"; break;
                case CSFolder.Configuration: sub = "Configuration\\"; break;
            }
            string path = Root() + sub;
            // Each lookup creates the folder if it is missing, so callers can write into the
            // returned path at once; this also means every query touches the disk.
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Strips the folder prefix case-insensitively, so the root plus "Save\a.xml" with SaveDir
        /// gives "a.xml". A null path or one outside the folder comes back unchanged.
        /// </summary>
        public static string GetShortFile(string file, CSFolder folder)
        {
            string dir = Get(folder);
            if (file != null && file.StartsWith(dir, StringComparison.OrdinalIgnoreCase))
                return file.Substring(dir.Length);
            return file;
        }
    }

    public static class GP_SYS
    {
        public static string Get(string en, string cn)
        {
            return RscSYS.Get(en, cn);
        }
    }

    public static class AD_SYS
    {
        public static string Get(string en, string cn)
        {
            return RscSYS.Get(en, cn);
        }

        public static void Show(string en, string cn)
        {
            RscSYS.Show(en, cn);
        }
    }

    public class RscSYS
    {
        public enum RSCAppID
        {
            RCJ_Rescue_Junior_2018,
            RCJ_Rescue_Inter,
            RCJ_Rescue_2018,
            RCJRescue,
            CS_Development,
            CS_Development_RoboCup2012,
            CS_Development_RoboCup2013,
            CoSpace
        }

        public enum LanguageID
        {
            EN,
            CN
        }

        public enum RegStatus
        {
            Unregistered,
            International
        }

        public class RSCPlatform
        {
            public RSCAppID AppID { get; set; }
            public bool bSuperTeam { get; set; }
            public bool bHasRealBot { get; set; }
            public RegStatus Status { get; set; }
            public bool bHasWorld1 { get; set; }
            public bool bHasBlindArea { get; set; }
            public bool bRegenrateGem { get; set; }
            public bool bStopWhenCollectedAllGem { get; set; }
            public int MovingObjInWorld2 { get; set; }
            public bool bHasCordinate { get; set; }
        }

        public class RSCMap
        {
            public string MapFile { get; set; }
            public string Name { get; set; }
        }

        public class RSCMapLib
        {
            public string MapID { get; set; }
            public string Name { get; set; }
            public string NameCN { get; set; }
            public List<RSCMap> Maps { get; set; }
            public RegStatus Status { get; set; }

            public override string ToString()
            {
                return Name;
            }
        }

        public class SysInfo
        {
            public List<RSCPlatform> platforms = new List<RSCPlatform>();
        }

        public class DefaultInfo
        {
            public RSCAppID AppID;
            public string MapID;
            public string MapFile;
            public LanguageID Language;
        }

        /// <summary>
        /// si is rebuilt by Init; defaultInfo is replaced by a successful LoadDeafaultInfo and
        /// updated in place by SaveDeafaultInfo.
        /// </summary>
        static SysInfo si = new SysInfo();
        static DefaultInfo defaultInfo = new DefaultInfo();

        public static RSCPlatform curPltfm { get; set; }
        public static RSCMap curMap { get; set; }
        public static LanguageID languageID { get; set; }
        public static bool bClrExp { get; set; }
        public static bool bRegRCJ { get; set; }
        public static bool bIsRSCInstanced { get; set; }
        public static string U3D_AssetBundle_Name { get; set; }

        public static string RSCVersion
        {
            get { return "1.0.0"; }
        }

        /// <summary>
        /// Replaces the platform list with two entries that both have world 1 and coordinates
        /// enabled, and makes the RCJ_Rescue_2018 entry current.
        /// </summary>
        public static void Init(string name, int version, bool bRescue)
        {
            si = new SysInfo();
            RSCPlatform advanced = new RSCPlatform();
            advanced.AppID = RSCAppID.RCJ_Rescue_2018;
            advanced.bHasWorld1 = true;
            advanced.bHasCordinate = true;
            si.platforms.Add(advanced);
            RSCPlatform preliminary = new RSCPlatform();
            preliminary.AppID = RSCAppID.RCJ_Rescue_Junior_2018;
            preliminary.bHasWorld1 = true;
            preliminary.bHasCordinate = true;
            si.platforms.Add(preliminary);
            curPltfm = advanced;
        }

        public static SysInfo getSI()
        {
            return si;
        }

        public static LanguageID GetInnerLanID()
        {
            return languageID;
        }

        /// <summary>
        /// Any language other than CN picks the English text.
        /// </summary>
        public static string Get(string en, string cn)
        {
            return languageID == LanguageID.CN ? cn : en;
        }

        public static void Show(string en, string cn)
        {
            MessageBox.Show(Get(en, cn));
        }

        public static DialogResult Show(string en, string cn, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(Get(en, cn), caption, buttons);
        }

        static string DefaultInfoFile()
        {
            return CSF.Get(CSFolder.CurUser) + "RSC_Default.xml";
        }

        /// <summary>
        /// A missing file gives null, and a malformed one is logged; both leave the previous
        /// defaults and language untouched. The language is taken from the file only when bLanguage
        /// is set.
        /// </summary>
        public static void LoadDeafaultInfo(bool bLanguage)
        {
            DefaultInfo info = null;
            try
            {
                info = (DefaultInfo)CLR.Archive.Load_XMLObj(DefaultInfoFile(), typeof(DefaultInfo));
            }
            catch (InvalidOperationException ex)
            {
                CLR.Archive.Log(ex.Message);
            }
            if (info == null)
                return;
            defaultInfo = info;
            if (bLanguage)
                languageID = info.Language;
        }

        /// <summary>
        /// The current language is stored with the chosen app and map, so a later
        /// LoadDeafaultInfo(true) restores it.
        /// </summary>
        public static void SaveDeafaultInfo(RSCAppID appID, string mapID, string mapFile)
        {
            defaultInfo.AppID = appID;
            defaultInfo.MapID = mapID;
            defaultInfo.MapFile = mapFile;
            defaultInfo.Language = languageID;
            CLR.Archive.Save_XMLObj(defaultInfo, typeof(DefaultInfo), DefaultInfoFile());
        }

        public static RSCAppID GetDeafault_AppID()
        {
            return defaultInfo.AppID;
        }

        /// <summary>
        /// Slashes become backslashes on both sides before the case-insensitive prefix test, so the
        /// data folder plus "RSC/Data/m1.map" becomes "m1.map". Paths outside the folder lose only
        /// their leading backslashes.
        /// </summary>
        public static string GetShortMapName_atMapLib(string mapFile)
        {
            if (mapFile == null)
                return null;
            string dir = CSF.Get(CSFolder.CLR_DataFolder);
            string file = mapFile.Replace('/', '\\');
            if (file.StartsWith(dir.Replace('/', '\\'), StringComparison.OrdinalIgnoreCase))
                return file.Substring(dir.Length);
            return file.TrimStart('\\');
        }

        /// <summary>
        /// Sends GET to server/action?map=...&amp;machine=..., with both values URL-escaped, and
        /// returns the trimmed body. A missing RegServer setting is reported as a WebException, so
        /// callers handle it like a network failure.
        /// </summary>
        static string AskRegServer(string action, string mapID)
        {
            string server = ConfigurationManager.AppSettings["RegServer"];
            if (string.IsNullOrEmpty(server))
                throw new WebException("No registration server is set.");
            string url = server.TrimEnd('/') + "/" + action + "?map=" + Uri.EscapeDataString(mapID) + "&machine=" + Uri.EscapeDataString(Environment.MachineName);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            // A null Proxy bypasses any system proxy; exceeding the 16-second timeout raises a
            // WebException, which the callers catch.
            request.Proxy = null;
            request.Timeout = 16000;
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd().Trim();
            }
        }

        /// <summary>
        /// Any reply starting with REGISTERED counts as registered; any other reply, or a server
        /// that cannot be reached, gives Unregistered.
        /// </summary>
        public static RegStatus GetRegStatus_MapLib(string mapID)
        {
            try
            {
                if (AskRegServer("status", mapID).StartsWith("REGISTERED"))
                    return RegStatus.International;
            }
            catch (WebException ex)
            {
                CLR.Archive.Log(ex.Message);
            }
            return RegStatus.Unregistered;
        }

        /// <summary>
        /// Sets Status only on a REGISTERED reply. Refusals and connection failures are shown to
        /// the user in the current language and leave the map library unchanged.
        /// </summary>
        public static void RegMapLib(ref RSCMapLib mapLib)
        {
            try
            {
                string reply = AskRegServer("register", mapLib.MapID);
                if (reply.StartsWith("REGISTERED"))
                {
                    mapLib.Status = RegStatus.International;
                    return;
                }
                Show("Registration refused: " + reply, "注册被拒绝: " + reply);
            }
            catch (WebException ex)
            {
                Show("Registration server not reached: " + ex.Message, "无法连接注册服务器: " + ex.Message);
            }
        }

        /// <summary>
        /// Queries the server afresh on each call and formats the result in the current language.
        /// </summary>
        public static string GetRegInfo(string mapID)
        {
            RegStatus status = GetRegStatus_MapLib(mapID);
            return Get("Map Library : " + mapID + "\r\nRegistration : " + (status == RegStatus.International ? "Registered" : "Unregistered"),
                "地图库 : " + mapID + "\r\n注册状态 : " + (status == RegStatus.International ? "已注册" : "未注册"));
        }
    }
}
