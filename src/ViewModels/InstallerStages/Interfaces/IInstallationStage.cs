/*
 * Exposes a read-only LoadingBarStepType assigned to the stage.
 */
using Installer.Models.Enums;

namespace Installer.ViewModels.InstallerStages.Interfaces
{
    public interface IInstallationStage
    {
        LoadingBarStepType AssignedBarStepType { get; }
    }
}
