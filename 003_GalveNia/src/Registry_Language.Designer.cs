namespace GalveNia {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Registry_Language {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Registry_Language() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GalveNia.Registry_Language", typeof(Registry_Language).Assembly);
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
        
        internal static string FullPermissions {
            get {
                return ResourceManager.GetString("FullPermissions", resourceCulture);
            }
        }
        
        internal static string MorePrmissions {
            get {
                return ResourceManager.GetString("MorePrmissions", resourceCulture);
            }
        }
        
        internal static string Notacceptcode {
            get {
                return ResourceManager.GetString("Notacceptcode", resourceCulture);
            }
        }
        
        internal static string NotPermissions {
            get {
                return ResourceManager.GetString("NotPermissions", resourceCulture);
            }
        }
        
        internal static string Permissions {
            get {
                return ResourceManager.GetString("Permissions", resourceCulture);
            }
        }
        
        internal static string Unregistredcontrol {
            get {
                return ResourceManager.GetString("Unregistredcontrol", resourceCulture);
            }
        }
    }
}
