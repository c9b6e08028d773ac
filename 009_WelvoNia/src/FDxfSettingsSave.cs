/*
 * Writes the tool values of a DXF converter form for every layer and color index to a fixed
 * settings file in the configuration folder, then copies that file to the chosen name.
 * SaveSettingsThread walks the layers through a shared enumerator advanced by GetEnumLayerList.
 * GetValueOfTools looks up each layer and color in the nested ValuesOfTools list and falls back to
 * default values. The outcome is announced through file-modified and message events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TelmeDor;
using GalveNia;

namespace WelvoNia
{
    internal class FDxfSettingsSave
    {
        // subroutine Thread-running
        private bool fRun;
        private readonly FDXFConvert dxfConvert;
        /// <summary>
        /// Reset at the start of each save and advanced once per outer loop step by
        /// GetEnumLayerList; advancing it anywhere else during a save would skip layers.
        /// </summary>
        private IEnumerator<KeyValuePair<string, DxfConverter.LayerProperties>> EnumLayerList;

        public bool WorkRun => fRun;

        // parameter
        public SortedList<string, DxfConverter.LayerProperties> LayerList = new SortedList<string, DxfConverter.LayerProperties>();
        /// <summary>
        /// Indexed first by a layer's position in LayerList, then by color index; the constructor
        /// shares both lists with the converter rather than copying them.
        /// </summary>
        private List<List<FDXFcontrol.ValuesOfToolsStruckt>> ValuesOfTools = new List<List<FDXFcontrol.ValuesOfToolsStruckt>>();

        // Constructor
        public FDxfSettingsSave(FDXFConvert idxfConvert, string ifilename)
        {
            FileName = ifilename;
            dxfConvert = idxfConvert;
            LayerList = dxfConvert.LayerList;
            ValuesOfTools = idxfConvert.ValuesOfTools;
        }

        private string FileName = "";

        // Save the tool values per layer and color as settings file
        public void SaveSettingsThread()
        {
            // With this permission flag set or in demo mode, a message box is shown, nothing is
            // written and fRun stays false.
            if (CUser.CurrentPermis || Config.DemoMode)
            {
                VELRETORMessageBox.Show(null, CommonText.TextDemoNoSave);
                return;
            }

            fRun = true;
            FDXFcontrol.ValuesOfToolsStruckt valuesOfTools;
            valuesOfTools = new FDXFcontrol.ValuesOfToolsStruckt();

            EnumLayerList = dxfConvert.LayerList.GetEnumerator();

            try
            {
                Config.DirCreate(Config.PathNameMemConfig);
                var fili = new FileInfo(Config.PathNameMemConfig + "DXFSettings.ini");
                // Records whether the file existed before it is recreated, so the file-modified
                // event receives that flag.
                var ExistsBatch = new FileInfo(fili.FullName).Exists;
                using (var fWriteStream = File.Open(fili.FullName, FileMode.Create))
                using (var writeStreamer = new StreamWriter(fWriteStream, Config.EncodingDefault, 512))
                {

                writeStreamer.WriteLine("Version: 1.1");
                for (var C0Int = 0; C0Int < dxfConvert.LayerList.Count; C0Int++)
                {
                    var LayerPropz = new DxfConverter.LayerProperties();
                    // If the enumerator runs out early, that step writes nothing instead of
                    // failing.
                    if (GetEnumLayerList(ref LayerPropz))
                        for (var C1Int = 0; C1Int < DxfConverter.ColorList.Length + 1; C1Int++)
                        {
                            // Color indexes run from 0 to ColorList.Length inclusive. With 8
                            // colors, each layer gets 9 blocks of 9 lines (Begin, seven values,
                            // End), every line prefixed with the layer name and index.
                            valuesOfTools = GetValueOfTools(LayerPropz.Name, C1Int);
                            var semaphoreString = LayerPropz.Name + " " + C1Int + " Begin";
                            writeStreamer.WriteLine(semaphoreString);
                            semaphoreString = LayerPropz.Name + " " + C1Int + " Feed " + FDXFConvert.ConvertToString(valuesOfTools.Feed);
                            writeStreamer.WriteLine(semaphoreString);
                            semaphoreString = LayerPropz.Name + " " + C1Int + " PlungeFeed " + FDXFConvert.ConvertToString(valuesOfTools.PlungeFeed);
                            writeStreamer.WriteLine(semaphoreString);
                            semaphoreString = LayerPropz.Name + " " + C1Int + " RetractFeed " + FDXFConvert.ConvertToString(valuesOfTools.RetractFeed);
                            writeStreamer.WriteLine(semaphoreString);
                            semaphoreString = LayerPropz.Name + " " + C1Int + " Revolution " + FDXFConvert.ConvertToString(valuesOfTools.Revolution);
                            writeStreamer.WriteLine(semaphoreString);
                            semaphoreString = LayerPropz.Name + " " + C1Int + " SafeDistance " + FDXFConvert.ConvertToString(valuesOfTools.SafeDistance);
                            writeStreamer.WriteLine(semaphoreString);
                            semaphoreString = LayerPropz.Name + " " + C1Int + " SpindleDirection " + FDXFConvert.ConvertToString(valuesOfTools.SpindleDirection);
                            writeStreamer.WriteLine(semaphoreString);
                            semaphoreString = LayerPropz.Name + " " + C1Int + " WorkDepth " + FDXFConvert.ConvertToString(valuesOfTools.WorkDepth);
                            writeStreamer.WriteLine(semaphoreString);
                            semaphoreString = LayerPropz.Name + " " + C1Int + " End";
                            writeStreamer.WriteLine(semaphoreString);
                        }
                }

                writeStreamer.Close();
                }

                // Existence of the target is read before the copy overwrites it, for the same
                // event flag.
                var ExistsPath = new FileInfo(FileName).Exists;

                fili.CopyTo(FileName, true);

                VELRETOREventClass.EventFileModifiedFire(fili.FullName, ExistsBatch);
                VELRETOREventClass.EventFileModifiedFire(FileName, ExistsPath);

                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 193, "Dxf: '" + FileName + "'");
            }
            catch (Exception ex)
            {
                // Appends the inner exception's message when there is one, so both reach the
                // message event.
                var semaphoreString = ex.Message;
                if (ex.InnerException != null) semaphoreString = semaphoreString + " - " + ex.InnerException.Message;
                VELRETOREventClass.EventSetMsgFromCSharpFire(12, 9, 902, "Dxf: " + semaphoreString);
            }

            fRun = false;
        }

        /// <summary>
        /// Returns the next layer's properties through the ref parameter. It returns false at the
        /// end of the list, or if the enumerator throws, as it does after the list has changed.
        /// </summary>
        public bool GetEnumLayerList(ref DxfConverter.LayerProperties LayerRopi)
        {
            try
            {
                if (EnumLayerList.MoveNext())
                {
                    LayerRopi = EnumLayerList.Current.Value;
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        private FDXFcontrol.ValuesOfToolsStruckt GetValueOfTools(string LayerName, int ColorIndex)
        {
            // Layers whose position lies beyond the stored tool lists get the defaults.
            if (ValuesOfTools.Count <= LayerList.IndexOfKey(LayerName))
            {
                return FDXFcontrol.GetDefaultValue();
            }

            var valuesOfTools = new FDXFcontrol.ValuesOfToolsStruckt();
            try
            {
                // A layer name missing from LayerList gives index -1, which throws and is caught
                // below, yielding the defaults.
                var colorsOfLayer = ValuesOfTools[LayerList.IndexOfKey(LayerName)];
                // A color index past the layer's list falls back to its first entry; an empty list
                // throws and yields the defaults.
                valuesOfTools = colorsOfLayer.Count > ColorIndex ? colorsOfLayer[ColorIndex] : colorsOfLayer[0];
            }
            catch
            {
                valuesOfTools = FDXFcontrol.GetDefaultValue();
            }

            return valuesOfTools;
        }
    }
}
