/*
 * Declares Launch, a void call that takes one afterReboot flag.
 */
namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers
{
    public interface IIgccNextLauncher
    {
        void Launch(bool afterReboot);
    }
}
