namespace RaldeRex {
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class MSG_Language {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal MSG_Language() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RaldeRex.MSG_Language", typeof(MSG_Language).Assembly);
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

        internal static string MSG_Number {
            get {
                return ResourceManager.GetString("MSG_Number", resourceCulture);
            }
        }

        internal static string MSG_Text_I {
            get {
                return ResourceManager.GetString("MSG_Text_I", resourceCulture);
            }
        }

        internal static string BExport {
            get {
                return ResourceManager.GetString("BExport", resourceCulture);
            }
        }

        internal static string BImport {
            get {
                return ResourceManager.GetString("BImport", resourceCulture);
            }
        }

        internal static string BDelPicture {
            get {
                return ResourceManager.GetString("BDelPicture", resourceCulture);
            }
        }
    }
}
