/*
 * Checks UpdateRegistry against the current user's registry key. Settings with no stored value
 * read back as their defaults. Values written with SetRegistryValues read back as strings, and
 * settings left out of a write keep their old value. The user's own settings are taken first and
 * written back in finally.
 */
using System.Collections.Generic;
using Xunit;

namespace SignTool.Tests
{
    /// <summary>The settings store that every job reads.</summary>
    public class SettingsStoreTests
    {
        [Fact]
        public void StoredValueComesBack_DefaultWhereNoneIsStored()
        {
            var registry = new UpdateRegistry();
            Dictionary<string, object> saved = registry.GetRegistryValues();
            try
            {
                // Deleting both values, and ignoring a missing one, makes the first read fall back
                // to the defaults whatever this machine had stored.
                using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ixsaLia Signer\Signer"))
                {
                    key.DeleteValue("ZoomValue", false);
                    key.DeleteValue("OnScreenKeyboard", false);
                }
                Dictionary<string, object> values = registry.GetRegistryValues();
                Assert.Equal("100%", values["ZoomValue"]);
                Assert.Equal("0", values["OnScreenKeyboard"]);
                // The decimal 9m must read back as the string "9". OnScreenKeyboard is left out of
                // this write, so it must still read "0" afterwards.
                registry.SetRegistryValues(new Dictionary<string, object> { { "ZoomValue", "Fit Width" }, { "SignaturePositionFontSize", 9m } });
                values = registry.GetRegistryValues();
                Assert.Equal("Fit Width", values["ZoomValue"]);
                Assert.Equal("9", values["SignaturePositionFontSize"]);
                Assert.Equal("0", values["OnScreenKeyboard"]);
            }
            finally { registry.SetRegistryValues(saved); }
        }
    }
}
