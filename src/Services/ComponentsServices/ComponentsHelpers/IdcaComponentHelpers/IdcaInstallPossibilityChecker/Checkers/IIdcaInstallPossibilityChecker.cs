/*
 * Declares a single check, IsPossible, that answers yes or no as a bool for a given installer
 * path.
 */
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstallPossibilityChecker.Checkers;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstallPossibilityChecker.Checkers
{
    public interface IIdcaInstallPossibilityChecker
    {
        bool IsPossible(string installerPath);
    }
}
