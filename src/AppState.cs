using System;
using System.IO;

namespace TweeGuard
{
    /// <summary>
    /// The teacher's control switch, kept beside Form1's user.txt so it outlives the program.
    /// </summary>
    static class AppState
    {
        static readonly string ControlPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TweeGuard", "control.txt");

        /// <summary>
        /// Control is on unless the file says "off". A missing or unreadable file counts as on.
        /// </summary>
        public static bool LoadControl()
        {
            try
            {
                return !File.Exists(ControlPath) || File.ReadAllText(ControlPath).Trim() != "off";
            }
            catch
            {
                return true;
            }
        }

        public static void SaveControl(bool on)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(ControlPath));
                File.WriteAllText(ControlPath, on ? "on" : "off");
            }
            catch { }
        }
    }
}
