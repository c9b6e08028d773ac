/*
 * Reconfigures the tool edit form whenever the tool type changes: picture, labels, enabled fields,
 * default values and the columns of the Dmin/Dmax labels. The mill branch ends after
 * CalcDminmaxValue and GetToolDir. Only the lathe branch goes on to enable the X/Y fields, rotate
 * the picture and mirror it for left-hand tools. The handler is called both by a real selection
 * and internally with null arguments. Default values are written only when e is non-null and
 * bsetTtype is false, so internal re-runs keep what the user typed. SaveLoadLastLatheQ keeps the
 * comboQT choice when the user switches between lathe types that use it and types that do not.
 */
using System;
using System.Drawing;
using CalraDor;
using AlnoTo.Direct.Channel;
using TelmeDor;
using MiriRel;
namespace CynoNex
{
    public partial class FEditToolType : TouchRealForm
    {

        #region --- DONE ----

        /// <summary>
        /// sender null skips disabling the mill angle and radius fields, and e null suppresses all
        /// default values and the Q save/restore.
        /// </summary>
        private void ComboTypeT_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This range suffix is added to the angle label for the mill drill types.
            const string sLabelAngleUnit = " /0°...180°/";
                string strAngleUnit = "";
                // These two values hold the left positions later given to labelDmin and labelDmax.
                // They start at the geometry and wear columns.
                int textHandDiam = textDgeo.Left;
                int textWaersDiam = textDwear.Left;
           // Set only by lathe cases 1 to 4, and cleared again on a real user selection. Mirroring
           // therefore happens only on internal re-runs.
           bool bMirrorImage = false;
           // Stays true only for lathe cases 5 to 15 and the mill path. It decides which rotation
           // is used and whether the X/Y fields are disabled.
           bool resetReg = true;
           
           // Set on every call, so the flip at the end depends in this method only on comboDir.
           bTempTchange = true;
            // Only FaceMill in mill mode and lathe case 14 set this back to true.
            bEdgeActiv = false;

