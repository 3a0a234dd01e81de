/*
 * Makes sure every profile SID returned by the injected collector is a member of the local group
 * named by a fixed SID. Both public methods run on a thread-pool task and first turn the SID into
 * the group's local name, because the NetApi32 calls take a name. They then read the group's
 * members as SID strings and compare them with the profile SIDs. AddAllUsersAsync adds only the
 * missing profiles, one native call each, and counts an "already a member" status as success. Any
 * exception is logged and turns the result into false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading.Tasks;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.LocalUsersAndGroupsHelpers.UsersHelpers.UsersProfilesCollector;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.LocalUsersAndGroupsHelpers.GroupsHelpers.PerfLogGroupMemberAdder
{
    /// <summary>
    /// Keeps every user with a profile on this machine in the local performance-log group, found by
    /// its well-known SID because the group's name is localised.
    /// </summary>
    public class PerfLogGroupMembersManager : IPerfLogGroupMembersManager
    {
        /// <summary>
        /// Never passed to NetApi32 itself; GetGroupName translates it to a name on every call.
        /// </summary>
        private const string PerfLogUsersGroupSid = "S-1-5-32-559";

        private readonly IUsersProfilesCollector _usersProfilesCollector;

        public PerfLogGroupMembersManager(IUsersProfilesCollector usersProfilesCollector)
        {
            _usersProfilesCollector = usersProfilesCollector;
        }

        /// <summary>
        /// True when every user is a member afterwards; one failed user does not stop the others.
        /// </summary>
        public Task<bool> AddAllUsersAsync()
        {
            return Task.Run(() =>
            {
                try
                {
                    var groupName = GetGroupName();
                    // Read once before the loop and compared case-insensitively, so a profile SID
                    // that differs only in letter case still counts as present.
                    var members = GetMemberSids(groupName);
                    var allAdded = true;

                    // With no missing profiles the loop does not run and the method returns true.
                    foreach (var profile in _usersProfilesCollector.Collect().Where(p => !members.Contains(p.Sid)))
                    {
                        // A malformed SID string makes the constructor throw, which ends the whole
                        // loop through the catch, unlike a bad status, which only marks this user.
                        var status = AddMember(groupName, new SecurityIdentifier(profile.Sid));
                        // ERROR_MEMBER_IN_ALIAS also covers a user who joined after the member
                        // list was read.
                        if (status == NetApi32NativeMethods.NERR_Success || status == NetApi32NativeMethods.ERROR_MEMBER_IN_ALIAS)
                        {
                            Logger.Message($"User {profile.Sid} is in the group {groupName}.");
                        }
                        else
                        {
                            // The loop goes on, so later users are still added even though the
                            // result will be false.
                            allAdded = false;
                            Logger.Error($"Adding user {profile.Sid} to the group {groupName} failed with code {status}.");
                        }
                    }

                    return allAdded;
                }
                catch (Exception e)
                {
                    Logger.Exception(e, "Something went wrong while adding users to the performance log users group.");
                }

                // Reached only after an exception.
                return false;
            });
        }

        public Task<bool> AreAllUsersInGroupAsync()
        {
            return Task.Run(() =>
            {
                try
                {
                    var members = GetMemberSids(GetGroupName());
                    // All is true on an empty collection, so a machine with no collected profiles
                    // counts as fully in the group.
                    return _usersProfilesCollector.Collect().All(p => members.Contains(p.Sid));
                }
                catch (Exception e)
                {
                    Logger.Exception(e, "Something went wrong while checking the members of the performance log users group.");
                }

                return false;
            });
        }

        /// <summary>
        /// The group's name in this system's language, without the BUILTIN\ prefix.
        /// </summary>
        private static string GetGroupName()
        {
            // Translate throws when the SID cannot be mapped; both callers catch this and return
            // false.
            var account = new SecurityIdentifier(PerfLogUsersGroupSid).Translate(typeof(NTAccount)).Value;
            // For "BUILTIN\Name" this keeps "Name"; with no backslash IndexOf gives -1, so the
            // start is 0 and the whole string is kept.
            return account.Substring(account.IndexOf('\\') + 1);
        }

        private static HashSet<string> GetMemberSids(string groupName)
        {
            var resumeHandle = IntPtr.Zero;
            // A null server means the local machine; level 0 returns entries that hold only a
            // member SID pointer, and the total count is discarded.
            var status = NetApi32NativeMethods.NetLocalGroupGetMembers(null, groupName, 0, out var buffer,
                NetApi32NativeMethods.MAX_PREFERRED_LENGTH, out var entriesRead, out _, ref resumeHandle);
            try
            {
                // The throw still passes through the finally, so the buffer is freed on failure
                // too.
                if (status != NetApi32NativeMethods.NERR_Success)
                {
                    throw new Win32Exception(status);
                }

                var sids = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                // Entries lie one after another: if the struct were 8 bytes, entry 2 would start
                // 16 bytes into the buffer.
                var entrySize = Marshal.SizeOf<NetApi32NativeMethods.LocalGroupMembersInfo0>();
                for (var i = 0; i < entriesRead; i++)
                {
                    var entry = Marshal.PtrToStructure<NetApi32NativeMethods.LocalGroupMembersInfo0>(buffer + i * entrySize);
                    // The SIDs become strings here, before the finally frees the native memory
                    // they point into.
                    sids.Add(new SecurityIdentifier(entry.Sid).Value);
                }

                return sids;
            }
            finally
            {
                // The buffer may never have been set when the call failed, so it is freed only if
                // non-zero.
                if (buffer != IntPtr.Zero)
                {
                    NetApi32NativeMethods.NetApiBufferFree(buffer);
                }
            }
        }

        private static int AddMember(string groupName, SecurityIdentifier sid)
        {
            // GetBinaryForm fills the array from index 0, so the array must be exactly
            // BinaryLength bytes.
            var binarySid = new byte[sid.BinaryLength];
            sid.GetBinaryForm(binarySid, 0);

            // The SID bytes stay pinned while the call reads them.
            var handle = GCHandle.Alloc(binarySid, GCHandleType.Pinned);
            try
            {
                var members = new[] { new NetApi32NativeMethods.LocalGroupMembersInfo0 { Sid = handle.AddrOfPinnedObject() } };
                // One member per call; the raw status is returned for the caller to judge.
                return NetApi32NativeMethods.NetLocalGroupAddMembers(null, groupName, 0, members, members.Length);
            }
            finally
            {
                handle.Free();
            }
        }
    }
}
