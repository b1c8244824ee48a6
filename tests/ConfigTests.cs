using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AddOverlayPlugin.Properties;
using Xunit;

namespace AddOverlayPlugin.Tests
{
    public class ConfigTests : IDisposable
    {
        readonly Sandbox box = new Sandbox();

        public void Dispose() { box.Dispose(); }

        [Fact]
        public void SettingsDialogIsLaidOutAndShowsTheCurrentProfile()
        {
            XMLProfile profile = new XMLProfile();
            profile.Name = "Letter";
            profile.useOverlay = "/x/over.pdf";
            profile.usePages = 2;
            profile.loop = false;
            profile.SaveXML();
            new XMLProfiles { currentProfile = profile }.SaveReg();

            Gui.Run(() => box.Start(), f =>
            {
                Button ok = Gui.Find<Button>(f, "buttonOK");
                ComboBox list = Gui.Find<ComboBox>(f, "cbProfiles");
                Assert.Equal("OK", ok.Text);
                Assert.True(ok.Width > 50 && list.Width > 100 && ok.Top > list.Bottom);
                Assert.Equal(new[] { "Default", "Letter" }, list.Items.Cast<object>().Select(o => o.ToString()));
                Assert.Equal("Letter", list.Text);
                Assert.Equal("/x/over.pdf", Gui.Find<TextBox>(f, "tbUseOverlay").Text);
                Assert.Equal("2", Gui.Find<TextBox>(f, "tbUsePages").Text);
                Assert.False(Gui.Find<CheckBox>(f, "cbLoop").Checked);
                Gui.Click(f, "buttonCancel");
            });
        }
    }
}
