/*
 * Merges every registered IGCC Next visibility checker into a single answer: the component can
 * appear in the components list only when each checker, awaited in turn, agrees.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextVisibilityChecker.Checkers;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextVisibilityChecker
{
    public class IgccNextVisibilityManager : IIgccNextVisibilityManager
    {
        private readonly IEnumerable<IIgccNextVisibilityChecker> _igccNextVisibilityCheckers;

        public IgccNextVisibilityManager(IEnumerable<IIgccNextVisibilityChecker> igccNextVisibilityCheckers)
        {
            _igccNextVisibilityCheckers = igccNextVisibilityCheckers;
        }

        public async Task<bool> CanBeVisibleAsync(string installerPath)
        {
            try
            {
                foreach (var igccNextVisibilityChecker in _igccNextVisibilityCheckers)
                {
                    // Checkers are awaited one at a time in enumeration order, and the first false
                    // ends the loop, so the remaining checkers never run. ConfigureAwait(false)
                    // avoids resuming on the caller's context.
                    if (!await igccNextVisibilityChecker.CanBeVisibleAsync(installerPath).ConfigureAwait(false))
                    {
                        return false;
                    }
                }

                // An empty checker set lands here and yields true. Exceptions from any checker are
                // logged and reported as false.
                return true;
            }
            catch (Exception e)
            {
                Logger.Exception(
                    e,
                    "Something went wrong while checking if IGCC Next component can be in the components list.");
            }

            return false;
        }
    }
}
