namespace MiriRel.AllMessages {

    /// <summary>
    ///   Strongly-typed resource class of the kernel message texts (keys "Ennn"), looked up by CMessages.MessageToString.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class _1_AxisErrors {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal _1_AxisErrors() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MiriRel.AllMessages._1_AxisErrors", typeof(_1_AxisErrors).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
    }

    /// <summary>
    ///   Strongly-typed resource class of the kernel message texts (keys "Ennn"), looked up by CMessages.MessageToString.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class _2_ChannelsErrors {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal _2_ChannelsErrors() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MiriRel.AllMessages._2_ChannelsErrors", typeof(_2_ChannelsErrors).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
    }

    /// <summary>
    ///   Strongly-typed resource class of the kernel message texts (keys "Ennn"), looked up by CMessages.MessageToString.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class _3_ChannelsErrors {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal _3_ChannelsErrors() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MiriRel.AllMessages._3_ChannelsErrors", typeof(_3_ChannelsErrors).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
    }

    /// <summary>
    ///   Strongly-typed resource class of the kernel message texts (keys "Ennn"), looked up by CMessages.MessageToString.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class _7_NCButtons {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal _7_NCButtons() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MiriRel.AllMessages._7_NCButtons", typeof(_7_NCButtons).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
    }

    /// <summary>
    ///   Strongly-typed resource class of the kernel message texts (keys "Ennn"), looked up by CMessages.MessageToString.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class _8_SystemErrors {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal _8_SystemErrors() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MiriRel.AllMessages._8_SystemErrors", typeof(_8_SystemErrors).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
    }

    /// <summary>
    ///   Strongly-typed resource class of the kernel message texts (keys "Ennn"), looked up by CMessages.MessageToString.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class _9_SystemErrors {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal _9_SystemErrors() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MiriRel.AllMessages._9_SystemErrors", typeof(_9_SystemErrors).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
    }
}
