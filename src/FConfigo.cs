/*
 * Lets the user choose overlay and underlay PDF files, a pages value and a loop flag, and keeps
 * them in a per-user registry key. FConfig_Load reads the values into the controls; btOK_Click
 * writes them back as strings and closes. The caller must set printer before the form loads,
 * because Load appends it to the key that both reading and saving use. The Help and Activate
 * buttons start files found on disk, and they report start errors only outside session 0.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AddOverlayPlugin
{
    public partial class FConfigo : Form
    {
        /// <summary>
        /// Base path under HKEY_CURRENT_USER; for example, with printer "P1", FConfig_Load turns it
        /// into this path plus "\P1".
        /// </summary>
        string key = @"Software\GalviVel\eDocPrintPro\eDocPluginAddOverUnderLay";
        /// <summary>
        /// Left empty, the form reads and writes the base key and the window title gets no printer
        /// suffix.
        /// </summary>
        public string printer = "";

        public FConfigo()
        {
            InitializeComponent();
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            try
            {
                // CreateSubKey opens the key or creates it, so saving also works the first time;
                // any registry exception is swallowed and the form still closes.
                using ( RegistryKey rk = Registry.CurrentUser.CreateSubKey(key) )
                {
                    if ( rk != null )
                    {
                        rk.SetValue("Over", tbUseOverlay.Text);

                        rk.SetValue("Under", tbUseUnderlay.Text);

                        rk.SetValue("UsePages", tbUsePages.Text);

                        // Stored as the string "1" or "0" so FConfig_Load can read it back with
                        // int.Parse.
                        rk.SetValue("Loop", cbLoop.Checked ? "1" : "0");

                        rk.Close();
                    }
                }
            }
            catch { }

            Close();
        }

        private void FConfig_Load(object sender, EventArgs e)
        {
            // Runs before the registry read so the lookup targets the per-printer subkey.
            if ( printer != "" )
            {
                key += @"\" + printer;
                this.Text += " - " + printer;
            }

            try
            {
                // OpenSubKey returns null when the key does not exist, so the controls keep their
                // designer values.
                using ( RegistryKey rk = Registry.CurrentUser.OpenSubKey(key) )
                {
                    if ( rk != null )
                    {
                        int loop = 0;

                        tbUseOverlay.Text = (string)rk.GetValue("Over", "");

                        tbUseUnderlay.Text = (string)rk.GetValue("Under", "");

                        tbUsePages.Text = (string)rk.GetValue("UsePages", "0");

                        // With no Loop value the default "1" leaves the box checked; a non-numeric
                        // value throws, the catch below ends loading, and cbLoop keeps its state
                        // while the text boxes are already filled.
                        loop = int.Parse((string)rk.GetValue("Loop", @"1"));
                        cbLoop.Checked = (loop == 0 ? false : true);

                        rk.Close();
                    }
                }
            }
            catch { }
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btActivate_Click(object sender, EventArgs e)
        {
            // LicMan.exe is looked for in the folder that MyUtils.GetGalviVel returns; if it is
            // absent, a resource message is shown instead.
            string fname = MyUtils.GetGalviVel() + @"\LicMan.exe";
            if ( !System.IO.File.Exists(fname) )
            {
                string sMsg = AddOverlayPlugin.Properties.Resources.LicManMissing;
                MessageBox.Show(this.Parent, sMsg);
                return;
            }

            try
            {
                System.Diagnostics.Process.Start(fname);
            }
            catch ( Exception ex )
            {
                // Session 0 is the non-interactive services session, where a message box cannot be
                // seen.
                if ( System.Diagnostics.Process.GetCurrentProcess().SessionId != 0 )
                    MessageBox.Show(ex.Message);
            }
        }

        private void btHelp_Click(object sender, EventArgs e)
        {
            // The help page sits beside the running executable; if it is missing, the click does
            // nothing.
            string fname = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\ReadMeAddOverlayPlugin.htm";
            if ( System.IO.File.Exists(fname) )
            {
                try
                {
                    System.Diagnostics.Process.Start(fname);
                }
                catch ( Exception ex )
                {
                    if ( System.Diagnostics.Process.GetCurrentProcess().SessionId != 0 )
                        MessageBox.Show(ex.Message);
                }
            }
        }

        private void tbOpenOverlay_Click(object sender, EventArgs e)
        {
            // Accepts only one existing .pdf file; cancelling leaves the current path untouched.
            OpenFileDialog od = new OpenFileDialog();

            od.DefaultExt = @".pdf";
            od.CheckFileExists = true;
            od.CheckPathExists = true;
            od.Multiselect = false;
            od.RestoreDirectory = true;

            od.Title = AddOverlayPlugin.Properties.Resources.pluginTitle;

            od.Filter = "PDF files (*.pdf)|*.pdf";

            if ( od.ShowDialog(this) != DialogResult.OK ) return;

            tbUseOverlay.Text = od.FileName;
        }

        /// <summary>
        /// Works the same way as the overlay picker but fills tbUseUnderlay.
        /// </summary>
        private void btOpenUnderlay_Click(object sender, EventArgs e)
        {
            OpenFileDialog od = new OpenFileDialog();

            od.DefaultExt = @".pdf";
            od.CheckFileExists = true;
            od.CheckPathExists = true;
            od.Multiselect = false;
            od.RestoreDirectory = true;

            od.Title = AddOverlayPlugin.Properties.Resources.pluginTitle;

            od.Filter = "PDF files (*.pdf)|*.pdf";

            if ( od.ShowDialog(this) != DialogResult.OK ) return;

            tbUseUnderlay.Text = od.FileName;
        }
    }
}
