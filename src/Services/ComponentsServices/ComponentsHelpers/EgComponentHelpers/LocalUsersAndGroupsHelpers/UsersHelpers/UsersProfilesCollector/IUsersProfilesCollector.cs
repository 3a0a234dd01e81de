/*
 * Declares a synchronous collector returning UserProfileInfo models as an ICollection, so callers
 * can read Count without enumerating the result.
 */
using System.Collections.Generic;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.LocalUsersAndGroupsHelpers.Models;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.LocalUsersAndGroupsHelpers.UsersHelpers.UsersProfilesCollector
{
    public interface IUsersProfilesCollector
    {
        ICollection<UserProfileInfo> Collect();
    }
}
