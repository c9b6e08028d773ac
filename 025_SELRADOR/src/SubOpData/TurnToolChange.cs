/*
 * Builds the NC text for activating a turning or mill-turn tool. GetTurnCode picks a plane and
 * spindle from the turning-cycle flag and the cutting direction, and emits spindle stop and start
 * codes when needed. It then appends the rapid position, tool call, feed, maximum speed, spindle
 * speed and rotation/coolant codes. The private helpers map spindle numbers 1 to 3 onto the names
 * in AxesSpindles. lastSpindle is passed by reference, so the caller carries the active spindle
 * from one call to the next.
 */
using SELRADOR.MachinePostProc;
using SELRADOR.Operations;
using System;

namespace SELRADOR.SubOpData
{
    class TurnToolChange : ToolChange
    {
        /// <summary>
        /// Set only by the constructor; when true it forces spindle 1 with G18 and selects the
        /// simpler speed format in GetNCSpindleCode.
        /// </summary>
        private Boolean TurningCycle;
        public TurnToolChange(Boolean iTurningCycle, String iNCRotationCode,
                                         String iNCCoolantCode,
                                         String iNCFeed)
            : base(iNCRotationCode,
                                         iNCCoolantCode,
                                         iNCFeed)
        {
            this.TurningCycle = iTurningCycle;
        }

