/*
 * Allows the installation only when every registered checker agrees for the installer path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaInstallPossibilityChecker.Checkers;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaInstallPossibilityChecker
{
    public class IdsaInstallPossibilityManager : IIdsaInstallPossibilityManager
    {
        private readonly IEnumerable<IIdsaInstallPossibilityChecker> _idsaCheckers;

        public IdsaInstallPossibilityManager(IEnumerable<IIdsaInstallPossibilityChecker> idsaCheckers)
        {
            _idsaCheckers = idsaCheckers;
        }

        public bool IsIdsaInstallationPossible(string installerPath)
        {
            try
            {
                // All returns at the first refusal without calling later checkers. With no
                // checkers registered the answer is true, and an exception from any checker is
                // logged and becomes false.
                return _idsaCheckers.All(checker => checker.IsIdsaInstallationPossible(installerPath));
            }
            catch (Exception ex)
            {
                Logger.Exception(ex,
                    "Something went wrong while checking possibility of the IDSA installation.");
            }

            return false;
        }
    }
}
