/*
 * Combines every registered IGCC Next install-possibility checker into one answer: the
 * installation is possible only when each checker, awaited one after another in enumeration order,
 * says so.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstallPossibilityChecker.Checkers;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstallPossibilityChecker
{
    public class IgccNextInstallPossibilityManager : IIgccNextInstallPossibilityManager
    {
        private readonly IEnumerable<IIgccNextInstallPossibilityChecker> _igccNextInstallPossibilityCheckers;

        public IgccNextInstallPossibilityManager(
            IEnumerable<IIgccNextInstallPossibilityChecker> igccNextInstallPossibilityCheckers)
        {
            _igccNextInstallPossibilityCheckers = igccNextInstallPossibilityCheckers;
        }

        public async Task<bool> IsPossibleAsync(string installerPath)
        {
            try
            {
                foreach (var igccNextInstallPossibilityChecker in _igccNextInstallPossibilityCheckers)
                {
                    // Checkers run sequentially, not in parallel, and the loop returns at the
                    // first false, so later checkers are never started. ConfigureAwait(false) lets
                    // the continuation resume off the caller's context.
                    if (!(await igccNextInstallPossibilityChecker.IsPossibleAsync(installerPath).ConfigureAwait(false)))
                    {
                        return false;
                    }
                }

                // Reached when every checker passed, which includes the case of no checkers at
                // all. An exception from enumeration or from any checker is logged and reported as
                // false.
                return true;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while checking possibility of the IGCC Next installation.");
            }

            return false;
        }
    }
}
