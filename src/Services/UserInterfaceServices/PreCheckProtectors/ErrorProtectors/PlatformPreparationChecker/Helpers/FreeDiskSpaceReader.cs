/*
 * Reads the free space available to the current user on the root of the drive holding the system
 * directory, e.g. C:\ for C:\Windows\System32.
 */
using System;
using System.IO;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.PlatformPreparationChecker.Helpers
{
    public class FreeDiskSpaceReader : IFreeDiskSpaceReader
    {
        public long GetSystemDriveFreeSpace()
        {
            return new DriveInfo(Path.GetPathRoot(Environment.SystemDirectory)).AvailableFreeSpace;
        }
    }
}
