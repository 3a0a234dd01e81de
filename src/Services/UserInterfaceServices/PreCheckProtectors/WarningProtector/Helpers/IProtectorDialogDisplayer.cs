using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Helpers
{
    public interface IProtectorDialogDisplayer
    {
        /// <summary>
        /// Shows the broken protector's warning dialog; true only when the user chose to continue.
        /// </summary>
        bool AskToContinue(PreProtectionBrokenModel model);
    }
}
