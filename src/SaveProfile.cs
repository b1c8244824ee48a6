using System;
using System.IO;
using System.Windows.Forms;

namespace AddOverlayPlugin
{
    public enum profileAction { newProfile, copyProfile, renameProfile }

    /// <summary>
    /// Asks for a profile name for New, Copy and Rename. ProfileName is prefilled by the caller and
    /// holds the accepted name after OK.
    /// </summary>
    public partial class SaveProfile : Form
    {
        public profileAction action = profileAction.newProfile;
        public string ProfileName = "";

        public SaveProfile()
        {
            InitializeComponent();
        }

        private void SaveProfile_Load(object sender, EventArgs e)
        {
            tbName.Text = ProfileName;
        }

        /// <summary>
        /// The dialog stays open on an empty name, a name with invalidProfileChars, or the name of
        /// an existing profile, whose file the caller could not write.
        /// </summary>
        private void btOK_Click(object sender, EventArgs e)
        {
            string name = tbName.Text.Trim();
            XMLProfile existing = new XMLProfile();
            existing.Name = name;

            string error = "";
            if ( name == "" )
                error = "Please enter a name for the profile.";
            else if ( name.IndexOfAny(MyUtils.invalidProfileChars) >= 0 )
                error = "A profile name may not hold any of these characters: " + new string(MyUtils.invalidProfileChars);
            else if ( File.Exists(existing.GetXmlPath(true)) )
                error = "A profile named \"" + name + "\" exists already.";

            if ( error != "" )
            {
                MessageBox.Show(this, error, Text);
                return;
            }

            ProfileName = name;
            DialogResult = DialogResult.OK;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
