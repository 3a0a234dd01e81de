/*
 * Lists the SIDs of the profiles registered under the machine's ProfileList key, skipping three
 * fixed service-account SIDs. A missing key or any exception yields an empty list; failures are
 * logged.
 */
using System;
using System.Collections.Generic;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.LocalUsersAndGroupsHelpers.Models;
using Microsoft.Win32;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.LocalUsersAndGroupsHelpers.UsersHelpers.UsersProfilesCollector
{
    /// <summary>
    /// Reads the user profiles Windows keeps under ProfileList, leaving out the service accounts.
    /// </summary>
    public class UsersProfilesCollector : IUsersProfilesCollector
    {
        private const string ProfileListSubKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\ProfileList";

        // Local system, local service and network service.
        private static readonly string[] ServiceAccountSids = { "S-1-5-18", "S-1-5-19", "S-1-5-20" };

        /// <summary>
        /// Empty on failure.
        /// </summary>
        public ICollection<UserProfileInfo> Collect()
        {
            var profiles = new List<UserProfileInfo>();
            try
            {
                // Registry64 reads the 64-bit view whatever the bitness of the process.
                using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                using (var profileListKey = baseKey.OpenSubKey(ProfileListSubKey))
                {
                    // A missing key is not an error; the empty list is returned.
                    if (profileListKey == null)
                    {
                        return profiles;
                    }

                    // Each subkey is named by the profile owner's SID.
                    foreach (var sid in profileListKey.GetSubKeyNames())
                    {
                        // Array.IndexOf uses exact, case-sensitive string equality, so only an
                        // exact match is skipped.
                        if (Array.IndexOf(ServiceAccountSids, sid) >= 0)
                        {
                            continue;
                        }

                        profiles.Add(new UserProfileInfo { Sid = sid });
                    }
                }
            }
            catch (Exception e)
            {
                // Profiles already added before the exception are still returned.
                Logger.Exception(e, "Something went wrong while collecting user profiles.");
            }

            return profiles;
        }
    }
}
