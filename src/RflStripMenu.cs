/*
 * Keeps a newest-first list of up to maxEntries full file paths, mirrors it into registry values
 * under the current user, and shows it as numbered menu items. RflStripMenuInline's constructor
 * stores the owner menu, the handler and the key name, and can load the stored list and build its
 * items right away. AddFile then reorders, trims, saves and redraws, in that order, so the
 * registry and the menu follow the files list. Clicking an item passes its 0-based position and
 * its full path to the handler given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SignTool
{
    /// <summary>
    /// Recent file list: the last opened files, newest first, kept in the registry under
    /// HKEY_CURRENT_USER\registryKeyName as values File1, File2, ...
    /// </summary>
    public class RflStripMenu
    {
        public delegate void ClickedHandler(int number, string fileName);

        protected ClickedHandler clickedHandler;
        protected string registryKeyName;
        protected int maxEntries = 4;
        protected List<string> files = new List<string>();

        /// <summary>
        /// Puts the file at the top of the list (once), stores the list and shows it.
        /// </summary>
        public void AddFile(string fileName)
        {
            // Relative names are turned into full paths against the current directory, so the
            // case-insensitive removal below catches the same file given in different forms and
            // the file appears once. Example with four entries [A,B,C,D]: adding C gives
            // [C,A,B,D], and adding E after that gives [E,C,A,B] once the list is trimmed.
            string fullName = Path.GetFullPath(fileName);
            files.RemoveAll(f => string.Equals(f, fullName, StringComparison.OrdinalIgnoreCase));
            files.Insert(0, fullName);
            if (files.Count > maxEntries)
            {
                files.RemoveRange(maxEntries, files.Count - maxEntries);
            }
            SaveToRegistry();
            ShowEntries();
        }

        protected void LoadFromRegistry()
        {
            files.Clear();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(registryKeyName))
            {
                if (key == null)
                {
                    return;
                }
                // Missing or empty values are skipped, so when File2 is absent, File3 moves up
                // into the second slot.
                for (int i = 1; i <= maxEntries; i++)
                {
                    string fileName = key.GetValue("File" + i) as string;
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        files.Add(fileName);
                    }
                }
            }
        }

        protected void SaveToRegistry()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(registryKeyName))
            {
                for (int i = 1; i <= maxEntries; i++)
                {
                    if (i <= files.Count)
                    {
                        key.SetValue("File" + i, files[i - 1]);
                    }
                    else
                    {
                        // Slots past the list's end are deleted, without throwing when they are
                        // already absent, so a stale File4 cannot come back on the next load.
                        key.DeleteValue("File" + i, false);
                    }
                }
            }
        }

        protected virtual void ShowEntries()
        {
        }

        protected void OnEntryClick(object sender, EventArgs e)
        {
            int number = (int)((ToolStripItem)sender).Tag;
            // Tag holds the item's 0-based slot, set once when the item is created; ShowEntries
            // rewrites each slot's text in place, so the slot indexes the current files list.
            clickedHandler(number, files[number]);
        }
    }

    /// <summary>
    /// Shows the recent files inline in the owner menu, right below the (disabled) Recent Files item.
    /// </summary>
    public class RflStripMenuInline : RflStripMenu
    {
        private ToolStripMenuItem owner;
        private ToolStripMenuItem recentFileItem;
        private List<ToolStripItem> entries = new List<ToolStripItem>();

        public RflStripMenuInline(ToolStripMenuItem owner, ToolStripMenuItem recentFileItem, ClickedHandler clickedHandler, string registryKeyName, bool loadFromRegistry)
        {
            this.owner = owner;
            this.recentFileItem = recentFileItem;
            this.clickedHandler = clickedHandler;
            this.registryKeyName = registryKeyName;
            recentFileItem.Enabled = false;
            if (loadFromRegistry)
            {
                LoadFromRegistry();
                ShowEntries();
            }
        }

        protected override void ShowEntries()
        {
            // Entries are reused, not replaced: the clicked one is still in its Click event here.
            int position = owner.DropDownItems.IndexOf(recentFileItem) + 1;
            // Items sit directly below recentFileItem. A new item is added only when the list
            // grows past the existing items; existing items just get new text.
            for (int i = 0; i < files.Count; i++)
            {
                if (i == entries.Count)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem();
                    item.Tag = i;
                    item.Click += new EventHandler(OnEntryClick);
                    owner.DropDownItems.Insert(position + i, item);
                    entries.Add(item);
                }
                // Long paths keep their end, which names the file.
                string shown = files[i].Length > 60 ? "..." + files[i].Substring(files[i].Length - 57) : files[i];
                // Example: an 80-character path is shown as "..." plus its last 57 characters, 60
                // in all. The leading & makes the 1-based number the menu mnemonic, and each & in
                // the path is doubled so it shows as a literal character.
                entries[i].Text = "&" + (i + 1) + " " + shown.Replace("&", "&&");
                entries[i].ToolTipText = files[i];
            }
        }
    }
}
