using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Models.Enums;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.StartWindowsViewModelServices.CoreFamilyDefiner
{
    /// <summary>
    /// Defines core family of given GPU device.
    /// </summary>
    public interface ICoreFamilyDefiner
    {
        /// <summary>
        /// Gets the newest platform core family
        /// </summary>
        AsyncLazy<GfxCoreFamily> NewestPlatformCoreFamily { get; }

        /// <summary>
        /// Defines gfx core family of given device. 
        /// </summary>
        /// <returns>Core family. If core family couldn't be defined, returns Unknown core family.</returns>
        Task<GfxCoreFamily> GetGfxCoreFamilyAsync();
    }
}