               if (modMill)
                {
                    // Generally rule out the Min / Max button
                    textDMinMax.Visible = false;
                // Only a real selection disables these fields. On an internal re-run they keep
                // their state, and each case enables what it needs.
                if(sender != null)
                {
                    textTipAngle.Enabled = false;
                    textRgeo.Enabled = false;
                    textRwear.Enabled = false;
                }
                    // Min/max swapping is off by default. Only TaperMill and FaceMill turn it on,
                    // which gates PDminMaxRepl_Click.
                    bEnMinMaxChange = false;
                    // Default columns: Dmax over the geometry field, Dmin over the wear field.
                    labelDmax.Left = textDgeo.Left;
                    labelDmin.Left = textDwear.Left;
                    strAngleUnit = "";
                    labelCutLength.Text = COffset_Language.MillCutLength + " (Lc):";
                    // The cases are enum values cast to int, so the order of the mill combo
                    // entries must match eToolSolidType.
                    switch (comboTypeT.SelectedIndex)
                    {
                        case (int)ToolSolid.eToolSolidType.EndMill:             //  Fraser
                            pictureBoxT.Image = ResourceBitmap.ToolM01;
                            textRgeo.Enabled = true;
                            textRwear.Enabled = true;
                            // The default tip angle is written only on a genuine user selection,
                            // never during an internal re-run.
                            if (!bsetTtype && e != null) textTipAngle.Text = "0";
                            break;
                        case (int)ToolSolid.eToolSolidType.Threadmill:          //  Gewindefraeswerkzeug
                            pictureBoxT.Image = ResourceBitmap.ToolM02;
                            if (!bsetTtype && e != null) textTipAngle.Text = "0";
                            break;
                        case (int)ToolSolid.eToolSolidType.Drilltap:  //  Bohrer mit konischer Spitze und flachem Auslauf
                            strAngleUnit = sLabelAngleUnit;
                            pictureBoxT.Image = ResourceBitmap.ToolM03;
                            textTipAngle.Enabled = true;
                            if (!bsetTtype && e != null) textTipAngle.Text = "118";
                            break;
                        case (int)ToolSolid.eToolSolidType.Ballnose: //  Bohrer mit konischer gerundeter Spitze 
                            strAngleUnit = sLabelAngleUnit;
                            pictureBoxT.Image = ResourceBitmap.ToolM04;
                            textTipAngle.Enabled = true;
                            if (!bsetTtype && e != null) textTipAngle.Text = "118";
                            break;
                        case (int)ToolSolid.eToolSolidType.TaperMill:       //  Konischer Fraeser
                            bEnMinMaxChange = true;
                            textTipAngle.Enabled = true;
                            textRgeo.Enabled = true;
                            textRwear.Enabled = true;
                            // A leading '-' marks the angle or cut length as inverted. An inverted
                            // taper shows ToolM05_1 with the negative range, and a positive taper
                            // shows ToolM05 with 1 to 179 degrees. Example: Lc "-20" and angle
                            // "10" give ToolM05 with labelDmin over the geometry column.
                            bInvTaper = (textTipAngle.Text.Length > 0) ? (textTipAngle.Text[0] == '-') : (false);
                            bInvDiam = (textCutlength.Text.Length > 0) ? (textCutlength.Text[0] == '-') : (false);
                            strAngleUnit = " /-1°...-179°/";
                            textHandDiam = textDgeo.Left;
                            textWaersDiam = textDwear.Left;
                            if (bInvDiam)
                            {
                                if (bInvTaper)
                                { pictureBoxT.Image = ResourceBitmap.ToolM05_1; }
                                else
                                { strAngleUnit = " /1°...179°/"; pictureBoxT.Image = ResourceBitmap.ToolM05; }

                            }
                            else
                            {
                                if (bInvTaper)
                                { pictureBoxT.Image = ResourceBitmap.ToolM05_1; }
                                else
                                { strAngleUnit = " /1°...179°/"; pictureBoxT.Image = ResourceBitmap.ToolM05; }
                                // Only a non-inverted cut length swaps the columns, putting Dmin
                                // over the wear field and Dmax over the geometry field.
                                textHandDiam = textDwear.Left;
                                textWaersDiam = textDgeo.Left;
                            }
                            labelDmin.Left = textHandDiam;
                            labelDmax.Left = textWaersDiam;
                            break;
                        case (int)ToolSolid.eToolSolidType.Drill:               //  Panzerbohrer
                            pictureBoxT.Image = ResourceBitmap.ToolM06;
                            textRgeo.Enabled = true;
                            textRwear.Enabled = true;
                            if (!bsetTtype && e != null) textTipAngle.Text = "0";
                            break;
                        case (int)ToolSolid.eToolSolidType.Lollipop:       // Drill conical uneven
                            pictureBoxT.Image = ResourceBitmap.ToolM07;
                            if (!bsetTtype && e != null) textTipAngle.Text = "0";
                            break;
                        case (int)ToolSolid.eToolSolidType.Probe:      //  Zentrierbohrer
                            pictureBoxT.Image = ResourceBitmap.ToolM08;
                            if (!bsetTtype && e != null) textTipAngle.Text = "0";
                            break;
                        case (int)ToolSolid.eToolSolidType.TSlot:             //  Scheibenfraeser            
                            pictureBoxT.Image = ResourceBitmap.ToolM09;
                            textRgeo.Enabled = true;
                            textRwear.Enabled = true;
                            if (!bsetTtype && e != null) textTipAngle.Text = "0";
                            // With an inverted cut length, Dmin sits over the wear column and Dmax
                            // over the geometry column. Otherwise the order is reversed.
                            bInvDiam = (textCutlength.Text.Length > 0) ? (textCutlength.Text[0] == '-') : (false);
                            if (bInvDiam)
                            {
                                labelDmin.Left = textDwear.Left;
                                labelDmax.Left = textDgeo.Left;
                            }
                            else
                            {
                                labelDmin.Left = textDgeo.Left;
                                labelDmax.Left = textDwear.Left;
                            }
                            break;
                        case (int)ToolSolid.eToolSolidType.FaceMill:             //  SchaftFraeser               
                            // Enables min/max swapping and shows the 60-degree default. The label
                            // columns swap only when Lc is negative, and the cut-length label is
                            // renamed to pitch.
                            strAngleUnit = " /1°...179°/";
                            bEnMinMaxChange = true;
                            pictureBoxT.Image = ResourceBitmap.ToolM10;
                            textTipAngle.Enabled = true;
                            bEdgeActiv = true;
                            if (!bsetTtype && e != null) textTipAngle.Text = "60";
                            bInvDiam = (textCutlength.Text.Length > 0) ? (textCutlength.Text[0] == '-') : (false);
                            if (bInvDiam)
                            {
                                labelDmin.Left = textDgeo.Left;
                                labelDmax.Left = textDwear.Left;
                            }
                            labelCutLength.Text = COffset_Language.MillPitch + " (Lc):";
                            break;
                        case (int)ToolSolid.eToolSolidType.CornerRounder:             //  andere
                            strAngleUnit = " /90°/";
                            pictureBoxT.Image = ResourceBitmap.ToolM11;
                            textRgeo.Enabled = true;
                            textRwear.Enabled = true;
                            if (!bsetTtype && e != null)
                            {

                                textTipAngle.Text = "90";
                                
                            }
                            // This type always keeps Dmin over the geometry column, whatever the
                            // sign.
                            labelDmin.Left = textDgeo.Left;
                            labelDmax.Left = textDwear.Left;
                            
                            break;
                        default:
                            // An unknown index clears the picture, and CalcDminmaxValue and
                            // GetToolDir still run with that index.
                            pictureBoxT.Image = null;
                            break;

                    }

                    // The clear button for the radius wear follows the enabled state of that
                    // field, which the cases just set.
                    btnClearM3.Enabled = textRwear.Enabled;
                    labelToolAngle.Text = COffset_Language.PhaseAngle + " (A)" + strAngleUnit + ":";
                    // Both calls use the raw combo index as the tool type.
                    CalcDminmaxValue((ToolSolid.eToolSolidType)(comboTypeT.SelectedIndex));
                    GetToolDir(comboTypeT.SelectedIndex);
                    // Returning here keeps the mill path out of the X/Y enabling, picture flip and
                    // mirror logic below.
                    return;

                }
                else
                {
                    // Lathe Tool
                    #region --- DONE ---
                    double nextCorner = 1.0;    
                   //Anpassung Größe Radiuseingabe anpassen an Wert 
                    try
                    {
                        // nextCorner becomes 2 when the mapped turn type is between 1 and 19,
                        // otherwise it stays 1. Any exception, such as a null listTurnType, also
                        // leaves it at 1.
                        if ((comboTypeT.SelectedIndex != -1 && listTurnType.Count > comboTypeT.SelectedIndex) &&
                            (listTurnType[comboTypeT.SelectedIndex] < 20 && listTurnType[comboTypeT.SelectedIndex] > 0))
                        {
                            // The value is compared with dDiamD near the end to decide whether
                            // ChangeDiamRadiusLathe runs.
                            nextCorner = 2;
                        }
                    }
                    catch
                    {

                    }
                    
                    //Fuell die Comboboxen
                    comboSubtype.Items.Clear();
                    //Labels Aendern
                    labelExtraC.Text = COffset_Language.MillNrTeeth + ":";
                    // These labels are defaults that the cases below overwrite as needed.
                    labelExtraD.Text = COffset_Language.MillRadiusFillet + " (r):";
                    labelTThink.Text = COffset_Language.MillShank.Replace("!", "") + " (Ds):";
                    
                    // bDiamOrRadius chooses whether the corner field is labelled as a diameter or
                    // as a radius (D/2).
                    if (bDiamOrRadius)
                        labelCornerT.Text = COffset_Language.LatheTDia + " (D):";
                    else
                        labelCornerT.Text = COffset_Language.LatheRadius + " (D/2):";

                    labelTlength.Text = COffset_Language.MillCutLength + " (Lc):";
                    labelTwidth.Text = COffset_Language.LatheTCutWidth + ":";
                    labelTAngle.Text = COffset_Language.PhaseAngle + " (A):";
                    labelTDia.Text = "";

                    //Werte Textboxen einstellen
                    comboQT.Enabled = false;
                    // Default enabled states. comboQT stays disabled unless a case enables it,
                    // which cases 1 to 4 and the default do.
                    textTlength.Enabled = true;
                    textThink.Enabled = true;
                    textTwidth.Enabled = false;
                    textExtraC.Enabled = true;
                    textExtraD.Enabled = false;
                    textExtraE.Enabled = true;
                    textExtraC.Visible = true;
                    textExtraD.Visible = true;
                    // null keeps the angle label a case has set. Any other value is added as a
                    // range suffix to the PhaseAngle label after the switch.
                    string labelAng = null;
                    int multiCutCutMode = 0;

                    //Richtung
                    if (comboTypeT.SelectedIndex != -1 && listTurnType.Count > comboTypeT.SelectedIndex && listTurnType[comboTypeT.SelectedIndex] > 0)
                    {
                        // The tool direction uses the mapped turn type when it is positive,
                        // otherwise -1.
                        GetToolDir(listTurnType[comboTypeT.SelectedIndex]);
                    }
                    else
                    {
                        GetToolDir(-1);
                    }

                    //MultiCut
                    textboxStandard.ReadOnly = true;

                    // The lathe cases use the raw combo index. Cases 1 to 4 are the comboQT-based
                    // cutting types, and cases 5 to 15 reuse the mill pictures.
                    switch (comboTypeT.SelectedIndex)
                    {
                        case 1: //----------------------------------- Aussendrehen gerade ---------------------------------------------------
                            // Cases 1 to 4 clear resetReg, which keeps the X/Y fields enabled when
                            // the mill/lathe correction applies.
                            bMirrorImage = true;
                            resetReg = false;
                            //Multicut aendern 
                            comboQT.Enabled = true;
                            // Only this case makes textboxStandard editable, and with it the
                            // standard OK button.
                            textboxStandard.ReadOnly = false;

                            pictureBoxT.Image = ResourceBitmap.ToolL01;
                            //Set MultiCut Parameters
                            labelExtraC.Text = "";
                            labelExtraD.Text = "";
                            labelExtraE.Text = COffset_Language.LatheTAngleEntering + " (κ):";
                            labelCornerT.Text = COffset_Language.LatheNoseRadius + " (r):";
                            labelTThink.Text = COffset_Language.LatheTThink + ":";
                            labelTlength.Text = COffset_Language.MillCutLength + " (C):";
                            labelTAngle.Text = COffset_Language.LatheTAngle + " (A):";
                            labelTwidth.Text = COffset_Language.LatheTCutWidth + " (B):";
                            labelTDia.Text = COffset_Language.LatheTInsDia + ":";
                            textTAngle.Enabled = true;
                            textThink.Enabled = true;
                            textTwidth.Enabled = true;
                            textExtraC.Enabled = false;
                            textExtraC.Visible = false;
                            textExtraD.Visible = false;


                            try
                            {
                                // The mapped turn type selects the sub-type list. If the lookup
                                // throws, 0 is used.
                                if (comboTypeT.SelectedIndex > -1) { multiCutCutMode = listTurnType[comboTypeT.SelectedIndex]; }

                            }
                            catch
                            {

                            }
                            
                            FillComboSubTypeItems((ToolSolid.eToolSolidType)multiCutCutMode);
                           
                            // On a real selection the sub-type is preset, mirroring is cancelled
                            // and the thickness is set to 2 for metric or 0.07874 (2 / 25.4) for
                            // inch.
                            if (!bsetTtype && e != null)
                            {
                                bMirrorImage = false;
                                comboSubtype.SelectedIndex = 2;
                                
                               if(GetMMorInchinput()) textThink.Text = "2"; else textThink.Text = "0.07874";
                            }

                            //MultiCut konfigurieren
                            SaveLoadLastLatheQ(false, e != null);

                            break;
                        case 2: //----------------------------------- Einstechen gerade ---------------------------------------------------
                            bMirrorImage = true;
                            resetReg = false;
                            comboQT.Enabled = true;
                            pictureBoxT.Image = ResourceBitmap.ToolLG01;
                            //Set MultiCut Parameters
                            labelExtraC.Text = COffset_Language.LatheTFullLength + " (A):";
                            labelExtraD.Text = COffset_Language.LatheTStartWidth + " (D):";
                            labelExtraE.Text = COffset_Language.LatheTAngleEntering + ":";
                            labelCornerT.Text = COffset_Language.LatheCornerR + " (r):";
                            labelTThink.Text = COffset_Language.LatheTThink + ":";
                            labelTlength.Text = COffset_Language.MillCutLength + " (C):";
                            labelTwidth.Text = COffset_Language.LatheTCutWidth + " (B):";
                            labelTAngle.Text = COffset_Language.LatheTAngle + " (E):";
                            textTAngle.Enabled = true;
                            textThink.Enabled = true;
                            textTwidth.Enabled = true;
                            textExtraD.Enabled = true;
                            textExtraE.Enabled = false;
                           

                            try
                            {
                                if (comboTypeT.SelectedIndex > -1) { multiCutCutMode = listTurnType[comboTypeT.SelectedIndex]; }

                            }
                            catch
                            {

                            }

                           FillComboSubTypeItems((ToolSolid.eToolSolidType)multiCutCutMode);

                            if (!bsetTtype && e != null)
                            {
                                bMirrorImage = false;
                                // Straight grooving presets sub-type index 0; the two-sided
                                // variant below uses index 3.
                                comboSubtype.SelectedIndex = 0;
                                
                                if (GetMMorInchinput()) textThink.Text = "2"; else textThink.Text = "0.07874";
                            }
                            //MultiCut konfigurieren
                            SaveLoadLastLatheQ(false, e != null);
                            break;
                        case 3: //----------------------------------- Einstechen auf beiden seiten ---------------------------------------------------
                            bMirrorImage = true;
                            resetReg = false;
                            comboQT.Enabled = true;

                            pictureBoxT.Image = ResourceBitmap.ToolLG01;
                            //Set MultiCut Parameters
                            labelExtraC.Text = COffset_Language.LatheTFullLength + " (A):";
                            labelExtraD.Text = COffset_Language.LatheTStartWidth + " (D):";
                            labelExtraE.Text = COffset_Language.LatheTAngleEntering + ":";
                            labelCornerT.Text = COffset_Language.LatheCornerR + " (r):";
                            labelTThink.Text = COffset_Language.LatheTThink + ":";
                            labelTlength.Text = COffset_Language.MillCutLength + " (C):";
                            labelTwidth.Text = COffset_Language.LatheTCutWidth + " (B):";
                            labelTAngle.Text = COffset_Language.LatheTAngle + " (E):";
                            textTAngle.Enabled = true;
                            textThink.Enabled = true;
                            textTwidth.Enabled = true;
                            textExtraD.Enabled = true;
                            textExtraE.Enabled = false;

                            try
                            {
                                if (comboTypeT.SelectedIndex > -1) { multiCutCutMode = listTurnType[comboTypeT.SelectedIndex]; }

                            }
                            catch
                            {

                            }

                            FillComboSubTypeItems((ToolSolid.eToolSolidType)multiCutCutMode);

                            if (!bsetTtype && e != null)
                            {
                                bMirrorImage = false;
                                comboSubtype.SelectedIndex = 3;

                                if (GetMMorInchinput()) textThink.Text = "2"; else textThink.Text = "0.07874";
                            }

                            //MultiCut konfigurieren
                            SaveLoadLastLatheQ(false, e != null);
                            break;
                        case 4: //----------------------------------- Gewindedrehen gerade ---------------------------------------------------
                            bMirrorImage = true;
                            resetReg = false;
                            comboQT.Enabled = true;
                            pictureBoxT.Image = ResourceBitmap.ToolL11;
                            //Set MultiCut Parameters
                            labelExtraC.Text = "";
                            labelExtraD.Text = "";
                            labelExtraE.Text = COffset_Language.LatheTAngleEntering + ":";
                            labelCornerT.Text = COffset_Language.LatheNoseRadius + " (r):";
                            labelTThink.Text = COffset_Language.LatheTThink + ":";
                            labelTlength.Text = COffset_Language.LatheTReach + " (C):";
                            labelTwidth.Text = "IC " + COffset_Language.LatheTDia + ":";
                            labelTAngle.Text = COffset_Language.LatheTAngle + " (A):";
                            textTAngle.Enabled = true;
                            // Threading defaults: a 60-degree angle, thickness 2 or 0.07874, and
                            // reach 1.5 or 0.05905 (about 1.5 / 25.4) for inch input.
                            if (!bsetTtype && e != null)
                            {
                                textTAngle.Text = "60";
                                if (GetMMorInchinput())
                                {
                                    textThink.Text = "2";
                                    textTlength.Text = "1.5";
                                }
                                else
                                {
                                    textThink.Text = "0.07874";
                                    textTlength.Text = "0.05905";
                                }
                               
                            }
                            textThink.Enabled = true;
                            textTwidth.Enabled = true;
                            textExtraC.Enabled = false;
                            textExtraD.Enabled = false;
                            textExtraE.Enabled = false;
                            textExtraC.Visible = false;
                            textExtraD.Visible = false;
                            SaveLoadLastLatheQ(false, e != null);
                            break;
                        case 5: //----------------------------------- Aussendrehwerkzeug 90 Grad rechts  ---------------------------------------------------
                            labelAng = "";
                            // Types 5 to 15 have no cutting type. With save=true the current
                            // comboQT index is remembered and comboQT is reset to 0.
                            cuttingType = CuttingTypeLathe.None;
                            pictureBoxT.Image = ResourceBitmap.ToolM01;
                            textExtraD.Enabled = true;
                            textExtraE.Enabled = false;
                            textTAngle.Enabled = false;
                            if (!bsetTtype && e != null)
                            {
                                textTAngle.Text = "0";
                                textThink.Text = "0";
                            }
                            // byUser is e != null, so internal re-runs neither save nor reset the
                            // Q selection.
                            SaveLoadLastLatheQ(true, e != null);
                            break;
                        case 6: //----------------------------------- Bohrwerkzeug ---------------------------------------------------
                            labelAng = "";
                            cuttingType = CuttingTypeLathe.None;
                            pictureBoxT.Image = ResourceBitmap.ToolM02;
                            textExtraE.Enabled = false;
                            textTAngle.Enabled = false;
                            if (!bsetTtype && e != null)
                            {
                                textTAngle.Text = "0";
                                textThink.Text = "0";
                            }
                            SaveLoadLastLatheQ(true, e != null);
                            break;
                        case 7: //----------------------------------- Bohrer ---------------------------------------------------
                            labelAng = " /0°...180°/";
                            cuttingType = CuttingTypeLathe.None;
                            pictureBoxT.Image = ResourceBitmap.ToolM03;
                            textTAngle.Enabled = true;
                            textExtraE.Enabled = false;

                            if (!bsetTtype && e != null)
                            {
                                textTAngle.Text = "118";
                                textThink.Text = "0";
                            }
                            SaveLoadLastLatheQ(true, e != null);
                            break;
                        case 8: //----------------------------------- konisches Bohrwerkzeug ---------------------------------------------------
                            labelAng = " /0°...180°/";
                            cuttingType = CuttingTypeLathe.None;
                            pictureBoxT.Image = ResourceBitmap.ToolM04;
                            textTAngle.Enabled = true;
                            textExtraE.Enabled = false;
                            if (!bsetTtype && e != null)
                            {
                                textTAngle.Text = "118";
                                textThink.Text = "0";
                            }
                            SaveLoadLastLatheQ(true, e != null);
                            break;
                        case 9: //----------------------------------- Konischdrehwerkzeug ---------------------------------------------------
                            textTAngle.Enabled = true;
                            textExtraD.Enabled = true;
                            textExtraE.Enabled = false;
                            cuttingType = CuttingTypeLathe.None;
                            // This uses the same sign logic as the mill TaperMill, but reads the
                            // lathe angle and cut-length fields. It moves labelDmin and labelDmax
                            // between the geometry and wear columns.
                            bInvTaper = (textTAngle.Text.Length > 0) ? (textTAngle.Text[0] == '-') : (false);
                            bInvDiam = (textTlength.Text.Length > 0) ? (textTlength.Text[0] == '-') : (false);
                            labelAng = " /-1°...-179°/";
                            textHandDiam = textDgeo.Left;
                            textWaersDiam = textDwear.Left;

                            if (bInvDiam)
                            {
                                if (bInvTaper)
                                { pictureBoxT.Image = ResourceBitmap.ToolM05_1; }
                                else
                                { labelAng = " /1°...179°/"; pictureBoxT.Image = ResourceBitmap.ToolM05; }

                            }
                            else
                            {
                                if (bInvTaper)
                                { pictureBoxT.Image = ResourceBitmap.ToolM05_1; }
                                else
                                { labelAng = " /1°...179°/"; pictureBoxT.Image = ResourceBitmap.ToolM05; }
                                // Swap only for a non-inverted cut length, as in the mill case.
                                textHandDiam = textDwear.Left;
                                textWaersDiam = textDgeo.Left;
                            }
                            labelDmin.Left = textHandDiam;
                            labelDmax.Left = textWaersDiam;
                            if (!bsetTtype && e != null)
                            {
                                textThink.Text = "0";
                            }
                            SaveLoadLastLatheQ(true, e != null);
                            break;
                        case 10: //----------------------------------- Fuehrungswerkzeug ---------------------------------------------------
                            labelAng = "";
                            cuttingType = CuttingTypeLathe.None;
                            pictureBoxT.Image = ResourceBitmap.ToolM06;
                            textExtraD.Enabled = true;
                            textExtraE.Enabled = false;
                            textTAngle.Enabled = false;
                            if (!bsetTtype && e != null)
                            {
                                textTAngle.Text = "0";
                                textThink.Text = "0";
                            }
                            SaveLoadLastLatheQ(true, e != null);
                            break;
                        case 11: //----------------------------------- Senkdrehwerkzeug ---------------------------------------------------
                            labelAng = "";
                            cuttingType = CuttingTypeLathe.None;
                            pictureBoxT.Image = ResourceBitmap.ToolM07;
                            textExtraE.Enabled = false;
                            textTAngle.Enabled = false;
                            if (!bsetTtype && e != null)
                            {
                                textTAngle.Text = "0";
                                textThink.Text = "0";
                            }
                            SaveLoadLastLatheQ(true, e != null);
                            break;
                        case 12: //----------------------------------- Zentrierwerkzeug ---------------------------------------------------
                            labelAng = "";
                            cuttingType = CuttingTypeLathe.None;
                            pictureBoxT.Image = ResourceBitmap.ToolM08;
                            textExtraE.Enabled = false;
                            textTAngle.Enabled = false;
                            if (!bsetTtype && e != null)
                            {
                                textTAngle.Text = "0";
                                textThink.Text = "0";
                            }
                            SaveLoadLastLatheQ(true, e != null);
                            break;
                        case 13: //----------------------------------- Scheibenfraeswerkzeug ---------------------------------------------------
                            labelAng = "";
                            cuttingType = CuttingTypeLathe.None;
                            pictureBoxT.Image = ResourceBitmap.ToolM09;
                            textExtraD.Enabled = true;
                            textExtraE.Enabled = false;
                            textTAngle.Enabled = false;
                            // Only bInvDiam is refreshed here. The label columns are not moved for
                            // this type.
                            bInvDiam = (textTlength.Text.Length > 0) ? (textTlength.Text[0] == '-') : (false);

                            if (!bsetTtype && e != null)
                            {
                                textTAngle.Text = "0";
                                textThink.Text = "0";
                            }
                            SaveLoadLastLatheQ(true, e != null);
                            break;
                        case 14: //----------------------------------- Schaftfraeswerkzeug ---------------------------------------------------
                            // The only lathe type that turns bEdgeActiv back on; it also renames
                            // the cut length to pitch.
                            bEdgeActiv = true;
                            cuttingType = CuttingTypeLathe.None;
                            labelAng = " /1°...179°/";
                            pictureBoxT.Image = ResourceBitmap.ToolM10;
                            textTAngle.Enabled = true;
                            textExtraE.Enabled = false;
                            if (!bsetTtype && e != null)
                            {
                                textTAngle.Text = "60";
                                textThink.Text = "0";
                            }
                            // bInvDiam is updated so that the lost-focus handlers can detect a
                            // later sign change.
                            bInvDiam = (textTlength.Text.Length > 0) ? (textTlength.Text[0] == '-') : (false);
                            labelTlength.Text = COffset_Language.MillPitch + " (Lc):";
                            SaveLoadLastLatheQ(true, e != null);
                            break;
                        case 15: //----------------------------------- Andere ---------------------------------------------------
                            labelAng = " /90°/";
                            cuttingType = CuttingTypeLathe.None;
                            pictureBoxT.Image = ResourceBitmap.ToolM11;
                            textExtraD.Enabled = true;
                            textExtraE.Enabled = false;
                            textTAngle.Enabled = false;
                            if (!bsetTtype && e != null)
                            {
                                textTAngle.Text = "90";
                                textThink.Text = "0";
                            }
                            SaveLoadLastLatheQ(true, e != null);
                            break;
                        // Index 0, -1 or anything above 15 lands here. It shows no picture,
                        // enables comboQT and restores the saved Q.
                        default:
                            resetReg = false;
                            cuttingType = CuttingTypeLathe.None;
                            comboQT.Enabled = true;
                            pictureBoxT.Image = null;
                            labelExtraC.Text = "";
                            labelExtraD.Text = "";
                            labelExtraE.Text = COffset_Language.LatheTAngleEntering + " (κ):";
                            labelCornerT.Text = COffset_Language.LatheNoseRadius + " (r):";
                            labelTThink.Text = COffset_Language.LatheTThink + ":";
                            labelTlength.Text = COffset_Language.MillCutLength + " :";
                            labelTwidth.Text = COffset_Language.LatheTCutWidth + ":";
                            labelTAngle.Text = COffset_Language.LatheTAngle + ":";
                            textTAngle.Enabled = true;
                            textThink.Enabled = true;
                            textTwidth.Enabled = true;
                            textExtraC.Enabled = false;
                            textExtraC.Visible = false;
                            textExtraD.Visible = false;
                            SaveLoadLastLatheQ(false, e != null);
                            break;
                    }
                    #endregion
                    // The standard OK button is usable only while textboxStandard is editable,
                    // which only case 1 allows.
                    btnOkStandard.Enabled = !textboxStandard.ReadOnly;
                    //Lathe Werkzeuge, den Wert der Schneidenradius anpassen
                    if (dDiamD != nextCorner)
                    {
                        dDiamD = nextCorner;
                        ChangeDiamRadiusLathe();
                    }

                    //Winkel Bezeichnung, rechts edit control
                    if (labelAng != null) labelTAngle.Text = COffset_Language.PhaseAngle + " (A)" + labelAng + ":";
                }

