// Stands in for the maker's SigUtil library: its config reader (plain key=value file) and its pen-display probe.
using System;
using System.Collections.Generic;
using System.IO;

namespace SigUtil
{
    /// <summary>Reads the SDK settings file: one key=value per line (the key argument is not used; no decryption).</summary>
    public class ReadConfig
    {
        public bool LicenseRequired { get; private set; }
        public bool TopazRemote { get; private set; }
        public List<string> SupportedDevices { get; private set; } = new List<string>();
        public List<string> TabletDisplays { get; private set; } = new List<string>();

        public void ReadConfigInfo(string path, string key)
        {
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (eq > 0 && !line.TrimStart().StartsWith("#"))
                    values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            string v;
            LicenseRequired = values.TryGetValue("LicenseRequired", out v) && bool.Parse(v);
            TopazRemote = values.TryGetValue("TopazRemote", out v) && bool.Parse(v);
            SupportedDevices = List(values, "SupportedDevices");
            TabletDisplays = List(values, "TabletDisplays");
        }

        private static List<string> List(Dictionary<string, string> values, string name)
        {
            List<string> list = new List<string>();
            if (values.TryGetValue(name, out string v))
                foreach (string s in v.Split(','))
                    if (s.Trim().Length > 0)
                        list.Add(s.Trim());
            return list;
        }
    }

    /// <summary>Pen-display probe (a device): this machine has none connected.</summary>
    public class PenDisplay
    {
        public string ManfacturerName => "";
        public string UniqueID => "";
        public bool IsPenDisplayConnected(List<string> tabletDisplays) => false;
        public int GetTDMonitorNumber() => 0;
    }
}
