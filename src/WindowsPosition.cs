/*
 * Stores a form's screen position under a current-user registry key, one value per window name
 * holding text such as "123,77", and restores it on a later start; any registry or parse failure
 * is swallowed, so the form keeps its own position.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AddOverlayPlugin
{
    /// <summary>
    /// Keeps a window's position in HKCU, as "x,y" in the value name of the key.
    /// </summary>
    public static class WindowsPosition
    {
        public static void LoadPosition(string key, string name, Form form)
        {
            try
            {
                using ( RegistryKey rk = Registry.CurrentUser.OpenSubKey(key) )
                {
                    if ( rk != null )
                    {
                        string[] xy = ((string)rk.GetValue(name, "")).Split(',');
                        // A missing value reads as "", which splits into one part and is skipped;
                        // Manual is set first because a form honours Location at show time only
                        // under that start position.
                        if ( xy.Length == 2 )
                        {
                            form.StartPosition = FormStartPosition.Manual;
                            form.Location = new Point(int.Parse(xy[0]), int.Parse(xy[1]));
                        }
                    }
                }
            }
            catch { }
        }

        public static void SavePosition(string key, string name, Form form)
        {
            try
            {
                using ( RegistryKey rk = Registry.CurrentUser.CreateSubKey(key) )
                {
                    rk.SetValue(name, form.Location.X + "," + form.Location.Y);
                }
            }
            catch { }
        }
    }
}
