using System;
using System.Diagnostics;

namespace GalviDex.Base
{
    public static class AppLauncher
    {
        /// <summary>
        /// Hands the file to the application associated with it: the shell on Windows, xdg-open
        /// elsewhere (which takes the file alone, so arguments go to the shell only).
        /// </summary>
        public static void Launch(string file, string arguments, bool waitForExit, bool hidden)
        {
            var info = Environment.OSVersion.Platform == PlatformID.Win32NT
                ? new ProcessStartInfo(file, arguments) { UseShellExecute = true }
                : new ProcessStartInfo("xdg-open", "\"" + file.Replace("\"", "\\\"") + "\"") { UseShellExecute = false };
            if (hidden)
            {
                info.WindowStyle = ProcessWindowStyle.Hidden;
            }

            using (Process process = Process.Start(info))
            {
                if (waitForExit)
                {
                    process?.WaitForExit();
                }
            }
        }
    }
}
