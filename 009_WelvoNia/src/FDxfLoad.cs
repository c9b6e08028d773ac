/*
 * Reads the layer table of a DXF file on a worker and hands the result back to the owning control
 * through InvokeReady with LoadReady. The result carries a success flag, the unit flag, the layer
 * list and the detected encoding. WorkRun shows whether a load is in progress, and setting
 * WorkBreak before or during the run keeps the callback from firing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TelmeDor;

namespace WelvoNia
{
    internal class FDxfLoad
    {
        private readonly FDXFcontrol dxfConvert;
        private bool fBreak;

        // subroutine Thread-running
        private bool fRun;

        public bool WorkBreak
        {
            set => fBreak = value;
        }

        public bool WorkRun => fRun;

        // returned variable
        public SortedList<string, DxfConverter.LayerProperties> LayerList = new SortedList<string, DxfConverter.LayerProperties>();


        // Constructor

        public FDxfLoad(FDXFcontrol iDXFcontrol, string ifileName)
        {
            dxfConvert = iDXFcontrol;

            filename = ifileName;
        }

        private string filename = "";

        // Load the layer list of a DXF file (*.dxf)
        public void DoWork()
        {
            var dxfClass = new DxfConverter();
            var encoding = dxfClass.GetDxfEncoding;
            // These are the values reported when no file is parsed: millimetre units and success.
            // A file that does not exist therefore yields finished true with an empty LayerList.
            var Unit_mm = true;
            var finished = true;

            if (filename == null || dxfConvert == null) return;

            fRun = false;
            // An empty file name reports finished false at once with the default values.
            if (filename == "" && !dxfConvert.DisposedForm)
            {
                dxfConvert.InvokeReady(dxfConvert.LoadReady, false, Unit_mm, LayerList, encoding);
                return;
            }

            fRun = true;
            var fil = new FileInfo(filename);
            if (fil.Exists)
                try
                {
                    if (fBreak)
                    {
                        fRun = false;
                        return;
                    }

                    LayerList = dxfClass.GetLayerListFromDxf(filename);
                    Unit_mm = dxfClass.GetUnitMM;
                    encoding = dxfClass.GetDxfEncoding;
                }
                catch (Exception exSave)
                {
                    exSave.Message.ToString();
                    // A parse failure leaves LayerList and the unit and encoding values as they
                    // were, and only reports finished false.
                    finished = false;
                }

            fRun = false;
            // Skipped when a break was requested or the form is disposed, so no callback reaches a
            // closed window.
            if (!fBreak && !dxfConvert.DisposedForm) dxfConvert.InvokeReady(dxfConvert.LoadReady, finished, Unit_mm, LayerList, encoding);
        }

        // subroutines
        private int ReadCode(StreamReader ReadFromFile)
        {
            var RetValue = -1;

            var SourceLine = ReadFromFile.ReadLine();

            try
            {
                RetValue = Convert.ToInt32(SourceLine.Replace(" ", ""));
            }
            catch
            {
                RetValue = -1;
            }

            return RetValue;
        }
    }
}
