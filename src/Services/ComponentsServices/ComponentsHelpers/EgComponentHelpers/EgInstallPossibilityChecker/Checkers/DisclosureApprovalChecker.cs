/*
 * Allows the Eg component only when the disclosure answer held by the definer is explicitly true.
 * An unanswered (null) disclosure, a declined one, or an exception while reading it all give
 * false.
 */
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgDisclosureApprovalDefiner;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker;
using System;
using System.Threading.Tasks;


namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker.Checkers
{
    public class DisclosureApprovalChecker : IEgInstallPossibilityChecker
    {
        private readonly IEgDisclosureApprovalDefiner _egDisclosureApprovalDefiner;

        public DisclosureApprovalChecker(
            IEgDisclosureApprovalDefiner egDisclosureApprovalDefiner
        )
        {
            _egDisclosureApprovalDefiner = egDisclosureApprovalDefiner ?? throw new ArgumentNullException(nameof(egDisclosureApprovalDefiner));
        }

        public Task<bool> IsPossibleAsync(string installerPath)
        {
            return Task.Run(() =>
            {
                try
                {
                    // HasValue is checked before Value because reading Value of a null bool?
                    // throws InvalidOperationException. Here a null answer simply falls through to
                    // false.
                    if (_egDisclosureApprovalDefiner.IsDisclosureAccepted.HasValue)
                    {
                        if (_egDisclosureApprovalDefiner.IsDisclosureAccepted.Value)
                        {
                            return true;
                        }
                    }
                }
                catch (Exception exc)
                {
                    Logger.Exception(exc, "Something went wrong while checking if Endurance Gaming installation is possible depending on consent approval");
                }

                // The declined, unanswered and failed cases all end here with false.
                return false;
            });
        }
    }
}
