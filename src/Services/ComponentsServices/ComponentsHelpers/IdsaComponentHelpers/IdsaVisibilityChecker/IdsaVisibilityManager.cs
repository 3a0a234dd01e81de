/*
 * Decides whether the IDSA component may be shown by asking every injected visibility checker
 * about the given installer path and requiring all of them to agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaVisibilityChecker.Checkers;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaVisibilityChecker
{
    public class IdsaVisibilityManager : IIdsaVisibilityManager
    {
        private readonly IEnumerable<IIdsaVisibilityChecker> _idsaVisibilityCheckers;

        public IdsaVisibilityManager(IEnumerable<IIdsaVisibilityChecker> idsaVisibilityCheckers)
        {
            _idsaVisibilityCheckers = idsaVisibilityCheckers;
        }

        public bool IsIdsaComponentVisible(string installerPath)
        {
            try
            {
                // All stops at the first checker that returns false, and it is true when no
                // checkers are injected. An exception from any checker is logged and turns the
                // answer into false.
                return _idsaVisibilityCheckers.All(checker => checker.IsIdsaVisible(installerPath));
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while checking visibility of the IDSA component.");
            }

            return false;
        }
    }
}
