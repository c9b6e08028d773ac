namespace PelnoZo {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Da StronglyTypedResourceBuilder generata automaticamente dalla classe
    // tramite uno strumento come ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Graphic_Language {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Graphic_Language() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PelnoZo.Graphic_Language", typeof(Graphic_Language).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite utilizzando questa classe di risorse fortemente tipizzata.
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
        
        internal static string BilletSizeMode {
            get {
                return ResourceManager.GetString("BilletSizeMode", resourceCulture);
            }
        }
        
        internal static string ClearSolid {
            get {
                return ResourceManager.GetString("ClearSolid", resourceCulture);
            }
        }
        
        internal static string CutlenghtErr {
            get {
                return ResourceManager.GetString("CutlenghtErr", resourceCulture);
            }
        }
        
        internal static string eSTL_File_NON_OP {
            get {
                return ResourceManager.GetString("eSTL_File_NON_OP", resourceCulture);
            }
        }
        
        internal static string G40_Err {
            get {
                return ResourceManager.GetString("G40_Err", resourceCulture);
            }
        }
        
        internal static string GLdrawScrVectNull {
            get {
                return ResourceManager.GetString("GLdrawScrVectNull", resourceCulture);
            }
        }
        
        internal static string GLerrorOldVers {
            get {
                return ResourceManager.GetString("GLerrorOldVers", resourceCulture);
            }
        }
        
        internal static string GLscreenObjerror {
            get {
                return ResourceManager.GetString("GLscreenObjerror", resourceCulture);
            }
        }
        
        internal static string GraphCaption {
            get {
                return ResourceManager.GetString("GraphCaption", resourceCulture);
            }
        }
        
        internal static string GraphViewRolled {
            get {
                return ResourceManager.GetString("GraphViewRolled", resourceCulture);
            }
        }
        
        internal static string GraphViewUnfold {
            get {
                return ResourceManager.GetString("GraphViewUnfold", resourceCulture);
            }
        }
        
        internal static string LineSolid {
            get {
                return ResourceManager.GetString("LineSolid", resourceCulture);
            }
        }
        
        internal static string migraphAutoClear {
            get {
                return ResourceManager.GetString("migraphAutoClear", resourceCulture);
            }
        }
        
        internal static string migraphAutoPlane {
            get {
                return ResourceManager.GetString("migraphAutoPlane", resourceCulture);
            }
        }

        internal static string migraphchs {
            get {
                return ResourceManager.GetString("migraphchs", resourceCulture);
            }
        }
        
        internal static string migraphenabled {
            get {
                return ResourceManager.GetString("migraphenabled", resourceCulture);
            }
        }
        
        internal static string migraphG0 {
            get {
                return ResourceManager.GetString("migraphG0", resourceCulture);
            }
        }
        
        internal static string migraphG40 {
            get {
                return ResourceManager.GetString("migraphG40", resourceCulture);
            }
        }
        
        internal static string migraphG53 {
            get {
                return ResourceManager.GetString("migraphG53", resourceCulture);
            }
        }
        
        internal static string migraphgraph {
            get {
                return ResourceManager.GetString("migraphgraph", resourceCulture);
            }
        }
        
        internal static string migraphgraphClear {
            get {
                return ResourceManager.GetString("migraphgraphClear", resourceCulture);
            }
        }

        internal static string migraphgraphline {
            get {
                return ResourceManager.GetString("migraphgraphline", resourceCulture);
            }
        }

        internal static string migraphgraphRedraw {
            get {
                return ResourceManager.GetString("migraphgraphRedraw", resourceCulture);
            }
        }

        internal static string migraphgraphsave {
            get {
                return ResourceManager.GetString("migraphgraphsave", resourceCulture);
            }
        }
        
        internal static string migraphgraphSketch {
            get {
                return ResourceManager.GetString("migraphgraphSketch", resourceCulture);
            }
        }
        
        internal static string migraphLimitNo {
            get {
                return ResourceManager.GetString("migraphLimitNo", resourceCulture);
            }
        }
        
        internal static string migraphLimitShow {
            get {
                return ResourceManager.GetString("migraphLimitShow", resourceCulture);
            }
        }
        
        internal static string migraphmove {
            get {
                return ResourceManager.GetString("migraphmove", resourceCulture);
            }
        }
        
        internal static string migraphmove5 {
            get {
                return ResourceManager.GetString("migraphmove5", resourceCulture);
            }
        }
        
        internal static string migraphmove6 {
            get {
                return ResourceManager.GetString("migraphmove6", resourceCulture);
            }
        }
        
        internal static string migraphmove7 {
            get {
                return ResourceManager.GetString("migraphmove7", resourceCulture);
            }
        }
        
        internal static string migraphmove8 {
            get {
                return ResourceManager.GetString("migraphmove8", resourceCulture);
            }
        }
        
        internal static string migraphmoveDown {
            get {
                return ResourceManager.GetString("migraphmoveDown", resourceCulture);
            }
        }
        
        internal static string migraphmoveLeft {
            get {
                return ResourceManager.GetString("migraphmoveLeft", resourceCulture);
            }
        }
        
        internal static string migraphmoveRight {
            get {
                return ResourceManager.GetString("migraphmoveRight", resourceCulture);
            }
        }
        
        internal static string migraphmoveUp {
            get {
                return ResourceManager.GetString("migraphmoveUp", resourceCulture);
            }
        }
        
        internal static string migraphParallel {
            get {
                return ResourceManager.GetString("migraphParallel", resourceCulture);
            }
        }
        
        internal static string migraphRedo {
            get {
                return ResourceManager.GetString("migraphRedo", resourceCulture);
            }
        }
        
        internal static string migraphrot {
            get {
                return ResourceManager.GetString("migraphrot", resourceCulture);
            }
        }
        
        internal static string migraphrotDown {
            get {
                return ResourceManager.GetString("migraphrotDown", resourceCulture);
            }
        }
        
        internal static string migraphrotLeft {
            get {
                return ResourceManager.GetString("migraphrotLeft", resourceCulture);
            }
        }
        
        internal static string migraphrotRight {
            get {
                return ResourceManager.GetString("migraphrotRight", resourceCulture);
            }
        }
        
        internal static string migraphrotUp {
            get {
                return ResourceManager.GetString("migraphrotUp", resourceCulture);
            }
        }
        
        internal static string migraphScope {
            get {
                return ResourceManager.GetString("migraphScope", resourceCulture);
            }
        }
        
        internal static string migraphsplit {
            get {
                return ResourceManager.GetString("migraphsplit", resourceCulture);
            }
        }
        
        internal static string migraphTestColor {
            get {
                return ResourceManager.GetString("migraphTestColor", resourceCulture);
            }
        }
        
        internal static string migraphToolColor {
            get {
                return ResourceManager.GetString("migraphToolColor", resourceCulture);
            }
        }

        internal static string migraphToolLength {
            get {
                return ResourceManager.GetString("migraphToolLength", resourceCulture);
            }
        }

        internal static string migraphToolRadius {
            get {
                return ResourceManager.GetString("migraphToolRadius", resourceCulture);
            }
        }

        internal static string migraphtrans {
            get {
                return ResourceManager.GetString("migraphtrans", resourceCulture);
            }
        }
        
        internal static string migraphUndo {
            get {
                return ResourceManager.GetString("migraphUndo", resourceCulture);
            }
        }
        
        internal static string migraphUnwrap {
            get {
                return ResourceManager.GetString("migraphUnwrap", resourceCulture);
            }
        }
        
        internal static string migraphview {
            get {
                return ResourceManager.GetString("migraphview", resourceCulture);
            }
        }
        
        internal static string migraphviewCar {
            get {
                return ResourceManager.GetString("migraphviewCar", resourceCulture);
            }
        }
        
        internal static string migraphviewFKR {
            get {
                return ResourceManager.GetString("migraphviewFKR", resourceCulture);
            }
        }
        
        internal static string migraphviewIso {
            get {
                return ResourceManager.GetString("migraphviewIso", resourceCulture);
            }
        }

        internal static string migraphviewSet {
            get {
                return ResourceManager.GetString("migraphviewSet", resourceCulture);
            }
        }

        internal static string migraphviewXY {
            get {
                return ResourceManager.GetString("migraphviewXY", resourceCulture);
            }
        }
        
        internal static string migraphviewZX {
            get {
                return ResourceManager.GetString("migraphviewZX", resourceCulture);
            }
        }
        
        internal static string migraphviewZY {
            get {
                return ResourceManager.GetString("migraphviewZY", resourceCulture);
            }
        }

        internal static string migraphXYset {
            get {
                return ResourceManager.GetString("migraphXYset", resourceCulture);
            }
        }
        
        internal static string migraphXZset {
            get {
                return ResourceManager.GetString("migraphXZset", resourceCulture);
            }
        }
        
        internal static string migraphYZset {
            get {
                return ResourceManager.GetString("migraphYZset", resourceCulture);
            }
        }
        
        internal static string migraphzoom {
            get {
                return ResourceManager.GetString("migraphzoom", resourceCulture);
            }
        }
        
        internal static string migraphzoomfit {
            get {
                return ResourceManager.GetString("migraphzoomfit", resourceCulture);
            }
        }
        
        internal static string migraphzoomIn {
            get {
                return ResourceManager.GetString("migraphzoomIn", resourceCulture);
            }
        }
        
        internal static string migraphzoomOut {
            get {
                return ResourceManager.GetString("migraphzoomOut", resourceCulture);
            }
        }
        
        internal static string migraphzoomwin {
            get {
                return ResourceManager.GetString("migraphzoomwin", resourceCulture);
            }
        }
        
        internal static string migraphzoomwinDown {
            get {
                return ResourceManager.GetString("migraphzoomwinDown", resourceCulture);
            }
        }
        
        internal static string migraphzoomwinIn {
            get {
                return ResourceManager.GetString("migraphzoomwinIn", resourceCulture);
            }
        }
        
        internal static string migraphzoomwinLeft {
            get {
                return ResourceManager.GetString("migraphzoomwinLeft", resourceCulture);
            }
        }
        
        internal static string migraphzoomwinOut {
            get {
                return ResourceManager.GetString("migraphzoomwinOut", resourceCulture);
            }
        }
        
        internal static string migraphzoomwinRight {
            get {
                return ResourceManager.GetString("migraphzoomwinRight", resourceCulture);
            }
        }
        
        internal static string migraphzoomwinSet {
            get {
                return ResourceManager.GetString("migraphzoomwinSet", resourceCulture);
            }
        }
        
        internal static string migraphzoomwinUp {
            get {
                return ResourceManager.GetString("migraphzoomwinUp", resourceCulture);
            }
        }
        
        internal static string migraphzoomWithG0 {
            get {
                return ResourceManager.GetString("migraphzoomWithG0", resourceCulture);
            }
        }
        
        internal static string migrapnew {
            get {
                return ResourceManager.GetString("migrapnew", resourceCulture);
            }
        }
        
        internal static string misubgraph0 {
            get {
                return ResourceManager.GetString("misubgraph0", resourceCulture);
            }
        }
        
        internal static string misubgraph9 {
            get {
                return ResourceManager.GetString("misubgraph9", resourceCulture);
            }
        }
        
        internal static string misubgraphsave {
            get {
                return ResourceManager.GetString("misubgraphsave", resourceCulture);
            }
        }
        
        internal static string OpenBillet {
            get {
                return ResourceManager.GetString("OpenBillet", resourceCulture);
            }
        }
        
        internal static string Resolution {
            get {
                return ResourceManager.GetString("Resolution", resourceCulture);
            }
        }
        
        internal static string Select_Section {
            get {
                return ResourceManager.GetString("Select_Section", resourceCulture);
            }
        }
        
        internal static string Solid {
            get {
                return ResourceManager.GetString("Solid", resourceCulture);
            }
        }
        
        internal static string SolidClear {
            get {
                return ResourceManager.GetString("SolidClear", resourceCulture);
            }
        }
        
        internal static string SolidEnteringAngleisNull {
            get {
                return ResourceManager.GetString("SolidEnteringAngleisNull", resourceCulture);
            }
        }
        
        internal static string SolidErr {
            get {
                return ResourceManager.GetString("SolidErr", resourceCulture);
            }
        }
        
        internal static string SolidFormAngleisNull {
            get {
                return ResourceManager.GetString("SolidFormAngleisNull", resourceCulture);
            }
        }
        
        internal static string SolidGrapCaption {
            get {
                return ResourceManager.GetString("SolidGrapCaption", resourceCulture);
            }
        }
        
        internal static string SolidNotOpenedSTLASCII {
            get {
                return ResourceManager.GetString("SolidNotOpenedSTLASCII", resourceCulture);
            }
        }
        
        internal static string Stock {
            get {
                return ResourceManager.GetString("Stock", resourceCulture);
            }
        }
        
        internal static string StockAxis {
            get {
                return ResourceManager.GetString("StockAxis", resourceCulture);
            }
        }
        
        internal static string StockAxisDir {
            get {
                return ResourceManager.GetString("StockAxisDir", resourceCulture);
            }
        }
        
        internal static string StockCenter {
            get {
                return ResourceManager.GetString("StockCenter", resourceCulture);
            }
        }
        
        internal static string StockChange {
            get {
                return ResourceManager.GetString("StockChange", resourceCulture);
            }
        }
        
        internal static string StockChangeSTLOffs {
            get {
                return ResourceManager.GetString("StockChangeSTLOffs", resourceCulture);
            }
        }
        
        internal static string StockCubeOrSTLSizeNULL {
            get {
                return ResourceManager.GetString("StockCubeOrSTLSizeNULL", resourceCulture);
            }
        }
        
        internal static string StockCylSizeNULL {
            get {
                return ResourceManager.GetString("StockCylSizeNULL", resourceCulture);
            }
        }
        
        internal static string StockDelete {
            get {
                return ResourceManager.GetString("StockDelete", resourceCulture);
            }
        }
        
        internal static string StockDiam {
            get {
                return ResourceManager.GetString("StockDiam", resourceCulture);
            }
        }
        
        internal static string StockExport {
            get {
                return ResourceManager.GetString("StockExport", resourceCulture);
            }
        }
        
        internal static string StockFit {
            get {
                return ResourceManager.GetString("StockFit", resourceCulture);
            }
        }
        
        internal static string StockNotSel {
            get {
                return ResourceManager.GetString("StockNotSel", resourceCulture);
            }
        }
        
        internal static string StockOpen {
            get {
                return ResourceManager.GetString("StockOpen", resourceCulture);
            }
        }
        
        internal static string StockSet {
            get {
                return ResourceManager.GetString("StockSet", resourceCulture);
            }
        }
        
        internal static string StockSetSTL {
            get {
                return ResourceManager.GetString("StockSetSTL", resourceCulture);
            }
        }
        
        internal static string StockShow {
            get {
                return ResourceManager.GetString("StockShow", resourceCulture);
            }
        }
        
        internal static string StockSizXNULL {
            get {
                return ResourceManager.GetString("StockSizXNULL", resourceCulture);
            }
        }
        
        internal static string StockSizYNULL {
            get {
                return ResourceManager.GetString("StockSizYNULL", resourceCulture);
            }
        }
        
        internal static string StockSizZNULL {
            get {
                return ResourceManager.GetString("StockSizZNULL", resourceCulture);
            }
        }
        
        internal static string StockType {
            get {
                return ResourceManager.GetString("StockType", resourceCulture);
            }
        }
        
        internal static string StockType1 {
            get {
                return ResourceManager.GetString("StockType1", resourceCulture);
            }
        }
        
        internal static string StockType2 {
            get {
                return ResourceManager.GetString("StockType2", resourceCulture);
            }
        }
        
        internal static string ToolDgeomisnull {
            get {
                return ResourceManager.GetString("ToolDgeomisnull", resourceCulture);
            }
        }
        
        internal static string ToolDrillAngLo0 {
            get {
                return ResourceManager.GetString("ToolDrillAngLo0", resourceCulture);
            }
        }
        
        internal static string ToolLGeomIsNull {
            get {
                return ResourceManager.GetString("ToolLGeomIsNull", resourceCulture);
            }
        }
        
        internal static string ToolLpopNotDef {
            get {
                return ResourceManager.GetString("ToolLpopNotDef", resourceCulture);
            }
        }
        
        internal static string ToolreadError {
            get {
                return ResourceManager.GetString("ToolreadError", resourceCulture);
            }
        }
        
        internal static string ToolShankdiamerr {
            get {
                return ResourceManager.GetString("ToolShankdiamerr", resourceCulture);
            }
        }
        
        internal static string ToolSmallDiamErr {
            get {
                return ResourceManager.GetString("ToolSmallDiamErr", resourceCulture);
            }
        }
        
        internal static string ToolTslotNotDef {
            get {
                return ResourceManager.GetString("ToolTslotNotDef", resourceCulture);
            }
        }
        
        internal static string ToolTurnNotDeToolTurnNotDef {
            get {
                return ResourceManager.GetString("ToolTurnNotDeToolTurnNotDef", resourceCulture);
            }
        }
        
        internal static string ToolTypeNotDef {
            get {
                return ResourceManager.GetString("ToolTypeNotDef", resourceCulture);
            }
        }
    }
}
