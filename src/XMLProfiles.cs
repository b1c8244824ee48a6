using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace AddOverlayPlugin
{
    /// <summary>
    /// The profiles, and the current profile and bAllowSelectProfile of the printer MyUtils.argPrinter.
    /// </summary>
    public class XMLProfiles
    {
        public List<XMLProfile> profiles = new List<XMLProfile>();
        public XMLProfile currentProfile = null;

        /// <summary>
        /// When set, the printer lets the user choose the profile for each PDF.
        /// </summary>
        public bool bAllowSelectProfile = false;

        private string PrinterKey
        {
            get { return MyUtils.regPath + "\\" + MyUtils.argPrinterAlt; }
        }

        /// <summary>
        /// Reads every profile file, after making the default profile when it is missing, and the
        /// printer's settings. currentProfile stays null when no stored name matches a profile.
        /// </summary>
        public XMLProfiles()
        {
            XMLProfile defaultProfile = new XMLProfile();
            defaultProfile.Name = MyUtils.defaultProfileName;
            if ( !File.Exists(defaultProfile.GetXmlPath(true)) )
                defaultProfile.SaveXML();

            foreach ( string file in Directory.GetFiles(XMLProfile.profilesFolder, "*.xml") )
            {
                try
                {
                    profiles.Add(XMLProfile.LoadXML(file));
                }
                catch { }
            }
            profiles.Sort(delegate(XMLProfile a, XMLProfile b) { return string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase); });

            string current = "";
            try
            {
                using ( RegistryKey key = Registry.CurrentUser.OpenSubKey(PrinterKey) )
                {
                    if ( key != null )
                    {
                        current = (string)key.GetValue("CurrentProfile", "");
                        bAllowSelectProfile = (int)key.GetValue("AllowSelectProfile", 0) != 0;
                    }
                }
            }
            catch { }

            foreach ( XMLProfile profile in profiles )
            {
                if ( profile.Name.ToLower() == current.ToLower() )
                    currentProfile = profile;
            }
        }

        public void SaveReg()
        {
            try
            {
                using ( RegistryKey key = Registry.CurrentUser.CreateSubKey(PrinterKey) )
                {
                    key.SetValue("CurrentProfile", currentProfile == null ? "" : currentProfile.Name);
                    key.SetValue("AllowSelectProfile", bAllowSelectProfile ? 1 : 0);
                }
            }
            catch { }
        }
    }
}
