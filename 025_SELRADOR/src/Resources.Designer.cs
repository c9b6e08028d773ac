// Generated resource class of the operation icons and dialog images (Resources.resx beside it: blank placeholder images).
namespace SELRADOR
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        internal static global::System.Globalization.CultureInfo Culture { get; set; }
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("SELRADOR.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }
        internal static System.Drawing.Bitmap ABC { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ABC", Culture); } }
        internal static System.Drawing.Bitmap ArcGrooveIcon { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ArcGrooveIcon", Culture); } }
        internal static System.Drawing.Bitmap CornerIcon { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("CornerIcon", Culture); } }
        internal static System.Drawing.Bitmap DXF { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("DXF", Culture); } }
        internal static System.Drawing.Bitmap END { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("END", Culture); } }
        internal static System.Drawing.Bitmap G71 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("G71", Culture); } }
        internal static System.Drawing.Bitmap G75 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("G75", Culture); } }
        internal static System.Drawing.Bitmap G76 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("G76", Culture); } }
        internal static System.Drawing.Bitmap G79 { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("G79", Culture); } }
        internal static System.Drawing.Bitmap GrooveIcon { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("GrooveIcon", Culture); } }
        internal static System.Drawing.Bitmap HelicalOp { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("HelicalOp", Culture); } }
        internal static System.Drawing.Bitmap HelicalStepOp { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("HelicalStepOp", Culture); } }
        internal static System.Drawing.Bitmap Laser_DXF_enhanced { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Laser_DXF_enhanced", Culture); } }
        internal static System.Drawing.Bitmap Parting { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Parting", Culture); } }
        internal static System.Drawing.Bitmap ProbeD { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ProbeD", Culture); } }
        internal static System.Drawing.Bitmap RadGroove { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("RadGroove", Culture); } }
        internal static System.Drawing.Bitmap Stop { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Stop", Culture); } }
        internal static System.Drawing.Bitmap Subprogram { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Subprogram", Culture); } }
        internal static System.Drawing.Bitmap ToFullScreen { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ToFullScreen", Culture); } }
        internal static System.Drawing.Bitmap ToOriginalScreen { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ToOriginalScreen", Culture); } }
        internal static System.Drawing.Bitmap _5D { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_5D", Culture); } }
        internal static System.Drawing.Bitmap addBtn_gray { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("addBtn_gray", Culture); } }
        internal static System.Drawing.Bitmap addBtn_green { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("addBtn_green", Culture); } }
        internal static System.Drawing.Bitmap add_softkey { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("add_softkey", Culture); } }
        internal static System.Drawing.Bitmap add_softkey_w { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("add_softkey_w", Culture); } }
        internal static System.Drawing.Bitmap cancel { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("cancel", Culture); } }
        internal static System.Drawing.Bitmap copy { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("copy", Culture); } }
        internal static System.Drawing.Bitmap delete { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("delete", Culture); } }
        internal static System.Drawing.Bitmap delete_gray { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("delete_gray", Culture); } }
        internal static System.Drawing.Bitmap drill_center { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("drill_center", Culture); } }
        internal static System.Drawing.Bitmap drill_down { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("drill_down", Culture); } }
        internal static System.Drawing.Bitmap edit { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("edit", Culture); } }
        internal static System.Drawing.Bitmap exclamation_mark { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("exclamation_mark", Culture); } }
        internal static System.Drawing.Bitmap export_softkey { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("export_softkey", Culture); } }
        internal static System.Drawing.Bitmap export_softkey_w { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("export_softkey_w", Culture); } }
        internal static System.Drawing.Bitmap face { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("face", Culture); } }
        internal static System.Drawing.Bitmap gear { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("gear", Culture); } }
        internal static System.Drawing.Bitmap groupOp { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("groupOp", Culture); } }
        internal static System.Drawing.Bitmap hand_g { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("hand_g", Culture); } }
        internal static System.Drawing.Bitmap help_softkey { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("help_softkey", Culture); } }
        internal static System.Drawing.Bitmap help_softkey_w { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("help_softkey_w", Culture); } }
        internal static System.Drawing.Bitmap import_softkey { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("import_softkey", Culture); } }
        internal static System.Drawing.Bitmap import_softkey_w { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("import_softkey_w", Culture); } }
        internal static System.Drawing.Bitmap new_softkey { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("new_softkey", Culture); } }
        internal static System.Drawing.Bitmap new_softkey_w { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("new_softkey_w", Culture); } }
        internal static System.Drawing.Bitmap open_softkey { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("open_softkey", Culture); } }
        internal static System.Drawing.Bitmap open_softkey_w { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("open_softkey_w", Culture); } }
        internal static System.Drawing.Bitmap parting_transfer { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("parting_transfer", Culture); } }
        internal static System.Drawing.Bitmap pocket { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("pocket", Culture); } }
        internal static System.Drawing.Bitmap pocketcontour { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("pocketcontour", Culture); } }
        internal static System.Drawing.Bitmap polygon_op { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("polygon_op", Culture); } }
        internal static System.Drawing.Bitmap save_softkey { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("save_softkey", Culture); } }
        internal static System.Drawing.Bitmap save_softkey_w { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("save_softkey_w", Culture); } }
        internal static System.Drawing.Bitmap saveas_softkey { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("saveas_softkey", Culture); } }
        internal static System.Drawing.Bitmap saveas_softkey_w { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("saveas_softkey_w", Culture); } }
        internal static System.Drawing.Bitmap settings_softkey { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("settings_softkey", Culture); } }
        internal static System.Drawing.Bitmap settings_softkey_w { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("settings_softkey_w", Culture); } }
        internal static System.Drawing.Bitmap simulation_softkey { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("simulation_softkey", Culture); } }
        internal static System.Drawing.Bitmap simulation_softkey_w { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("simulation_softkey_w", Culture); } }
        internal static System.Drawing.Bitmap solid { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("solid", Culture); } }
        internal static System.Drawing.Bitmap step { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("step", Culture); } }
        internal static System.Drawing.Bitmap tooloperation { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("tooloperation", Culture); } }
        internal static System.Drawing.Bitmap transfer { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("transfer", Culture); } }
        internal static System.Drawing.Bitmap turntool { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("turntool", Culture); } }
    }
}
