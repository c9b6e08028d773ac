/*
 * Prepares the program for a machine model in two steps: it checks that the NC side is ready, and
 * it loads a 3D scene into a SceneHandler. StartModelNC waits for the NcReady state, then reads
 * the NURBS option and reports the outcome in a LoaderNC. StartModelGL first tries an XML model,
 * then an X3D file that has a matching config.json beside it. Every failure path calls
 * LoadDefaultGL, so the handler still ends up showing the built-in scene while the returned
 * LoaderGL reports no success. All user output goes through the shared Feedback object.
 */
using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using GLVisualizerNET;
using AlnoTo;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;
using static AlnoTo.Config;

namespace GarviNia.ModelOperations
{
    public class ModelLoader
    {
        /// <summary>
        /// Receives every message, alarm and message box. It is set only by the constructor and is
        /// not checked for null.
        /// </summary>
        private Feedback fb = null;

        public ModelLoader(Feedback iFeedb) => fb = iFeedb;

        /// <summary>
        /// Result of StartModelNC. LoadError is -2 when the wait for NcReady times out, -1 when the
        /// NURBS option is missing, and stays 0 when an exception was caught.
        /// </summary>
        public class LoaderNC {
            public bool LoadSucceeded { get; private set; } = false;
            public int LoadError { get; private set;} = 0;
            public bool ProbeSimNeeded { get; private set; } = false;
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
        /// Never throws. Any exception is shown in a message box, and a fresh LoaderNC is returned
        /// with LoadSucceeded false and LoadError 0.
        /// </summary>
        public LoaderNC StartModelNC()
        {
            try
            {
                bool probeNeeded = false;
                int mode = 0;
                LoaderNC ld = new LoaderNC();
                bool waiting = true;
                int waitCnt = 0;

                fb.SetMessage("Initializing...", "Waiting for NCReady signal");
                // If NcReady turns true, the loop ends with waiting still true. Only the 120th
                // sleep makes waiting false.
                while (!Common.State.NcReady && waiting) { Thread.Sleep(500); waiting = ++waitCnt < 120; } // 500 ms, 60 s at most
                if (!waiting) { fb.ClearMessage(); ld.Failed(-2); return ld; }

                waiting = false;

                // Probe simulation is requested for every platform ID except 3 and 10.
                probeNeeded = (Direct.Config.NCplatformID != 3 && Direct.Config.NCplatformID != 10 );

                bool nurb = Common.State.CheckOption((int)EnumNOption.eOption_NURBS, 1);
                bool turn = Common.State.CheckOption((int)EnumNOption.eOption_NURBS, 2);

                // Mode 1 means option value 1 is present, and mode 2 means values 1 and 2 are both
                // present. Without value 1 the load fails with -1, whatever value 2 says.
                if (nurb) { mode = 1; if (turn) mode = 2; }
                else { fb.SetAlarm("Initialization error"); ld.Failed(-1); return ld; }

                ld.Succeeded(probeNeeded, mode);
                return ld;
            }
            catch (Exception ex)
            {
                fb.MsgBoxShow(ex.Message, "Exception!", Feedback.eMsgType.Error);
                return new LoaderNC();
            }
        }


