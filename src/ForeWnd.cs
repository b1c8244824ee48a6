/*
 * Exposes whatever window is in the foreground as an IWin32Window, so message boxes are owned by
 * the window in front.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AddOverlayPlugin
{
    class ForeWnd : IWin32Window
    {
        [DllImport("User32.dll")]
        private static extern IntPtr GetForegroundWindow();

        #region IWin32Window Members

        public IntPtr Handle
        {
            get { return GetForegroundWindow(); }
        }

        #endregion
    }
}
