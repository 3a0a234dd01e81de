/*
 * Decides whether the endurance gaming terms should be offered, exposed through the IsVisible
 * AsyncLazy wrapped around IsVisibleAsync. IsVisibleAsync applies three gates in order. An
 * endurance gaming extra with an installer path must exist, the visibility manager must allow that
 * installer, and not all users may already be in the performance log group. Failing any gate, or
 * any exception, gives false. AgreementTextCreator and PerfLogGroupCheckboxDefiner both read
 * IsVisible.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.EnduranceGaming;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgVisibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.LocalUsersAndGroupsHelpers.GroupsHelpers.PerfLogGroupMemberAdder;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.TermsAndConditionsStageViewModelServices
{
    public class EgTermsManager : IEgTermsManager
    {
        private readonly IComponentsCollector _componentsCollector;
        private readonly IEgVisibilityManager _egVisibilityManager;
        private readonly IPerfLogGroupMembersManager _perfLogGroupMembersManager;

        public EgTermsManager(IComponentsCollector componentsCollector, IEgVisibilityManager egVisibilityManager, IPerfLogGroupMembersManager perfLogGroupMembersManager)
        {
            _componentsCollector = componentsCollector;
            _egVisibilityManager = egVisibilityManager;
            _perfLogGroupMembersManager = perfLogGroupMembersManager;
            // Passes the private method to AsyncLazy, so callers reach it only through the
            // awaitable IsVisible property.
            IsVisible = new AsyncLazy<bool>(IsVisibleAsync);
        }

        public AsyncLazy<bool> IsVisible { get; }

        private async Task<bool> IsVisibleAsync()
        {
            try
            {
                // SingleOrDefault throws when more than one extra implements
                // IEnduranceGamingComponent, which lands in the catch and yields false. The match
                // is then cast to ISilentInstallable and becomes null if it does not implement
                // that interface.
                var egComponent = (await _componentsCollector.AvailableExtras)
                    .SingleOrDefault(c => c is IEnduranceGamingComponent) as ISilentInstallable;

                // The null-conditional covers both a missing component and one without an
                // installer path.
                if (egComponent?.InstallerPath is null)
                {
                    return false;
                }

                var egInstallerPath = egComponent.InstallerPath;

                // Visibility depends on the specific installer path found above, so this gate
                // cannot run before the component lookup.
                var canBeVisible = await _egVisibilityManager.CanBeVisibleAsync(egInstallerPath)
                    .ConfigureAwait(false);

                if (!canBeVisible)
                {
                    return false;
                }

                // When every user is already a member of the group the terms stay hidden; they
                // stay visible only while at least one user is outside it.
                var allUsersInPerfLogUsersGroup = await _perfLogGroupMembersManager.AreAllUsersInGroupAsync()
                    .ConfigureAwait(false);

                if (allUsersInPerfLogUsersGroup)
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while determining if Endurance Gaming terms should be visible.");
            }

            // Reached only after a logged exception; the terms are then treated as hidden.
            return false;
        }
    }
}
