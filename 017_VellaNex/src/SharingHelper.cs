using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Management;
using System.Globalization;
using System.Diagnostics;

namespace VellaNex
{
    /// <summary>
    /// WMI and file ACL helpers for local accounts, directories and SMB shares on this machine.
    /// </summary>
    public static class SharingHelper
    {
        /// <summary>
        /// The method returns if the password of the user can expire.
        /// </summary>
        public static bool GetPasswordExpire(string iUserName, out bool oExpire)
        {
            SelectQuery accountQuery = new SelectQuery("Win32_UserAccount", "Domain='" + Environment.MachineName + "'");
            try
            {
                ManagementObjectSearcher search = new ManagementObjectSearcher(accountQuery);
                foreach (ManagementObject account in search.Get())
                {
                    // The name comparison is exact and case-sensitive, so a differently cased user
                    // name is not found.
                    if (account["Name"].ToString() == iUserName)
                    {
                        object o = account["PasswordExpires"];
                        if (o != null)
                        {
                            oExpire = Convert.ToBoolean(o);
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            oExpire = true;
            return false;
        }
        /// <summary>
        /// The method sets if the password of the user should expire. Pass iUserName = null
        /// to apply the value to every local account.
        /// </summary>
        public static bool SetPasswordExpire(string iUserName, bool iNewValue)
        {
            // Only accounts whose domain is the machine name are searched, so only local accounts
            // are affected.
            SelectQuery accountQuery = new SelectQuery("Win32_UserAccount", "Domain='" + Environment.MachineName + "'");
            try
            {
                ManagementObjectSearcher search = new ManagementObjectSearcher(accountQuery);
                foreach (ManagementObject account in search.Get())
                {
                    string sName = account["Name"].ToString();
                    if (iUserName == null || sName == iUserName)
                    {
                        account.SetPropertyValue("PasswordExpires", iNewValue);
                        // Put writes the change back; without it the property is only set on the
                        // local copy.
                        account.Put();
                        // For one user the change is read back and compared, so the result means
                        // the stored value really matches.
                        if (iUserName != null)
                        {
                            bool bExpire = true;
                            if (GetPasswordExpire(iUserName, out bExpire))
                            {
                                return bExpire == iNewValue;
                            }
                            // Reached when the read-back finds no value; the write may still have
                            // happened.
                            return false;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Also returned after changing every account when iUserName is null, and when the
            // named user is not found.
            return false;
        }

        /// <summary>
        /// The method shares folder with "Everyone" permissions.
        /// </summary>
        public static bool ShareFolder(string FolderPath, string ShareName, string iDomain, string iUserName, string Description, out string msg)
        {
            msg = String.Empty;
            try
            {
                // Creates the folder first, since Win32_Share.Create needs an existing path; an
                // existing folder is left as it is.
                System.IO.Directory.CreateDirectory(FolderPath);
                ManagementClass shareClass = new System.Management.ManagementClass("Win32_Share");
                ManagementBaseObject parameters = shareClass.GetMethodParameters("Create");
                parameters["Description"] = Description;
                parameters["Name"] = ShareName;
                parameters["Path"] = FolderPath;
                // Type 0 requests a disk drive share.
                parameters["Type"] = 0;
                // At most five users can connect to the share at once.
                parameters["MaximumAllowed"] = 5;
                // A null Access leaves the share descriptor to the system default, which gives the
                // Everyone access that AddPermissions later replaces.
                parameters["Access"] = null;
                parameters["Password"] = null;

                ManagementBaseObject output = shareClass.InvokeMethod("Create", parameters, null);

                // Any nonzero WMI return code counts as failure; msg then holds the exception
                // message, not the code.
                if ((UInt32)output.Properties["ReturnValue"].Value != 0)
                {
                    msg = "There is a problem while sharing the directory.";
                    throw new Exception("There is a problem while sharing the directory.");
                }
                msg = "Share Folder has been created with the name :" + ShareName;                
                return true;
            }
            catch (Exception ex)
            {
                msg = ex.Message.ToString();
            }
            return false;
        }

        /// <summary>
        /// The method Checks if the username has been given access to the directory.
        /// </summary>
        public static bool CheckUserExist(string iDirPath, string iUserName, out FileSystemRights oRights)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(iDirPath);
            if (directoryInfo.Exists)
            {
                DirectorySecurity ds = directoryInfo.GetAccessControl();
                List<FileSystemAccessRule> lux = new List<FileSystemAccessRule>();

                foreach (FileSystemAccessRule rule in ds.GetAccessRules(true, true, typeof(NTAccount)))
                {
                    lux.Add(rule);
                    if (rule.AccessControlType == AccessControlType.Allow)
                    {
                        if (iUserName == rule.IdentityReference.Value)
                        {
                            oRights = rule.FileSystemRights;
                            return true;
                        }
                    }
                }
            }
            // A missing directory is reported the same way as a user without an Allow entry.
            oRights = 0;
            return false;
        }

        /// <summary>
        /// Method to Add Users.
        /// </summary>
        public static void AddDirectorySecurity(string iDirName, string account, FileSystemRights rights, AccessControlType controlType)
        {
            DirectorySecurity dirSecurity = Directory.GetAccessControl(iDirName);
            // Turning protection off lets the folder keep inheriting from its parent, so the new
            // rule is added to inherited entries rather than replacing them.
            dirSecurity.SetAccessRuleProtection(false, true);
            // Container and object inherit flags let the rule reach every subfolder and file
            // below.
            dirSecurity.AddAccessRule(new FileSystemAccessRule(account, rights, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, controlType));

            Directory.SetAccessControl(iDirName, dirSecurity);
        }

        /// <summary>
        /// The method which sets the permissions for a network shared folder.
        /// </summary>        
        public static void SetPermissions(string srcPath, string destPath)
        {
            // Looks up the share of srcPath and grants the current Windows user access to it
            // through AddPermissions.
            string localPath;
            string sharedName = string.Empty;
            // get the local path
            if (SharingHelper.TryGetLocalFromUncDirectory(srcPath, out localPath, out sharedName))
            {
                // get shared folder name from the local path, since we need to find this later
                sharedName = Path.GetFileName(localPath);
                if (!Directory.Exists(destPath))
                {
                    Directory.CreateDirectory(destPath);
                }
                // get the user name and domain
                string userName = Environment.UserName;
                string domain = Environment.UserDomainName;
                AddPermissions(sharedName, domain, userName, destPath);
            }
        }

        /// <summary>
        /// Removes a share from the machine. Only relevant to be called
        /// with a valid shareName.
        /// </summary>
        private static uint RemoveShare(string shareName)
        {
            try
            {
                using (ManagementObject share = new ManagementObject(@"root\cimv2", "Win32_Share.Name='" + EscapeWql(shareName) + "'", null))
                {
                    // Any failure, such as a share that does not exist, is reported as 1 instead
                    // of a thrown exception.
                    return (uint)share.InvokeMethod("delete", null, null).Properties["ReturnValue"].Value;
                }
            }
            catch (Exception)
            {
                return 1;
            }
        }

        /// <summary>
        /// Function to add user with specific open/close permissions to shared folder
        /// </summary>
        public static void AddPermissions(string sharedFolderName, string domain, string userName, string destPath)
        {
            // Changes the share-level DACL only; NTFS rights on the folder are handled by
            // AddDirectorySecurity.
            ManagementObject shareSecuritySetting = GetSharedFolderObject(sharedFolderName);
            if (shareSecuritySetting == null)
            {
                Trace.WriteLine("The shared folder with given name does not exist");
                return;
            }

            ManagementBaseObject sharedFolderSecurityDescriptor = shareSecuritySetting.InvokeMethod("GetSecurityDescriptor", null, null);
            if (sharedFolderSecurityDescriptor == null)
            {
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Error extracting security descriptor of the shared path {0}.", sharedFolderName));
                return;
            }

            // A nonzero GetSecurityDescriptor code leaves the share unchanged.
            int returnValue = Convert.ToInt32(sharedFolderSecurityDescriptor.Properties["ReturnValue"].Value);
            if (returnValue != 0)
            {
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Error extracting security descriptor of the shared path {0}. Error Code{1}.", sharedFolderName, returnValue.ToString()));
                return;
            }

            ManagementBaseObject existingSecurityDescriptor = sharedFolderSecurityDescriptor.Properties["Descriptor"].Value as ManagementBaseObject;

            // new Share permissions are added at the end of the Discretionary Access List, so save the current index 
            int newPermissionsIndex = 0;

            // get the discretionary ACL array
            ManagementBaseObject[] discretionaryAclArray = existingSecurityDescriptor.Properties["DACL"].Value as ManagementBaseObject[];
            // With no DACL the new one holds only the user's entry at index 0.
            if (discretionaryAclArray == null)
            {
                // Not very likely.
                discretionaryAclArray = new ManagementBaseObject[1];
            }
            else
            {
                #region Remove Everyone access from the shared folder
                try
                {
                    // remove the everyone permissions
                    int indexSid = -1;
                    // Only the first entry whose trustee is named Everyone is removed, and only
                    // when a user will take its place.
                    for (int iPermission = 0; iPermission < discretionaryAclArray.Length; iPermission++)
                    {
                        // extract the existing trustee object from the existing discretionary ACL array
                        ManagementBaseObject existingTrusteeObject = discretionaryAclArray[iPermission].Properties["Trustee"].Value as ManagementBaseObject;

                        if (existingTrusteeObject != null)
                        {
                            // extract the name of the existing user
                            string existingTrusteeName = existingTrusteeObject.Properties["Name"].Value as string;
                            if (existingTrusteeName != null)
                            {
                                // The trustee name is compared literally, so this only matches
                                // where the account is named exactly Everyone.
                                if (existingTrusteeName == "Everyone")
                                {
                                    indexSid = iPermission;
                                    break;
                                }
                            }
                        }
                    }
                    if (indexSid >= 0 && userName != null)
                    {
                        // remove the the existing trustee permission from discreationary Acl array
                        List<ManagementBaseObject> tmpDaclArray = discretionaryAclArray.ToList();
                        tmpDaclArray.RemoveAt(indexSid);
                        discretionaryAclArray = tmpDaclArray.ToArray();
                    }
                }
                catch (Exception)
                {
                }
                #endregion

                // save the current length of existing discretionary Acl
                newPermissionsIndex = discretionaryAclArray.Length;

                // resize the array to have room for the new share permission
                Array.Resize<ManagementBaseObject>(ref discretionaryAclArray, discretionaryAclArray.Length + 1);
            }

            // Throws a NullReferenceException when the account is not found; nothing has been
            // written yet at that point.
            ManagementObject userAccountObject = GetUserAccountObject(domain, userName);
            ManagementObject securityIdentifierOfUser = new ManagementObject(string.Format("Win32_SID.SID='{0}'", (string)userAccountObject.Properties["SID"].Value));
            securityIdentifierOfUser.Get();

            // create the new trustee object using the user account object
            ManagementObject newTrustee = SharingHelper.CreateTrustee(domain, userName, securityIdentifierOfUser);

            // create an Access Control Entry with the above trustee
            ManagementObject userAce = SharingHelper.CreateAccessControlEntry(newTrustee, false);

            // Save the new security permissions for the Share folder at the new index in the array
            discretionaryAclArray[newPermissionsIndex] = userAce;

            // Set the DACL property of the share folder with the new DACL array containing new/old permissions
            existingSecurityDescriptor.Properties["DACL"].Value = discretionaryAclArray;

            ManagementBaseObject setSecurityDescriptor = shareSecuritySetting.GetMethodParameters("SetSecurityDescriptor");

            // save the new value to the set security descriptor method's parameter
            setSecurityDescriptor["Descriptor"] = existingSecurityDescriptor;

            // save the new security descriptor
            ManagementBaseObject setResult = shareSecuritySetting.InvokeMethod("SetSecurityDescriptor", setSecurityDescriptor, null);
            int setReturnValue = setResult == null ? -1 : Convert.ToInt32(setResult.Properties["ReturnValue"].Value);
            if (setReturnValue != 0)
            {
                throw new Exception(string.Format(CultureInfo.InvariantCulture, "Error setting security descriptor of the shared path {0}. Error Code{1}.", sharedFolderName, setReturnValue.ToString()));
            }
        }


        /// <summary>
        /// Method to find the share name and the UNC path of a shared local directory.
        /// </summary>
        public static bool TryGetLocalFromUncDirectory(string local, out string unc, out string sharedName)
        {
            unc = string.Empty;
            sharedName = string.Empty;

            // first test if input parameter is valid
            if (string.IsNullOrEmpty(local))
            {
                // Empty input is rejected with this exception as well, not only null.
                throw new ArgumentNullException("local");
            }

            // Check for trailing back slashes
            if (local.EndsWith(@"\"))
            {
                local = local.Remove(local.Length - 1, 1);
            }

            // WMI queries
            ManagementObjectSearcher objSearcher = new ManagementObjectSearcher(@"SELECT Name FROM Win32_share WHERE path ='" + EscapeWql(local) + "'");

            // Only an exact single match counts; a folder shared under several names is treated as
            // not shared.
            if (objSearcher.Get().Count == 1)
            {
                foreach (ManagementObject share in objSearcher.Get())
                {
                    sharedName = share["Name"] as string;
                    unc = @"\\" + System.Environment.MachineName + @"\" + sharedName;
                    return true;
                }
            }
            return false;
        }

        ///////////////////////////////////////////////////////////////////////
        // The private WMI methods used by the methods above
        ///////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Escapes a value for use inside a quoted WQL string.
        /// </summary>
        private static string EscapeWql(string value)
        {
            if (value == null)
            {
                return null;
            }
            // Backslashes must be escaped before quotes, or the backslash added for a quote would
            // be doubled too. For example C:\a'b becomes C:\\a\'b.
            return value.Replace(@"\", @"\\").Replace("'", @"\'");
        }

        /// <summary>
        /// Method to get Shared folder Object from shared path name
        /// </summary>        
        private static ManagementObject GetSharedFolderObject(string sharedFolderName)
        {
            ManagementObject shareSecuritySetting = null;

            if (sharedFolderName.EndsWith(@"\"))
            {
                sharedFolderName = sharedFolderName.Remove(sharedFolderName.Length - 1, 1);
            }
            ManagementObjectSearcher objSearcher = new ManagementObjectSearcher("Select * from Win32_LogicalShareSecuritySetting where Name = '" + EscapeWql(sharedFolderName) + "'");

            ManagementObjectCollection colSMBShare = objSearcher.Get();

            // The first match is used; with none, null tells the caller that no share has this
            // name.
            if (colSMBShare.Count > 0)
            {
                foreach (ManagementBaseObject mbo in colSMBShare)
                {
                    shareSecuritySetting = (ManagementObject)mbo;
                    break;
                }
            }

            return shareSecuritySetting;
        }

        /// <summary>
        /// Method to Get user account object from domain and account name
        /// </summary>
        private static ManagementObject GetUserAccountObject(string domain, string alias)
        {
            ManagementObject userAccountObject = null;
            // Returns null when no account matches the name and domain.
            ManagementObjectSearcher objSearcher = new ManagementObjectSearcher(string.Format("select * from Win32_Account where Name = '{0}' and Domain='{1}'", EscapeWql(alias), EscapeWql(domain)));

            ManagementObjectCollection colSMBShare = objSearcher.Get();

            if (colSMBShare.Count > 0)
            {
                foreach (ManagementBaseObject mbo in colSMBShare)
                {
                    userAccountObject = (ManagementObject)mbo;
                    break;
                }
            }

            return userAccountObject;
        }

        /// <summary>
        /// Method to Get Account security identifier SID
        /// </summary>        
        private static ManagementObject GetAccountSecurityIdentifier(ManagementBaseObject userAccountObject)
        {
            ManagementObject securityIdentifierOfUser = new ManagementObject(string.Format("Win32_SID.SID='{0}'", (string)userAccountObject.Properties["SID"].Value));
            securityIdentifierOfUser.Get();
            return securityIdentifierOfUser;
        }

        /// <summary>
        /// Create a trustee to an existing user
        /// </summary>        
        private static ManagementObject CreateTrustee(string domain, string userName, ManagementObject securityIdentifierOfUser)
        {
            // The trustee carries both the binary SID and its string form, taken from the
            // Win32_SID object.
            ManagementObject trustee = new ManagementClass("Win32_Trustee").CreateInstance();
            trustee.Properties["Domain"].Value = domain;
            trustee.Properties["Name"].Value = userName;
            trustee.Properties["SID"].Value = securityIdentifierOfUser.Properties["BinaryRepresentation"].Value;
            trustee.Properties["SidLength"].Value = securityIdentifierOfUser.Properties["SidLength"].Value;
            trustee.Properties["SIDString"].Value = securityIdentifierOfUser.Properties["SID"].Value;
            return trustee;
        }

        /// <summary>
        /// Create an access control entry for Win32_Trustee
        /// </summary>        
        private static ManagementObject CreateAccessControlEntry(ManagementObject trustee, bool deny)
        {
            ManagementObject result = new ManagementClass("Win32_ACE").CreateInstance();

            // Set the AccessMask to have full control on the share
            result.Properties["AccessMask"].Value = (uint)0x1f01ff;
            // No flags: the entry is not inherited and is not marked as inheritable.
            result.Properties["AceFlags"].Value = (uint)0;
            // AceType 1 is deny and 0 is allow.
            result.Properties["AceType"].Value = (uint)(deny ? 1 : 0);
            result.Properties["Trustee"].Value = trustee;
            return result;
        }


        /// <summary>
        /// Create a network share path for destination
        /// </summary>        
        public static void CreateSharedFolderWithUserPermissions(ManagementBaseObject securityDescriptor, string sharedFolderName, string destPath)
        {
            // create share path
            ManagementClass managementClass = new ManagementClass("Win32_Share");
            ManagementBaseObject inputArgs = managementClass.GetMethodParameters("Create");
            inputArgs["Description"] = "My Files Share";
            inputArgs["Name"] = sharedFolderName;
            inputArgs["Path"] = destPath;
            inputArgs["Type"] = 0;
            inputArgs["Access"] = securityDescriptor;

            // invoke the method on the ManagementClass object
            ManagementBaseObject result = managementClass.InvokeMethod("Create", inputArgs, null);

            if ((uint)result.Properties["ReturnValue"].Value != 0)
            {
                throw new Exception("Unable to share directory.");
            }
        }
    }

}
