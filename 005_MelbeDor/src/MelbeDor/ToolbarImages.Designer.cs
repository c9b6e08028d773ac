namespace MelbeDor {
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   The PLC editor's cursors (cur0 .. cur12, .cur files as bytes).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ToolbarImages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal ToolbarImages() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MelbeDor.ToolbarImages", typeof(ToolbarImages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
    }
}