                //Lathe / Mill? pruefen, welche Werte angezeigt werden muessen
                #region --- DONE ---

                if (modMillLoad && COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
                {
                    // With the mill/lathe correction enabled, X and Y are editable only for types
                    // that cleared resetReg (cases 1 to 4 and the default).
                    textXgeo.Enabled = !resetReg;
                    textXwear.Enabled = textXgeo.Enabled;
                    textYgeo.Enabled = textXgeo.Enabled;
                    textYwear.Enabled = textXgeo.Enabled;
                }
                else
                {
                    // Otherwise each axis field is enabled only when the channel has that base
                    // axis configured (index above -1).
                    textXgeo.Enabled = (AlnoTo.Parameters.Params.Channel[ChannelIndex].AxBaseX > -1) ? (true) : (false);
                    textXwear.Enabled = textXgeo.Enabled;
                    textYgeo.Enabled = (AlnoTo.Parameters.Params.Channel[ChannelIndex].AxBaseY > -1) ? (true) : (false);
                    textYwear.Enabled = textYgeo.Enabled;
                }
                #endregion

                #region --- DONE ---
                //Picture flipping
                if (pictureBoxT.Image != null)
                {
                    //EdgeToolAngle Flippen
                     
                    if (comboDir.SelectedIndex == 3 && bTempTchange) //Rechts
                    {
                        // For comboDir index 3, types 5 to 15 get Rotate180FlipX, which is the
                        // same as a vertical flip. All other types are turned by 180 degrees.
                        // RotateFlip changes the Image object in place.
                        if (resetReg)
                        {
                            pictureBoxT.Image.RotateFlip(RotateFlipType.Rotate180FlipX);   
                        }
                        else
                        {

                            pictureBoxT.Image.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        }

                    }
                    
                }
                #endregion

                #region --- DONE ---
                //Image Mirroring
                if (bMirrorImage)
                {
                    // bMirrorIs is reset and is set again only for hand type 0 on a run that kept
                    // bMirrorImage. In that case the picture is flipped horizontally.
                    bMirrorIs = false;
                    if (comboHandType.SelectedIndex == 0)
                    {
                        bMirrorIs = true;
                        //Bilder mirroren 
                        if (pictureBoxT.Image != null) pictureBoxT.Image.RotateFlip(RotateFlipType.RotateNoneFlipX);
                    }
                }
                #endregion
           

        }

        /// <summary>
        /// Saves and restores the last used Q for lathe
        /// </summary>
        private void SaveLoadLastLatheQ(bool save, bool byUser)
        {
            //Hole oder speicher so das Q beim umschalten immer gleich bleibt

            if (save)
            {
                // Save path: the current Q is remembered unless it is entry 0 or 9, and comboQT is
                // then reset to 0. Example: Q 4 on type 1, then the user picks type 6: 4 is saved
                // and the combo shows 0.
                if (byUser && comboQT.SelectedIndex != 0 && comboQT.SelectedIndex != 9)//nicht die Blanko Einträge
                {
                    saveLastTurnQselect = comboQT.SelectedIndex;
                    comboQT.SelectedIndex = 0;
                }
            }
            else
            {
                // Load path: the saved Q is restored once and then cleared to -1. If the combo
                // already shows the saved index, the saved value is kept.
                if (byUser && (saveLastTurnQselect > -1 && comboQT.SelectedIndex != saveLastTurnQselect))
                {
                    comboQT.SelectedIndex = saveLastTurnQselect;
                    saveLastTurnQselect = -1;
                }
            }
        }
        #endregion
    }
}
