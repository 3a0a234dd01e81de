using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Utilities.Logging;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.PlatformPreparationChecker.Helpers;
using Installer.ViewModels.InstallerStages;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.PlatformPreparationChecker.Validators
{
    /// <summary>
    /// Passes when the system drive has room for the driver files of every matching package INF plus a buffer.
    /// </summary>
    public class FreeDiskSpaceValidator : IPlatformValidator
    {
        // Room for the pnf files, the driver store's own copies and temporary files of the install.
        private const double BufferMegabytes = 500;

        private readonly IDriverInstallSizeCounter _sizeCounter;
        private readonly IBytesToMegaBytesConverter _converter;
        private readonly IFreeDiskSpaceReader _freeSpaceReader;

        public FreeDiskSpaceValidator(IDriverInstallSizeCounter sizeCounter, IBytesToMegaBytesConverter converter, IFreeDiskSpaceReader freeSpaceReader)
        {
            _sizeCounter = sizeCounter;
            _converter = converter;
            _freeSpaceReader = freeSpaceReader;
        }

        // No screen is specific to disk space, so the generic error screen is shown.
        public ErrorStageViewModel ViewModelOnFailure => new ErrorStageViewModel(HandledExceptionType.GeneralTerminatingError);

        public WinExitCodes ExitCodeOnError => WinExitCodes.Failure;

        public Task<bool> IsPlatformPreparedAsync(ICollection<DeviceDataBundle> devicesData)
        {
            return Task.Run(() => HasEnoughFreeSpace(devicesData));
        }

        private bool HasEnoughFreeSpace(ICollection<DeviceDataBundle> devicesData)
        {
            try
            {
                // Devices whose INFs share a folder need its files once.
                long driversSize = devicesData
                    .Where(bundle => bundle.MatchingInstallerInf != null)
                    .GroupBy(bundle => Path.GetDirectoryName(bundle.MatchingInstallerInf.FullPath), StringComparer.OrdinalIgnoreCase)
                    .Sum(folder => _sizeCounter.GetInstallationSize(folder.First().Device, folder.First().MatchingInstallerInf));

                double requiredMegabytes = _converter.ConvertBytesToMegabytes(driversSize) + BufferMegabytes;
                double freeMegabytes = _converter.ConvertBytesToMegabytes(_freeSpaceReader.GetSystemDriveFreeSpace());
                if (freeMegabytes >= requiredMegabytes)
                {
                    return true;
                }

                Logger.Error($"Not enough free disk space on the system drive: {requiredMegabytes:F0} MB required, {freeMegabytes:F0} MB free.");
                return false;
            }
            catch (Exception e)
            {
                // A check that cannot run does not block the installation.
                Logger.Exception(e, "Something went wrong while checking the free disk space.");
                return true;
            }
        }
    }
}
