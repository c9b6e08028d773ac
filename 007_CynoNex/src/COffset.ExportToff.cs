/*
 * Writes one channel's mill or turn tool offset table to a text file, and loads and saves the
 * per-channel column widths of the offset tables in the registry. Both exporters take the offset
 * count from COffsetInterface.ToolOffsetOfChannels and map each local offset to a global number
 * with CalGlobalToolOffsetNumber. They skip any offset that maps to -1. Config.NewSaveToFram
 * chooses the addressing: either channel index plus local offset, or channel -1 plus global
 * number. Values come from Direct.Channel reads and COffsetInterface tables, and any failed read
 * is posted through CMessages. The two registry methods share the Programs\CellWidths value names,
 * Work and Corr for each used channel.
 */
namespace CynoNex
{
    using System;
    using System.Data;
    using System.IO;
    using Microsoft.Win32;
    using AlnoTo;
    using TelmeDor;
    using MiriRel;
    using GalveNia;
    using Channel=AlnoTo.Channel;
    using Direct=AlnoTo.Direct;
    using Measure=AlnoTo.Measure;
    using Parameters=AlnoTo.Parameters;

    /// <summary>
    /// Offset Main Calculation Class
    /// </summary>
    public static partial class COffset 
    {
     
        /// <summary>
        /// Main Function for export Milltable to File
        /// </summary>
        public static void ExportToffMillToFile(string filename, int chIndex, string strDate)
        {
            // Opens the file for overwrite (append is false) with the configured encoding. It is
            // closed only after the last offset is written.
            TextWriter writer = new StreamWriter(filename, false, Config.EncodingDefault, 512);
            // Number of offsets configured for this channel. When it is zero, only the header
            // lines are written.
            int count = COffsetInterface.ToolOffsetOfChannels[chIndex];
            string sFile = "";
            string idxQ = "";
            double val = 0;
            int nDecimals = 0;
            // The decimal count is one more than the channel increment, or two more when modal
            // group index 6 holds 20 or 70. For example, ChIncrement 3 gives 4 decimals, or 5 in
            // that case.
            if ((Channel.ModalInfo.Ggroup[chIndex, 6] == 20) || (Channel.ModalInfo.Ggroup[chIndex, 6] == 70))// inch
                nDecimals = Parameters.Params.ChIncrement[chIndex] + 2;
            else
                nDecimals = Parameters.Params.ChIncrement[chIndex] + 1;

            // One format string serves every numeric line of the mill file. For example, "{0:F4}"
            // turns 12.5 into "12.5000".
            var fmtStr = "{0:F" + nDecimals + "}";
            int idx = 0;
            // Stays -1 unless NewSaveToFram is set. Together with idxOff, it addresses every
            // Direct.Channel read and every ToolOffsetMill lookup below, so the two must be
            // changed together.
            int chNumber = -1;
            int idxOff = 0;
            int retVal = 0;
            int retVal2 = 0;
            int edgeCount = 0;
            int toolSubType = 0;
            // These locals are declared once and reused for every offset. They are passed by ref
            // to the Direct.Channel reads inside the loop.
            Direct.Channel.ToolSolid.eToolSolidType solidType = 0;
            Direct.Channel.ToolSolid.eToolSolidType latheType = 0;
            Direct.Channel.ToolSolidLathe.eSolidToolDir latheDir = 0;
            byte rValue = 0;
            byte qValue = 0;
            double lengthGeom = 0;
            double lengthWear = 0;
            double radiusGeom = 0;
            double radiusWear = 0;
            double corrGeom = 0;
            double corrWear = 0;
            double cutLength = 0;
            double angle = 0;
            double shank = 0;
            double turnXGeom = 0;
            double turnXWear = 0;
            double turnYGeom = 0;
            double turnYWear = 0;
            double turnZGeom = 0;
            double turnZWear = 0;
            double turnRGeom = 0;
            double turnRWear = 0;
            double thickness = 0;
            double toolRadius = 0;
            double latheAngle = 0;
            double latheCutWidth = 0;
            double latheCutLength = 0;
            double extraC = 0;
            double extraD = 0;
            double angleB = 0;

            if (Config.NewSaveToFram)
                chNumber = chIndex;

            // First header line, for example "(Ch1 <table title>  <date>)", with the channel
            // number shown 1-based.
            sFile = "(Ch" + (chIndex + 1).ToString() + " ";
            sFile = sFile + COffset_Language.Tool_offset_Mill_table + "  " + strDate +  ")";
            writer.WriteLine(sFile);
            sFile = "(CommonM = " + COffsetInterface.ToolOffsetCommonM.ToString() + ")";
            writer.WriteLine(sFile);
            writer.WriteLine("(Version 1.1)");
            // PAR_TOL records whether lathe corrections are included. When they are, each offset
            // also gets X/Y lines and the lathe tool lines instead of the solid tool lines.
            if (COffsetInterface.EnabledMillLatheCorr[chIndex])
                writer.WriteLine("(PAR_TOL = 1)");
            else
                writer.WriteLine("(PAR_TOL = 0)");

            // The unit code comes from the channel Inch parameter, which is a different source
            // from the modal group that set the decimal count.
            sFile = "G21";
            if (Parameters.Params.Channel[chIndex].Inch)
                sFile = "G20";
            
            writer.WriteLine(sFile);

            // Radius / Diameter
            int xBase = Parameters.Params.Channel[chIndex].AxBaseX;
            int yBase = Parameters.Params.Channel[chIndex].AxBaseY;
            double adjRadius = 1;
            double adjDiam = 1;
            string strR = "";
            string strD = "";

            // When the X base axis is a diameter axis, X lathe values are doubled and tagged
            // "(D)". A base of -1 means no axis and skips the AxData lookup. For example,
            // turnXGeom 1.25 with F4 is written as "2.5000(D)".
            if ((xBase > -1) && (Measure.Axes.AxData[xBase].Diam))
            {
                adjRadius = 2;
                strR = "(D)";
            }

            // Same rule for the Y base axis, applied through adjDiam to the Y lathe values.
            if ((yBase > -1) && (Measure.Axes.AxData[yBase].Diam))
            {
                adjDiam = 2;
                strD = "(D)";
            }

            // ii is the channel-local offset. The file always numbers entries ii + 1, not by
            // global number, so a skipped offset leaves a gap in the numbering.
            for (int ii = 0; ii < count; ii++)
            {
                // A result of -1 means the local offset has no global number, and nothing is
                // written for it.
                idx = CalGlobalToolOffsetNumber(chIndex, ii, Parameters.Params.FormTypeEnum.Mill);
                // New storage addresses by local offset within the channel. Otherwise the global
                // number is used, and chNumber stays -1.
                if (Config.NewSaveToFram)
                    idxOff = ii;
                else
                    idxOff = idx;

                if (idx > -1)
                {
                    // Fills length and radius geometry/wear and rValue. A non-zero result is
                    // posted as an internal error, and the length and radius lines below then take
                    // their values from the ToolOffsetMill tables instead.
                    retVal = Direct.Channel.ToolCompMill.GetAll(chNumber, idxOff, ref lengthGeom, ref lengthWear, ref radiusGeom, ref radiusWear, ref rValue);
                    if (retVal != 0)
                        CMessages.SetMsgFromCSharp(0, 9, EC_PosOffset.PosOffset_01_ErrorGen, ErrorNumPar.PO_InternalError, 0, 0, 0, "Offsetindex All I:" + idxOff + " ch:" + chNumber + " ret" + retVal);

                    if (COffsetInterface.EnabledMillLatheCorr[chIndex]) 
                    {
                        // Turn X/Y/Z/R and qValue are read only when lathe corrections are
                        // enabled. A failure here is only reported, and the X/Y lines still use
                        // whatever these variables hold.
                        retVal2 = Direct.Channel.ToolCompTurn.GetAllDataFirst(chNumber, idxOff, ref turnXGeom, ref turnXWear, 
                            ref turnYGeom, ref turnYWear, ref turnZGeom, ref turnZWear, ref turnRGeom, ref turnRWear, ref qValue);
                        if (retVal2 != 0)
                            CMessages.SetMsgFromCSharp(0, 9, EC_PosOffset.PosOffset_01_ErrorGen, ErrorNumPar.PO_InternalError, 0, 0, 0, "Offsetindex All(T) I:" + idxOff + " ch:" + chNumber + " ret" + retVal2);
                    }

                    // Each line has the form "#_OFSHG[n] =  value". There are two spaces because
                    // the label ends with a space and another is added before the number.
                    sFile = "#_OFSHG[" + (ii + 1).ToString() + "] = ";
                    if (retVal != 0)
                        val = COffsetInterface.ToolOffsetMill.LGeom[chNumber, idxOff];
                    else
                        val = lengthGeom;

                    // String.Format uses the current culture. Replacing the comma forces a dot
                    // decimal mark, for example "12,5000" becomes "12.5000". The F format emits no
                    // group separators, so only the decimal mark is affected.
                    sFile = sFile + " " + String.Format(fmtStr, val).Replace(",", ".");
                    writer.WriteLine(sFile);
                    sFile = "#_OFSHW[" + (ii + 1).ToString() + "] = ";
                    if (retVal != 0)
                        val = COffsetInterface.ToolOffsetMill.LWear[chNumber, idxOff];
                    else
                        val = lengthWear;

                    sFile = sFile + " " + String.Format(fmtStr, val).Replace(",", ".");
                    writer.WriteLine(sFile);

                    // Lathe Corrections
                    if (COffsetInterface.EnabledMillLatheCorr[chIndex])
                    {
                        sFile = "#_OFSXG[" + (ii + 1).ToString() + "] = ";
                        // X values use the X-axis factor and suffix, and Y values use the Y-axis
                        // factor and suffix, both worked out before the loop.
                        sFile = sFile + " " + String.Format(fmtStr, turnXGeom * adjRadius).Replace(",", ".") + strR;
                        writer.WriteLine(sFile);
                        sFile = "#_OFSXW[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + " " + String.Format(fmtStr, turnXWear * adjRadius).Replace(",", ".") + strR;
                        writer.WriteLine(sFile);

                        sFile = "#_OFSYG[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + " " + String.Format(fmtStr, turnYGeom * adjDiam).Replace(",", ".") + strD;
                        writer.WriteLine(sFile);
                        sFile = "#_OFSYW[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + " " + String.Format(fmtStr, turnYWear * adjDiam).Replace(",", ".") + strD;
                        writer.WriteLine(sFile);
                    }

                    sFile = "#_OFSDG[" + (ii + 1).ToString() + "] = ";
                    if (retVal != 0)
                    {
                        // On a failed read, the variable itself is overwritten from the stored
                        // table, so one format line serves both paths.
                        radiusGeom = COffsetInterface.ToolOffsetMill.RGeom[chNumber, idxOff];
                    }

                    sFile = sFile + " " + String.Format(fmtStr, radiusGeom).Replace(",", ".");
                    writer.WriteLine(sFile);
                    sFile = "#_OFSDW[" + (ii + 1).ToString() + "] = ";
                    if (retVal != 0)
                    {
                        radiusWear = COffsetInterface.ToolOffsetMill.RWear[chNumber, idxOff];
                    }

                    sFile = sFile + " " + String.Format(fmtStr, radiusWear).Replace(",", ".");
                    writer.WriteLine(sFile);

                    // The solid tool read reuses retVal, so from here on retVal holds this read's
                    // result, including where the Q value is chosen below.
                    retVal = Direct.Channel.ToolSolid.GetAllData(chNumber, idxOff, ref solidType, ref corrGeom, ref cutLength, ref edgeCount, ref angle, ref corrWear, ref shank);
                    if (retVal != 0)
                    {
                        CMessages.SetMsgFromCSharp(0, 9, EC_PosOffset.PosOffset_01_ErrorGen, ErrorNumPar.PO_InternalError, 0, 0, 0, "Offsetindex All3D I:" + idxOff + " ch:" + chNumber + " ret" + retVal);
                        // "--- " is put in front of every tool-data value of this offset, so the
                        // file shows which entries came from a failed read.
                        idxQ = "--- ";
                    }
                    else
                        idxQ = "";

                    // Lathe Correction
                    if (COffsetInterface.EnabledMillLatheCorr[chIndex])
                    {
                        // With lathe corrections, the lathe solid read sets idxQ and replaces the
                        // outcome of the solid read above.
                        retVal2 = Direct.Channel.ToolSolidLathe.GetAllData(chNumber, idxOff, ref latheType, ref latheDir, ref toolSubType, ref thickness, 
                            ref toolRadius, ref latheAngle, ref latheCutWidth, ref latheCutLength, ref extraC, ref extraD, ref angleB);
                        if (retVal2 != 0)
                        {
                            CMessages.SetMsgFromCSharp(0, 9, EC_PosOffset.PosOffset_01_ErrorGen, ErrorNumPar.PO_InternalError, 0, 0, 0, "Offsetindex All3D(T) I:" + idxOff + " ch:" + chNumber + " ret" + retVal2);
                            idxQ = "--- ";
                        }
                        else
                            idxQ = "";
                    }

                    // The CORR lines take corrGeom and corrWear from the solid read and carry the
                    // failure marker.
                    sFile = "#_CORR_G[" + (ii + 1).ToString() + "] = ";
                    sFile = sFile + " " + idxQ + String.Format(fmtStr, corrGeom).Replace(",", ".");
                    writer.WriteLine(sFile);
                    sFile = "#_CORR_W[" + (ii + 1).ToString() + "] = ";
                    sFile = sFile + " " + idxQ + String.Format(fmtStr, corrWear).Replace(",", ".");
                    writer.WriteLine(sFile);
                    sFile = "#_OFST[" + (ii + 1).ToString() + "] = ";
                    // With lathe corrections, Q comes from the turn read's qValue. Otherwise it
                    // comes from the mill read's rValue. When retVal is non-zero, the stored
                    // QValue tables are used instead. Q is written with the decimal format, for
                    // example 3 becomes "3.0000".
                    if (COffsetInterface.EnabledMillLatheCorr[chIndex])
                    {
                        if (retVal != 0)
                            val = COffsetInterface.ToolOffsetTurn.QValue[chNumber, idxOff, true];
                        else
                            val = qValue;
                    }
                    else
                    {
                        if (retVal != 0)
                            val = COffsetInterface.ToolOffsetMill.QValue[chNumber, idxOff];
                        else
                            val = rValue;
                    }

                    sFile = sFile + " " + String.Format(fmtStr, val).Replace(",", ".");
                    writer.WriteLine(sFile);
                    // The comment text is appended directly after "=", with no space, and always
                    // comes from the mill table.
                    sFile = "(COMMENT[#_OFS" + (ii + 1).ToString() + "] =";
                    sFile = sFile + COffsetInterface.ToolOffsetMill.Comment[chNumber, idxOff] + ")";
                    writer.WriteLine(sFile);

                    if (COffsetInterface.EnabledMillLatheCorr[chIndex])
                    {
                        // Enum values are written as their integer value. Lengths and angles use
                        // the same decimal format as the offsets.
                        sFile = "(TOOLTYPE[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + (int)latheType + ")";
                        writer.WriteLine(sFile);
                        sFile = "(TOOLSUBTYPE[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + toolSubType + ")";
                        writer.WriteLine(sFile);
                        sFile = "(TOOLDIR[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + (int)latheDir + ")";
                        writer.WriteLine(sFile);
                        sFile = "(TOOLCUTL[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + String.Format(fmtStr, latheCutLength).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(TOOLCUTW[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + String.Format(fmtStr, latheCutWidth).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(TOOLTHICK[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + String.Format(fmtStr, thickness).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(TOOLANGLE[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + String.Format(fmtStr, latheAngle).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(TOOLANGLEB[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + String.Format(fmtStr, angleB).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(TOOLEXTRAC[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + String.Format(fmtStr, extraC).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(TOOLEXTRAD[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + String.Format(fmtStr, extraD).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                    }
                    else
                    {
                        // Without lathe corrections, the solid tool type, cut length, edge count,
                        // angle and shank are written instead.
                        sFile = "(TOOLTYPE[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + (int)solidType + ")";
                        writer.WriteLine(sFile);
                        sFile = "(TOOLCUTL[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + String.Format(fmtStr, cutLength).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(TOOLEDGE[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + edgeCount + ")";
                        writer.WriteLine(sFile);
                        sFile = "(TOOLANGLE[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + String.Format(fmtStr, angle).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(TOOLSHANK[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + String.Format(fmtStr, shank).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                    }
                }
            }

            // Closing flushes the writer's buffer to the file.
            writer.Close();
        }

        /// <summary>
        /// Main Function for export Turn Table to File
        /// </summary>
        public static void ExportToffTurnToFile(string filename, int chIndex, Boolean firsttable, string strDate)
        {
            // Same file handling as the mill export: overwrite with the configured encoding.
            TextWriter writer = new StreamWriter(filename, false, Config.EncodingDefault, 512);
            int count = COffsetInterface.ToolOffsetOfChannels[chIndex];
            string sFile = "";
            string idxQ = "";
            var fmtStr = "";
            double val = 0;
            int nDecimals = 0;
            int idx = 0;
            int idxOffset = 0;
            // Three axis columns, X, Y and Z, taken in order from TurnBaseAxisGlobal for this
            // channel.
            int idxD = 3;
            double radius;
            string strR = "";
            int axD;
            // chNumber is used only for the Direct.Channel reads. Table lookups pass chIndex or -1
            // directly.
            int chNumber = -1;
            int retVal;
            if (Config.NewSaveToFram)
                chNumber = chIndex;

            AlnoTo.Direct.Channel.ToolSolid.eToolSolidType toolInstype = 0;
            AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir plaDir = 0;
            int toolSubType = 0;
            double imThickForm = 0;
            double toolRadius = 0;
            double toolAngle = 0;
            double cutWidth = 0;
            double cutLength = 0;
            double extraC = 0;
            double extraD = 0;
            double angleB = 0;

            sFile = "(Ch" + (chIndex + 1).ToString() + " ";
            // firsttable chooses the title for table A or B and the CommonL1 or CommonL2 line.
            // Both lines print ToolOffsetCommonT.
            if (!firsttable)
                sFile = sFile + COffset_Language.Tool_offset_Turn_tableB + "  " + strDate;
            else
                sFile = sFile + COffset_Language.Tool_offset_Turn_tableA + "  " + strDate;
            sFile = sFile + ")";
            writer.WriteLine(sFile);
            sFile = "(CommonL";
            if (firsttable)
                sFile = sFile + "1";
            else
                sFile = sFile + "2";

            sFile = sFile + " = " + COffsetInterface.ToolOffsetCommonT.ToString() + ")";
            writer.WriteLine(sFile);
            writer.WriteLine("(Version 1.1)");
            // Unlike the mill file, no PAR_TOL line is written.
            sFile = "G21";
            if (Parameters.Params.Channel[chIndex].Inch)
                sFile = "G20";

            writer.WriteLine(sFile);

            for (int ii = 0; ii < count; ii++)
            {
                // Global numbering for the turn form type. Offsets that map to -1 are skipped as
                // in the mill export.
                idx = CalGlobalToolOffsetNumber(chIndex, ii, Parameters.Params.FormTypeEnum.Lathe);
                if (Config.NewSaveToFram)
                    idxOffset = ii;
                else
                    idxOffset = idx;

                if (idx > -1)
                {
                    for (int jj = 0; jj < idxD; jj++)
                    {
                        // axD is the global axis index for column jj. A value of -1 drops that
                        // axis's lines entirely.
                        axD = COffsetInterface.TurnBaseAxisGlobal[chIndex][jj];
                        // Radian Diameter
                        if ((axD > -1) && (Measure.Axes.AxData[axD].Rotary == false))
                        {
                            // Decimals are set per axis. A linear axis with group index 6 at 20 or
                            // 70 gets increment + 2. Any other linear axis, a rotary axis or a
                            // missing axis gets increment + 1. For example, ChIncrement 3 on a
                            // rotary axis gives F4.
                            if ((Channel.ModalInfo.Ggroup[chIndex, 6] == 20) || (Channel.ModalInfo.Ggroup[chIndex, 6] == 70))// inch
                                nDecimals = Parameters.Params.ChIncrement[chIndex] + 2;
                            else
                                nDecimals = Parameters.Params.ChIncrement[chIndex] + 1;
                        }
                        else
                            nDecimals = Parameters.Params.ChIncrement[chIndex] + 1;

                        // Axis switch-off
                        if (axD > -1)
                        {
                            // Reset for each axis so a diameter setting does not carry over to the
                            // next column.
                            radius = 1;
                            strR = "";
                            if (Measure.Axes.AxData[axD].Diam)
                            {
                                radius = 2;
                                strR = "(D)";
                            }

                            fmtStr = "{0:F" + nDecimals + "}";
                            // jj 0, 1 and 2 give X, Y and Z, for example "#_OFSZG[n]" for the
                            // third column.
                            string idxStr = "X";
                            if (jj == 1) idxStr = "Y";
                            if (jj == 2) idxStr = "Z";

                            sFile = "#_OFS" + idxStr + "G[" + (ii + 1).ToString() + "] = ";
                            // New storage indexes by channel and local offset. Otherwise it uses
                            // channel -1 and the global number.
                            if (Config.NewSaveToFram)
                                val = COffsetInterface.ToolOffsetTurn.Geom[chIndex, ii, jj, firsttable];
                            else
                                val = COffsetInterface.ToolOffsetTurn.Geom[-1, idx, jj, firsttable];

                            sFile = sFile + " " + String.Format(fmtStr, val * radius).Replace(",", ".") + strR;
                            writer.WriteLine(sFile);
                            // Wear lines are written only for the first table. The second table
                            // holds geometry only.
                            if (firsttable)
                            {
                                sFile = "#_OFS" + idxStr + "W[" + (ii + 1).ToString() + "] = ";
                                if (Config.NewSaveToFram)
                                    val = COffsetInterface.ToolOffsetTurn.Wear[chIndex, ii, jj, firsttable];
                                else
                                    val = COffsetInterface.ToolOffsetTurn.Wear[-1, idx, jj, firsttable];

                                sFile = sFile + " " + String.Format(fmtStr, val * radius).Replace(",", ".") + strR;
                                writer.WriteLine(sFile);
                            }
                        }
                    }

                    if (firsttable)
                    {
                        // The decimal count is recomputed here because the last axis in the loop
                        // may have left the rotary count in nDecimals.
                        if ((Channel.ModalInfo.Ggroup[chIndex, 6] == 20) || (Channel.ModalInfo.Ggroup[chIndex, 6] == 70))// inch
                            nDecimals = Parameters.Params.ChIncrement[chIndex] + 2;
                        else
                            nDecimals = Parameters.Params.ChIncrement[chIndex] + 1;

                        fmtStr = "{0:F" + nDecimals + "}";
                        sFile = "#_OFSRG[" + (ii + 1).ToString() + "] = ";
                        if (Config.NewSaveToFram)
                            val = COffsetInterface.ToolOffsetTurn.RGeom[chIndex, ii, firsttable];
                        else
                            val = COffsetInterface.ToolOffsetTurn.RGeom[-1, idx, firsttable];

                        sFile = sFile + " " + String.Format(fmtStr, val).Replace(",", ".");
                        writer.WriteLine(sFile);
                        sFile = "#_OFSRW[" + (ii + 1).ToString() + "] = ";
                        if (Config.NewSaveToFram)
                            val = COffsetInterface.ToolOffsetTurn.RWear[chIndex, ii, firsttable];
                        else
                            val = COffsetInterface.ToolOffsetTurn.RWear[-1, idx, firsttable];

                        sFile = sFile + " " + String.Format(fmtStr, val).Replace(",", ".");
                        writer.WriteLine(sFile);
                        // Q is written with the decimal format, like the radius values.
                        sFile = "#_OFST[" + (ii + 1).ToString() + "] = ";
                        if (Config.NewSaveToFram)
                            val = COffsetInterface.ToolOffsetTurn.QValue[chIndex, ii, firsttable];
                        else
                            val = COffsetInterface.ToolOffsetTurn.QValue[-1, idx, firsttable];

                        sFile = sFile + " " + String.Format(fmtStr, val).Replace(",", ".");
                        writer.WriteLine(sFile);
                    }

                    // The comment line is written for both tables, taken from the table that
                    // firsttable selects.
                    sFile = "(COMMENT[#_OFS" + (ii + 1).ToString() + "] =";
                    if (Config.NewSaveToFram)
                        sFile = sFile + COffsetInterface.ToolOffsetTurn.Comment[chIndex, ii, firsttable] + ")";
                    else
                        sFile = sFile + COffsetInterface.ToolOffsetTurn.Comment[-1, idx, firsttable] + ")";

                    writer.WriteLine(sFile);

                    // Tool and holder data are read and written only for the first table, using
                    // chNumber and idxOffset.
                    if (firsttable)
                    {
                        retVal = Direct.Channel.ToolSolidLathe.GetAllData(chNumber, idxOffset,
                        ref toolInstype, ref plaDir, ref toolSubType, ref imThickForm, ref toolRadius, ref toolAngle, ref cutWidth, ref cutLength, ref extraC, ref extraD, ref angleB);
                        if (retVal != 0)
                        {
                            CMessages.SetMsgFromCSharp(0, 9, EC_PosOffset.PosOffset_01_ErrorGen, ErrorNumPar.PO_InternalError, 0, 0, 0, "Offsetindex All3D I:" + idxOffset + " ch:" + chNumber + " ret" + retVal);
                            idxQ = "--- ";
                        }
                        else
                            idxQ = "";

                        // Enum values are written as integers, each with the failure marker of the
                        // lathe solid read.
                        sFile = "(TOOLTYPE[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + (int)toolInstype + ")";
                        writer.WriteLine(sFile);
                        sFile = "(TOOLSUBTYPE[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + toolSubType + ")";
                        writer.WriteLine(sFile);
                        sFile = "(TOOLDIR[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + (int)plaDir + ")";
                        writer.WriteLine(sFile);
                        sFile = "(TOOLCUTL[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + String.Format(fmtStr, cutLength).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(TOOLCUTW[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + String.Format(fmtStr, cutWidth).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(TOOLTHICK[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + String.Format(fmtStr, imThickForm).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(TOOLANGLE[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + String.Format(fmtStr, toolAngle).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(TOOLANGLEB[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + String.Format(fmtStr, angleB).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(TOOLEXTRAC[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + String.Format(fmtStr, extraC).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(TOOLEXTRAD[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + String.Format(fmtStr, extraD).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);

                        // Holder locals are declared inside the loop, so every offset starts from
                        // zero.
                        AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolder holderShape = 0;
                        double height = 0;
                        double lengthSpindle = 0;
                        double widthSpindle = 0;
                        double lengthArbor = 0;
                        double widthArbor = 0;
                        double lengthChamfer = 0;
                        double widthChamfer = 0;
                        double angleC = 0;
                        double overlengthC = 0;
                        double overwidthC = 0;
                        // A non-zero result is posted and sets the marker for the holder lines.
                        retVal = Direct.Channel.ToolHolderLathe.GetAllData(chNumber, idxOffset,
                        ref holderShape, ref height, ref lengthSpindle, ref widthSpindle, ref lengthArbor, ref widthArbor, ref lengthChamfer, ref widthChamfer,
                        ref angleC, ref overlengthC, ref overwidthC);
                        if (retVal != 0)
                        {
                            CMessages.SetMsgFromCSharp(0, 9, EC_PosOffset.PosOffset_01_ErrorGen, ErrorNumPar.PO_InternalError, 0, 0, 0, "Offsetindex Holder3D I:" + idxOffset + " ch:" + chNumber + " ret" + retVal);
                            idxQ = "--- ";
                        }
                        else
                            idxQ = "";

                        // Only the holder type line is given the marker. The remaining holder
                        // lines are written without it.
                        sFile = "(HOLDERTYPE[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + idxQ + (int)holderShape + ")";
                        writer.WriteLine(sFile);
                        sFile = "(HOLDERHEIGHT[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + String.Format(fmtStr, height).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(HOLDERLENGTH[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + String.Format(fmtStr, lengthSpindle).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(HOLDERWIDTHSHAFT[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + String.Format(fmtStr, widthSpindle).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(HOLDERLENGTHARBOR[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + String.Format(fmtStr, lengthArbor).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(HOLDERWIDTHARBOR[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + String.Format(fmtStr, widthArbor).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(HOLDERLENGTHCHAMFER[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + String.Format(fmtStr, lengthChamfer).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(HOLDERWIDTHCHAMFER[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + String.Format(fmtStr, widthChamfer).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(HOLDERANGLE[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + String.Format(fmtStr, angleC).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(HOLDERLENGTHOVER[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + String.Format(fmtStr, overlengthC).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                        sFile = "(HOLDERWIDTHOVER[" + (ii + 1).ToString() + "] = ";
                        sFile = sFile + String.Format(fmtStr, overwidthC).Replace(",", ".") + ")";
                        writer.WriteLine(sFile);
                    }
                }
            }

            // Closing flushes the buffered lines to the file.
            writer.Close();
        } 
        
        /// <summary>
        /// Loads each used channel's stored column-width strings into the work table and into the
        /// turn or mill correction table. Any missing key or value leaves defaults.
        /// </summary>
        public static void GetColumnWidthFromReg()
        {
            // Every registry access is wrapped here, so a registry error becomes a PO_RegError
            // message and is not thrown to the caller.
            try
            {
                //registry
                RegistryKey rkey = TelmeDor.Config.RkeyMain.CreateSubKey(TelmeDor.Config.RegistryPathName);
                if (rkey == null)
                    return;

                // CreateSubKey above already opens or creates the key. This call's result is not
                // assigned, so rkey still refers to that key.
                rkey.OpenSubKey(TelmeDor.Config.RegistryPathName, false);
                if (rkey == null)
                    return;

                // Reading stops without changes when Programs or CellWidths is missing.
                rkey = rkey.OpenSubKey("Programs", false);
                if (rkey == null)
                    return;

                rkey = rkey.OpenSubKey("CellWidths", false);
                if (rkey == null)
                    return;

                string rkeyChan = "";

                for (int ii = 0; ii < Direct.Config.NumberOfChannels; ii++)
                {
                    if (Parameters.Params.ArrayChannelsUsed[ii])
                    {
                        // The channel number is formatted two digits wide, so channel 1 reads
                        // "Work01" and "Corr01".
                        rkeyChan = String.Format("{0:D2}", ii + 1);
                        // A missing value gives "". A non-string value makes the cast throw, and
                        // that is reported by the catch below.
                        FWoffTable.ColumnWidthArr[ii] = (string)rkey.GetValue("Work" + rkeyChan, "");

                        // One "Corr" value per channel goes to the turn or mill table depending on
                        // the channel type. A channel of neither type keeps its current array
                        // entry.
                        if (Parameters.Params.Channel[ii].Type == Parameters.Params.FormTypeEnum.Lathe)
                            FToffTurnTable.ColumnWidthArr[ii] = (string)rkey.GetValue("Corr" + rkeyChan, "");

                        if (Parameters.Params.Channel[ii].Type == Parameters.Params.FormTypeEnum.Mill)
                            FToffMillTable.ColumnWidthArr[ii] = (string)rkey.GetValue("Corr" + rkeyChan, "");
                    }
                }

                rkey.Close();
            }
            catch (System.Exception e)
            {
                // The inner exception message, when there is one, is appended after " - ".
                string xcept = e.Message;
                if (e.InnerException != null)
                    xcept = xcept + " - " + e.InnerException.Message;

                CMessages.SetMsgFromCSharp(0, 9, EC_PosOffset.PosOffset_01_ErrorGen, ErrorNumPar.PO_RegError, 0, 0, 0, "Reg: " + xcept);
            }
        }  
        
        /// <summary>
        /// Stores each used channel's column-width strings under Programs\CellWidths, and deletes
        /// the value for any empty entry.
        /// </summary>
        public static void SetColumnWidthToReg()
        {
            // simulation mode has no registry validation
            if (CUser.CurrentPermis || Config.DemoMode)
                return;

            // Registry failures are caught and posted as PO_RegError, the same way as in the read
            // method.
            try
            {
                //registry
                RegistryKey rkey = TelmeDor.Config.RkeyMain.CreateSubKey(TelmeDor.Config.RegistryPathName);
                rkey.OpenSubKey(TelmeDor.Config.RegistryPathName, true);
                // CreateSubKey opens an existing key or creates it, writable, so the whole path
                // exists after these calls.
                rkey = rkey.CreateSubKey("Programs");
                rkey.OpenSubKey("Programs", true);
                rkey = rkey.CreateSubKey("CellWidths");
                rkey.OpenSubKey("CellWidths", true);
                string rkeyChan = "";

                for (int ii = 0; ii < Direct.Config.NumberOfChannels; ii++)
                {
                    if (Parameters.Params.ArrayChannelsUsed[ii])
                    {
                        rkeyChan = String.Format("{0:D2}", ii + 1);
                        // A non-empty width string is stored. A null or empty one removes the
                        // stored value, so an old layout is not reloaded.
                        if ((FWoffTable.ColumnWidthArr[ii] != null) && (FWoffTable.ColumnWidthArr[ii].Length > 0))
                            rkey.SetValue("Work" + rkeyChan, FWoffTable.ColumnWidthArr[ii]);
                        else
                        {
                            // The value is checked before deleting because
                            // RegistryKey.DeleteValue(name) throws when the value does not exist.
                            if (rkey.GetValue("Work" + rkeyChan) != null)
                                rkey.DeleteValue("Work" + rkeyChan);
                        }

                        // Lathe and mill channels both write "Corr" plus the channel number, taken
                        // from their own table. A channel of neither type leaves "Corr" untouched.
                        if (Parameters.Params.Channel[ii].Type == Parameters.Params.FormTypeEnum.Lathe)
                        {
                            if ((FToffTurnTable.ColumnWidthArr[ii] != null) && (FToffTurnTable.ColumnWidthArr[ii].Length > 0))
                                rkey.SetValue("Corr" + rkeyChan, FToffTurnTable.ColumnWidthArr[ii]);
                            else
                            {
                                if (rkey.GetValue("Corr" + rkeyChan) != null)
                                    rkey.DeleteValue("Corr" + rkeyChan);
                            }
                        }

                        if (Parameters.Params.Channel[ii].Type == Parameters.Params.FormTypeEnum.Mill)
                        {
                            if ((FToffMillTable.ColumnWidthArr[ii] != null) && (FToffMillTable.ColumnWidthArr[ii].Length > 0))
                                rkey.SetValue("Corr" + rkeyChan, FToffMillTable.ColumnWidthArr[ii]);
                            else
                            {
                                if (rkey.GetValue("Corr" + rkeyChan) != null)
                                    rkey.DeleteValue("Corr" + rkeyChan);
                            }
                        }
                    }
                }

                // Close releases the key handle that the last CreateSubKey returned.
                rkey.Close();
            }
            catch (System.Exception e)
            {
                // Builds the same "Reg: " message format as the read method.
                string xcept = e.Message;
                if (e.InnerException != null)
                    xcept = xcept + " - " + e.InnerException.Message;

                CMessages.SetMsgFromCSharp(0, 9, EC_PosOffset.PosOffset_01_ErrorGen, ErrorNumPar.PO_RegError, 0, 0, 0, "Reg: " + xcept);
            }
        }
    }
}
