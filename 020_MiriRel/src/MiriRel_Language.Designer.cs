namespace MiriRel {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class MiriRel_Language {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal MiriRel_Language() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MiriRel.MiriRel_Language", typeof(MiriRel_Language).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string All_logs_read {
            get {
                return ResourceManager.GetString("All_logs_read", resourceCulture);
            }
        }
        
        internal static string ErrExp {
            get {
                return ResourceManager.GetString("ErrExp", resourceCulture);
            }
        }
        
        internal static string ErrorinFiles {
            get {
                return ResourceManager.GetString("ErrorinFiles", resourceCulture);
            }
        }
        
        internal static string GroupBTN {
            get {
                return ResourceManager.GetString("GroupBTN", resourceCulture);
            }
        }
        
        internal static string GroupCH {
            get {
                return ResourceManager.GetString("GroupCH", resourceCulture);
            }
        }
        
        internal static string GroupMeas {
            get {
                return ResourceManager.GetString("GroupMeas", resourceCulture);
            }
        }
        
        internal static string GroupPLC {
            get {
                return ResourceManager.GetString("GroupPLC", resourceCulture);
            }
        }
        
        internal static string GroupSYS {
            get {
                return ResourceManager.GetString("GroupSYS", resourceCulture);
            }
        }
        
        internal static string InvalidLog {
            get {
                return ResourceManager.GetString("InvalidLog", resourceCulture);
            }
        }
        
        internal static string LogCorrupted {
            get {
                return ResourceManager.GetString("LogCorrupted", resourceCulture);
            }
        }
        
        internal static string LogCurr {
            get {
                return ResourceManager.GetString("LogCurr", resourceCulture);
            }
        }
        
        internal static string LogDateFrom {
            get {
                return ResourceManager.GetString("LogDateFrom", resourceCulture);
            }
        }
        
        internal static string LogDateTo {
            get {
                return ResourceManager.GetString("LogDateTo", resourceCulture);
            }
        }
        
        internal static string LogDateToDo {
            get {
                return ResourceManager.GetString("LogDateToDo", resourceCulture);
            }
        }
        
        internal static string LogVall {
            get {
                return ResourceManager.GetString("LogVall", resourceCulture);
            }
        }
        
        internal static string Lviewer {
            get {
                return ResourceManager.GetString("Lviewer", resourceCulture);
            }
        }
        
        internal static string MacroMessage {
            get {
                return ResourceManager.GetString("MacroMessage", resourceCulture);
            }
        }
        
        internal static string MenuJOG_MP {
            get {
                return ResourceManager.GetString("MenuJOG_MP", resourceCulture);
            }
        }
        
        internal static string MenuMonitor {
            get {
                return ResourceManager.GetString("MenuMonitor", resourceCulture);
            }
        }
        
        internal static string MenuPlayHigh {
            get {
                return ResourceManager.GetString("MenuPlayHigh", resourceCulture);
            }
        }
        
        internal static string MenuPlayLow {
            get {
                return ResourceManager.GetString("MenuPlayLow", resourceCulture);
            }
        }
        
        internal static string MenuPlayStart {
            get {
                return ResourceManager.GetString("MenuPlayStart", resourceCulture);
            }
        }
        
        internal static string MenuPlayStop {
            get {
                return ResourceManager.GetString("MenuPlayStop", resourceCulture);
            }
        }
        
        internal static string MenuShowButtons {
            get {
                return ResourceManager.GetString("MenuShowButtons", resourceCulture);
            }
        }
        
        internal static string No_Logs {
            get {
                return ResourceManager.GetString("No_Logs", resourceCulture);
            }
        }
        
        internal static string SettingDate {
            get {
                return ResourceManager.GetString("SettingDate", resourceCulture);
            }
        }
        
        internal static string Text_Log {
            get {
                return ResourceManager.GetString("Text_Log", resourceCulture);
            }
        }
    }
}
