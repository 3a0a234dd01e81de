/*
 * Combines the EG install conditions into one answer. Each checker is awaited in turn, in
 * enumeration order, and the first false returns at once, so later checkers do not run. With no
 * checkers at all the result is true. A null path, or an exception from any checker, is logged and
 * gives false.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker
{
    public class EgInstallPossibilityManager : IEgInstallPossibilityManager
    {
        private readonly IEnumerable<IEgInstallPossibilityChecker> _egInstallPossibilityCheckers;

        public EgInstallPossibilityManager(IEnumerable<IEgInstallPossibilityChecker> egInstallPossibilityCheckers)
        {
            _egInstallPossibilityCheckers = egInstallPossibilityCheckers;
        }

        public async Task<bool> IsPossibleAsync(string installerPath)
        {
            try
            {
                if (installerPath == null)
                {
                    // This throw is caught below and turns a missing path into a logged false.
                    throw new ArgumentNullException(nameof(installerPath));
                }

                foreach (var checker in _egInstallPossibilityCheckers)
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
                Logger.Exception(e, "Something went wrong while checking possibility of the EG installation.");
            }

            return false;
        }
    }
}
