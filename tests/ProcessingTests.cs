/*
 * Runs the program on a three-page PDF under different saved profiles and inspects which pages of
 * the overlay and underlay end up drawn on each page. The constructor builds the PDFs with page
 * widths chosen so that every source page can be told apart by width alone; Current saves a
 * profile and makes it current before the start; Drawn reads the document back afterwards. Tests
 * that cancel or fail compare the raw bytes instead, since the file must stay as it was.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;
using Xunit;

namespace AddOverlayPlugin.Tests
{
    public class ProcessingTests : IDisposable
    {
        readonly Sandbox box = new Sandbox();
        readonly string pdf, over, under;

        public ProcessingTests()
        {
            // The widths 500, 111, 201 and 202 all differ, so a form's width in Drawn names the
            // page it came from: 111 is the overlay, 201 and 202 the underlay's first and second
            // pages.
            pdf = MakePdf("doc.pdf", 500, 500, 500);
            over = MakePdf("over.pdf", 111);
            under = MakePdf("under.pdf", 201, 202);
        }

        public void Dispose() { box.Dispose(); }

        /// <summary>
        /// A PDF with a page of each width, each with a square drawn on it.
        /// </summary>
        string MakePdf(string name, params int[] widths)
        {
            PdfDocument document = new PdfDocument();
            foreach ( int width in widths )
            {
                PdfPage page = document.AddPage();
                page.Width = XUnit.FromPoint(width);
                page.Height = XUnit.FromPoint(300);
                // The square gives each page a rectangle operator of its own, which Drawn reports
                // as "page".
                using ( XGraphics gfx = XGraphics.FromPdfPage(page) ) gfx.DrawRectangle(XBrushes.Gray, 10, 10, 20, 20);
            }
            string path = box.InDir(name);
            document.Save(path);
            return path;
        }

        /// <summary>
        /// For each page ("|" between them), in the order that they are drawn: its own square
        /// ("page") and the widths of the pages drawn on it as forms.
        /// </summary>
        string Drawn()
        {
            List<string> pages = new List<string>();
            foreach ( PdfPage page in PdfReader.Open(pdf, PdfDocumentOpenMode.Import).Pages )
            {
                // Forms that a content stream draws with "Do" are looked up by name in the page's
                // XObject resources.
                PdfDictionary forms = page.Resources.Elements.GetDictionary("/XObject");
                List<string> widths = new List<string>();
                foreach ( PdfItem item in page.Contents.Elements )
                {
                    // Each content element is a reference to a stream whose unfiltered bytes are
                    // the operators, read as ASCII; a page can hold several streams, and they are
                    // read in order.
                    string content = Encoding.ASCII.GetString(((PdfDictionary)((PdfReference)item).Value).Stream.UnfilteredValue);
                    foreach ( Match m in Regex.Matches(content, @"(/\S+) Do| re") )
                        widths.Add(m.Value == " re" ? "page" : forms.Elements.GetDictionary(m.Groups[1].Value).Elements.GetRectangle("/BBox").Width.ToString());
                }
                pages.Add(string.Join(" ", widths));
            }
            return string.Join("|", pages);
        }

        void Current(XMLProfile profile, bool allowSelect)
        {
            profile.SaveXML();
            // bAllowSelectProfile decides whether the start shows the profile dialog first, which
            // the view-only tests rely on.
            new XMLProfiles { currentProfile = profile, bAllowSelectProfile = allowSelect }.SaveReg();
        }

        [Fact]
        public void EachPageGetsTheUnderlayBeneathAndTheOverlayAbove()
        {
            Current(new XMLProfile { Name = "Stamp", useOverlay = over, useUnderlay = under, loop = true }, false);

            Gui.Run(() => box.Start(pdf));

            // With loop on, the two-page underlay starts over at its page 1 for the third page,
            // and the one-page overlay goes on every page.
            Assert.Equal("201 page 111|202 page 111|201 page 111", Drawn());
        }

        /// <summary>
        /// With usePages 0 and no loop, the underlay's pages go page for page and the third page,
        /// past its end, gets none; with usePages 1 and loop, every page gets its first page.
        /// </summary>
        [Theory]
        [InlineData(0, false, "201 page|202 page|page")]
        [InlineData(1, true, "201 page|201 page|201 page")]
        public void UsePagesAndLoopChooseThePageOfTheUnderlay(int usePages, bool loop, string drawn)
        {
            Current(new XMLProfile { Name = "Stamp", useUnderlay = under, usePages = usePages, loop = loop }, false);

            Gui.Run(() => box.Start(pdf));

            Assert.Equal(drawn, Drawn());
        }

        [Fact]
        public void TheProfileChosenInTheViewOnlyDialogIsApplied()
        {
            new XMLProfile { Name = "Stamp", useOverlay = over }.SaveXML();
            Current(new XMLProfile { Name = "Default" }, true);

            Gui.Run(() => box.Start(pdf), f =>
            {
                // The view-only dialog shows a single tab, hides New and disables the overlay
                // path, so only the profile choice can change.
                Assert.Single(Gui.Find<TabControl>(f, "tab").TabPages);
                Assert.False(Gui.Find<Button>(f, "btNew").Visible || Gui.Find<TextBox>(f, "tbUseOverlay").Enabled);
                // Index 1 switches away from Default, which has neither layer; the overlay on
                // every page then shows that the chosen profile, not the current one, was applied.
                Gui.Find<ComboBox>(f, "cbProfiles").SelectedIndex = 1;
                Gui.Click(f, "buttonOK");
            });

            Assert.Equal("page 111|page 111|page 111", Drawn());
        }

        [Fact]
        public void CancelInTheViewOnlyDialogLeavesThePdfAsItWas()
        {
            Current(new XMLProfile { Name = "Stamp", useOverlay = over }, true);
            byte[] before = File.ReadAllBytes(pdf);

            Gui.Run(() => box.Start(pdf), f => Gui.Click(f, "buttonCancel"));

            // Cancelling must leave the file byte for byte as it was, so nothing was processed or
            // rewritten.
            Assert.Equal(before, File.ReadAllBytes(pdf));
        }

        [Fact]
        public void AMissingOverlayLeavesThePdfAsItWas()
        {
            // The underlay exists but the overlay does not, and still no page may change.
            Current(new XMLProfile { Name = "Stamp", useOverlay = box.InDir("missing.pdf"), useUnderlay = under }, false);
            byte[] before = File.ReadAllBytes(pdf);

            Gui.Run(() => box.Start(pdf));

            Assert.Equal(before, File.ReadAllBytes(pdf));
        }
    }
}
