/*
 * Makes the component visible only if every registered visibility checker allows it for the given
 * installer path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaVisibilityChecker.Checkers;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaVisibilityChecker
{
    public class IdcaVisibilityManager : IIdcaVisibilityManager
    {
        private readonly IEnumerable<IIdcaVisibilityChecker> _idcaVisibilityCheckers;


        public IdcaVisibilityManager(IEnumerable<IIdcaVisibilityChecker> visibilityCheckers)
        {
            _idcaVisibilityCheckers = visibilityCheckers;
        }

        public bool IsIdcaComponentVisible(string installerPath)
        {
            try
            {
                // All stops at the first checker that returns false, and it returns true for an
                // empty collection. Unlike the possibility manager, this passes a null path on to
                // the checkers without checking it.
                return _idcaVisibilityCheckers.All(checker => checker.CanBeVisible(installerPath));
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "Something went wrong while determining visibility of the IDCA component.");
            }

            return false;
        }
    }
}
