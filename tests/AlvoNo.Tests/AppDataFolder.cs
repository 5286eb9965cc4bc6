using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace AlvoNo.Tests
{
    /// <summary>
    /// The settings files the jobs read and write (the user's AppData, ~/.config under Mono) go to a
    /// folder of this test run's own, so test runs side by side (other worktrees, CI jobs) do not
    /// write and delete each other's settings mid-test. Its Desktop folder is the desktop too: Mono's
    /// file dialog opens there when the folder it last used is gone, and refuses a missing desktop.
    /// </summary>
    internal static class AppDataFolder
    {
        [ModuleInitializer]
        internal static void UseOwnFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "AlvoNoTests_AppData_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Directory.CreateDirectory(Path.Combine(folder, "Desktop")).FullName);
            EventHandler delete = (s, e) => { if (Directory.Exists(folder)) Directory.Delete(folder, true); };
            AppDomain.CurrentDomain.DomainUnload += delete; // the runner's test domain
            AppDomain.CurrentDomain.ProcessExit += delete; // or the process, when run in its own domain
        }
    }
}
