using System;
using System.IO;
using System.Xml.Serialization;

namespace AddOverlayPlugin
{
    /// <summary>
    /// An overlay profile: what to add to each printed PDF. It is kept as one XML file, named after
    /// the profile, in profilesFolder.
    /// </summary>
    public class XMLProfile
    {
        public static string profilesFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData).TrimEnd('\\') + "\\eDocPrintPro\\eDocPluginAddOverlayProfiles";

        /// <summary>
        /// Taken from the file name, so that copying or moving the file names the profile.
        /// </summary>
        [XmlIgnore]
        public string Name = "";

        public string useOverlay = "";
        public string useUnderlay = "";

        /// <summary>
        /// How many pages of the overlay and underlay files are used; 0 uses all of them.
        /// </summary>
        public int usePages = 0;

        /// <summary>
        /// Past the last used page, start again from the first.
        /// </summary>
        public bool loop = true;

        /// <summary>
        /// existing: the file of this profile as it is on disk, whatever the case of its name;
        /// otherwise where a profile of this name is written.
        /// </summary>
        public string GetXmlPath(bool existing)
        {
            if ( existing && Directory.Exists(profilesFolder) )
            {
                foreach ( string file in Directory.GetFiles(profilesFolder, "*.xml") )
                {
                    if ( Path.GetFileNameWithoutExtension(file).ToLower() == Name.ToLower() )
                        return file;
                }
            }
            return Path.Combine(profilesFolder, Name + ".xml");
        }

        public void SaveXML()
        {
            Directory.CreateDirectory(profilesFolder);
            using ( StreamWriter writer = new StreamWriter(GetXmlPath(true)) )
            {
                new XmlSerializer(typeof(XMLProfile)).Serialize(writer, this);
            }
        }

        public static XMLProfile LoadXML(string file)
        {
            using ( StreamReader reader = new StreamReader(file) )
            {
                XMLProfile profile = (XMLProfile)new XmlSerializer(typeof(XMLProfile)).Deserialize(reader);
                profile.Name = Path.GetFileNameWithoutExtension(file);
                return profile;
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
