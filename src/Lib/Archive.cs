/*
 * Static helpers that save and load objects as XML, either plain or AES-encrypted with a key
 * derived from a short string, unpack an encrypted zip into a folder, and append timestamped lines
 * to a log beside the executable. Cipher is the shared step: LoadObj, SaveObj and UnZipFolder all
 * get their transform from it. A file written by SaveObj therefore reads back through LoadObj only
 * when the same key string is given.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace CLR
{
    public static class Archive
    {
        public static string GetMap()
        {
            return "CLR.Map.";
        }

        /// <summary>
        /// Forces s to exactly len characters: null becomes empty, longer strings are cut and
        /// shorter ones are right-padded with '0', so "abc" with len 8 becomes "abc00000".
        /// </summary>
        public static void InitString(ref string s, int len)
        {
            if (s == null)
                s = "";
            if (s.Length > len)
                s = s.Substring(0, len);
            else
                s = s.PadRight(len, '0');
        }

        static ICryptoTransform Cipher(string key, bool encrypt)
        {
            // The 8-character key written twice gives 16 ASCII bytes, the AES-128 key size. The
            // same bytes also serve as the IV, so a decryptor built here from one string matches
            // an encryptor built from that string.
            InitString(ref key, 8);
            byte[] k = Encoding.ASCII.GetBytes(key + key);
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = k;
            aes.IV = k;
            return encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor();
        }

        /// <summary>
        /// Returns null when the file is absent; malformed XML makes XmlSerializer throw
        /// InvalidOperationException to the caller.
        /// </summary>
        public static object Load_XMLObj(string file, Type type)
        {
            if (!File.Exists(file))
                return null;
            using (FileStream fs = File.OpenRead(file))
            {
                return new XmlSerializer(type).Deserialize(fs);
            }
        }

        public static void Save_XMLObj(object obj, Type type, string file)
        {
            // Backslashes are turned into the platform separator before the directory is taken, so
            // a Windows-style path still creates the right folders on Unix.
            Directory.CreateDirectory(Path.GetDirectoryName(file.Replace('\\', Path.DirectorySeparatorChar)));
            using (FileStream fs = File.Create(file))
            {
                new XmlSerializer(type).Serialize(fs, obj);
            }
        }

        public static object LoadObj(string file, Type type, string key)
        {
            if (!File.Exists(file))
                return null;
            using (FileStream fs = File.OpenRead(file))
            using (CryptoStream cs = new CryptoStream(fs, Cipher(key, false), CryptoStreamMode.Read))
            {
                return new XmlSerializer(type).Deserialize(cs);
            }
        }

        public static void SaveObj(object obj, Type type, string file, string key)
        {
            using (FileStream fs = File.Create(file))
            using (CryptoStream cs = new CryptoStream(fs, Cipher(key, true), CryptoStreamMode.Write))
            {
                new XmlSerializer(type).Serialize(cs, obj);
            }
        }

        public static void UnZipFolder(string archive, string targetDir, string key)
        {
            using (FileStream fs = File.OpenRead(archive))
            using (CryptoStream cs = new CryptoStream(fs, Cipher(key, false), CryptoStreamMode.Read))
            using (MemoryStream ms = new MemoryStream())
            {
                // The whole decrypted archive is buffered in memory because ZipArchive needs a
                // seekable stream and CryptoStream is not one; the rewind puts the buffer back at
                // its start.
                cs.CopyTo(ms);
                ms.Position = 0;
                using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        string path = Path.Combine(targetDir.Replace('\\', Path.DirectorySeparatorChar), entry.FullName.Replace('\\', '/'));
                        // Entry names ending in a slash are directory entries with no content to
                        // extract.
                        if (entry.FullName.EndsWith("/"))
                        {
                            Directory.CreateDirectory(path);
                            continue;
                        }
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        // Overwrite is on, so files already in targetDir are replaced.
                        entry.ExtractToFile(path, true);
                    }
                }
            }
        }

        public static void Log(string text)
        {
            try
            {
                // IOExceptions while logging are swallowed so a failed log write does not stop the
                // caller; other exception types still propagate.
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Rescue.log"), DateTime.Now.ToString("s") + " " + text + Environment.NewLine);
            }
            catch (IOException)
            {
            }
        }
    }
}
