/*
 * P/Invoke declarations for adding members to a local group and for listing its members through
 * netapi32.dll. The CharSet.Unicode imports marshal their strings as UTF-16.
 */
using System;
using System.Runtime.InteropServices;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.LocalUsersAndGroupsHelpers.GroupsHelpers.PerfLogGroupMemberAdder
{
    /// <summary>
    /// netapi32.dll declarations for local group membership.
    /// </summary>
    internal static class NetApi32NativeMethods
    {
        public const int NERR_Success = 0;
        /// <summary>
        /// NetLocalGroupAddMembers returns this when the account is already a member, so a caller
        /// can count it as done.
        /// </summary>
        public const int ERROR_MEMBER_IN_ALIAS = 1378;
        /// <summary>
        /// Passed as preferredMaxLength so the API allocates a buffer big enough for all entries at
        /// once.
        /// </summary>
        public const int MAX_PREFERRED_LENGTH = -1;

        /// <summary>
        /// LOCALGROUP_MEMBERS_INFO_0: a pointer to the member's binary SID.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct LocalGroupMembersInfo0
        {
            public IntPtr Sid;
        }

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        public static extern int NetLocalGroupAddMembers(string serverName, string groupName, int level,
            LocalGroupMembersInfo0[] members, int totalEntries);

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        public static extern int NetLocalGroupGetMembers(string serverName, string localGroupName, int level,
            out IntPtr buffer, int preferredMaxLength, out int entriesRead, out int totalEntries, ref IntPtr resumeHandle);

        /// <summary>
        /// Frees the buffer returned by NetLocalGroupGetMembers; each successful read needs this
        /// call.
        /// </summary>
        [DllImport("netapi32.dll")]
        public static extern int NetApiBufferFree(IntPtr buffer);
    }
}