        public string GetTurnCode(GenerateNCData genData, string NCToolandChangeTurn,
           Boolean toolChanged, string GetRapisPos, string GetStopToolCode, OperationBase.ECuttingDirection cutDir,
           AxesSpindles AxS, string maxSpindle, string g96g97, string sValue, string toolRad,
           Boolean isEngravePanel, ref string errMsg, ref int lastSpindle)
        {
            string ncCode = "";
            // TurningCycle is tested first, so it wins over any cutDir; Axial12_1 gets no plane
            // word here because G17 is written later together with G12.1. Example: not a turning
            // cycle with cutDir Radial gives spindle 2 and G19.
            int newSpindle = 2; //default is C-axis
            if (TurningCycle) { newSpindle = 1; ncCode += "G18\r\n"; } // G18 for turning cycle
            else if (cutDir == OperationBase.ECuttingDirection.TurnAxial) { newSpindle = 1; ncCode += "G17\r\n"; } //Turn axial 
            else if (cutDir == OperationBase.ECuttingDirection.Axial || cutDir == OperationBase.ECuttingDirection.Axial12_1) { newSpindle = 2; if (cutDir == OperationBase.ECuttingDirection.Axial) { ncCode += "G17\r\n"; } } //MillTurn
            else if (cutDir == OperationBase.ECuttingDirection.Radial || cutDir == OperationBase.ECuttingDirection.RadialG7_1 || cutDir == OperationBase.ECuttingDirection.RadialY) {newSpindle = 2; ncCode +="G19\r\n";} //MillTurn
            
            else ncCode += "G17\r\n";
            // Example: lastSpindle 2, newSpindle 2 and toolChanged true still stops and restarts
            // spindles, while for spindle 1 a tool change alone does not.
            if (lastSpindle != newSpindle || (newSpindle!=1 && toolChanged)) //MillTurn Tool or Change Tool
            {
                //Stop current spindle
                ncCode += GetStopAllSpindleRotation(AxS);

                //then rotate at new spindle
                ncCode += StartNewSpindle(newSpindle, AxS, cutDir);
            }
            // Updated on every call, including calls that emitted no spindle switch.
            lastSpindle = newSpindle; //update lastused spindle

            //=============Send Rapist
            if ((toolChanged) && (!myParams.AssistedManufacturing)) //if toolchange, no safe height yet
               ncCode += GetRapisPos;
            //=====================  End Rapist
            ncCode += NCToolandChangeTurn;
            if (toolChanged) //Turning stop tool needs to be after the toolchange and called tool.
                ncCode += GetStopToolCode; //if toolChanged, then another T value must be coded.

            // Trim strips 'T' from both ends, then the first two characters are dropped, e.g.
            // "T0101" gives "0101" and then "01"; Substring(2) throws if fewer than two characters
            // remain.
            string toolName = genData.actTool.Trim(new char[] { 'T' }).Substring(2);
            ncCode += NCFeed; //feed turn

            ncCode += maxSpindle; //New maxspindle revs
            ncCode += GetNCSpindleCode(newSpindle, g96g97, sValue, AxS, toolName, toolRad);
            ncCode += GetRotandCoolant() + "\r\n";

            
            if (cutDir == OperationBase.ECuttingDirection.Axial12_1 && !isEngravePanel)
            {
	           
                NCCodeRader cRad = new NCCodeRader();
                // Parses the rapid-position text into its NC words; errMsg is handed through to
                // the parser.
                var wordsAndValues = cRad.GetNCWordsSortedList(cRad.BuildNCWordList(GetRapisPos, ref errMsg));
                var axCoord = "";
                // Without a first-axis word in the rapid text, a system-variable expression is
                // written in place of a literal coordinate.
                if (wordsAndValues != null && wordsAndValues.ContainsKey(AxS.FirstAxis))
                {
                    axCoord = wordsAndValues[AxS.FirstAxis].ToString();
                }
                else { axCoord = "#[5040+AXNUM[X]]"; }
                                
                // Moves the second axis to 0 and the first axis to the rapid coordinate in G17
                // before polar interpolation starts.
                ncCode += "G17 " + AxS.SecondAxis + "0 " + AxS.FirstAxis + axCoord.ToString() + "\r\n"; //rough plane 
                ncCode += "G12.1\r\n"; //Polar interpolation
            }

            return ncCode;
        }
        #region spindle codes
        /// <summary>
        /// In a turning cycle, G96 gets a plain S word and anything else gets "name=value". Outside
        /// a turning cycle, G96 surface speed is turned into a G97 revolution value for the chosen
        /// spindle.
        /// </summary>
        string GetNCSpindleCode(int newSpindle, string g96g97, string sValue, AxesSpindles AxS, string toolNum, string toolRadius)
        {
            if (TurningCycle)
            {
                if (g96g97.StartsWith("G96"))
                {
                    return (g96g97 + "S" + sValue + "\r\n");
                }
                return (g96g97 + GetSpindleName(newSpindle, AxS) + "=" + sValue + "\r\n");
            }
            else
            {
                if (g96g97.StartsWith("G96"))
                {
                    NCCodeRader rader = new NCCodeRader();
                    String ncCodeValue = "";
                    double dblSValue = rader.ToDoubleFromString(sValue);
                    String OFSRG = String.Format("#_OFSRG[{0}]", toolNum);
                    String OFSRW = String.Format("#_OFSRW[{0}]", toolNum);
                    // Diameter expression built from the tool's geometry and wear offset
                    // variables, evaluated by the control at run time.
                    String tDiameter = rader.BracketThis(OFSRG + " + " + OFSRW) + " * 2";
                    double dblToolRadius = rader.ToDoubleFromString(toolRadius);
                    if (dblToolRadius > 0)
                    {
                        if (!myParams.AssistedManufacturing)
                        {
                            // Writes the revolution value as a control-side expression, then a
                            // precomputed value in parentheses.
                            ncCodeValue += "G97 " + GetSpindleName(newSpindle, AxS) + "="
                            + rader.CommaToDot(rader.BracketThis(dblSValue + " * 1000 / " + rader.BracketThis(tDiameter + " * # _PI")));
                            // Example: sValue 100 and toolRadius 5 give 100 * 1000 / 5 / π ≈
                            // 15915.5, rounded to 15915.
                            double sr = Math.Round((dblSValue * 1000) / dblToolRadius / Math.PI);
                            ncCodeValue += " (S" + sr + ")\r\n";
                        } else ncCodeValue +="G97 " + GetSpindleName(newSpindle, AxS) + "=" + Math.Round((dblSValue * 1000) / dblToolRadius / Math.PI) + "\r\n";
                        //scale to 1000 (our sValue is in meter by default on turning page.)
                        
                    }
                    else
                    {
                        // A radius of zero or below, including text that converts to 0, emits
                        // alarm 101 naming the tool instead of a speed.
                        ncCodeValue += "#_ALM=101(" + lorleToLang.ALM_ToolDiamIsZero + " " + lorleToLang.Tool + ": T" + toolNum + ")\r\n";
                    }
                    return ncCodeValue;

                }
                else
                {
                    return (g96g97 + GetSpindleName(newSpindle, AxS) + "=" + sValue + "\r\n");
                }
            }
        }
        /// <summary>
        /// Spindle numbers other than 1, 2 or 3 give an empty name.
        /// </summary>
        String GetSpindleName(int newSpindle, AxesSpindles AxS)
        {
            String retstr = "";
            if (newSpindle == 1)
            {
                retstr += AxS.S1.ToString();
            }
            if (newSpindle == 2)
            {
                retstr += AxS.S2.ToString();
            }
            if (newSpindle == 3)
            {
                retstr += AxS.S3.ToString();
            }
            return retstr;
        }
        /// <summary>
        /// Stops only the requested spindle, and only if that spindle has a non-empty name;
        /// otherwise it returns an empty string.
        /// </summary>
        string GetStopSpindleRotation(AxesSpindles AxS, int spindleNum)
        {
            if (AxS.S1.ToString()!="" && spindleNum == 1) return (AxS.S1.ToString() + "=0 M5\r\n");
            if (AxS.S2.ToString() != "" && spindleNum == 2) return (AxS.S2.ToString() + "=0 M5\r\n");
            if (AxS.S3.ToString() != "" && spindleNum == 3) return (AxS.S3.ToString() + "=0 M5\r\n");
            return "";
        }
        public string GetStopAllSpindleRotation(AxesSpindles AxS)
        {
            string ncCode = "";
            // Stops spindles in the order S3, S2, S1, skipping any with an empty name.
            if (AxS.S3.ToString() != "") ncCode += AxS.S3.ToString() + "=0 M5\r\n"; 
            if (AxS.S2.ToString() != "") ncCode += AxS.S2.ToString() + "=0 M5\r\n";
            if (AxS.S1.ToString() != "") ncCode += AxS.S1.ToString() + "=0 M5\r\n";
            return ncCode;
        }
        /// <summary>
        /// Spindle 2 stops spindle 1, activates S2, switches the C-axis on, and adds G28 CI0 for
        /// Axial12_1 before emitting a stop for spindle 2. Spindles 1 and 3 each stop their own
        /// spindle before activation.
        /// </summary>
        string StartNewSpindle(int newSpindle, AxesSpindles AxS, OperationBase.ECuttingDirection cutDir)
        {
            string ncCode = "";
            if (newSpindle == 1)
            {
                ncCode += GetStopSpindleRotation(AxS, 1);
                ncCode += myG.MCodeS1Act + "\r\n"; 
            }
            else if (newSpindle == 2)
            {
                ncCode += GetStopSpindleRotation(AxS, 1);
                ncCode += myG.MCodeS2Act + "\r\n";
                ncCode += myG.MCodeCAxOn + "\r\n"; //Move to pos0
                //If 12-1  then G28 for another ref.point
                if (cutDir == OperationBase.ECuttingDirection.Axial12_1) ncCode += "G28 CI0\r\n";
                ncCode += GetStopSpindleRotation(AxS, 2);
            }
            else if (newSpindle == 3)
            {
		
                ncCode += GetStopSpindleRotation(AxS, 3);
                ncCode += myG.MCodeS3Act + "\r\n";
            }
            return ncCode;
        }
        #endregion         
    } //End TurnToolChange
}
