using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.PlatformPreparationChecker.Helpers
{
    /// <summary>
    /// Gets driver installation size and required space. Driver Installation size - total size of pnf-file and folder in which is driver stored. Required space = driver installation size + some additional buffer size, to make sure driver installation process is fine and sth isn't corrupted.
    /// </summary>
    public interface IDriverInstallSizeCounter
    {
        long GetInstallationSize(IDevice device, IInfFile infFile);
    }
}
