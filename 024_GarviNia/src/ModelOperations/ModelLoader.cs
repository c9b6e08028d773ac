/*
 * Loads the NC side and the 3D machine model for the simulation. StartModelNC forces local HMI
 * mode, loads base data and derives a machine mode from options. It then reloads parameters,
 * configures and starts the AutoRefresh thread, waits for its first pass and reports the outcome
 * in a LoaderNC. StartModelGL picks either an XML scene or an X3D model with a matching config
 * JSON, taken from the machine data folder or from an explicitly given file, and hands it to the
 * SceneHandler. Every failure path in StartModelGL falls back to LoadDefaultGL and returns an
 * empty LoaderGL, while status text and message boxes go through the shared Feedback instance.
 */
using GLVisualizerNET;
using AlnoTo;
using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace GarviNia.ModelOperations
{
    // Performs NC parameter, or machine model loading operations
    public class ModelLoader
    {
        /// <summary>
        /// Shared feedback sink used by every loader method for status text and message boxes.
        /// </summary>
        private Feedback fb;

        public ModelLoader(Feedback iFeedb)
        {
            fb = iFeedb;
        }

        public class LoaderNC // Contains NC info collected when loading
        {
            public bool LoadSucceeded { get; private set; } = false;
            /// <summary>
            /// Stays 0 after a base-data failure and after a caught exception; only a machine
            /// without the turning option gets -1.
            /// </summary>
            public int LoadError { get; private set; } = 0;
            public bool ProbeSimNeeded { get; private set; } = false;
            /// <summary>
            /// 0 until success, then 1 for turning only or 2 for turning plus milling.
            /// </summary>
            public int Mode { get; private set; } = 0;
            public LoaderNC() { }

            public void Succeeded(bool iProbeSim, int iMode)
            {
                LoadSucceeded = true;
                ProbeSimNeeded = iProbeSim;
                Mode = iMode;
            }
            public void Failed(int iErrorCode = 0)
            {
                LoadSucceeded = false;
                LoadError = iErrorCode;
            }
        }

        /// <summary>
        /// Runs on the calling thread and can block it while waiting for the first refresh pass;
        /// the result object always comes back, never null.
        /// </summary>
        public LoaderNC StartModelNC(System.Windows.Forms.Control iParent)
        {
            // MachSimulation is always in local mode
            try
            {
                bool ProbeSimNeeded = false;
                int Mode = 0;
                LoaderNC load = new LoaderNC();
                AlnoTo.Direct.Config.HMILocalMode = true;
                // A negative return ends the load with error code 0 before any option is checked.
                if(AutoRefresh.LoadBaseData("", iParent) < 0)
                {
                    load.Failed();
                    return load;
                }
                // Probe simulation is wanted for every platform ID except 3 and 10.
                ProbeSimNeeded = AlnoTo.Direct.Config.NCplatformID != 3 && AlnoTo.Direct.Config.NCplatformID != 10;
                bool isTurn = AlnoTo.Common.State.CheckOption((int)AlnoTo.Common.eOption.OP_TURN, 1, -1);
                bool isMill = AlnoTo.Common.State.CheckOption((int)AlnoTo.Common.eOption.OP_TURN, 2, -1);
                // Example: isTurn true and isMill false gives Mode 1, both true gives Mode 2, and
                // isTurn false fails with -1 whatever isMill is.
                if (isTurn)
                {
                    Mode = 1;
                    if (isMill) Mode = 2;
                }
                else
                {
                    fb.InvokeSetMessage("Initialization error");
                    load.Failed(-1);
                    return load;
                }
                bool ParamLoadSucceeded = true;
                ParamLoadSucceeded = AutoRefresh.ReloadAllParam();
                // Refresh settings are assigned before RunRefreshThread is switched on below; only
                // spindle measurement refresh stays enabled.
                AutoRefresh.RefreshInterval = 200;
                AutoRefresh.RefreshChannelGraphics = false;
                AutoRefresh.RefreshChannelAxChange = false;
                AutoRefresh.RefreshChannelCommonOffsets = false;
                AutoRefresh.RefreshChannelProgram = false;
                AutoRefresh.RefreshMeasureSpindles = true;
                AutoRefresh.RunRefreshThread = true;
                AlnoTo.Common.Path.RefreshDirNamesFromRt();
                if (AutoRefresh.RunRefreshThread)
                {
                    // Polls every 100 ms with no timeout until the refresh thread reports its
                    // first data run.
                    while (!AutoRefresh.GetFirstRefreshDataRun)
                    {
                        Thread.Sleep(100);
                    }
                }
                load.Succeeded(ProbeSimNeeded, Mode);
                return load;
            }
            catch (Exception exc)
            {
                this.fb.InvokeMsgBoxShow(exc.Message, "Exception!", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                // A fresh LoaderNC looks the same as Failed() with code 0, so callers cannot tell
                // an exception from a base-data failure by the result.
                return new LoaderNC();
            }
        }

        public class LoaderGL // Contains machine model info
        {
            /// <summary>
            /// Counts as loaded when either file path was recorded; after a fallback to the default
            /// scene both stay empty, so this is false.
            /// </summary>
            public bool LoadSucceeded => XMLFile != "" || X3DFile != "";
            public bool XMLLoaded => XMLFile != "";
            public string XMLFile { get; private set; } = "";
            public string X3DFile { get; private set; } = "";
            public LoaderGL() { }
            public void Succeeded(bool iXML, string iFile)
            {
                if (iXML) XMLFile = iFile;
                else X3DFile = iFile;
            }
        }

        /// <summary>
        /// Lets the catch blocks below also receive corrupted-state exceptions, such as access
        /// violations from native graphics code, on .NET Framework.
        /// </summary>
        [HandleProcessCorruptedStateExceptions] // Graphics exceptions
        public LoaderGL StartModelGL(SceneHandler iHandler, string iFileName = "")
        {
            LoaderGL load = new LoaderGL();
            // A non-empty file name bypasses the machine data folders and picks the loader by the
            // file's extension.
            bool LoadFromOptions = iFileName != "";
            string MachinePath = "";
            if (!LoadFromOptions)
            {
                // The current folder is tried first and the legacy folder second; if neither
                // exists, the default scene is loaded.
                MachinePath = AlnoTo.Common.Path.MachineData_Mach;
                if (!Directory.Exists(MachinePath))
                {
                    MachinePath = AlnoTo.Common.Path.MachineDataLegacy_Mach;
                }
                if (!Directory.Exists(MachinePath))
                {
                    fb.InvokeSetMessage("Machine model not found!");
                    LoadDefaultGL(iHandler);
                    return load;
                }
            }

            // First search using the XML file
            string CurrDir = System.Environment.CurrentDirectory;
            FileInfo FileInfo;
            if(!LoadFromOptions)
            {
                iHandler.WorkingDirectory = MachinePath;
                // The folder path is concatenated without a separator, so it must already end with
                // one.
                FileInfo = new FileInfo(MachinePath + "MachineMain.xml");
            }
            else
            {
                FileInfo = new FileInfo(iFileName);
                iHandler.WorkingDirectory = FileInfo.DirectoryName;
            }
            // Reads as (exists and not from options) or (from options and extension is ".xml"); an
            // explicit XML file is not checked for existence here, and the extension match is
            // case-sensitive.
            if (FileInfo.Exists && !LoadFromOptions || LoadFromOptions && FileInfo.Extension == ".xml")
            {
                try
                {
                    fb.InvokeSetMessage("Loading machine model...", FileInfo.Name);
                    iHandler.LoadXML(FileInfo.FullName, Properties.Resources.VELRETORScene);
                    if (!LoadFromOptions) System.Environment.CurrentDirectory = CurrDir;
                }
                catch (ApplicationException exc)
                {
                    fb.InvokeSetMessage("Machine model load error:", FileInfo.Name);
                    fb.InvokeMsgBoxShow("Application Exception!!\r\n" + exc.Message, "MachineModel error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    LoadDefaultGL(iHandler);
                    return load;
                }
                catch (Exception exc)
                {
                    fb.InvokeSetMessage("Machine model load error:", FileInfo.Name);
                    fb.InvokeMsgBoxShow("Exception!!\r\n" + exc.Message, "MachineModel error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    LoadDefaultGL(iHandler);
                    return load;
                }
                // The XML path is recorded, so XMLLoaded tells callers which loader succeeded.
                load.Succeeded(true, FileInfo.FullName);
                fb.InvokeSetMessage("");
                return load;
            }
            // In case an XML wasn't found:
            string FoundFile = "";
            string FoundName = "";
            string FileJsonName = "";
            string FileName = "";
            // An explicit file that is neither ".xml" nor ".x3d" leaves every name empty, which
            // ends in the default scene below.
            if(LoadFromOptions)
            {
                if (FileInfo.Extension == ".x3d")
                {
                    FoundFile = FileInfo.FullName;
                    FoundName = Path.GetFileNameWithoutExtension(FoundFile);
                    var ThirdDirectoryInfo = new FileInfo(FoundFile);
                    FileInfo FileJsonInfo = new FileInfo($@"{ThirdDirectoryInfo.DirectoryName}\\{FoundName}.config.json");
                    if (ThirdDirectoryInfo.Extension.ToLower() == ".x3d")
                    {
                        if (FileJsonInfo.Exists)
                        {
                            FileJsonName = FileJsonInfo.FullName;
                            // The extension is stripped twice to get the JSON's base name, e.g.
                            // "Mill.config.json" gives "Mill.config" and then "Mill", which must
                            // equal FoundName.
                            FileName = Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(FileJsonName));
                        }
                    }
                    else
                    {
                        FoundName = null;
                        FoundFile = null;
                    }
                        
                }
            }
            else
            {
                // Only the top folder is searched; the first X3D file with a sibling config JSON
                // wins, in the order GetFiles returns.
                string[] X3DFiles = Directory.GetFiles(MachinePath, "*.x3d");
                if (X3DFiles.Length != 0)
                {
                    foreach (string x3dFile in X3DFiles)
                    {
                        FoundFile = x3dFile;
                        FoundName = Path.GetFileNameWithoutExtension(FoundFile);
                        var ThirdDirectoryInfo = new FileInfo(FoundFile);
                        FileInfo FileJsonInfo = new FileInfo($@"{ThirdDirectoryInfo.DirectoryName}\\{FoundName}.config.json");
                        if (ThirdDirectoryInfo.Extension.ToLower() == ".x3d")
                        {
                            if (FileJsonInfo.Exists)
                            {
                                FileJsonName = FileJsonInfo.FullName;
                                FileName = Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(FileJsonName));
                                break;
                            }
                        }
                        else
                        {
                            FoundName = null;
                            FoundFile = null;
                        }
                    }
                }
            }
            
            // With no matching JSON, FileName stays "" while FoundName holds the last X3D file's
            // name, so the mismatch sends the load to the default scene.
            if (FoundName != FileName || string.IsNullOrEmpty(FoundName))
            {
                fb.InvokeSetMessage("Machine model not found");
                LoadDefaultGL(iHandler);
                return load;
            }
            try
            {
                // Existence is checked only here for explicit X3D files; a missing one falls back
                // to the default scene without a message box.
                FileInfo file = new FileInfo(FoundFile);
                if (file.Exists)
                {
                    fb.InvokeSetMessage("Loading machine model...", file.Name);
                    // The X3D loader runs with the model's folder as working directory, likely so
                    // relative references resolve there; the old directory is restored afterwards,
                    // also when loading throws.
                    if(!LoadFromOptions) System.Environment.CurrentDirectory = file.DirectoryName;
                    iHandler.LoadX3D(FoundFile, FileJsonName);
                    if(!LoadFromOptions) System.Environment.CurrentDirectory = CurrDir;
                    load.Succeeded(false, FoundFile);
                    fb.InvokeSetMessage("");
                    return load;
                }
                else
                {
                    fb.InvokeSetMessage("Machine model not found");
                    LoadDefaultGL(iHandler);
                    return load;
                }
            }
            catch (ApplicationException exc)
            {
                if(!LoadFromOptions) System.Environment.CurrentDirectory = CurrDir;
                fb.InvokeSetMessage("Machine model load error:", FoundFile);
                fb.InvokeMsgBoxShow(exc.Message, "Application Exception!!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LoadDefaultGL(iHandler);
                return load;
            }
            catch (Exception exc)
            {
                if(!LoadFromOptions) System.Environment.CurrentDirectory = CurrDir;
                fb.InvokeSetMessage("Machine model load error:", FoundFile);
                fb.InvokeMsgBoxShow(exc.Message, "Exception!!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                LoadDefaultGL(iHandler);
                return load;
            }
        }

        /// <summary>
        /// Unloads the current scene before loading the built-in scene from resources; errors are
        /// shown to the user and not rethrown.
        /// </summary>
        public void LoadDefaultGL(SceneHandler iHandler)
        {
            try
            {
                fb.InvokeSetMessage(null, "Loading default machine model...");
                iHandler.UnloadScene();
                iHandler.LoadXMLFromString(Properties.Resources.DefaultScene, Properties.Resources.VELRETORScene);
                fb.InvokeSetMessage(null, "Default scene loaded!");
            }
            catch (Exception exc)
            {
                fb.InvokeSetMessage(null, "Default scene load error!");
                fb.InvokeMsgBoxShow("Exception!\r\n" + exc.Message, "MachineModel error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
