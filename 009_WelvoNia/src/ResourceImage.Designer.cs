namespace WelvoNia {
    /// <summary>
    ///   Třída prostudovaný řetězec jako výbor za vrácení řetězců lokalizované apod.
    /// </summary>
   [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
   [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
   [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ResourceImage {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ResourceImage() {
        }
        
        /// <summary>
        ///   Vrací ukládanou instanci ResourceManager třídy.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WelvoNia.ResourceImage", typeof(ResourceImage).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Používá tuto vlastnost silného typu k přepsání vlastnosti CurrentUICulture aktuálního
        ///   vlákna u všech překladů prostředků pomocí tohoto silného typu.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap change {
            get {
                object obj = ResourceManager.GetObject("change", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap change_active {
            get {
                object obj = ResourceManager.GetObject("change_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap changeCircle {
            get {
                object obj = ResourceManager.GetObject("changeCircle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap changeCircle_active {
            get {
                object obj = ResourceManager.GetObject("changeCircle_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap changeReset {
            get {
                object obj = ResourceManager.GetObject("changeReset", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap changeReset_active {
            get {
                object obj = ResourceManager.GetObject("changeReset_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hand {
            get {
                object obj = ResourceManager.GetObject("hand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hand_active {
            get {
                object obj = ResourceManager.GetObject("hand_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap handCircle {
            get {
                object obj = ResourceManager.GetObject("handCircle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap handCircle_active {
            get {
                object obj = ResourceManager.GetObject("handCircle_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap handPoints {
            get {
                object obj = ResourceManager.GetObject("handPoints", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap handPoints_active {
            get {
                object obj = ResourceManager.GetObject("handPoints_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap move {
            get {
                object obj = ResourceManager.GetObject("move", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap move_active {
            get {
                object obj = ResourceManager.GetObject("move_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OLD_change {
            get {
                object obj = ResourceManager.GetObject("OLD_change", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OLD_changeCircle {
            get {
                object obj = ResourceManager.GetObject("OLD_changeCircle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OLD_changeReset {
            get {
                object obj = ResourceManager.GetObject("OLD_changeReset", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OLD_freehand {
            get {
                object obj = ResourceManager.GetObject("OLD_freehand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OLD_hand {
            get {
                object obj = ResourceManager.GetObject("OLD_hand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OLD_handCircle {
            get {
                object obj = ResourceManager.GetObject("OLD_handCircle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OLD_handPoints {
            get {
                object obj = ResourceManager.GetObject("OLD_handPoints", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OLD_move {
            get {
                object obj = ResourceManager.GetObject("OLD_move", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OLD_selcancel {
            get {
                object obj = ResourceManager.GetObject("OLD_selcancel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OLD_selchain {
            get {
                object obj = ResourceManager.GetObject("OLD_selchain", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OLD_seldir {
            get {
                object obj = ResourceManager.GetObject("OLD_seldir", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OLD_selmulti {
            get {
                object obj = ResourceManager.GetObject("OLD_selmulti", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OLD_selnext {
            get {
                object obj = ResourceManager.GetObject("OLD_selnext", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OLD_selprev {
            get {
                object obj = ResourceManager.GetObject("OLD_selprev", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OLD_selsingle {
            get {
                object obj = ResourceManager.GetObject("OLD_selsingle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OLD_selway {
            get {
                object obj = ResourceManager.GetObject("OLD_selway", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OLD_zoom {
            get {
                object obj = ResourceManager.GetObject("OLD_zoom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap selchain {
            get {
                object obj = ResourceManager.GetObject("selchain", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap selchain_active {
            get {
                object obj = ResourceManager.GetObject("selchain_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap seldir {
            get {
                object obj = ResourceManager.GetObject("seldir", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap seldir_active {
            get {
                object obj = ResourceManager.GetObject("seldir_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap selmulti {
            get {
                object obj = ResourceManager.GetObject("selmulti", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap selmulti_active {
            get {
                object obj = ResourceManager.GetObject("selmulti_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap selnext {
            get {
                object obj = ResourceManager.GetObject("selnext", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap selnext_active {
            get {
                object obj = ResourceManager.GetObject("selnext_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap selprev {
            get {
                object obj = ResourceManager.GetObject("selprev", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap selprev_active {
            get {
                object obj = ResourceManager.GetObject("selprev_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap selway {
            get {
                object obj = ResourceManager.GetObject("selway", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap selway_active {
            get {
                object obj = ResourceManager.GetObject("selway_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zoom {
            get {
                object obj = ResourceManager.GetObject("zoom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zoom_active {
            get {
                object obj = ResourceManager.GetObject("zoom_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
