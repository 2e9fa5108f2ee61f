using System;
using System.Security.Principal;
using System.IO;
using System.Security.AccessControl;

namespace Exam_Center
{
    /// <summary>
    /// Decides from a file's or directory's ACL whether the current Windows user holds the
    /// requested rights.
    /// </summary>
    public class CurrentUserSecurity
{
    WindowsIdentity _currentUser;
    WindowsPrincipal _currentPrincipal;
    // Constructor.
    public CurrentUserSecurity()
    {
        _currentUser = WindowsIdentity.GetCurrent();
        // The principal is used for group-membership checks against rule SIDs.
        _currentPrincipal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
    }
    // Methods.
    public bool HasAccess(DirectoryInfo directory, FileSystemRights right)
    {
        // Get the collection of authorization rules that apply to the directory.
        AuthorizationRuleCollection acl = directory.GetAccessControl().GetAccessRules(true, true, typeof(SecurityIdentifier));
        return HasFileOrDirectoryAccess(right, acl);
    }
    public bool HasAccess(FileInfo file, FileSystemRights right)
    {
        // Get the collection of authorization rules that apply to the file.
        AuthorizationRuleCollection acl = file.GetAccessControl().GetAccessRules(true, true, typeof(SecurityIdentifier));
        return HasFileOrDirectoryAccess(right, acl);
    }

    /// <summary>
    /// Precedence is explicit deny, then explicit allow, then inherited allow unless an inherited
    /// deny exists. If no rule matches, the result is false.
    /// </summary>
    private bool HasFileOrDirectoryAccess(FileSystemRights right, AuthorizationRuleCollection acl)
    {
        bool allow = false;
        bool inheritedAllow = false;
        bool inheritedDeny = false;
            for (int i = 0; i < acl.Count; i++)
            {
                // The rules were requested with SecurityIdentifier, so the SID cast below holds
                // for every entry.
                var currentRule = (FileSystemAccessRule)acl[i];

            // If the current rule applies to the current user.
            if (_currentUser.User.Equals(currentRule.IdentityReference) || _currentPrincipal.IsInRole((SecurityIdentifier)currentRule.IdentityReference))
            {
                if (currentRule.AccessControlType.Equals(AccessControlType.Deny))
                {
                    // A deny counts if it covers any requested bit, so a deny of Write alone
                    // blocks a Read|Write request.
                    if ((currentRule.FileSystemRights & right) != 0)
                    {
                        if (currentRule.IsInherited)
                        {
                            inheritedDeny = true;
                        }
                        else
                        { // Non inherited "deny" takes overall precedence.
                            return false;
                        }
                    }
                }
                else if (currentRule.AccessControlType.Equals(AccessControlType.Allow))
                {
                    if ((currentRule.FileSystemRights & right) == right)
                    {
                        if (currentRule.IsInherited)
                        {
                            inheritedAllow = true;
                        }
                        else
                        {
                            allow = true;
                        }
                    }
                }
            }
        }

            if (allow)
            { // Non inherited "allow" takes precedence over inherited rules.
                return true;
            }
            // An inherited deny overrides an inherited allow wherever each appears in the list.
            return inheritedAllow && !inheritedDeny;
        }
    }
}
