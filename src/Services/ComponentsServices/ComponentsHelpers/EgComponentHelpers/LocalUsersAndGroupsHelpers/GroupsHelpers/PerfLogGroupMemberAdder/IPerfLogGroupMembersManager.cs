/*
 * Declares two asynchronous operations, one adding users and one checking group membership, each
 * reporting its outcome as a bool.
 */
using System.Threading.Tasks;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.LocalUsersAndGroupsHelpers.GroupsHelpers.PerfLogGroupMemberAdder
{
    public interface IPerfLogGroupMembersManager
    {
        Task<bool> AddAllUsersAsync();
        Task<bool> AreAllUsersInGroupAsync();
    }
}
