using System;
using System.Diagnostics;
using System.Windows.Forms;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace AddOverlayPlugin
{
    /// <summary>
    /// Draws a profile's underlay beneath and its overlay above the content of each page of a
    /// printed PDF, which is saved in place.
    /// </summary>
    public static class PdfOverlay
    {
        /// <summary>
        /// A missing or unreadable underlay or overlay leaves the PDF untouched.
        /// </summary>
        public static void Apply(string pdfPath, XMLProfile profile)
        {
            try
            {
                XPdfForm underlay = profile.useUnderlay.Trim() != "" ? XPdfForm.FromFile(profile.useUnderlay) : null;
                XPdfForm overlay = profile.useOverlay.Trim() != "" ? XPdfForm.FromFile(profile.useOverlay) : null;
                if ( underlay == null && overlay == null ) return;

                PdfDocument document = PdfReader.Open(pdfPath, PdfDocumentOpenMode.Modify);
                for ( int k = 0; k < document.PageCount; k++ )
                {
                    Draw(document.Pages[k], k, underlay, profile, XGraphicsPdfPageOptions.Prepend);
                    Draw(document.Pages[k], k, overlay, profile, XGraphicsPdfPageOptions.Append);
                }
                document.Save(pdfPath);
            }
            catch ( Exception ex )
            {
                if ( Process.GetCurrentProcess().SessionId != 0 )
                    MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Page k gets page k of the form's first usePages pages (0: all of them); past their end
        /// it gets their first page again with loop, and nothing without.
        /// </summary>
        private static void Draw(PdfPage page, int k, XPdfForm form, XMLProfile profile, XGraphicsPdfPageOptions options)
        {
            if ( form == null ) return;

            int count = (profile.usePages > 0 && profile.usePages < form.PageCount) ? profile.usePages : form.PageCount;
            if ( k >= count && !profile.loop ) return;

            form.PageIndex = k % count;
            using ( XGraphics gfx = XGraphics.FromPdfPage(page, options) )
            {
                gfx.DrawImage(form, 0, 0);
            }
        }
    }
}
