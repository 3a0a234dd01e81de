/*
 * Reports a pending reboot when either of two registry keys exists or the session manager lists
 * non-empty pending file renames, checking in that order and stopping at the first hit.
 */
using System.Linq;
using Microsoft.Win32;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Helpers
{
    /// <summary>
    /// Reads the registry marks Windows servicing, Windows Update and the session manager leave until the next boot.
    /// </summary>
    public class RebootPendingReader : IRebootPendingReader
    {
        private const string ComponentServicingRebootKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Component Based Servicing\RebootPending";
        private const string WindowsUpdateRebootKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\WindowsUpdate\Auto Update\RebootRequired";
        private const string SessionManagerKey = @"SYSTEM\CurrentControlSet\Control\Session Manager";
        private const string PendingFileRenameValue = "PendingFileRenameOperations";

        public bool IsRebootPending()
        {
            // The 64-bit view keeps a 32-bit process from being redirected to other keys, so it
            // reads the native ones.
            using var localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            return KeyExists(localMachine, ComponentServicingRebootKey)
                || KeyExists(localMachine, WindowsUpdateRebootKey)
                || HasPendingFileRenames(localMachine);
        }

        private static bool KeyExists(RegistryKey root, string path)
        {
            using var key = root.OpenSubKey(path);
            return key != null;
        }

        private static bool HasPendingFileRenames(RegistryKey root)
        {
            using var key = root.OpenSubKey(SessionManagerKey);
            // A missing key or value, or a value that is not a string array, gives false; so does
            // an array of only empty strings, such as { "", "" }.
            return key?.GetValue(PendingFileRenameValue) is string[] renames && renames.Any(entry => !string.IsNullOrEmpty(entry));
        }
    }
}
