/*
 * Adds up the sizes of the files directly in the folder that holds the given INF. The device is
 * used only in the failure log message. Any exception is logged and the size counts as 0.
 */
using System;
using System.IO;
using System.Linq;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.PlatformPreparationChecker.Helpers
{
    /// <summary>
    /// Counts the files of the package INF's folder, which the driver store copies on install.
    /// </summary>
    public class DriverInstallSizeCounter : IDriverInstallSizeCounter
    {
        public long GetInstallationSize(IDevice device, IInfFile infFile)
        {
            try
            {
                var infFolder = new DirectoryInfo(Path.GetDirectoryName(infFile.FullPath));
                // EnumerateFiles without options lists the top folder only, so files in subfolders
                // are not counted.
                return infFolder.EnumerateFiles().Sum(file => file.Length);
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"Something went wrong while counting the installation size of {infFile?.FullPath} for {device?.DisplayName}.");
                // Zero on failure makes this folder count as needing no space.
                return 0;
            }
        }
    }
}