        /// <summary>
        /// Result of StartModelGL. Succeeded fills only one of the two paths, so XMLLoaded tells
        /// which loader was used, and an empty pair means the fallback scene is showing.
        /// </summary>
        public class LoaderGL
        {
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
        /// On .NET Framework this attribute lets the catch (Exception) blocks also catch
        /// corrupted-state exceptions, such as access violations raised while loading a scene.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public LoaderGL StartModelGL(SceneHandler iHandler, string iFileName = "")
        {
            LoaderGL ls = new LoaderGL();

            bool fileKnown = iFileName != "";
            string modelPath = "";

            // With no file name given, the model folder is the current machine-data folder or,
            // failing that, the legacy one. If neither exists, the default scene is loaded.
            if (!fileKnown)
            {
                modelPath = Common.Path.MachineData_Mach;
                if (!Directory.Exists(modelPath))
                {
                    modelPath = Common.Path.MachineDataLegacy_Mach;
                }

                if (!Directory.Exists(modelPath))
                {
                    fb.SetAlarm("Machine model not found!");
                    LoadDefaultGL(iHandler); 
                    return ls;
                }
            }
            
            // Saved so the process working directory can be put back after a default-model load.
            string VELRETORDir = Environment.CurrentDirectory;
            

            FileInfo finf;

            // if default, get XML
            if (!fileKnown)
            {
                iHandler.WorkingDirectory = modelPath;
                finf = new FileInfo(modelPath + "MachineMain.xml");
            }
            else 
            {
                finf = new FileInfo(iFileName);
                iHandler.WorkingDirectory = finf.DirectoryName + "\\";
            }

            // A given file takes the XML route only when its extension is exactly ".xml", a
            // case-sensitive comparison. With no file name, the route is taken when
            // MachineMain.xml exists in the model folder.
            if ((finf.Exists && !fileKnown) || (fileKnown && finf.Extension == ".xml")) // XML load
            {
                try
                {
                    fb.SetMessage("Loading machine model...", finf.Name);
                    iHandler.LoadXML(finf.FullName, Properties.Resources.VELRETORScene);
                    if (!fileKnown) Environment.CurrentDirectory = VELRETORDir; // set back environment
                }
                catch (ApplicationException e1)
                {
                    fb.SetAlarm("Machine model load error:", finf.Name);
                    fb.MsgBoxShow("Application Exception!\r\n" + e1.Message, "MachineModel error", Feedback.eMsgType.Warning);
                    LoadDefaultGL(iHandler);
                    return ls;
                }
                catch (Exception e)
                {
                    fb.SetAlarm("Machine model load error:", finf.Name);
                    fb.MsgBoxShow(
                        "Exception!\r\n" + e.Message,
                        "MachineModel error",
                        Feedback.eMsgType.Error);
                    LoadDefaultGL(iHandler);
                    return ls;
                }
                
                ls.Succeeded(true, finf.FullName);
                fb.ClearMessage();
                return ls;
            }

            // else find something X3D
            string x3dpath = "";
            string x3dname = "";
            string aconfigname = "";
            string aconfigname00 = "";

            // An X3D model needs a companion file named <model>.config.json in the same folder.
            if (fileKnown)
            {
                if (finf.Extension == ".x3d")
                {
                    x3dpath = finf.FullName;
                    x3dname = Path.GetFileNameWithoutExtension(x3dpath);
                    FileInfo finf00 = new FileInfo(x3dpath);
                    FileInfo finf01 = new FileInfo(finf00.DirectoryName + "\\\\" + (x3dname) + ".config.json");
                    if (finf00.Extension.ToLower() == ".x3d")
                    {
                        if (finf01.Exists)
                        {
                            aconfigname = finf01.FullName;
                            // Removes both extensions, for example "Mill.config.json" becomes
                            // "Mill.config" and then "Mill". The result must equal the X3D name
                            // for the check below to pass.
                            aconfigname00 = Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(aconfigname));
                        }
                    }
                    else { x3dname = null; x3dpath = null; }
                }
            }
            else
            {
                // Takes the first .x3d file that has a companion config. If none has one,
                // aconfigname00 stays empty, so the name check below rejects the model.
                string[] files = Directory.GetFiles(modelPath, "*.x3d");
                if (files.Length > 0)
                {
                    foreach (string fil in files)
                    {
                        x3dpath = fil;
                        x3dname = Path.GetFileNameWithoutExtension(x3dpath);
                        FileInfo finf00 = new FileInfo(x3dpath);
                        FileInfo finf01 = new FileInfo(finf00.DirectoryName + "\\\\" + (x3dname) + ".config.json");
                        if (finf00.Extension.ToLower() == ".x3d")
                        {
                            if (finf01.Exists)
                            {
                                aconfigname = finf01.FullName;
                                aconfigname00 = Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(aconfigname));
                                break;
                            }
                        }
                        else { x3dname = null; x3dpath = null; }
                    }
                }
            }

            // Catches the cases where no X3D/config pair was found, or where a given file was not
            // an .x3d.
            if (x3dname != aconfigname00 || x3dname == null)
            {
                fb.SetAlarm("Machine model not found");
                LoadDefaultGL(iHandler);
                return ls;
            }
            
            try // load model
            {
                // if default, get X3D
                FileInfo finf0 = new FileInfo(x3dpath);

                if (finf0.Exists)
                {
                    fb.SetMessage("Loading machine model...", finf0.Name);
                    // Only the default-model path switches to the model folder while LoadX3D runs.
                    // It is switched back after a successful load and in both catch blocks.
                    if (!fileKnown) Environment.CurrentDirectory = finf0.DirectoryName; // changing directory
                    iHandler.LoadX3D(x3dpath, aconfigname);
                    if (!fileKnown) Environment.CurrentDirectory = VELRETORDir; // set back environment

                    ls.Succeeded(false, x3dpath);
                    fb.ClearMessage();
                    return ls;
                }
                else
                {
                    fb.SetAlarm("Machine model not found");
                    LoadDefaultGL(iHandler);
                    return ls;
                }
            }
            catch (ApplicationException e2)
            {
                if (!fileKnown) Environment.CurrentDirectory = VELRETORDir; // set back environment
                fb.SetAlarm("Machine model load error:", x3dpath);
                fb.MsgBoxShow(e2.Message, "Application Exception!", Feedback.eMsgType.Warning);
                LoadDefaultGL(iHandler); 
                return ls;
            }
            catch (Exception e)
            {
                if (!fileKnown) Environment.CurrentDirectory = VELRETORDir; // set back environment
                fb.SetAlarm("Machine model load error:", x3dpath);
                fb.MsgBoxShow(e.Message, "Exception!", Feedback.eMsgType.Error);
                LoadDefaultGL(iHandler);
                return ls;
            }
        }

        
        // Load some default scene if not found, error, etc...
        public void LoadDefaultGL(SceneHandler iHandler)
        {
            try
            {
                fb.SetMessage("Loading default machine model...", "");
                iHandler.UnloadScene();
                iHandler.LoadXMLFromString(Properties.Resources.DefaultScene, Properties.Resources.VELRETORScene);
                fb.SetMessage("Default scene loaded!", "");
            }
            catch(Exception e)
            {
                fb.SetMessage("Default scene load error!");
                fb.MsgBoxShow("Exception!\r\n" + e.Message, "MachineModel error", Feedback.eMsgType.Warning);
            }
        }


        
    }
}
