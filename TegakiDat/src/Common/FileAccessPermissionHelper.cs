/*
 * Decides whether the current Windows user may write a file by reading the file's access rules and
 * picking the first rule that applies to the user or one of the user's groups.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Common
{
    public static class FileAccessPermissionHelper
    {
        public static bool IsGotWriteAccessPermission(string path)
        {
            var rule = GetCurrentAccessRule(path);
            // The single matched rule must allow, not deny, every bit of FileSystemRights.Write.
            // With no matching rule the result is false.
            return (rule != null && rule.AccessControlType == AccessControlType.Allow && ((rule.FileSystemRights & FileSystemRights.Write) == FileSystemRights.Write));
        }

        public static FileSystemAccessRule GetCurrentAccessRule(string path)
        {
            // Both explicit and inherited rules are read, with identities given as SIDs so they
            // compare directly with the token's SIDs.
            var rules = File.GetAccessControl(path)
                        .GetAccessRules(true, true, typeof(SecurityIdentifier))
                        .OfType<FileSystemAccessRule>();

            var identity = WindowsIdentity.GetCurrent();
            var sids = new[] { identity.User }.Concat(identity.Groups);
            // Rules are checked in ACL order, so only the first match counts and any later allow
            // or deny rule is ignored. The result is null when nothing matches.
            return rules.FirstOrDefault(rule => sids.Contains(rule.IdentityReference));
        }
    }
}
