using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker.Checkers;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgVisibilityChecker
{
    /// <summary>
    /// EG is shown (its disclosure included) when it could be installed once the user agrees: every
    /// install checker but the disclosure one must pass. The first false stops the loop.
    /// </summary>
    public class EgVisibilityManager : IEgVisibilityManager
    {
        private readonly IEnumerable<IEgInstallPossibilityChecker> _egInstallPossibilityCheckers;

        public EgVisibilityManager(IEnumerable<IEgInstallPossibilityChecker> egInstallPossibilityCheckers)
        {
            _egInstallPossibilityCheckers = egInstallPossibilityCheckers;
        }

        public async Task<bool> CanBeVisibleAsync(string installerPath)
        {
            try
            {
                if (installerPath == null)
                {
                    throw new ArgumentNullException(nameof(installerPath));
                }

                // The disclosure is answered only after EG was shown, so it cannot decide visibility.
                foreach (var checker in _egInstallPossibilityCheckers.Where(c => c is not DisclosureApprovalChecker))
                {
                    if (!await checker.IsPossibleAsync(installerPath).ConfigureAwait(false))
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while checking if the EG component can be visible.");
            }

            return false;
        }
    }
}
