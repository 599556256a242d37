using System;
using System.Diagnostics;
using System.Threading;

namespace TweeGuard
{
    /// <summary>
    /// Closes Task Manager and browsers about once a second while a student is signed in and the
    /// teacher's control is on.
    /// </summary>
    static class Blocker
    {
        static readonly string[] Names = { "taskmgr", "chrome", "msedge", "firefox", "opera", "browser", "iexplore" };

        /// <summary>
        /// Set by Form1: a teacher sign-in pauses the sweep, a student sign-in resumes it.
        /// </summary>
        public static volatile bool Paused;

        static Timer timer;

        /// <summary>
        /// A second call keeps the sweep that is already running.
        /// </summary>
        public static void Start()
        {
            if (timer == null) timer = new Timer(s => Sweep(), null, 0, 1000);
        }

        static void Sweep()
        {
            if (Paused || !AppState.LoadControl()) return;
            foreach (Process p in Process.GetProcesses())
            {
                try
                {
                    if (Array.IndexOf(Names, p.ProcessName.ToLowerInvariant()) >= 0) p.Kill();
                }
                // A process that may not be closed, or that has already gone, is skipped.
                catch { }
                finally
                {
                    p.Dispose();
                }
            }
        }
    }
}
