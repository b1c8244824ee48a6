/*
 * A settings dialog for overlay and underlay profiles. It edits the shared MyUtils.xmlFiles state,
 * which holds the list of profiles, the current profile and the profile-selection flag. Load fills
 * the combo box and copies the current profile into the controls. Edits stay in the controls until
 * OK writes them, or until SaveDirty asks to save them before the profile is switched, created,
 * copied or renamed. The fromLoad flag keeps selection changes made by code from prompting. The
 * last overlay and underlay folders are kept under HKCU, with one key per printer.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using AddOverlayPlugin.Properties;

namespace AddOverlayPlugin
{
    public class FConfig : Form
    {
        private System.ComponentModel.IContainer components;
        private Button btNew;
        private Button buttonOK;
        private CheckBox cbSelectProfile;
        private Button btRename;
        private GroupBox groupBox4;
        private Button btDelete;
        private Button btCopy;
        private ComboBox cbProfiles;
        private Label lbProfiles;
        private Button buttonCancel;
        private TabControl tab;
        private TabPage tabSettings;
        private TabPage tabAbout;
        private Label LAppVers;
        private PictureBox pictBox;
        private LinkLabel LLMay;
        private LinkLabel LLPrinter;
        private Label LAppTitle;
        private CheckBox cbLoop;
        private Button btOpenUnderlay;
        private Button tbOpenOverlay;
        private TextBox tbUsePages;
        private Label LabelLoop;
        private Label LabelUsePages2;
        private Label LabelUsePages1;
        private TextBox tbUseUnderlay;
        private Label LabelUseUnderlay;
        private TextBox tbUseOverlay;
        private Label LabelUseOverlay;
        private Button btActivate;
        private Button btHelp;
        /// <summary>
        /// Both strings start empty and are changed only through the properties, whose setters
        /// refresh the About labels at once.
        /// </summary>
        private string applicationTitle = "";
        private string applicationVersion = "";
        /// <summary>
        /// Load and SelectedIndexChanged read this, so it has to be set before the form is shown.
        /// When false, the profile buttons are hidden, the fields are disabled and the About tab is
        /// removed.
        /// </summary>
        public bool isConfig = true; // default for printer configuration

        public FConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null value is treated as empty. An empty value gives a single space rather than blank
        /// text. For example, version "1.2.3" is shown as "v. 1.2.3".
        /// </summary>
        private void SetLabels()
        {
            if (applicationTitle == null) applicationTitle = "";
            if (applicationVersion == null) applicationVersion = "";

            if (applicationTitle.Length > 0)
                LAppTitle.Text = applicationTitle;
            else LAppTitle.Text = " ";

            if (applicationVersion.Length > 0)
                LAppVers.Text = "v. " + applicationVersion;
            else LAppVers.Text = " ";
        }

        public string ApplicationTitle
        {
            get
            {
                return applicationTitle;
            }
            set
            {
                applicationTitle = value;
                SetLabels();
            }
        }

        public string ApplicationVersion
        {
            get
            {
                return applicationVersion;
            }
            set
            {
                applicationVersion = value;
                SetLabels();
            }
        }

        /// <summary>
        /// The controls are filled from MyUtils.xmlFiles.currentProfile. A null argument leaves
        /// them as they are.
        /// </summary>
        private void LoadXMLValues(XMLProfile profile)
        {
            if (profile == null) return;

            tbUseOverlay.Text = MyUtils.xmlFiles.currentProfile.useOverlay;
            tbUseUnderlay.Text = MyUtils.xmlFiles.currentProfile.useUnderlay;
            // usePages is shown as plain decimal text, and IsDirty compares it in the same
            // ToString form.
            tbUsePages.Text = MyUtils.xmlFiles.currentProfile.usePages.ToString();
            cbLoop.Checked = MyUtils.xmlFiles.currentProfile.loop;
        }

        /// <summary>
        /// While true, cbProfiles_SelectedIndexChanged skips SaveDirty, so a selection set by code
        /// does not ask to save the profile that was shown before.
        /// </summary>
        private bool fromLoad = false;
        private void FConfig_Load(object sender, EventArgs e)
        {
            // Setting SelectedItem below raises SelectedIndexChanged. This flag keeps that first
            // selection from prompting.
            fromLoad = true;
            // version & name
            ApplicationTitle = AddOverlayPlugin.Properties.Resources.pluginTitle;
            ApplicationVersion = GetVersion();

            cbSelectProfile.Checked = MyUtils.xmlFiles.bAllowSelectProfile;

            foreach (XMLProfile p in MyUtils.xmlFiles.profiles)
                cbProfiles.Items.Add(p);

            // A stored current profile is selected as it is. With none, the first listed profile
            // becomes current and is persisted through SaveReg. With an empty list, nothing is
            // selected and the fields stay blank.
            if (MyUtils.xmlFiles.currentProfile != null)
                cbProfiles.SelectedItem = MyUtils.xmlFiles.currentProfile;
            else
                if (cbProfiles.Items.Count > 0)
                {
                    MyUtils.xmlFiles.currentProfile = (XMLProfile)cbProfiles.Items[0];
                    cbProfiles.SelectedIndex = 0;
                    MyUtils.xmlFiles.SaveReg();
                }

            if (MyUtils.xmlFiles.currentProfile != null)
                LoadXMLValues(MyUtils.xmlFiles.currentProfile);

            btActivate.Visible = true;

            if (!isConfig)
            {
                // only displaying configuration
                tbUseOverlay.Enabled = false;
                tbUsePages.Enabled = false;
                tbUseUnderlay.Enabled = false;
                cbLoop.Enabled = false;
                LabelLoop.Enabled = false;
                LabelUseOverlay.Enabled = false;
                LabelUsePages1.Enabled = false;
                LabelUsePages2.Enabled = false;
                LabelUseUnderlay.Enabled = false;
                btNew.Visible = false;
                btCopy.Visible = false;
                btRename.Visible = false;
                btDelete.Visible = false;
                cbSelectProfile.Visible = false;
                lbProfiles.Top = lbProfiles.Top + 10;
                cbProfiles.Top = cbProfiles.Top + 10;
                // Index 1 is tabAbout, because InitializeComponent adds tabSettings first and
                // tabAbout second.
                tab.TabPages.RemoveAt(1);
            }

            // Appends the printer name to the caption only when one was passed.
            if (MyUtils.argPrinter.Length > 0)
                Text = Text + " - " + MyUtils.argPrinter;

            // The position is restored under the "Settings" entry, the same entry
            // FConfig_FormClosing writes.
            WindowsPosition.LoadPosition(MyUtils.CoordsKey, "Settings", this);
            WindowState = FormWindowState.Normal;
            // TopMost brings the window to the front. The timer clears it after about a third of a
            // second, so the dialog does not stay above other windows.
            TopMost = true;
            System.Windows.Forms.Timer topTimer = new System.Windows.Forms.Timer();
            topTimer.Interval = 333;
            topTimer.Tick += new EventHandler(topTimer_Tick);
            topTimer.Start();

            fromLoad = false;
        }

        /// <summary>
        /// The timer is one-shot: it stops and disposes itself on its first tick.
        /// </summary>
        void topTimer_Tick(object sender, EventArgs e)
        {
            System.Windows.Forms.Timer topTimer = (System.Windows.Forms.Timer)sender;
            topTimer.Stop();
            topTimer.Dispose();
            TopMost = false;
        }

        /// <summary>
        /// Returns three version parts, such as "2.1.0". Any exception, including a null entry
        /// assembly, gives an empty string, which SetLabels shows as a blank label.
        /// </summary>
        public static string GetVersion()
        {
            try
            {
                return System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString(3);
            }
            catch { }
            return "";
        }

        /// <summary>
        /// With no current profile there is nothing to compare, so nothing counts as changed. Pages
        /// are compared as text: a stored 3 against a box holding "03" counts as a change.
        /// </summary>
        private bool IsDirty()
        {
            if (MyUtils.xmlFiles.currentProfile == null) return false;

            if (MyUtils.xmlFiles.currentProfile.useOverlay != tbUseOverlay.Text) return true;
            if (MyUtils.xmlFiles.currentProfile.usePages.ToString() != tbUsePages.Text) return true;
            if (MyUtils.xmlFiles.currentProfile.useUnderlay != tbUseUnderlay.Text) return true;
            if (MyUtils.xmlFiles.currentProfile.loop != cbLoop.Checked) return true;

            return false;
        }

        /// <summary>
        /// The caller must ensure a current profile exists. usePages is set to 0 first, so text
        /// int.Parse rejects is stored as 0: "abc" gives 0, while " 5" parses to 5 because
        /// surrounding spaces are accepted.
        /// </summary>
        private void GetConfigValues()
        {
            MyUtils.xmlFiles.currentProfile.useOverlay = tbUseOverlay.Text;
            MyUtils.xmlFiles.currentProfile.usePages = 0;
            try
            {
                MyUtils.xmlFiles.currentProfile.usePages = int.Parse(tbUsePages.Text);
            }
            catch { }
            MyUtils.xmlFiles.currentProfile.useUnderlay = tbUseUnderlay.Text;
            MyUtils.xmlFiles.currentProfile.loop = cbLoop.Checked;
        }

        /// <summary>
        /// Yes writes the control values into the current profile's XML file. No leaves the file as
        /// it is, and the next LoadXMLValues overwrites the edited controls.
        /// </summary>
        private void SaveDirty()
        {
            if (!IsDirty()) return;

            if (MessageBox.Show(AddOverlayPlugin.Properties.Resources.SaveProfile,
                AddOverlayPlugin.Properties.Resources.pluginTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                GetConfigValues();
                MyUtils.xmlFiles.currentProfile.SaveXML();
            }
        }

        private void cbProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mono raises this with no selection when Rename or Delete removes the selected item.
            if (cbProfiles.SelectedItem == null) return;

            // Runs before currentProfile changes, so any prompt refers to the profile the user was
            // editing.
            if (!fromLoad) SaveDirty();

            if (MyUtils.xmlFiles.currentProfile != null)
            {
                XMLProfile xml = (XMLProfile)cbProfiles.SelectedItem;
                // Names are compared ignoring case. A selected item with the same name keeps the
                // existing profile object as current.
                if (MyUtils.xmlFiles.currentProfile.Name.ToLower() != xml.Name.ToLower())
                    MyUtils.xmlFiles.currentProfile = xml;
                LoadXMLValues(xml);
            }

            if (isConfig)
            {
                bool bOk = true;
                // The profile named MyUtils.defaultProfileName, in any letter case, cannot be
                // renamed or deleted.
                if ((MyUtils.xmlFiles.currentProfile != null) && (MyUtils.xmlFiles.currentProfile.Name.ToLower() == MyUtils.defaultProfileName.ToLower()))
                    bOk = false;
                btRename.Enabled = bOk;
                btDelete.Enabled = bOk;
            }
            else
            {
                // The fields are disabled again after each selection, so switching profiles in
                // view-only mode keeps them read-only.
                tbUseOverlay.Enabled = false;
                tbUsePages.Enabled = false;
                tbUseUnderlay.Enabled = false;
                cbLoop.Enabled = false;
            }
        }

        /// <summary>
        /// The new profile starts from XMLProfile defaults and the name typed in the dialog. Its
        /// file is written, it becomes current and the registry is updated before it is added to
        /// the list. SaveDirty has already run, so fromLoad stops the selection change from asking
        /// again.
        /// </summary>
        private void btNew_Click(object sender, EventArgs e)
        {
            SaveDirty();
            SaveProfile fSave = new SaveProfile();
            fSave.action = profileAction.newProfile;
            fSave.Text = AddOverlayPlugin.Properties.Resources.TitleProfileNew;
            // The dialog is prefilled with the current profile's name, so a current profile is
            // required here.
            fSave.ProfileName = MyUtils.xmlFiles.currentProfile.Name;
            if (fSave.ShowDialog() == DialogResult.OK)
            {
                XMLProfile pro = new XMLProfile();
                pro.Name = fSave.ProfileName;
                pro.SaveXML();
                MyUtils.xmlFiles.currentProfile = pro;
                MyUtils.xmlFiles.SaveReg();
                fromLoad = true; // hack
                cbProfiles.SelectedIndex = cbProfiles.Items.Add(pro);
                fromLoad = false;
            }
            fSave.Dispose();
        }

        private void btCopy_Click(object sender, EventArgs e)
        {
            if (cbProfiles.SelectedIndex < 0) return;
            SaveDirty();
            SaveProfile fSave = new SaveProfile();
            fSave.action = profileAction.copyProfile;
            fSave.Text = AddOverlayPlugin.Properties.Resources.TitleProfileCopy;
            // The source path is captured before the dialog while the current profile is still the
            // original.
            string actualPath = MyUtils.xmlFiles.currentProfile.GetXmlPath(true);
            // The prefilled name has MyUtils.invalidProfileChars stripped from both ends.
            fSave.ProfileName = MyUtils.xmlFiles.currentProfile.Name.Trim(MyUtils.invalidProfileChars);
            if (fSave.ShowDialog() == DialogResult.OK)
            {
                XMLProfile pro = new XMLProfile();
                pro.Name = fSave.ProfileName;
                pro.loop = MyUtils.xmlFiles.currentProfile.loop;
                pro.useOverlay = MyUtils.xmlFiles.currentProfile.useOverlay;
                pro.usePages = MyUtils.xmlFiles.currentProfile.usePages;
                pro.useUnderlay = MyUtils.xmlFiles.currentProfile.useUnderlay;
                // The original file is copied to the new profile's path. File.Copy does not
                // overwrite here, so it throws if the target file exists. The four fields are also
                // copied into the in-memory object to match the copied file.
                File.Copy(actualPath, pro.GetXmlPath(false));
                MyUtils.xmlFiles.currentProfile = pro;
                MyUtils.xmlFiles.SaveReg();
                // fromLoad is not set here, so this selection change runs SaveDirty against the
                // new copy.
                cbProfiles.SelectedIndex = cbProfiles.Items.Add(pro);
            }
            fSave.Dispose();
        }

        private void btRename_Click(object sender, EventArgs e)
        {
            SaveDirty();
            SaveProfile fSave = new SaveProfile();
            fSave.action = profileAction.renameProfile;
            fSave.Text = AddOverlayPlugin.Properties.Resources.TitleProfileRename;
            fSave.ProfileName = MyUtils.xmlFiles.currentProfile.Name;
            // The old path is taken before Name changes, so File.Move moves the file from the old
            // name to the new one.
            string actualPath = MyUtils.xmlFiles.currentProfile.GetXmlPath(true);
            if (fSave.ShowDialog() == DialogResult.OK)
            {
                MyUtils.xmlFiles.currentProfile.Name = fSave.ProfileName;
                File.Move(actualPath, MyUtils.xmlFiles.currentProfile.GetXmlPath(false));
                MyUtils.xmlFiles.SaveReg();
                // The renamed item is removed and appended at the end of the list, then selected
                // again.
                cbProfiles.Items.RemoveAt(cbProfiles.SelectedIndex);
                int idx = cbProfiles.Items.Add(MyUtils.xmlFiles.currentProfile);
                cbProfiles.SelectedIndex = idx;
            }
            fSave.Dispose();
        }

        private void btDelete_Click(object sender, EventArgs e)
        {
            if (cbProfiles.SelectedIndex < 0) return;
            // The default profile is never deleted, even though its button state normally blocks
            // this already.
            if (MyUtils.xmlFiles.currentProfile.Name.ToLower() == MyUtils.defaultProfileName.ToLower()) return;
            string actualPath = MyUtils.xmlFiles.currentProfile.GetXmlPath(true);
            if (MessageBox.Show(AddOverlayPlugin.Properties.Resources.DeleProfile + "\"" +
                MyUtils.xmlFiles.currentProfile.Name + "\"",
                AddOverlayPlugin.Properties.Resources.pluginTitle,
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // A failed delete is reported only outside session 0, where a message box could be
                // seen. The profile is removed from the list either way.
                if (File.Exists(actualPath))
                {
                    try
                    {
                        File.Delete(actualPath);
                    }
                    catch (Exception f)
                    {
                        if (Process.GetCurrentProcess().SessionId != 0)
                            MessageBox.Show(f.Message);
                    }
                }

                cbProfiles.Items.RemoveAt(cbProfiles.SelectedIndex);
                if (cbProfiles.Items.Count > 0)
                {
                    // Selecting index 0 makes that profile current through SelectedIndexChanged
                    // before SaveReg stores it. fromLoad keeps SaveDirty from writing the deleted
                    // profile's file again.
                    fromLoad = true;
                    cbProfiles.SelectedIndex = 0;
                    fromLoad = false;
                    MyUtils.xmlFiles.SaveReg();
                }
            }
        }

        /// <summary>
        /// Writes the controls into the current profile and saves its XML file. It then stores the
        /// selection flag and registry state and closes with DialogResult.OK. A current profile
        /// must exist.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            GetConfigValues();
            // The folders of the paths that are set are remembered, as the browse buttons do. An
            // empty path leaves its remembered folder as it is.
            try
            {
                // Path.GetDirectoryName throws on a path with invalid characters. The surrounding
                // catch lets the profile still be saved.
                if (tbUseUnderlay.Text.Trim() != "")
                    SetLastDirectory("Underlay", Path.GetDirectoryName(tbUseUnderlay.Text));
                if (tbUseOverlay.Text.Trim() != "")
                    SetLastDirectory("Overlay", Path.GetDirectoryName(tbUseOverlay.Text));
            }
            catch { }
            MyUtils.xmlFiles.currentProfile.SaveXML();
            MyUtils.xmlFiles.bAllowSelectProfile = cbSelectProfile.Checked;
            MyUtils.xmlFiles.SaveReg();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Closes without writing the field edits. Profiles already created, copied, renamed or
        /// deleted stay as they are on disk.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void LLPrinter_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (LLPrinter.Text.ToLower().IndexOf("http://") >= 0)
                    Process.Start(LLPrinter.Text);
                else
                    Process.Start("http://" + LLPrinter.Text);
            }
            catch (Exception f)
            {
                // The error is shown only outside session 0. The message box uses ForeWnd as its
                // owner.
                if (Process.GetCurrentProcess().SessionId != 0)
                    MessageBox.Show(new ForeWnd(), f.Message, AddOverlayPlugin.Properties.Resources.pluginTitle);
            }
        }

        private void LLMay_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Adds the mailto prefix when the text does not already contain it, checked
                // ignoring case.
                if (LLMay.Text.ToLower().IndexOf("mailto:") >= 0)
                    Process.Start(LLMay.Text);
                else
                    Process.Start("mailto: " + LLMay.Text);
            }
            catch (Exception f)
            {
                if (Process.GetCurrentProcess().SessionId != 0)
                    MessageBox.Show(new ForeWnd(), f.Message, AddOverlayPlugin.Properties.Resources.pluginTitle);
            }
        }

        private void lbProfiles_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reads HKCU\MyUtils.regPath\MyUtils.argPrinterAlt, value "LastFolder" plus the part name.
        /// So each printer remembers its own folders. A missing key or value, or any error, gives
        /// "".
        /// </summary>
        string LastDirectory(string part)
        {
            string regPath = MyUtils.regPath + "\\" + MyUtils.argPrinterAlt;
            string res = "";
            try
            {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath))
                {
                    if (key != null)
                    {
                        res = (string)key.GetValue("LastFolder" + part, "");
                        key.Close();
                    }
                }
            }
            catch { };
            return res;
        }

        /// <summary>
        /// CreateSubKey opens the per-printer key or creates it. Errors are ignored, so the folder
        /// is simply not remembered.
        /// </summary>
        void SetLastDirectory(string part, string lastDir)
        {
            string regPath = MyUtils.regPath + "\\" + MyUtils.argPrinterAlt;
            try
            {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regPath))
                {
                    if (key != null)
                    {
                        key.SetValue("LastFolder" + part, lastDir);
                        key.Close();
                    }
                }
            }
            catch { };
        }

        /// <summary>
        /// The starting folder is chosen in this order: the remembered folder, then the folder of
        /// the typed path, then the fixed folder.
        /// </summary>
        private void tbOpenOverlay_Click(object sender, EventArgs e)
        {
            string lastDir = LastDirectory("Overlay");
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.DefaultExt = "pdf";
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.Multiselect = false;
            // The remembered folder is the starting folder. With none, it is taken from the
            // current path, or else from a fixed folder under common application data.
            if (lastDir == "")
            {
                if (tbUseOverlay.Text.Trim() != "")
                {
                    try
                    {
                        // A bare file name yields an empty directory name, and CreateDirectory
                        // throws on it. The dialog then opens at its default folder.
                        string dgName = Path.GetDirectoryName(tbUseOverlay.Text);
                        // The typed path's folder is created if missing, so the dialog can open
                        // there.
                        Directory.CreateDirectory(dgName);
                        dlg.InitialDirectory = dgName;
                    }
                    catch { }
                }
                else
                {
                    string dgName = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData).TrimEnd('\\');
                    dgName += "\\eDocPrintPro\\eDocPluginAddOverlay";
                    try
                    {
                        Directory.CreateDirectory(dgName);
                        dlg.InitialDirectory = dgName;
                    }
                    catch { }
                }
            }
            else dlg.InitialDirectory = lastDir;
            // After the dialog closes, the process's current directory is put back.
            dlg.RestoreDirectory = true;
            dlg.Title = AddOverlayPlugin.Properties.Resources.pluginTitle;
            dlg.Filter = "PDF files (*.pdf)|*.pdf";
            // Only the text box changes here. The profile takes the path on OK or on a confirmed
            // SaveDirty, while the folder is remembered at once.
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                tbUseOverlay.Text = dlg.FileName;
                SetLastDirectory("Overlay", Path.GetDirectoryName(dlg.FileName));
            }
        }

        /// <summary>
        /// Same flow as the overlay browse, using the "Underlay" registry value and text box.
        /// </summary>
        private void btOpenUnderlay_Click(object sender, EventArgs e)
        {
            string lastDir = LastDirectory("Underlay");
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.DefaultExt = "pdf";
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.Multiselect = false;
            if (lastDir == "")
            {
                if (tbUseUnderlay.Text.Trim() != "")
                {
                    try
                    {
                        string dgName = Path.GetDirectoryName(tbUseUnderlay.Text);
                        Directory.CreateDirectory(dgName);
                        dlg.InitialDirectory = dgName;
                    }
                    catch { }
                }
                else
                {
                    string dgName = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData).TrimEnd('\\');
                    dgName += "\\eDocPrintPro\\eDocPluginAddOverlay";
                    try
                    {
                        Directory.CreateDirectory(dgName);
                        dlg.InitialDirectory = dgName;
                    }
                    catch { }
                }
            }
            else dlg.InitialDirectory = lastDir;
            dlg.RestoreDirectory = true;
            dlg.Title = AddOverlayPlugin.Properties.Resources.pluginTitle;
            dlg.Filter = "PDF files (*.pdf)|*.pdf";
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                tbUseUnderlay.Text = dlg.FileName;
                SetLastDirectory("Underlay", Path.GetDirectoryName(dlg.FileName));
            }
        }

        private void btHelp_Click(object sender, EventArgs e)
        {
            // Opens a fixed help page with the system's default handler. A failure is shown only
            // outside session 0.
            string strUrl = "http://www.pdfwriter.example/wiki/index.php";

            try
            {
                Process.Start(strUrl);
            }
            catch (Exception f)
            {
                if (Process.GetCurrentProcess().SessionId != 0)
                    MessageBox.Show(f.Message);
            }            

        }

        private void btActivate_Click(object sender, EventArgs e)
        {
            // LicMan.exe is looked for in the folder returned by GetGalviVel. A message is shown
            // instead when the file is absent.
            string licManPath = MyUtils.GetGalviVel() + "\\" + "LicMan.exe";
            // The existence check lets a missing file produce a message instead of a Process.Start
            // exception.
            if (!File.Exists(licManPath))
            {
                string sa = AddOverlayPlugin.Properties.Resources.LicManMissing;
                MessageBox.Show(this.Parent, sa);
                return;
            }

            try
            {
                Process.Start(licManPath);
            }
            catch (Exception f)
            {
                if (Process.GetCurrentProcess().SessionId != 0)
                    MessageBox.Show(f.Message);
            }            
        }

        /// <summary>
        /// Runs for OK, Cancel and the close box alike, so the position is always stored under the
        /// same "Settings" entry Load reads.
        /// </summary>
        private void FConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            WindowsPosition.SavePosition(MyUtils.CoordsKey, "Settings", this);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Texts, sizes and positions come from the form's resources through ApplyResources.
        /// buttonCancel is both CancelButton and DialogResult.Cancel, so Esc closes the form the
        /// same way clicking it does. The tab pages are added Settings first, then About, which is
        /// the order RemoveAt(1) relies on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FConfig));
            this.btNew = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.cbSelectProfile = new System.Windows.Forms.CheckBox();
            this.btRename = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btDelete = new System.Windows.Forms.Button();
            this.btCopy = new System.Windows.Forms.Button();
            this.cbProfiles = new System.Windows.Forms.ComboBox();
            this.lbProfiles = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tab = new System.Windows.Forms.TabControl();
            this.tabSettings = new System.Windows.Forms.TabPage();
            this.cbLoop = new System.Windows.Forms.CheckBox();
            this.btOpenUnderlay = new System.Windows.Forms.Button();
            this.tbOpenOverlay = new System.Windows.Forms.Button();
            this.tbUsePages = new System.Windows.Forms.TextBox();
            this.LabelLoop = new System.Windows.Forms.Label();
            this.LabelUsePages2 = new System.Windows.Forms.Label();
            this.LabelUsePages1 = new System.Windows.Forms.Label();
            this.tbUseUnderlay = new System.Windows.Forms.TextBox();
            this.LabelUseUnderlay = new System.Windows.Forms.Label();
            this.tbUseOverlay = new System.Windows.Forms.TextBox();
            this.LabelUseOverlay = new System.Windows.Forms.Label();
            this.tabAbout = new System.Windows.Forms.TabPage();
            this.LAppVers = new System.Windows.Forms.Label();
            this.pictBox = new System.Windows.Forms.PictureBox();
            this.LLMay = new System.Windows.Forms.LinkLabel();
            this.LLPrinter = new System.Windows.Forms.LinkLabel();
            this.LAppTitle = new System.Windows.Forms.Label();
            this.btActivate = new System.Windows.Forms.Button();
            this.btHelp = new System.Windows.Forms.Button();
            this.groupBox4.SuspendLayout();
            this.tab.SuspendLayout();
            this.tabSettings.SuspendLayout();
            this.tabAbout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBox)).BeginInit();
            this.SuspendLayout();
            // 
            // btNew
            // 
            this.btNew.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btNew, "btNew");
            this.btNew.Name = "btNew";
            this.btNew.UseVisualStyleBackColor = false;
            this.btNew.Click += new System.EventHandler(this.btNew_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = false;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // cbSelectProfile
            // 
            resources.ApplyResources(this.cbSelectProfile, "cbSelectProfile");
            this.cbSelectProfile.BackColor = System.Drawing.Color.Transparent;
            this.cbSelectProfile.Name = "cbSelectProfile";
            this.cbSelectProfile.UseVisualStyleBackColor = false;
            // 
            // btRename
            // 
            this.btRename.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btRename, "btRename");
            this.btRename.Name = "btRename";
            this.btRename.UseVisualStyleBackColor = false;
            this.btRename.Click += new System.EventHandler(this.btRename_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.cbSelectProfile);
            this.groupBox4.Controls.Add(this.btNew);
            this.groupBox4.Controls.Add(this.btRename);
            this.groupBox4.Controls.Add(this.btDelete);
            this.groupBox4.Controls.Add(this.btCopy);
            this.groupBox4.Controls.Add(this.cbProfiles);
            this.groupBox4.Controls.Add(this.lbProfiles);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // btDelete
            // 
            this.btDelete.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btDelete, "btDelete");
            this.btDelete.Name = "btDelete";
            this.btDelete.UseVisualStyleBackColor = false;
            this.btDelete.Click += new System.EventHandler(this.btDelete_Click);
            // 
            // btCopy
            // 
            this.btCopy.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btCopy, "btCopy");
            this.btCopy.Name = "btCopy";
            this.btCopy.UseVisualStyleBackColor = false;
            this.btCopy.Click += new System.EventHandler(this.btCopy_Click);
            // 
            // cbProfiles
            // 
            this.cbProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProfiles.FormattingEnabled = true;
            resources.ApplyResources(this.cbProfiles, "cbProfiles");
            this.cbProfiles.Name = "cbProfiles";
            this.cbProfiles.SelectedIndexChanged += new System.EventHandler(this.cbProfiles_SelectedIndexChanged);
            // 
            // lbProfiles
            // 
            resources.ApplyResources(this.lbProfiles, "lbProfiles");
            this.lbProfiles.Name = "lbProfiles";
            this.lbProfiles.Click += new System.EventHandler(this.lbProfiles_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // tab
            // 
            this.tab.Controls.Add(this.tabSettings);
            this.tab.Controls.Add(this.tabAbout);
            resources.ApplyResources(this.tab, "tab");
            this.tab.Name = "tab";
            this.tab.SelectedIndex = 0;
            // 
            // tabSettings
            // 
            this.tabSettings.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tabSettings.Controls.Add(this.cbLoop);
            this.tabSettings.Controls.Add(this.btOpenUnderlay);
            this.tabSettings.Controls.Add(this.tbOpenOverlay);
            this.tabSettings.Controls.Add(this.tbUsePages);
            this.tabSettings.Controls.Add(this.LabelLoop);
            this.tabSettings.Controls.Add(this.LabelUsePages2);
            this.tabSettings.Controls.Add(this.LabelUsePages1);
            this.tabSettings.Controls.Add(this.tbUseUnderlay);
            this.tabSettings.Controls.Add(this.LabelUseUnderlay);
            this.tabSettings.Controls.Add(this.tbUseOverlay);
            this.tabSettings.Controls.Add(this.LabelUseOverlay);
            resources.ApplyResources(this.tabSettings, "tabSettings");
            this.tabSettings.Name = "tabSettings";
            // 
            // cbLoop
            // 
            resources.ApplyResources(this.cbLoop, "cbLoop");
            this.cbLoop.Name = "cbLoop";
            this.cbLoop.UseVisualStyleBackColor = true;
            // 
            // btOpenUnderlay
            // 
            resources.ApplyResources(this.btOpenUnderlay, "btOpenUnderlay");
            this.btOpenUnderlay.Name = "btOpenUnderlay";
            this.btOpenUnderlay.UseVisualStyleBackColor = true;
            this.btOpenUnderlay.Click += new System.EventHandler(this.btOpenUnderlay_Click);
            // 
            // tbOpenOverlay
            // 
            resources.ApplyResources(this.tbOpenOverlay, "tbOpenOverlay");
            this.tbOpenOverlay.Name = "tbOpenOverlay";
            this.tbOpenOverlay.UseVisualStyleBackColor = true;
            this.tbOpenOverlay.Click += new System.EventHandler(this.tbOpenOverlay_Click);
            // 
            // tbUsePages
            // 
            resources.ApplyResources(this.tbUsePages, "tbUsePages");
            this.tbUsePages.Name = "tbUsePages";
            // 
            // LabelLoop
            // 
            resources.ApplyResources(this.LabelLoop, "LabelLoop");
            this.LabelLoop.Name = "LabelLoop";
            // 
            // LabelUsePages2
            // 
            resources.ApplyResources(this.LabelUsePages2, "LabelUsePages2");
            this.LabelUsePages2.Name = "LabelUsePages2";
            // 
            // LabelUsePages1
            // 
            resources.ApplyResources(this.LabelUsePages1, "LabelUsePages1");
            this.LabelUsePages1.Name = "LabelUsePages1";
            // 
            // tbUseUnderlay
            // 
            resources.ApplyResources(this.tbUseUnderlay, "tbUseUnderlay");
            this.tbUseUnderlay.Name = "tbUseUnderlay";
            // 
            // LabelUseUnderlay
            // 
            resources.ApplyResources(this.LabelUseUnderlay, "LabelUseUnderlay");
            this.LabelUseUnderlay.Name = "LabelUseUnderlay";
            // 
            // tbUseOverlay
            // 
            resources.ApplyResources(this.tbUseOverlay, "tbUseOverlay");
            this.tbUseOverlay.Name = "tbUseOverlay";
            // 
            // LabelUseOverlay
            // 
            resources.ApplyResources(this.LabelUseOverlay, "LabelUseOverlay");
            this.LabelUseOverlay.Name = "LabelUseOverlay";
            // 
            // tabAbout
            // 
            this.tabAbout.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tabAbout.Controls.Add(this.LAppVers);
            this.tabAbout.Controls.Add(this.pictBox);
            this.tabAbout.Controls.Add(this.LLMay);
            this.tabAbout.Controls.Add(this.LLPrinter);
            this.tabAbout.Controls.Add(this.LAppTitle);
            resources.ApplyResources(this.tabAbout, "tabAbout");
            this.tabAbout.Name = "tabAbout";
            // 
            // LAppVers
            // 
            resources.ApplyResources(this.LAppVers, "LAppVers");
            this.LAppVers.Name = "LAppVers";
            // 
            // pictBox
            // 
            this.pictBox.Image = global::AddOverlayPlugin.Properties.Resources.logo_edoc;
            resources.ApplyResources(this.pictBox, "pictBox");
            this.pictBox.Name = "pictBox";
            this.pictBox.TabStop = false;
            // 
            // LLMay
            // 
            resources.ApplyResources(this.LLMay, "LLMay");
            this.LLMay.Name = "LLMay";
            this.LLMay.TabStop = true;
            this.LLMay.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LLMay_LinkClicked);
            // 
            // LLPrinter
            // 
            resources.ApplyResources(this.LLPrinter, "LLPrinter");
            this.LLPrinter.Name = "LLPrinter";
            this.LLPrinter.TabStop = true;
            this.LLPrinter.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LLPrinter_LinkClicked);
            // 
            // LAppTitle
            // 
            resources.ApplyResources(this.LAppTitle, "LAppTitle");
            this.LAppTitle.Name = "LAppTitle";
            // 
            // btActivate
            // 
            resources.ApplyResources(this.btActivate, "btActivate");
            this.btActivate.Name = "btActivate";
            this.btActivate.UseVisualStyleBackColor = true;
            this.btActivate.Click += new System.EventHandler(this.btActivate_Click);
            // 
            // btHelp
            // 
            resources.ApplyResources(this.btHelp, "btHelp");
            this.btHelp.Name = "btHelp";
            this.btHelp.UseVisualStyleBackColor = true;
            this.btHelp.Click += new System.EventHandler(this.btHelp_Click);
            // 
            // FConfig
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.btActivate);
            this.Controls.Add(this.btHelp);
            this.Controls.Add(this.tab);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FConfig";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FConfig_FormClosing);
            this.Load += new System.EventHandler(this.FConfig_Load);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.tab.ResumeLayout(false);
            this.tabSettings.ResumeLayout(false);
            this.tabSettings.PerformLayout();
            this.tabAbout.ResumeLayout(false);
            this.tabAbout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
