namespace AlnoTo {
    /// <summary>
    ///   Una classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Language {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Language() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AlnoTo.Language", typeof(Language).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a NC Access the PLC MP.
        /// </summary>
        public static string AccessPlc {
            get {
                return ResourceManager.GetString("AccessPlc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Machine Direction.
        /// </summary>
        public static string AccessPlc00_DIR {
            get {
                return ResourceManager.GetString("AccessPlc00_DIR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Program Error.
        /// </summary>
        public static string AccessPlc01_PRGE {
            get {
                return ResourceManager.GetString("AccessPlc01_PRGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Zero Offset.
        /// </summary>
        public static string AccessPlc02_WOFFS {
            get {
                return ResourceManager.GetString("AccessPlc02_WOFFS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Compensation glb.
        /// </summary>
        public static string AccessPlc03_COMPG {
            get {
                return ResourceManager.GetString("AccessPlc03_COMPG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Compensation part.
        /// </summary>
        public static string AccessPlc04_COMPW {
            get {
                return ResourceManager.GetString("AccessPlc04_COMPW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tool length.
        /// </summary>
        public static string AccessPlc05_TLTAB {
            get {
                return ResourceManager.GetString("AccessPlc05_TLTAB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Machine Axis.
        /// </summary>
        public static string AccessPlc06_MAC {
            get {
                return ResourceManager.GetString("AccessPlc06_MAC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Trace activation.
        /// </summary>
        public static string AccessPlc07_TRCTR {
            get {
                return ResourceManager.GetString("AccessPlc07_TRCTR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Automatic Enabled.
        /// </summary>
        public static string AccessPlc08_RUNAUT {
            get {
                return ResourceManager.GetString("AccessPlc08_RUNAUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Manual Data Input Enabled.
        /// </summary>
        public static string AccessPlc09_RUNMDI {
            get {
                return ResourceManager.GetString("AccessPlc09_RUNMDI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Parameters.
        /// </summary>
        public static string AccessPlc10_PAR {
            get {
                return ResourceManager.GetString("AccessPlc10_PAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a PLC variables.
        /// </summary>
        public static string AccessPlc11_PLC {
            get {
                return ResourceManager.GetString("AccessPlc11_PLC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Servo axis.
        /// </summary>
        public static string AccessPlc12_SVRC {
            get {
                return ResourceManager.GetString("AccessPlc12_SVRC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Parameter T Table.
        /// </summary>
        public static string AccessPlc13_PTTAB {
            get {
                return ResourceManager.GetString("AccessPlc13_PTTAB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Extension not supported.
        /// </summary>
        public static string ErrorFileExt {
            get {
                return ResourceManager.GetString("ErrorFileExt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Program cannot be changed while running.
        /// </summary>
        public static string ErrorNoChangeProgRunText {
            get {
                return ResourceManager.GetString("ErrorNoChangeProgRunText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a The file is not in the \prog\files directory.
        /// </summary>
        public static string ErrorProgBadPath {
            get {
                return ResourceManager.GetString("ErrorProgBadPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a File not found.
        /// </summary>
        public static string ExceptionFileNotFound {
            get {
                return ResourceManager.GetString("ExceptionFileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Error during load or execution.
        /// </summary>
        public static string RT_LOAD {
            get {
                return ResourceManager.GetString("RT_LOAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Timeout [{0}]: stop request.
        /// </summary>
        public static string RT_LOAD001 {
            get {
                return ResourceManager.GetString("RT_LOAD001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stop request [{0}]: cycle stop activation.
        /// </summary>
        public static string RT_LOAD002 {
            get {
                return ResourceManager.GetString("RT_LOAD002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Program file not found: {0}.
        /// </summary>
        public static string RT_LOAD003 {
            get {
                return ResourceManager.GetString("RT_LOAD003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Last Block Reached.
        /// </summary>
        public static string RT_LOAD004 {
            get {
                return ResourceManager.GetString("RT_LOAD004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a File Error.
        /// </summary>
        public static string RT_LOAD005 {
            get {
                return ResourceManager.GetString("RT_LOAD005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stop request: reset activation.
        /// </summary>
        public static string RT_LOAD006 {
            get {
                return ResourceManager.GetString("RT_LOAD006", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Problems in the non active arc&apos;s action.
        /// </summary>
        public static string RT_LOAD007 {
            get {
                return ResourceManager.GetString("RT_LOAD007", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a PLC Task Error.
        /// </summary>
        public static string RT_LOAD008 {
            get {
                return ResourceManager.GetString("RT_LOAD008", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Block commented.
        /// </summary>
        public static string RT_LOAD009 {
            get {
                return ResourceManager.GetString("RT_LOAD009", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Block already executed.
        /// </summary>
        public static string RT_LOAD010 {
            get {
                return ResourceManager.GetString("RT_LOAD010", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Search Error.
        /// </summary>
        public static string RT_LOAD011 {
            get {
                return ResourceManager.GetString("RT_LOAD011", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Search: wait for next block.
        /// </summary>
        public static string RT_LOAD012 {
            get {
                return ResourceManager.GetString("RT_LOAD012", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a High speed loader Error.
        /// </summary>
        public static string RT_LOAD013 {
            get {
                return ResourceManager.GetString("RT_LOAD013", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Interpolator Task Error.
        /// </summary>
        public static string RT_LOAD014 {
            get {
                return ResourceManager.GetString("RT_LOAD014", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Dynamics Pre-processor Task Error.
        /// </summary>
        public static string RT_LOAD015 {
            get {
                return ResourceManager.GetString("RT_LOAD015", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Task Synchro: Step Error.
        /// </summary>
        public static string RT_LOAD016 {
            get {
                return ResourceManager.GetString("RT_LOAD016", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Task Synchro: Sync Error.
        /// </summary>
        public static string RT_LOAD017 {
            get {
                return ResourceManager.GetString("RT_LOAD017", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Pre-loaded program not corresponding.
        /// </summary>
        public static string RT_LOAD018 {
            get {
                return ResourceManager.GetString("RT_LOAD018", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Reset.
        /// </summary>
        public static string RT_LOAD100 {
            get {
                return ResourceManager.GetString("RT_LOAD100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ready.
        /// </summary>
        public static string RT_LOAD101 {
            get {
                return ResourceManager.GetString("RT_LOAD101", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Program End.
        /// </summary>
        public static string RT_LOAD102 {
            get {
                return ResourceManager.GetString("RT_LOAD102", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Loading Data, File command 65.
        /// </summary>
        public static string RT_LOAD103 {
            get {
                return ResourceManager.GetString("RT_LOAD103", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Loading Data, File M41.
        /// </summary>
        public static string RT_LOAD104 {
            get {
                return ResourceManager.GetString("RT_LOAD104", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Pre-Loading internal program started.
        /// </summary>
        public static string RT_LOAD105 {
            get {
                return ResourceManager.GetString("RT_LOAD105", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Program start request [2].
        /// </summary>
        public static string RT_LOAD106 {
            get {
                return ResourceManager.GetString("RT_LOAD106", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Setting Next Block in Manual.
        /// </summary>
        public static string RT_LOAD107 {
            get {
                return ResourceManager.GetString("RT_LOAD107", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Start on Last Block.
        /// </summary>
        public static string RT_LOAD108 {
            get {
                return ResourceManager.GetString("RT_LOAD108", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Program End Handling.
        /// </summary>
        public static string RT_LOAD109 {
            get {
                return ResourceManager.GetString("RT_LOAD109", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Unknown Error.
        /// </summary>
        public static string RT_LOAD999 {
            get {
                return ResourceManager.GetString("RT_LOAD999", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a EStop active.
        /// </summary>
        public static string SBL_EStop {
            get {
                return ResourceManager.GetString("SBL_EStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Last block reached.
        /// </summary>
        public static string SBL_LastBlock {
            get {
                return ResourceManager.GetString("SBL_LastBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Jog not enabled.
        /// </summary>
        public static string SBL_NoJog {
            get {
                return ResourceManager.GetString("SBL_NoJog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Search/Recovery not enabled.
        /// </summary>
        public static string SBL_NoSearchState {
            get {
                return ResourceManager.GetString("SBL_NoSearchState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Block sending error.
        /// </summary>
        public static string SBL_SendingError {
            get {
                return ResourceManager.GetString("SBL_SendingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Measure not allowed.
        /// </summary>
        public static string Security_OP03_Measure {
            get {
                return ResourceManager.GetString("Security_OP03_Measure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Jog/Wheel/Handle moves not allowed.
        /// </summary>
        public static string Security_OP04_HSHP {
            get {
                return ResourceManager.GetString("Security_OP04_HSHP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Manual movements using 5D mouse not allowed.
        /// </summary>
        public static string Security_OP05_5DMach {
            get {
                return ResourceManager.GetString("Security_OP05_5DMach", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tests 1 &amp; 2 performed.
        /// </summary>
        public static string GridTestStat_TestEnd {
            get {
                return ResourceManager.GetString("GridTestStat_TestEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Application requests a test.
        /// </summary>
        public static string GridTestStat_Request {
            get {
                return ResourceManager.GetString("GridTestStat_Request", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Waiting activation of Outer Ring Target (i=0).
        /// </summary>
        public static string GridTestStat_WaitFirst {
            get {
                return ResourceManager.GetString("GridTestStat_WaitFirst", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Application requests a second test.
        /// </summary>
        public static string GridTestStat_Request2 {
            get {
                return ResourceManager.GetString("GridTestStat_Request2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Waiting activation of Inner Ring Target (i!=0).
        /// </summary>
        public static string GridTestStat_WaitSecond {
            get {
                return ResourceManager.GetString("GridTestStat_WaitSecond", resourceCulture);
            }
        }
    }
}
