/*
 * Reads command-line switches into static fields and then applies them. It can change a local
 * account's password-expiry flag. For a directory and user, it grants the user full control,
 * shares the folder if no share points at it yet, and adds the user to the share's permissions.
 * Main must run LookupArgs first, because RefreshShareStatus reads only these fields. The process
 * returns 0 on success and 1 when an exception reaches RefreshShareStatus.
 */
using System;

namespace VellaNex
{
    class Program
    {
        /// <summary>
        /// Null means the switch was absent or unparsable, so the password-expiry step is skipped
        /// entirely rather than defaulting to false.
        /// </summary>
        static bool? PassExp = null;
        static string UserName = null;
        static string ShareDirPath = null;
        static string ShareName = null;
        static string Domain = Environment.MachineName;
        static bool PrintEnable = false;

        /// <summary>
        /// Matched against a lowercased copy of each argument, so these prefixes must stay
        /// lowercase.
        /// </summary>
        const string argPassExp = "/passexp:";
        const string argUser = "/user:";
        const string argShare = "/share:";
        const string argDirPath = "/dirpath:";
        const string argPrintEn = "/print";

        [STAThread]
        public static int Main(string[] iArgs)
        {
            LookupArgs(iArgs);
            return RefreshShareStatus();
        }

        private static void LookupArgs(string[] iArgs)
        {
            for (int i = 0; i < iArgs.Length; i++)
            {
                string arg = iArgs[i];
                // An exception while handling one argument skips only that argument; the loop
                // continues with the next.
                try
                {
                    // Matching uses the lowercased copy, while values are cut from the original
                    // arg so their case is kept.
                    string argLower = arg.ToLower();
                    if (arg.StartsWith("\""))
                    {
                        arg = arg.Remove(0, 1);
                    }
                    if (argLower.StartsWith(argUser))
                    {
                        // The first occurrence wins; later duplicates of the same switch are
                        // ignored.
                        if (UserName == null)
                        {
                            UserName = arg.Remove(0, argUser.Length);
                            if (UserName.StartsWith("\""))
                            {
                                UserName = UserName.Remove(0, 1);
                            }
                            if (UserName.EndsWith("\""))
                            {
                                UserName = UserName.Remove(UserName.Length - 1, 1);
                            }
                        }
                    }
                    else if (argLower.StartsWith(argShare))
                    {
                        if (ShareName == null)
                        {
                            ShareName = arg.Remove(0, argShare.Length);
                            if (ShareName.StartsWith("\""))
                            {
                                ShareName = ShareName.Remove(0, 1);
                            }
                            if (ShareName.EndsWith("\""))
                            {
                                ShareName = ShareName.Remove(ShareName.Length - 1, 1);
                            }
                        }
                    }
                    else if (argLower.StartsWith(argDirPath))
                    {
                        if (ShareDirPath == null)
                        {
                            ShareDirPath = arg.Remove(0, argDirPath.Length);
                            if (ShareDirPath.StartsWith("\""))
                            {
                                ShareDirPath = ShareDirPath.Remove(0, 1);
                            }
                            if (ShareDirPath.EndsWith("\""))
                            {
                                ShareDirPath = ShareDirPath.Remove(ShareDirPath.Length - 1, 1);
                            }
                            // Removes a stray inner quote. For example, C:\NC"\ has its quote at
                            // index 5, so Remove(5, 1) gives C:\NC\, and the trailing backslash is
                            // then dropped below.
                            int quoteIndex = ShareDirPath.LastIndexOf('\"');
                            if (quoteIndex > 0)
                            {
                                ShareDirPath = ShareDirPath.Remove(quoteIndex, ShareDirPath.Length - 1 - quoteIndex);
                            }
                            if (ShareDirPath.EndsWith("\\"))
                            {
                                ShareDirPath = ShareDirPath.Remove(ShareDirPath.Length - 1, 1);
                            }
                            // Collapses doubled separators in one pass, so C:\\NC becomes C:\NC.
                            ShareDirPath = ShareDirPath.Replace("\\\\", "\\");
                        }
                    }
                    else if (argLower.StartsWith(argPassExp))
                    {
                        if (PassExp == null)
                        {
                            bool iPassExp;
                            // bool.TryParse accepts only true or false; any other text leaves
                            // PassExp null.
                            if (bool.TryParse(argLower.Remove(0, argPassExp.Length), out iPassExp))
                            {
                                PassExp = iPassExp;
                            }
                        }
                    }
                    else if (argLower.Equals(argPrintEn))
                    {
                        PrintEnable = true;
                    }
                }
                catch
                {

                }
            }

        }
        private static void Msg(string iMsg)
        {
            // Status text is shown only with /print; the banner and errors bypass this.
            if (PrintEnable)
            {
                Console.WriteLine(iMsg);
            }
        }

        private static int RefreshShareStatus()
        {
            try
            {
                if ((PassExp != null) || (ShareDirPath != null))
                {
                    Console.WriteLine("Network sharing setup in progress...");
                }
                if (PassExp != null)
                {
                    // With no /user: switch, UserName is null and SetPasswordExpire applies the
                    // value to every local account, returning false.
                    if (SharingHelper.SetPasswordExpire(UserName, PassExp.Value))
                    {
                        Msg("Usr:\"" + UserName + "\" pass expire:" + PassExp.Value.ToString());
                    }
                    else
                    {
                        Msg("Usr:\"" + UserName + "\" pass expire set failed.");
                    }
                }

                if (ShareDirPath != null)
                {
                    System.Security.AccessControl.FileSystemRights eRights;
                    bool bAlreadyExist = false;
                    // Without /user:, /dirpath: only prints the banner.
                    if (UserName != null)
                    {
                        // Returns false when the directory does not exist or has no Allow rule
                        // whose identity equals UserName.
                        bAlreadyExist = SharingHelper.CheckUserExist(ShareDirPath, UserName, out eRights);
                        if (bAlreadyExist)
                        {
                            Msg("Dir:\"" + ShareDirPath + " Usr:\"" + UserName + "\" Rights:" + eRights);
                        }
                        else
                        {
                            // The directory must already exist: Directory.GetAccessControl throws
                            // otherwise, and the run ends with exit code 1.
                            SharingHelper.AddDirectorySecurity(ShareDirPath, UserName, System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.AccessControlType.Allow);
                        }


                        string sUnc;
                        string sSharedName;
                        // True only when exactly one share has this path; sSharedName then
                        // receives that share's name.
                        bAlreadyExist = SharingHelper.TryGetLocalFromUncDirectory(ShareDirPath, out sUnc, out sSharedName);
                        if (!bAlreadyExist)
                        {
                            string msg;
                            sSharedName = ShareName;
                            // ShareFolder creates the directory if needed and shares it with at
                            // most 5 connections. Its result decides whether share permissions are
                            // added; its message is discarded.
                            bAlreadyExist = SharingHelper.ShareFolder(ShareDirPath, ShareName, Environment.MachineName, UserName, "NC programs share", out msg);
                        }
                        if (bAlreadyExist)
                        {
                            // Uses the name found for an existing share, or ShareName from the
                            // command line for a newly created one.
                            SharingHelper.AddPermissions(sSharedName, Environment.MachineName, UserName, ShareDirPath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors always go to standard error, whatever /print says.
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
            return 0;
        }
    }




}
