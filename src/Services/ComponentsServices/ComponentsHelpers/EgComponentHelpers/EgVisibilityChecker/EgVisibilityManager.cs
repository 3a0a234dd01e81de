using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker.Checkers;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgVisibilityChecker
{
    /// <summary>
    /// EG is shown (its disclosure included) when it could be installed once the user agrees: every
    /// install checker but the disclosure one must pass.
    /// </summary>
    public class EgVisibilityManager : IEgVisibilityManager
    {
        private readonly EgInstallPossibilityManager _checkersButDisclosure;

        public EgVisibilityManager(IEnumerable<IEgInstallPossibilityChecker> egInstallPossibilityCheckers)
        {
            // The disclosure is answered only after EG was shown, so it cannot decide visibility.
            _checkersButDisclosure = new EgInstallPossibilityManager(egInstallPossibilityCheckers.Where(c => c is not DisclosureApprovalChecker));
        }

        public Task<bool> CanBeVisibleAsync(string installerPath)
        {
            return _checkersButDisclosure.IsPossibleAsync(installerPath);
        }
    }
}
