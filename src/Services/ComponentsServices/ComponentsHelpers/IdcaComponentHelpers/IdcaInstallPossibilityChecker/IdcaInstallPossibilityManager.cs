/*
 * Combines every registered possibility checker into one answer. The installation is possible only
 * if each checker, asked in enumeration order, agrees for the given installer path.
 */
using System;
using System.Collections.Generic;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstallPossibilityChecker.Checkers;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstallPossibilityChecker
{
    public class IdcaInstallPossibilityManager : IIdcaInstallPossibilityManager
    {
        private readonly IEnumerable<IIdcaInstallPossibilityChecker> _idcaInstallPossibilityCheckers;

        public IdcaInstallPossibilityManager(
            IEnumerable<IIdcaInstallPossibilityChecker> idcaInstallPossibilityCheckers)
        {
            _idcaInstallPossibilityCheckers = idcaInstallPossibilityCheckers;
        }

        public bool IsPossible(string installerPath)
        {
            try
            {
                // A null path is rejected here instead of being passed to each checker. The throw
                // is caught below and yields false.
                if (installerPath == null)
                {
                    throw new ArgumentNullException(nameof(installerPath));
                }

                foreach (var checker in _idcaInstallPossibilityCheckers)
                {
                    // The loop stops at the first refusal, so later checkers are not called. An
                    // empty checker collection yields true.
                    if (!checker.IsPossible(installerPath))
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex,
                    "Something went wrong while checking possibility of the IDCA installation.");
            }

            return false;
        }
    }
}
