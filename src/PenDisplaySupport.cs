namespace SignTool
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Management;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Detects a pen display by vendor ID alone, through WMI queries over the USB controller
    /// associations.
    /// </summary>
    internal class PenDisplaySupport
    {
        /// <summary>
        /// Determines the presence of the pen display.
        /// </summary>
        /// <returns></returns>
        public bool IsPenDisplayConnected()
        {
            // Only the vendor ID filters the search, and Guid.Empty disables the class filter, so
            // any USB device from this vendor counts as the pen display.
            PnPEntityInfo[] Devices = WhoUsbDevice(2903, System.Guid.Empty);
            // WhoUsbDevice returns null rather than an empty array when nothing matched, so a null
            // check is the whole presence test.
            if (Devices == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Information about a PnP device.
        /// </summary>
        private struct PnPEntityInfo
        {
            /// <summary>
            /// PnP device ID.
            /// </summary>
            public string PNPDeviceID;
            /// <summary>
            /// Device name.
            /// </summary>
            public string Name;
            /// <summary>
            /// Device description.
            /// </summary>
            public string Description;
            /// <summary>
            /// Device driver name.
            /// </summary>
            public string Service;
            /// <summary>
            /// Device status.
            /// </summary>
            public string Status;
            /// <summary>
            /// Vendor ID.
            /// </summary>
            public UInt16 VendorID;
            /// <summary>
            /// Product ID.
            /// </summary>
            public UInt16 ProductID;
            /// <summary>
            /// Device class GUID.
            /// </summary>
            public Guid ClassGuid;
        }

        /// <summary>
        /// Detects any USB device from the associated vendor.
        /// </summary>
        /// <param name="VendorID">USB device vendor ID to search for.</param>
        /// <param name="ClassGuid">Filters the results by device class.
        /// Specify Guid.Empty for no filtering.</param>
        /// <returns>A filled array with information about the detected devices.
        /// Null if no device was detected.</returns>
        private static PnPEntityInfo[] WhoUsbDevice(UInt16 VendorID, Guid ClassGuid)
        {
            // Matches are collected here and converted at the end, so that no match can be
            // reported as null.
            List<PnPEntityInfo> DeviceList = new List<PnPEntityInfo>();

            // enumerate all USB devices
            ManagementObjectSearcher SearcherUsb = new ManagementObjectSearcher("SELECT * FROM Win32_USBControllerDevice");
            // Get() runs the WMI query, and enumerating the collection then needs the WMI service
            // to be reachable.
            ManagementObjectCollection UsbControllerDeviceCollection = SearcherUsb.Get();

            // Each Win32_USBControllerDevice pairs a controller (Antecedent) with a device
            // (Dependent). The device ID is the text after the first '=' in the Dependent object
            // path.
            if (UsbControllerDeviceCollection != null)
            {
                // Now filter the results by the specified vendor ID.
                foreach (ManagementObject UsbControllerDevice in UsbControllerDeviceCollection)
                {
                    // extract the device ID
                    string DeviceID = ((string)(UsbControllerDevice["Dependent"])).Split('=')[1];

                    // Check if device has specified VendorID.
                    Match match = Regex.Match(DeviceID, @"VID_[0-9|A-F]{4}&PID_[0-9|A-F]{4}");
                    // Devices whose ID has no "VID_xxxx&PID_xxxx" part are skipped without being
                    // counted.
                    if (match.Success)
                    {
                        // The four characters after "VID_" are parsed as hex. For example,
                        // "VID_0B57&PID_1234" gives 0x0B57.
                        UInt16 Vid = Convert.ToUInt16(match.Value.Substring(4, 4), 16);
                        // if the device has the requested vendor ID, get the PnP Entity to connect
                        if ((VendorID == 0) || (VendorID == Vid))
                        {
                            // retrieve the PnP entity
                            ManagementObjectSearcher SearcherPnP = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE DeviceID=" + DeviceID);
                            // DeviceID still carries the quotes and escaped backslashes of the WMI
                            // object path, which lets it be placed straight after "DeviceID=" in
                            // the WQL filter.
                            ManagementObjectCollection PnPEntityCollection = SearcherPnP.Get();

                            // A controller association can resolve to more than one PnP entity,
                            // and each one that passes the filters is added.
                            if (PnPEntityCollection != null)
                            {
                                // A null "ClassGuid" property is read as Guid.Empty, so entities
                                // without a class GUID match only when no class filter is given.
                                foreach (ManagementObject PnPEntity in PnPEntityCollection)
                                {
                                    // retrieve properties from device object
                                    Guid Cguid = PnPEntity["ClassGuid"] == null ? Guid.Empty : new Guid((string)PnPEntity["ClassGuid"]);
                                    // if ClassGuid specified then check if this is the desired device type
                                    if ((ClassGuid == Guid.Empty) || (ClassGuid == Cguid))
                                    {
                                        // retrieve device properties

                                        PnPEntityInfo Device = new PnPEntityInfo();
                                        // device ID
                                        Device.PNPDeviceID = (string)PnPEntity["PNPDeviceID"];
                                        // device name
                                        Device.Name = (string)PnPEntity["Name"];
                                        // device description
                                        Device.Description = (string)PnPEntity["Description"];
                                        // device driver name
                                        Device.Service = (string)PnPEntity["Service"];
                                        // device status
                                        Device.Status = (string)PnPEntity["Status"];
                                        // add USB-relevant information

                                        Device.VendorID = Vid;
                                        // The product ID is not parsed from the match, so every
                                        // entry gets 0xFFFF instead.
                                        Device.ProductID = Convert.ToUInt16("ffff", 16);
                                        // This is the GUID read from the entity, not the filter
                                        // argument, so entries hold their real class even when the
                                        // filter is empty.
                                        Device.ClassGuid = Cguid;
                                        // add to list
                                        DeviceList.Add(Device);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Now return the list of detected DeviceInfo objects or null if none detected.
            if (DeviceList.Count == 0)
            {
                // Callers treat null as "no device found", and an empty array would be read as
                // found.
                return null;
            }
            else
            {
                // A device reachable through several controller associations can appear more than
                // once.
                return DeviceList.ToArray();
            }
        }
    }
}
