/*
 * Builds the work and tool offset screen of one channel and keeps its offset columns in step with
 * the controller. The constructor stores the index, channel and form class and wires the position
 * columns, labels and menu items to their handlers. It then subscribes to channel, axis and
 * parameter events, loads the tool nose images and selects the starting menu view. GetXYZBaseAxis
 * fills axX/axY/axZ, their local indices and the parallel lists, which SearchRefAxis and
 * DataReFresh then read. DataReFresh reads the selected work, tool and wear offset numbers and
 * formTypeActive, and writes the converted values to the columns and to WoffPos, ToffgPos and
 * ToffwPos.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using AlnoTo.Parameters;
using CalraDor;
using TelmeDor;

namespace CynoNex
{
    public partial class FWoff
    {
        /// <summary>
        /// The work and tool offset screen of a channel. The shell opens it with FormClassEnum.Woffsets;
        /// the comment "Woffsets2" opens the tool offset view, any other the work offset view.
        /// </summary>
        public FWoff(int initIndex, int initChIndex, FormClassEnum initFormclass, string initComment)
        {
            InitializeComponent();
            COffset_Language.Culture = Language.Culture;
            Index = initIndex;
            FormClass = initFormclass;
            ChannelIndex = initChIndex;
            Comment = initComment;
            // ChannelIndex and the other fields are assigned before the event subscriptions below,
            // whose handlers read them.
            SetLanguageModified();

            PosAbs.EventTextBoxEnter += PosAbs_EventTextBoxEnter;
            PosWoff.EventTextBoxEnter += PosWoff_EventTextBoxEnter;
            PosToffg.EventTextBoxEnter += PosToffg_EventTextBoxEnter;
            PosToffw.EventTextBoxEnter += PosToffw_EventTextBoxEnter;
            PosAbs.EventOpenTextBox += PosAbs_EventOpenTextBox;
            // All five columns share one scroll handler, which copies the new scroll value to the
            // other four so their rows stay aligned; they also share one move handler.
            foreach (QuataVelControl pos in new QuataVelControl[] { PosAbs, PosMach, PosWoff, PosToffg, PosToffw })
            {
                pos.EventVScrollValue += PosAbs_EventVScrollValue;
                pos.EventTextBoxMove += EventTextBoxMove;
            }
            // Layout is chained: PosMach's location and font changes are passed on to PosAbs, and
            // PosWoff's to the two tool offset columns.
            PosMach.EventChangeLocation += PosMach_EventChangeLocation;
            PosMach.EventFontReSize += PosMach_EventFontReSize;
            PosWoff.EventChangeLocation += PosWoff_EventChangeLocation;
            PosWoff.EventFontReSize += PosWoff_EventFontReSize;
            LWorkoffsetTb.DoubleClick += LWorkoffsetTb_DoubleClick;
            LTooloffsetTb.DoubleClick += LTooloffsetTb_DoubleClick;
            LRefaxisTb.DoubleClick += LRefaxisTb_DoubleClick;
            pictMode.DoubleClick += PictMode_DoubleClick;
            miwoffmes5.Command += miwoffmes5_Command;
            miwoffmes6.Command += miwoffmes6_Command;
            miwoffmes7.Command += miwoffmes7_Command;
            miwoffmes8.Command += miwoffmes8_Command;
            misubwoff5.Command += misubwoff5_Command;
            TimerTick += FWoff_TimerTick;

            AlnoTo.Measure.Axes.EventStatus += RtInterface_EventStatus;
            AlnoTo.Channel.State.EventOperationModes += RtInterface_EventOperationModes;
            AlnoTo.Channel.State.EventOperationTest += RtInterface_EventOperationTest;
            AlnoTo.Measure.Axes.EventAxisLock += RtInterface_EventAxisLock;
            AlnoTo.Channel.ModalInfo.EventGCode += RtInterface_EventGCode;
            AlnoTo.Common.State.EventRTInit += RtInterface_EventRTInit;
            AlnoTo.Channel.State.EventLengthCorrCell += RtInterface_EventLengthCorrCell;
            AlnoTo.Channel.State.EventToolNumber += RtInterface_EventToolNumber;
            AlnoTo.Measure.Axes.EventAxisDiam += RtInterface_EventAxisDiam;
            AlnoTo.Channel.State.EventTouchTlWpChange += RtInterface_EventTouchTlWpChange;
            AlnoTo.Channel.Positions.EventAxisChange += RtInterface_EventAxisChange;
            Params.EventParModified += NCTEventClass_EventParModified;
            VELRETOREventClass.EventToolNoseHandModified += NCTEventClass_EventToolNoseHandModified;
            VELRETOREventClass.EventShowCalc += NCTEventClass_EventShowCalc;

            GetToolNoseValueQ();
            // The comment is compared with FormClassEnum.Woffsets.ToString() + "2"; any other
            // comment, null included, gives 2.
            SetMenuOffsetTWPEdit(initComment == FormClassEnum.Woffsets.ToString() + "2" ? 3 : 2, false);
        }

        /// <summary>A parameter changed (-1: all): the axes, the reference axis, 5-axis data and wear limits are read again.</summary>
        private void NCTEventClass_EventParModified(int listindex, int valueindex)
        {
            // A channel index outside ChannelAxisList, such as -1, ignores the event, because the
            // calls below index by channel.
            if (ChannelIndex < 0 || ChannelIndex >= AlnoTo.Channel.Positions.ChannelAxisList.Count)
                return;
            SetRefAxisNameFromParam();
            GetMinMaxWearLimit();
        }

        /// <summary>
        /// The base axes X, Y, Z of the channel (parameter 103 of each axis, see GetCorrectionAxis): the first one of
        /// a type is the base (global and local index), further local ones of the type are its parallels.
        /// </summary>
        private void GetXYZBaseAxis()
        {
            // Every run starts from -1 and empty lists, so an axis type the channel lacks stays
            // -1; SearchRefAxis and DataReFresh compare against these values.
            axX = axY = axZ = axLocX = axLocY = axLocZ = -1;
            axXparallel.Clear();
            axYparallel.Clear();
            axZparallel.Clear();
            for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; i++)
            {
                int global = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, ChannelIndex);
                // A negative global index maps to -1, which matches no case, so that axis is
                // skipped, as are types other than 0, 1 and 2. Example: local axes of types 0, 2,
                // 0 give axLocX 0, axLocZ 1 and axXparallel {2}.
                switch (global < 0 ? -1 : GetCorrectionAxis(global))
                {
                    case 0:
                        if (axX < 0) { axX = global; axLocX = i; } else axXparallel.Add(i);
                        break;
                    case 1:
                        if (axY < 0) { axY = global; axLocY = i; } else axYparallel.Add(i);
                        break;
                    case 2:
                        if (axZ < 0) { axZ = global; axLocZ = i; } else axZparallel.Add(i);
                        break;
                }
            }
        }

        /// <summary>The tool length (reference) axis by parameter 1300: 1 X, 2 Y, 3 Z; it stays as it is when the channel lacks that axis.</summary>
        private void SearchRefAxis(int plane)
        {
            // Any plane other than 1 or 2 picks Z, so 0 and 3 both select axLocZ; a -1 result
            // leaves RefAxis unchanged.
            int loc = plane == 1 ? axLocX : plane == 2 ? axLocY : axLocZ;
            if (loc > -1)
                RefAxis = loc;
        }

        /// <summary>Shows the offsets of the selected work offset and tool offset numbers beside the positions.</summary>
        private void DataReFresh()
        {
            // A negative global number means the tool or wear number has no offset slot; the
            // checks below then leave geo or wea at 0.
            int toolGlobal = COffset.CalGlobalToolOffsetNumber(ChannelIndex, tooloffsetnumber, formTypeActive);
            int wearGlobal = COffset.CalGlobalToolOffsetNumber(ChannelIndex, tooloffsetnumberwear, formTypeActive);
            // With NewSaveToFram the offset tables are indexed by channel and channel-local
            // number, otherwise by channel -1 and the global number; the edit handlers use the
            // same scheme.
            int ch = TelmeDor.Config.NewSaveToFram ? ChannelIndex : -1;
            int tool = TelmeDor.Config.NewSaveToFram ? tooloffsetnumber : toolGlobal;
            int wear = TelmeDor.Config.NewSaveToFram ? tooloffsetnumberwear : wearGlobal;
            for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; i++)
            {
                int global = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, ChannelIndex);
                if (global < 0)
                    continue;
                // Work offset number -1 shows 0 for every axis.
                double woff = workoffsetnumber > -1 ? COffsetInterface.WorkOffset.Offset[workoffsetnumber, global] : 0;
                double geo = 0, wea = 0;
                // corr picks turn offset component 0, 1 or 2. On a lathe it comes from the axis
                // type. On a mill it is set only with mill-lathe correction, and only for the
                // non-reference base axes X, Y and Z. Otherwise it is -1 and no turn offset is
                // shown.
                int corr = formTypeActive == Params.FormTypeEnum.Lathe ? GetCorrectionAxis(global) :
                    (COffsetInterface.EnabledMillLatheCorr[ChannelIndex] && i != RefAxis) ? (i == axLocX ? 0 : i == axLocY ? 1 : i == axLocZ ? 2 : -1) : -1;
                // On a mill the reference axis shows length geometry and wear instead; here wear
                // is read at tooloffsetnumber, while the turn path reads it at
                // tooloffsetnumberwear.
                if (formTypeActive == Params.FormTypeEnum.Mill && i == RefAxis && toolGlobal > -1)
                {
                    geo = COffsetInterface.ToolOffsetMill.LGeom[ch, tool];
                    wea = COffsetInterface.ToolOffsetMill.LWear[ch, tool];
                }
                else if (corr > -1 && corr < 3 && toolGlobal > -1)
                {
                    geo = COffsetInterface.ToolOffsetTurn.Geom[ch, tool, corr, true];
                    if (wearGlobal > -1)
                        wea = COffsetInterface.ToolOffsetTurn.Wear[ch, wear, corr, true];
                }
                // Diameter axes show twice the stored value, so a stored 5.0 appears as 10.0, and
                // the edit handlers halve input. The values are then converted for display, linear
                // or rotary by axis.
                double diam = AlnoTo.Measure.Axes.AxData[global].Diam ? 2 : 1;
                bool linear = !AlnoTo.Measure.Axes.AxData[global].Rotary;
                woff = AlnoTo.Channel.Positions.InchDetCalculatorIn(woff * diam, ChannelIndex, linear);
                geo = AlnoTo.Channel.Positions.InchDetCalculatorIn(geo * diam, ChannelIndex, linear);
                wea = AlnoTo.Channel.Positions.InchDetCalculatorIn(wea * diam, ChannelIndex, linear);
                PosWoff.SetValue(i, woff);
                PosToffg.SetValue(i, geo);
                PosToffw.SetValue(i, wea);
                // The shown values are also kept per local axis in WoffPos, ToffgPos and ToffwPos.
                WoffPos[i] = woff;
                ToffgPos[i] = geo;
                ToffwPos[i] = wea;
            }
        }

        /// <summary>
        /// Axis list changes of other channels are ignored; the local axis index is converted to a
        /// global one for SetAxisStatus.
        /// </summary>
        private void CViewAxisList_EventViewAxisList(int chIndex, int localAxisIndex, EventArgs e)
        {
            if (chIndex == ChannelIndex)
                SetAxisStatus(AlnoTo.Channel.Positions.CalGlobalAxisIndex(localAxisIndex, ChannelIndex), localAxisIndex);
        }

        /// <summary>Mill / lathe exchange of the tool offsets (a channel with mill-lathe correction only).</summary>
        private void PictMode_DoubleClick(object sender, EventArgs e)
        {
            // Without mill-lathe correction the double click does nothing.
            if (!COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
                return;
            // Toggles between Mill and Lathe, and any other value such as None becomes Mill; the
            // offsets are exchanged first, then the menu follows the new mode.
            formTypeActive = formTypeActive == Params.FormTypeEnum.Mill ? Params.FormTypeEnum.Lathe : Params.FormTypeEnum.Mill;
            GetMillLatheExchange();
            GetMillLatheModeForMenu();
        }

        /// <summary>The images of the tool nose positions Q0..Q9 for the Q combo box.</summary>
        private void GetToolNoseValueQ()
        {
            DataListView.DataComboList cq = ToolTypeResource.GetToolNoseValueQ(ChannelIndex);
            // Only as many images as both lists hold are copied; slots beyond the combo list keep
            // their previous image.
            for (int i = 0; i < cq.Count && i < imQs.Length; ++i)
                imQs[i] = cq[i].Image;
        }

        private void NCTEventClass_EventToolNoseHandModified(object sender, EventArgs e)
        {
            // A changed tool nose hand setting reloads the images, so the Q combo draws the new
            // ones.
            GetToolNoseValueQ();
        }

        /// <summary>A calculator result for one of this screen's input boxes.</summary>
        private void NCTEventClass_EventShowCalc(Control control, string text)
        {
            // Only this screen's number and R value boxes take the result; results for other
            // controls are ignored.
            if (control == textBoxNr || control == textBoxRValue)
                control.Text = text;
        }

        /// <summary>The Q combo box: the image of the tool nose position, then its number.</summary>
        private void comboQValue_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index -1 is drawn when the combo has no item to show, so there is nothing to paint.
            if (e.Index < 0)
                return;
            int height = comboQValue.ItemHeight;
            Rectangle rect = e.Bounds;
            e.DrawBackground();
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
            if (e.Index < imQs.Length && imQs[e.Index] != null)
            {
                // The image is a square of item height at the left, and the text rectangle is
                // shifted right by that width; without an image the text starts at the left edge.
                e.Graphics.DrawImage(imQs[e.Index], rect.X, rect.Y, height, height);
                rect.X += height;
            }
            // The brush is disposed after each item.
            using (Brush brush = new SolidBrush(e.ForeColor))
                e.Graphics.DrawString(comboQValue.Items[e.Index].ToString(), comboQValue.Font, brush, rect);
            e.DrawFocusRectangle();
        }
    }
}
