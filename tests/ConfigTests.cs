/*
 * Drives the settings dialog through its controls and checks what reaches disk and the registry:
 * the profile XML files in profilesFolder and the printer's values CurrentProfile,
 * AllowSelectProfile and LastFolderOverlay. Each test hands Gui.Run a start action and then a
 * chain of steps, each acting on a window, with Gui.Says steps standing for a message box of the
 * given text and the button pressed. Helpers save profiles before a run and read the results after
 * the dialog closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AddOverlayPlugin.Properties;
using Microsoft.Win32;
using Xunit;

namespace AddOverlayPlugin.Tests
{
    public class ConfigTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own sandbox, and
        /// Dispose runs after each one.
        /// </summary>
        readonly Sandbox box = new Sandbox();

        public void Dispose() { box.Dispose(); }

        /// <summary>
        /// Saves a profile with this overlay; current: stored as the printer's current profile.
        /// </summary>
        XMLProfile Profile(string name, string overlay, bool current)
        {
            XMLProfile profile = new XMLProfile { Name = name, useOverlay = overlay };
            profile.SaveXML();
            // Building XMLProfiles reads every profile and makes Default when missing; SaveReg
            // then writes CurrentProfile and also AllowSelectProfile as 0, which
            // CancelWritesNothing relies on.
            if ( current ) new XMLProfiles { currentProfile = profile }.SaveReg();
            return profile;
        }

        static XMLProfile Load(string name)
        {
            // GetXmlPath(true) finds the file whatever the case of its name, and LoadXML names the
            // profile after that file.
            return XMLProfile.LoadXML(new XMLProfile { Name = name }.GetXmlPath(true));
        }

        object Reg(string name)
        {
            using ( RegistryKey key = box.PrinterKey() ) return key.GetValue(name);
        }

        static string[] Listed(Form f)
        {
            return Gui.Find<ComboBox>(f, "cbProfiles").Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        static void Type(Form f, string name, string text)
        {
            Gui.Find<TextBox>(f, name).Text = text;
        }

        [Fact]
        public void SettingsDialogIsLaidOutAndShowsTheCurrentProfile()
        {
            Profile("Letter", "/x/over.pdf", true);

            Gui.Run(() => box.Start(), f =>
            {
                Button ok = Gui.Find<Button>(f, "buttonOK");
                ComboBox list = Gui.Find<ComboBox>(f, "cbProfiles");
                Assert.Equal("OK", ok.Text);
                Assert.True(ok.Width > 50 && list.Width > 100 && ok.Top > list.Bottom);
                // Default exists because XMLProfiles makes it, and the list is sorted ignoring
                // case, so Default comes before Letter.
                Assert.Equal(new[] { "Default", "Letter" }, Listed(f));
                Assert.Equal("Letter", list.Text);
                Assert.Equal("/x/over.pdf", Gui.Find<TextBox>(f, "tbUseOverlay").Text);
                // A profile saved without usePages shows its default 0, meaning all pages.
                Assert.Equal("0", Gui.Find<TextBox>(f, "tbUsePages").Text);
                Gui.Click(f, "buttonCancel");
            });
        }

        [Fact]
        public void OkWritesTheProfileAndTheRegistry()
        {
            Gui.Run(() => box.Start(), f =>
            {
                Type(f, "tbUseOverlay", "/o.pdf");
                Type(f, "tbUseUnderlay", "/u.pdf");
                Type(f, "tbUsePages", "3");
                Gui.Find<CheckBox>(f, "cbLoop").Checked = false;
                Gui.Find<CheckBox>(f, "cbSelectProfile").Checked = true;
                Gui.Click(f, "buttonOK");
            });

            XMLProfile saved = Load("Default");
            // usePages and loop must survive the round trip through the XML file, here as 3 and
            // false.
            Assert.Equal(new object[] { "/o.pdf", "/u.pdf", 3, false }, new object[] { saved.useOverlay, saved.useUnderlay, saved.usePages, saved.loop });
            Assert.Equal("Default", Reg("CurrentProfile"));
            // SaveReg stores the check box as the integer 1, not as a bool or text.
            Assert.Equal(1, Reg("AllowSelectProfile"));
        }

        [Fact]
        public void CancelWritesNothing()
        {
            Profile("Default", "", true);

            Gui.Run(() => box.Start(), f =>
            {
                Type(f, "tbUseOverlay", "/o.pdf");
                Gui.Find<CheckBox>(f, "cbSelectProfile").Checked = true;
                Gui.Click(f, "buttonCancel");
            });

            Assert.Equal("", Load("Default").useOverlay);
            Assert.Equal(0, Reg("AllowSelectProfile"));
        }

        [Fact]
        public void SwitchingProfileWithUnsavedEditsAsksToSave()
        {
            Profile("Letter", "/letter.pdf", false);

            Gui.Run(() => box.Start(),
                f =>
                {
                    Type(f, "tbUseOverlay", "/edited.pdf");
                    // Index 1 is Letter, since the sorted list starts with Default; the edit to
                    // Default is still unsaved, so switching must ask first.
                    Gui.Find<ComboBox>(f, "cbProfiles").SelectedIndex = 1;
                },
                Gui.Says(Resources.SaveProfile, "Yes"),
                f =>
                {
                    Assert.Equal("/letter.pdf", Gui.Find<TextBox>(f, "tbUseOverlay").Text);
                    Gui.Click(f, "buttonCancel");
                });

            // Answering Yes must have written the edit into Default.xml before Letter's values
            // were shown.
            Assert.Equal("/edited.pdf", Load("Default").useOverlay);
        }

        /// <summary>
        /// Types a name into the profile-name dialog and presses OK; btOK_Click closes it only when
        /// the name is accepted.
        /// </summary>
        static Action<Form> Named(string name)
        {
            return s =>
            {
                Type(s, "tbName", name);
                Gui.Click(s, "btOK");
            };
        }

        [Fact]
        public void NewCopyRenameAndDeleteWorkOnTheFilesAndTheList()
        {
            Gui.Run(() => box.Start(),
                f => Gui.Click(f, "btNew"),
                Named("Second"),
                f =>
                {
                    Assert.Equal("Second", Gui.Find<ComboBox>(f, "cbProfiles").Text);
                    Type(f, "tbUseOverlay", "/second.pdf");
                    Gui.Click(f, "btCopy");
                },
                Gui.Says(Resources.SaveProfile, "Yes"),
                Named("Third"),
                f =>
                {
                    // Copy asked to save Second first, so Third must hold Second's saved overlay.
                    Assert.Equal("/second.pdf", Load("Third").useOverlay);
                    Gui.Click(f, "btRename");
                },
                Named("Fourth"),
                f =>
                {
                    // Fourth takes Third's place in the list rather than its sorted place after
                    // Default and before Second.
                    Assert.Equal(new[] { "Default", "Second", "Fourth" }, Listed(f));
                    Gui.Click(f, "btDelete");
                },
                Gui.Says(Resources.DeleProfile + "\"Fourth\"", "Yes"),
                f =>
                {
                    // After the delete the selection falls back to Default.
                    Assert.Equal(new[] { "Default", "Second" }, Listed(f));
                    Assert.Equal("Default", Gui.Find<ComboBox>(f, "cbProfiles").Text);
                    Gui.Click(f, "buttonCancel");
                });

            // Third.xml must be gone through the rename and Fourth.xml through the delete.
            string[] files = Directory.GetFiles(XMLProfile.profilesFolder).Select(Path.GetFileName).OrderBy(n => n).ToArray();
            Assert.Equal(new[] { "Default.xml", "Second.xml" }, files);
            Assert.Equal("/second.pdf", Load("Second").useOverlay);
            Assert.Equal("Default", Reg("CurrentProfile"));
        }

        [Fact]
        public void TheDefaultProfileCanBeNeitherRenamedNorDeleted()
        {
            Profile("Letter", "", true);

            Gui.Run(() => box.Start(), f =>
            {
                Assert.True(Gui.Find<Button>(f, "btDelete").Enabled && Gui.Find<Button>(f, "btRename").Enabled);
                Gui.Find<ComboBox>(f, "cbProfiles").SelectedIndex = 0;
                // With Default selected both buttons are disabled, so the click below must leave
                // Default.xml in place.
                Assert.False(Gui.Find<Button>(f, "btDelete").Enabled || Gui.Find<Button>(f, "btRename").Enabled);
                Gui.Click(f, "btDelete");
                Gui.Click(f, "buttonCancel");
            });

            Assert.True(File.Exists(new XMLProfile { Name = "Default" }.GetXmlPath(false)));
        }

        [Fact]
        public void SaveProfileRefusesEmptyInvalidAndExistingNames()
        {
            // Each refused name shows a message box, answered with OK, while the name dialog stays
            // open for the next try.
            Action<Form> refused = b => Gui.Answer(b, "OK");
            // " " trims to empty, "a:b" holds ':' from invalidProfileChars, and "DEFAULT" matches
            // Default.xml because existing names are compared ignoring case.
            Gui.Run(() => box.Start(),
                f => Gui.Click(f, "btNew"),
                Named(" "), refused,
                Named("a:b"), refused,
                Named("DEFAULT"), refused,
                s => Gui.Click(s, "btCancel"),
                f => Gui.Click(f, "buttonCancel"));

            Assert.Equal(new[] { "Default.xml" }, Directory.GetFiles(XMLProfile.profilesFolder).Select(Path.GetFileName));
        }

        [Fact]
        public void BrowseFillsThePathAndRemembersTheFolder()
        {
            string pdf = box.InDir("over.pdf");
            File.WriteAllText(pdf, "%PDF-1.4");

            Gui.Run(() => box.Start(),
                f => Gui.Click(f, "tbOpenOverlay"),
                d =>
                {
                    // The path is typed into the last ComboBox of the open-file dialog before Open
                    // is pressed.
                    Gui.AllControls(d).Last(c => c.GetType() == typeof(ComboBox)).Text = pdf;
                    Gui.Answer(d, "Open");
                },
                f =>
                {
                    Assert.Equal(pdf, Gui.Find<TextBox>(f, "tbUseOverlay").Text);
                    Gui.Click(f, "buttonCancel");
                });

            // The folder of the chosen file, not the file itself, is stored for the next browse.
            Assert.Equal(box.Dir, Reg("LastFolderOverlay"));
        }

        [Fact]
        public void ActivateSaysWhenLicManIsMissingAndStartsItWhenItIsThere()
        {
            string licMan = box.InDir("pf", "GalviVel", "LicMan.exe");
            string started = box.InDir("started");

            Gui.Run(() => box.Start(),
                f => Gui.Click(f, "btActivate"),
                Gui.Says(Resources.LicManMissing, "OK"),
                f =>
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(licMan));
                    // A shell script stands in for the program and touches a marker file when run;
                    // chmod makes it executable, which ties this test to a Unix-like system.
                    File.WriteAllText(licMan, "#!/bin/sh\ntouch '" + started + "'\n");
                    System.Diagnostics.Process.Start("chmod", "+x '" + licMan + "'").WaitForExit();
                    Gui.Click(f, "btActivate");
                    // The started program may finish after the click returns, so this polls up to
                    // 50 times 100 ms, five seconds, for the marker.
                    for ( int i = 0; i < 50 && !File.Exists(started); i++ ) Thread.Sleep(100);
                    Gui.Click(f, "buttonCancel");
                });

            Assert.True(File.Exists(started));
        }

        [Fact]
        public void TheWindowOpensWhereItWasClosed()
        {
            Gui.Run(() => box.Start(), f =>
            {
                // The dialog is closed with Cancel, so the position must be kept even when nothing
                // else is saved.
                f.Location = new Point(123, 77);
                Gui.Click(f, "buttonCancel");
            });

            Gui.Run(() => box.Start(), f =>
            {
                Assert.Equal(new Point(123, 77), f.Location);
                Gui.Click(f, "buttonCancel");
            });
        }
    }
}
