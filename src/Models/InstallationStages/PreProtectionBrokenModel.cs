using Installer.Core.Resources.Languages;

namespace Installer.Models.InstallationStages
{
    /// <summary>
    /// Warning dialog shown for a broken pre-install protector: its header and description, then the question whether
    /// to continue; Yes continues, No stops on the protector's error screen.
    /// </summary>
    public class PreProtectionBrokenModel : WarningDialogBoxModel
    {
        public PreProtectionBrokenModel(string header, string description)
        {
            Header = header;
            Description = $"{description}\n\n{Lang.PreProtectionBroken_ContinueQuestion}";
            IsYesButtonVisible = true;
            IsNoButtonVisible = true;
        }
    }
}
