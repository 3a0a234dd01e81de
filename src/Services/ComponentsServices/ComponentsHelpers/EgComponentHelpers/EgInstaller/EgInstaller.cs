/*
 * Installs the Eg component in two steps, and only after the definer holds an explicitly accepted
 * disclosure. First every user is added to a group through the group members manager, then the
 * installer file is run. It returns true only when both steps succeed; an unanswered or declined
 * disclosure, a failed grouping step or any exception gives false.
 */
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgDisclosureApprovalDefiner;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.LocalUsersAndGroupsHelpers.GroupsHelpers.PerfLogGroupMemberAdder;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstaller;
using System;
using System.Threading.Tasks;


namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstaller
{
    public class EgInstaller : IEgInstaller
    {
        private readonly IEgDisclosureApprovalDefiner _egDisclosureApprovalDefiner;
        private readonly IPerfLogGroupMembersManager _perfLogGroupMembersManager;
        private readonly IFileInstaller _fileInstaller;

        public EgInstaller(
            IEgDisclosureApprovalDefiner egDisclosureApprovalDefiner,
            IPerfLogGroupMembersManager perfLogGroupMembersManager,
            IFileInstaller fileInstaller
        )
        {
            _egDisclosureApprovalDefiner = egDisclosureApprovalDefiner;
            _perfLogGroupMembersManager = perfLogGroupMembersManager;
            _fileInstaller = fileInstaller;
        }

        public async Task<bool> InstallAsync(string installerPath)
        {
            try
            {
                if (_egDisclosureApprovalDefiner.IsDisclosureAccepted.HasValue)
                {
                    if (_egDisclosureApprovalDefiner.IsDisclosureAccepted.Value)
                    {
                        // The group step runs first and must return true before installation
                        // starts. If the file installer then returns false, nothing here undoes
                        // the group change.
                        var perfLogGroupingResult = await _perfLogGroupMembersManager.
                                                        AddAllUsersAsync().
                                                        ConfigureAwait(false);
                        if (perfLogGroupingResult)
                        {
                            // The method returns the file installer's own result.
                            return _fileInstaller.Install(installerPath);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Exception(exc, "Something went wrong while installing Endurance Gaming component.");
            }
            return false;
        }
    }
}
