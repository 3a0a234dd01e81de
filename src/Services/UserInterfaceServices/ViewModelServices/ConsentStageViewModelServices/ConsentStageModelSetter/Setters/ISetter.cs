/*
 * Each setter pairs Set on a ConsentStageModel with an int SettingOrder.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentStageModelSetter.Setters
{
    /// <summary>
    /// Sets specific property in ConsentStageModel.
    /// </summary>
    public interface ISetter
    {
        /// <summary>
        /// An int rank that lets setters be ordered relative to one another.
        /// </summary>
        int SettingOrder { get; }

        void Set(ConsentStageModel consentStageModel);
    }
}
