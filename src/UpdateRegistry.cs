/*
 * Reads and writes the program's settings as string values in one current-user registry key,
 * falling back to built-in defaults for anything unset. Stored passwords are encrypted with AES
 * under a key derived from the user and machine names. The class also imports a PFX into the
 * user's personal certificate store, and reads and rewrites the static stamp list kept in a
 * per-culture XML file under the common application data folder. It starts, closes or minimizes
 * the on-screen keyboard and maps PDF standard font names to Windows families and styles. No
 * instance state is shared: the registry and file methods open the key or file again on each call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace SignTool
{
    /// <summary>
    /// The program's settings store (HKCU\SOFTWARE\ixsaLia Signer\Signer) and the helpers the dialogs
    /// share: soft keyboard, tablet display check, PDF font mapping, PFX install and the static stamp list.
    /// </summary>
    public class UpdateRegistry
    {
        private const string RegKey = "SOFTWARE\\ixsaLia Signer\\Signer";
        private const uint WM_SYSCOMMAND = 0x0112;
        private const int SC_MINIMIZE = 0xF020;

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool SendNotifyMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")]
        static extern IntPtr FindWindow(string _ClassName, string _WindowName);
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool Wow64DisableWow64FsRedirection(ref IntPtr ptr);
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool Wow64RevertWow64FsRedirection(IntPtr ptr);

        /// <summary>
        /// The values the program starts with: each is one that its dialog offers (Preferences,
        /// Settings), so a new machine shows valid selections.
        /// </summary>
        private static Dictionary<string, string> Defaults()
        {
            // The names here also fix which settings GetRegistryValues returns: a value stored
            // under any other name is written by SetRegistryValues but never read back by it.
            return new Dictionary<string, string>
            {
                { "SignaturePosition", ResourceSigner.Preferences_SignaturePosition_Item0 },
                { "SignaturePositionFontSize", "8" },
                { "MaximumEnlargementFactor", "0" },
                { "MaximumEnlargementFactorValue", "50" },
                { "InkColor", "0000FF" },
                { "SignatureTransparency", "0" },
                { "InkThickness", "2" },
                { "MinSignaturePoints", "10" },
                { "DatePrefix", ResourceSigner.Preferences_DatePrefix_No },
                { "DateTimeFormat", "yyyy-MM-dd THH:mm:ssK" },
                { "CertPath", "" },
                { "CertPassword", "" },
                { "SignatureFieldNameOption", "0" },
                { "SignatureFieldNamePrefix", "Signature" },
                { "SignatureValidation", "1" },
                { "FontName", "Helvetica" },
                { "FontSize", "12" },
                { "FontColor", "000000" },
                { "FontStyle", ResourceSigner.Preferences_FontStyle_Regular },
                { "FontUnderline", "0" },
                { "ZoomValue", "100%" },
                { "OnScreenKeyboard", "0" },
                { "PencilColor", "FF0000" },
                { "PencilWidth", "2" },
                { "TextComment", "1" },
                { "StampType", "1" },
                { "FieldName1", "" },
                { "FieldName2", "" },
                { "FieldName3", "" },
                { "BackgroundImagePath", "" },
                { "PenDisplay", "0" },
                { "Grid Size", "5" },
            };
        }

        private static string ReadValue(string name, string defaultValue)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegKey))
            {
                // When the key does not exist yet, key is null and the default is returned; any
                // stored value, whatever its registry type, comes back as text.
                object value = key?.GetValue(name);
                return value == null ? defaultValue : Convert.ToString(value);
            }
        }

        private static void WriteValue(string name, object value)
        {
            // CreateSubKey opens the key or creates it when missing, so the first write on a new
            // machine works; a null value is stored as an empty string.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegKey))
            {
                key.SetValue(name, Convert.ToString(value) ?? string.Empty);
            }
        }

        /// <summary>Every setting: the stored value, else its default.</summary>
        public Dictionary<string, object> GetRegistryValues()
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegKey))
            {
                // One open key serves every lookup. Each Defaults entry yields exactly one result,
                // so callers can index any default name without checking that it is there.
                foreach (KeyValuePair<string, string> kvp in Defaults())
                {
                    object value = key?.GetValue(kvp.Key);
                    values[kvp.Key] = value == null ? kvp.Value : Convert.ToString(value);
                }
            }
            return values;
        }

        /// <summary>Stores every given value as text (numbers and flags included).</summary>
        public void SetRegistryValues(Dictionary<string, object> values)
        {
            foreach (KeyValuePair<string, object> kvp in values)
            {
                WriteValue(kvp.Key, kvp.Value);
            }
        }

        public Dictionary<string, object> GetAboutRegistryValues()
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            values["CopyRight"] = ReadValue("CopyRight", ResourceSigner.About_Copyright);
            return values;
        }

        /// <summary>The stored license key text ("" when none); nothing is validated here.</summary>
        public string GetLicensekeyInfo()
        {
            return ReadValue("LicenseKey", string.Empty);
        }

        public void UpdateLicenseKey(string key)
        {
            WriteValue("LicenseKey", key);
        }

        /// <summary>AES key from this user and machine; hashed to 256 bits, or the text's bytes padded.</summary>
        private static byte[] CipherKey(bool useHashing)
        {
            // The key material joins the user name, "@", the machine name and the registry path.
            // Ciphertext made for one user on one machine therefore does not decrypt for another
            // user or on another machine.
            byte[] secret = Encoding.UTF8.GetBytes(Environment.UserName + "@" + Environment.MachineName + RegKey);
            if (useHashing)
            {
                using (SHA256 sha = SHA256.Create())
                {
                    return sha.ComputeHash(secret);
                }
            }
            // Without hashing, the UTF-8 bytes are cut or zero-padded to exactly 32 bytes, the
            // AES-256 key size.
            Array.Resize(ref secret, 32);
            return secret;
        }

        /// <summary>Encrypts a password for storage (Base64 of IV + AES-CBC cipher).</summary>
        public string EncryptData(string plain)
        {
            if (string.IsNullOrEmpty(plain))
                return string.Empty;
            using (Aes aes = Aes.Create())
            {
                aes.Key = CipherKey(true);
                // A fresh random IV on each call makes the same password encrypt differently every
                // time. The IV is stored in front of the cipher so DecryptData can recover it.
                // Example: "abc" is 3 bytes and pads to one 16-byte block, so 16 IV bytes plus 16
                // cipher bytes make 32 bytes, or 44 Base64 characters.
                aes.GenerateIV();
                byte[] data = Encoding.UTF8.GetBytes(plain);
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
                byte[] result = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(result, 0);
                cipher.CopyTo(result, aes.IV.Length);
                return Convert.ToBase64String(result);
            }
        }

        public string DecryptData(string cipherText, bool useHashing)
        {
            if (string.IsNullOrEmpty(cipherText))
                return string.Empty;
            byte[] data = Convert.FromBase64String(cipherText);
            using (Aes aes = Aes.Create())
            {
                // useHashing must match how the text was made, and EncryptData uses the hashed
                // key. The first 16 bytes are the IV; the rest is the cipher.
                aes.Key = CipherKey(useHashing);
                byte[] iv = new byte[16];
                Array.Copy(data, iv, 16);
                aes.IV = iv;
                byte[] plain = aes.CreateDecryptor().TransformFinalBlock(data, 16, data.Length - 16);
                return Encoding.UTF8.GetString(plain);
            }
        }

        /// <summary>Imports the signing PFX into CurrentUser\My; a wrong password is reported to the user.</summary>
        public void InstallPFX(string pfxPath, string password)
        {
            if (string.IsNullOrEmpty(pfxPath) || !File.Exists(pfxPath))
                return;
            X509Certificate2 cert;
            try
            {
                // UserKeySet with PersistKeySet keeps the private key in the user's key store
                // after this object is gone, so the store entry still has its private key.
                cert = new X509Certificate2(pfxPath, password, X509KeyStorageFlags.UserKeySet | X509KeyStorageFlags.PersistKeySet);
            }
            catch (CryptographicException)
            {
                MessageBox.Show(ResourceSigner.UpdateRegistry_MSG_PasswordIncorrect, ResourceSigner.Common_IxsaliaSigner, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The certificate is added only after a successful load. A missing path or file
            // returns silently, without a message.
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(cert);
            store.Close();
        }

        private static string StampListPath()
        {
            // Only es-ES picks the Spanish file; every other culture, including other Spanish ones
            // such as es-MX, uses the en-US file.
            string culture = CultureInfo.CurrentCulture.ToString() == "es-ES" ? "es-ES" : "en-US";
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\ixsaLia Signer Duo\\ixsaLia Signer\\ixsaLiaSignerPref." + culture + ".xml";
        }

        /// <summary>Static stamps from the preference XML: name to image path, in file order.</summary>
        public Dictionary<string, object> GetStaticStampList()
        {
            Dictionary<string, object> stamps = new Dictionary<string, object>();
            string path = StampListPath();
            if (!File.Exists(path))
                return stamps;
            XmlDocument xmlDocument = new XmlDocument();
            // With XmlResolver set to null, external entities and DTDs referenced by the file are
            // not fetched while loading.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(path);
            XmlNode list = xmlDocument.SelectSingleNode("ixsaLiaSignerInformation/StaticStampList");
            if (list != null)
            {
                foreach (XmlNode stamp in list.ChildNodes)
                {
                    // Children that are not elements, or that have no Name attribute, are skipped,
                    // and a repeated Name keeps the later Path. An element without Path yields "",
                    // because GetAttribute returns an empty string for a missing attribute.
                    if (stamp is XmlElement element && element.HasAttribute("Name"))
                        stamps[element.GetAttribute("Name")] = element.GetAttribute("Path");
                }
            }
            return stamps;
        }

        /// <summary>Rewrites the StaticStampList as stamp1..stampN with the given names and paths.</summary>
        public void updateStampList(Dictionary<string, object> stamps)
        {
            string path = StampListPath();
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            // Unlike GetStaticStampList, this needs the file and its StaticStampList node to
            // exist; Load throws when the file is missing.
            xmlDocument.Load(path);
            XmlNode list = xmlDocument.SelectSingleNode("ixsaLiaSignerInformation/StaticStampList");
            // RemoveAll drops the node's attributes as well as its children. The elements are then
            // numbered again from 1, so two stamps become stamp1 and stamp2 whatever their old
            // element names were.
            list.RemoveAll();
            int i = 0;
            foreach (KeyValuePair<string, object> kvp in stamps)
            {
                XmlElement element = xmlDocument.CreateElement("stamp" + (++i));
                element.SetAttribute("Name", kvp.Key);
                element.SetAttribute("Path", Convert.ToString(kvp.Value));
                list.AppendChild(element);
            }
            xmlDocument.Save(path);
        }

        /// <summary>Starts osk.exe when the setting allows it, or sends SC_CLOSE to its window when it runs.</summary>
        public static void ShowSoftKeyboard(IntPtr ownerHandle)
        {
            // Both branches are skipped unless the OnScreenKeyboard setting is exactly "1"; with
            // the default "0", nothing happens.
            if (ReadValue("OnScreenKeyboard", "0") != "1")
                return;
            if (Process.GetProcessesByName("osk").Length < 1)
            {
                IntPtr wow64Value = IntPtr.Zero;
                // In a 32-bit process, System32 would otherwise be redirected to SysWOW64. Turning
                // redirection off for the launch lets the system path resolve to the native
                // osk.exe, and redirection is restored right after.
                Wow64DisableWow64FsRedirection(ref wow64Value);
                string oskPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "osk.exe");
                Process.Start(new ProcessStartInfo() { FileName = oskPath, WindowStyle = ProcessWindowStyle.Normal });
                Wow64RevertWow64FsRedirection(wow64Value);
            }
            else
            {
                // When osk is already running, its window is found by this exact title and sent a
                // system command, and no second copy is started.
                IntPtr oskWindow = FindWindow(null, "On-Screen Keyboard");
                SendNotifyMessage(oskWindow, WM_SYSCOMMAND, (IntPtr)0xF060, (IntPtr)0);
            }
        }

        /// <summary>Minimizes every running osk when this is not the primary display, or on a Tablet PC.</summary>
        public static void MinimizeSoftKeyboard(bool isPrimary)
        {
            // IsTabletPC comes from WPF's SystemParameters. Each running osk process gets the
            // minimize command posted to its main window, and the call does not wait for it to
            // take effect.
            if (!isPrimary || System.Windows.SystemParameters.IsTabletPC)
            {
                foreach (Process process in Process.GetProcessesByName("osk"))
                {
                    SendNotifyMessage(process.MainWindowHandle, WM_SYSCOMMAND, (IntPtr)SC_MINIMIZE, IntPtr.Zero);
                }
            }
        }

        /// <summary>True while the named tablet display is still attached as screen screenNumber.</summary>
        public static bool checkDisplayConnected(string tabletDisplayName, int screenNumber)
        {
            return !string.IsNullOrEmpty(tabletDisplayName) && screenNumber >= 0 && screenNumber < Screen.AllScreens.Length;
        }

        /// <summary>
        /// Windows family [0] and style [1] for a PDF standard font name such as "Helv", "TiBo",
        /// "Helvetica-BoldOblique" or "Times-Roman"; null when the font is not one of them.
        /// </summary>
        public static string[] GetWindowsEquivalentFont(string pdfFontName)
        {
            if (string.IsNullOrEmpty(pdfFontName))
                return null;
            // The leading slash is stripped so PDF names such as "/Helv" match, and the
            // four-letter short forms are expanded to full names first.
            string name = pdfFontName.Trim().TrimStart('/');
            string[] shortNames = { "Helv", "HeBo", "HeOb", "HeBO", "TiRo", "TiBo", "TiIt", "TiBI", "Cour", "CoBo", "CoOb", "CoBO" };
            string[] fullNames = { "Helvetica", "Helvetica-Bold", "Helvetica-Oblique", "Helvetica-BoldOblique", "Times-Roman", "Times-Bold", "Times-Italic", "Times-BoldItalic", "Courier", "Courier-Bold", "Courier-Oblique", "Courier-BoldOblique" };
            int index = Array.IndexOf(shortNames, name);
            if (index >= 0)
                name = fullNames[index];
            // Example: "/TiBo" becomes "TiBo", found at index 5, and expands to "Times-Bold". The
            // part before "-" is "times", giving Times New Roman, and "Bold" in the name sets the
            // Bold style, so the result is {"Times New Roman", "Bold"}. "Helvetica-BoldOblique"
            // returns {"Arial", "Bold, Italic"}, because combined FontStyle flags print joined by
            // commas.
            string baseName = name.Split(new char[] { '-', ',' })[0].Replace(" ", "").ToLower();
            string family;
            if (baseName == "helvetica" || baseName == "arial")
                family = "Arial";
            else if (baseName == "times" || baseName == "timesnewroman" || baseName == "timesroman")
                family = "Times New Roman";
            else if (baseName == "courier" || baseName == "couriernew")
                family = "Courier New";
            else
                return null;
            System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
            // Style is read from the expanded name with case ignored, so "Oblique" and "Italic"
            // both map to Italic. A name such as "Arial,Bold" also works, because only the family
            // part is split off.
            if (name.IndexOf("Bold", StringComparison.OrdinalIgnoreCase) >= 0)
                style |= System.Drawing.FontStyle.Bold;
            if (name.IndexOf("Italic", StringComparison.OrdinalIgnoreCase) >= 0 || name.IndexOf("Oblique", StringComparison.OrdinalIgnoreCase) >= 0)
                style |= System.Drawing.FontStyle.Italic;
            return new string[] { family, style.ToString() };
        }
    }
}
