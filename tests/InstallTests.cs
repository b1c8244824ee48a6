using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AddOverlayPlugin.Properties;
using Xunit;

namespace AddOverlayPlugin.Tests
{
    public class InstallTests : IDisposable
    {
        readonly Sandbox box = new Sandbox();

        public void Dispose() { box.Dispose(); }

        /// <summary>
        /// A stand-in printer with these chains ("name\tdescription\tplugin...") and current chain.
        /// </summary>
        void Printer(string name, string current, params string[] chains)
        {
            // The folder goes under ports because the sandbox points EDOCPORT32_ROOT there;
            // passing no chains writes an empty chains.txt, which is how a printer with no chain
            // is made.
            Directory.CreateDirectory(box.InDir("ports", name));
            File.WriteAllLines(box.InDir("ports", name, "chains.txt"), chains);
            File.WriteAllText(box.InDir("ports", name, "currentChain.txt"), current);
        }

        string Read(string printer, string file)
        {
            string path = box.InDir("ports", printer, file);
            // A file that does not exist reads as "", so a test can assert an absent ini or
            // pluginsEnabled.txt with an empty string; trimming and dropping "\r" let multi-line
            // files compare against "\n"-joined text.
            return File.Exists(path) ? File.ReadAllText(path).Trim().Replace("\r", "") : "";
        }

        string Ini(string printer)
        {
            return Read(printer, "Plugins/" + Resources.PluginName + ".ini");
        }

        [Fact]
        public void InstallWritesTheIniOfEveryPrinterAndSilentAddsNothing()
        {
            Printer("P1", "");
            Printer("P2", "A", "A\tdesc\tOther");
            // With no steps, any dialog shown would stay open until the watchdog fails the test,
            // so this also checks that /silent shows none.
            Gui.Run(() => box.Start("/install", "/silent"));

            foreach ( string printer in new[] { "P1", "P2" } )
            {
                Assert.Contains("Path=" + Application.ExecutablePath, Ini(printer));
                Assert.Contains("process=POST", Ini(printer));
            }
            Assert.Equal("", Read("P1", "chains.txt"));
            Assert.Equal("A\tdesc\tOther", Read("P2", "chains.txt"));
        }

        [Fact]
        public void OnlyTheTickedChainsGetThePlugin()
        {
            Printer("P1", "A", "A\tdesc", "B\tdesc\tOther");
            Gui.Run(() => box.Start("/install"), f =>
            {
                DataGridView grid = Gui.Find<DataGridView>(f, "dgvPrintersChains");
                Assert.Equal(2, grid.Rows.Count);
                // OnCellContentClick is protected, so it is called by reflection to raise the
                // grid's content-click as a real click would; the cell is column 2 of row 1, the
                // row of chain B.
                typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(grid, new object[] { new DataGridViewCellEventArgs(2, 1) });
                Gui.Click(f, "btAdd");
            });

            // Only B, the clicked row, gains the plugin at the end of its list; A's line is
            // unchanged.
            Assert.Equal("A\tdesc\nB\tdesc\tOther\t" + Resources.PluginName, Read("P1", "chains.txt"));
        }

        [Fact]
        public void CloseInTheChainDialogAddsNothing()
        {
            Printer("P1", "A", "A\tdesc");
            Gui.Run(() => box.Start("/install"), f => Gui.Click(f, "btCancel"));

            Assert.Equal("A\tdesc", Read("P1", "chains.txt"));
            // The ini is written even though the chain dialog was closed without adding.
            Assert.NotEqual("", Ini("P1"));
        }

        [Fact]
        public void WithEveryChainHoldingThePluginNothingIsAddedAndTheBoxSaysSo()
        {
            Printer("P1", "");
            Printer("P2", "A", "A\tdesc\t" + Resources.PluginName);
            // P1 has no chain at all and P2's only chain already holds the plugin, so without
            // /force nothing is added and the message box is the only step.
            Gui.Run(() => box.Start("/install"), Gui.Says(Resources.NonSilentPluginMsg, "OK"));

            Assert.Equal("", Read("P1", "chains.txt"));
        }

        [Fact]
        public void ForceAddsANewChainWhereAPrinterHasNoneAndTheBoxSaysSo()
        {
            Printer("P1", "");
            Printer("P2", "A", "A\tdesc\t" + Resources.PluginName);
            Gui.Run(() => box.Start("/install", "/force"), Gui.Says(Resources.NewChainWithPlugin, "OK"));

            string name = Resources.PluginName;
            // A new chain takes the plugin's name as its name, description and single plugin, e.g.
            // "X\tX\tX" for a name X, and becomes current with the plugins page switched on.
            Assert.Equal(name + "\t" + name + "\t" + name, Read("P1", "chains.txt"));
            Assert.Equal(name, Read("P1", "currentChain.txt"));
            Assert.Equal("1", Read("P1", "pluginsEnabled.txt"));
            Assert.Equal("A\tdesc\t" + name, Read("P2", "chains.txt"));
        }

        /// <summary>
        /// AddNewChain_Plugin: a printer with no chain gets a new one and its plugins page
        /// enabled; one whose chains lack the plugin gets it in the current chain, the first
        /// when none is current; one that holds it already is left alone.
        /// </summary>
        [Fact]
        public void UiLevel2WithForceAddsThePluginWherePrintersLackIt()
        {
            string name = Resources.PluginName;
            Printer("P1", "");
            Printer("P2", "", "A\tdesc", "B\tdesc");
            Printer("P3", "B", "A\tdesc\t" + name, "B\tdesc");
            // No steps are given, so with /uilevel=2 no dialog may appear.
            Gui.Run(() => box.Start("/install", "/uilevel=2", "/force"));

            Assert.Equal(name, Read("P1", "currentChain.txt"));
            Assert.Equal("1", Read("P1", "pluginsEnabled.txt"));
            // P2 has chains but none current, so the plugin goes into the first chain, which also
            // becomes current; pluginsEnabled.txt stays empty or absent because a chain already
            // existed.
            Assert.Equal("A\tdesc\t" + name + "\nB\tdesc", Read("P2", "chains.txt"));
            Assert.Equal("A", Read("P2", "currentChain.txt"));
            Assert.Equal("", Read("P2", "pluginsEnabled.txt"));
            // P3's current chain B lacks the plugin, but chain A has it, so the printer is left as
            // it was.
            Assert.Equal("A\tdesc\t" + name + "\nB\tdesc", Read("P3", "chains.txt"));
        }

        [Fact]
        public void UninstallDeletesTheInisAndLeavesTheChains()
        {
            Printer("P1", "A", "A\tdesc\t" + Resources.PluginName);
            Gui.Run(() => box.Start("/install", "/silent"));
            Assert.NotEqual("", Ini("P1"));

            // The second run uses the same printer, so the ini the first run wrote is the one
            // uninstall must remove.
            Gui.Run(() => box.Start("/uninstall"));

            Assert.Equal("", Ini("P1"));
            Assert.Equal("A\tdesc\t" + Resources.PluginName, Read("P1", "chains.txt"));
        }
    }
}
