/*
 * Holds the view-mode, stock-file, clearing and layout handlers of SolidGraphics, plus the static
 * commands other code can call. Most handlers do not call the graphics engine themselves. They set
 * ChangeLS or BCcode and raise EnaBasiccontrolsolid, and the timer tick then makes the
 * BasicControlSolid call. GetGraphVectorSolid is the exception: it is a native-callable reader
 * that pulls vectors from a channel's graph buffer. It skips points whose movement is too small to
 * matter, copies the rest into caller memory and reports progress through CoordDrawPercent. Layout
 * code places every overlay control relative to the control's width and half its height.
 */
using CalraDor;
using static CalraDor.Display;
using AlnoTo;
using AlnoTo.Direct.Channel;
using static AlnoTo.Direct.Channel.GraphicsLine;
using TelmeDor;
using static TelmeDor.PopUpCtrl;
using GalveNia;
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PelnoZo.Solid
{
    public partial class SolidGraphics : UserControl
    {
        /// <summary>
        /// On input ioVects is the capacity of oCoords in vectors and iStartIndex is the first
        /// vector wanted. On output maxNr is the total vector count, ioVects the number consumed
        /// and VendValidCount the number written. The caller advances iStartIndex itself.
        /// </summary>
        private static byte GetGraphVectorSolid(int ch, ref uint maxNr, ref uint iStartIndex, ref uint ioVects, ref uint VendValidCount, ref uint SolidGraphicsPercent, IntPtr oCoords)
        {
            bool VectValidflag = false;
            maxNr = 0u;
            VendValidCount = 0u;
            float Xend = 0f;
            float Yend = 0f;
            float Zend = 0f;
            float xendold = 0f;
            float yendold = 0f;
            float zendold = 0f;
            double ax_1_x = 0.0;
            double ax_1_y = 0.0;
            double ax_1_z = 0.0;
            double ax_2_x = 0.0;
            double ax_2_y = 0.0;
            double ax_2_z = 0.0;
            double ax_3_x = 0.0;
            double ax_4_x = 0.0;
            double ax_4_y = 0.0;
            double ax_4_z = 0.0;
            double ax_5_x = 0.0;
            double ax_5_y = 0.0;
            double ax_5_z = 0.0;
            double ax_6_x = 0.0;
            double ax_6_y = 0.0;
            double ax_6_z = 0.0;
            // Minimum end-point movement on any single axis before a motion vector counts as a new
            // position worth writing.
            float MoveBoxSize = SolidGraphCtrl.MinMoveBox;

            try
            {
                ulong VertStructSize = ((ulong)Marshal.SizeOf(typeof(CGraphVector)));
                uint maxVects = ioVects;
                ioVects = 0u;
                GraphReadFromRt.GraphData dataBuffer = GraphReadFromRt.GetGraphData(ch);
                maxNr = dataBuffer.NumberOfAllVectors;
                uint StartIndex_;
                // Only the newest MaxNumberData vectors are held. For example, with maxNr 150000
                // and MaxNumberData 100000, start indexes below 50000 are raised to 50000. A start
                // index past the end is lowered to maxNr, and the loop then reads nothing.
                if (maxNr <= GraphReadFromRt.MaxNumberData)
                {
                    StartIndex_ = 0u;
                }
                else
                {
                    StartIndex_ = (uint)(maxNr - GraphReadFromRt.MaxNumberData);
                }
                if (iStartIndex < StartIndex_)
                {
                    iStartIndex = StartIndex_;
                }
                if (iStartIndex > maxNr)
                {
                    iStartIndex = maxNr;
                }
                if (iStartIndex < maxNr)
                {
                    // For example, iStartIndex 250 of maxNr 1000 gives 25. Any unfinished read
                    // also turns the progress bar on.
                    CoordDrawPercent = (int)((iStartIndex / (float)maxNr) * 100.0f);
                    EnaHQSolidbar = true;
                }
                else
                {
                    CoordDrawPercent = 100;
                }
                int ValUnvalCnt = 0;
                bool MinMoveFlag = false;
                for (uint i = 0u; i < maxVects; i++)
                {
                    // Each step looks at the current vector and the two before it. A missing
                    // predecessor is treated as an all-zero vector, which makes the first segment
                    // in the buffer run from the origin.
                    CGraphVector? point_loc_ = dataBuffer.getListItem((iStartIndex + i), false);
                    CGraphVector? point_old_ = dataBuffer.getListItem((iStartIndex + i) - 1u, false);
                    CGraphVector? point_olds_ = dataBuffer.getListItem((iStartIndex + i) - 2u, false);
                    if (point_loc_.HasValue)
                    {
                        CGraphVector vector = point_loc_.Value;
                        CGraphVector vector2;
                        if (point_old_.HasValue)
                        {
                            vector2 = point_old_.Value;
                        }
                        else
                        {
                            vector2 = default(CGraphVector);
                        }
                        CGraphVector vector3;
                        if (point_olds_.HasValue)
                        {
                            vector3 = point_olds_.Value;
                        }
                        else
                        {
                            vector3 = default(CGraphVector);
                        }
                        // Command vectors skip the geometry test and keep the MinMoveFlag and
                        // VectValidflag left by the previous motion vector.
                        if (!vector.Code.IsCommandCode)
                        {
                            // ax_1 is the previous segment and ax_2 the new one. Each is a
                            // six-component difference of X/Y/Z and tool direction, so a pure
                            // tool-orientation change also counts as movement.
                            ax_1_x = vector2.X - vector3.X;
                            ax_1_y = vector2.Y - vector3.Y;
                            ax_1_z = vector2.Z - vector3.Z;
                            ax_4_x = vector2.ToolDirX - vector3.ToolDirX;
                            ax_4_y = vector2.ToolDirY - vector3.ToolDirY;
                            ax_4_z = vector2.ToolDirZ - vector3.ToolDirZ;
                            ax_2_x = vector.X - vector2.X;
                            ax_2_y = vector.Y - vector2.Y;
                            ax_2_z = vector.Z - vector2.Z;
                            ax_5_x = vector.ToolDirX - vector2.ToolDirX;
                            ax_5_y = vector.ToolDirY - vector2.ToolDirY;
                            ax_5_z = vector.ToolDirZ - vector2.ToolDirZ;
                            ax_3_x = ax_1_x * ax_2_x + ax_1_y * ax_2_y + ax_1_z * ax_2_z + ax_4_x * ax_5_x + ax_4_y * ax_5_y + ax_4_z * ax_5_z;
                            ax_6_x = ax_1_x * ax_1_x + ax_1_y * ax_1_y + ax_1_z * ax_1_z + ax_4_x * ax_4_x + ax_4_y * ax_4_y + ax_4_z * ax_4_z;
                            if (ax_6_x >= 0.0)
                            {
                                ax_6_y = Math.Sqrt(ax_6_x);
                            }
                            else
                            {
                                ax_6_y = 0.0;
                            }
                            ax_6_z = ax_2_x * ax_2_x + ax_2_y * ax_2_y + ax_2_z * ax_2_z + ax_5_x * ax_5_x + ax_5_y * ax_5_y + ax_5_z * ax_5_z;
                            double lenNew;
                            if (ax_6_z >= 0.0)
                            {
                                lenNew = Math.Sqrt(ax_6_z);
                            }
                            else
                            {
                                lenNew = 0.0;
                            }
                            double projFactor;
                            if (ax_6_x > 0.0)
                            {
                                // This projects the new segment onto the previous one. projFactor
                                // is dot(ax_1, ax_2) / |ax_1|^2. It is zero when the previous
                                // segment has zero length, and then the whole new segment counts
                                // as perpendicular.
                                projFactor = ax_3_x / ax_6_x;
                            }
                            else
                            {
                                projFactor = 0.0;
                            }
                            double projX = projFactor * ax_1_x;
                            double projY = projFactor * ax_1_y;
                            double projZ = projFactor * ax_1_z;
                            double projA = projFactor * ax_4_x;
                            double projB = projFactor * ax_4_y;
                            double projC = projFactor * ax_4_z;
                            double projLenSq = projX * projX + projY * projY + projZ * projZ + projA * projA + projB * projB + projC * projC;
                            double projLen;
                            if (projLenSq >= 0.0)
                            {
                                projLen = Math.Sqrt(projLenSq);
                            }
                            else
                            {
                                projLen = 0.0;
                            }
                            double perpX = ax_2_x - projX;
                            double perpY = ax_2_y - projY;
                            double perpZ = ax_2_z - projZ;
                            double perpA = ax_5_x - projA;
                            double perpB = ax_5_y - projB;
                            double perpC = ax_5_z - projC;
                            double perpLen;
                            if (perpX * perpX + perpY * perpY + perpZ * perpZ + perpA * perpA + perpB * perpB + perpC * perpC >= 0.0)
                            {
                                perpLen = Math.Sqrt(perpX * perpX + perpY * perpY + perpZ * perpZ + perpA * perpA + perpB * perpB + perpC * perpC);
                            }
                            else
                            {
                                perpLen = 0.0;
                            }
                            // MinMove is 1 / Resolution. For example, at Resolution 100 it is
                            // 0.01: a new segment of (0.005, 0.003, 0) after a segment along X
                            // gives 0.005 along and 0.003 across, both below 0.01, so MinMoveFlag
                            // is false.
                            double perpMove = perpLen / MCScale;
                            double projMove = projLen / MCScale;
                            double MinMove = 1.0 / SolidGraphCtrl.Resolution;
                            if (perpMove >= MinMove || projMove >= MinMove)
                            {
                                MinMoveFlag = true;
                            }
                            else
                            {
                                MinMoveFlag = false;
                            }
                            Xend = vector.X;
                            Yend = vector.Y;
                            Zend = vector.Z;
                            // VectValidflag becomes true once the end point moves more than
                            // MoveBoxSize from the previous vector's end. It stays true until a
                            // vector is written, so small steps can add up until they cross the
                            // box.
                            if ((Math.Abs(xendold - Xend) > MoveBoxSize) || (Math.Abs(yendold - Yend) > MoveBoxSize) || (Math.Abs(zendold - Zend) > MoveBoxSize))
                            {
                                VectValidflag = true;
                            }
                        }
                        // A vector is a candidate if its Gcode is outside 70 to 215, if it passed
                        // the minimum-move test, if it is an end point, a command or a rotary-axis
                        // move, or if only one slot is left. It is written only if it also crossed
                        // the move box or is a command or end point.
                        if ((vector.Code.Gcode < 70 || vector.Code.Gcode > 215) | MinMoveFlag || vector.Code.IsGraphEndPoint || vector.Code.IsCommandCode || vector.Code.IsRotAxMovPos || ioVects >= (maxVects - 1u))
                        {
                            if (VectValidflag || vector.Code.IsCommandCode || vector.Code.IsGraphEndPoint)
                            {
                                // Written vectors are packed one after another at VendValidCount
                                // times the struct size, so VendValidCount can be smaller than
                                // ioVects.
                                Marshal.StructureToPtr(vector, (IntPtr)((long)oCoords + (VendValidCount * (long)VertStructSize)), false);
                                VendValidCount++;
                                VectValidflag = false;
                                ValUnvalCnt = 0;
                            }
                        }
                        ValUnvalCnt++;
                        ioVects++;
                        // The end point is carried forward for every vector. After a command
                        // vector it repeats the last motion end, because Xend is not changed for
                        // commands.
                        xendold = Xend;
                        yendold = Yend;
                        zendold = Zend;
                    }
                    else
                    {
                        // A missing current item means the end of the available data, so the loop
                        // stops and ioVects is the number actually read.
                        ioVects = i;
                        break;
                    }
                }
            }
            catch
            {
                // Any exception reports nothing read, whatever was already written to oCoords.
                return 0;
            }
            if (ioVects > 0u)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Only changes the label text. The engine's 2D/3D state is set elsewhere.
        /// </summary>
        private void SetviewMode2Dor3D(bool Ena3D)
        {
            if (Ena3D)
            {
                viewMode2Dor3D.Text = "3D";
            }
            else
            {
                viewMode2Dor3D.Text = "2D";
            }
        }

        private void Init_Change_LS_Control()
        {
        }

        /// <summary>
        /// The popup item's AdditionalData must be an int display mode. The unboxing cast throws
        /// otherwise. BCcode 0 asks the tick to apply the mode.
        /// </summary>
        private void Change_LS_PControl_SelectedItemChanged(PopUpCtrlItemBase iSelected, EventArgs e)
        {
            if (iSelected != null)
            {
                ChangeLS = (int)iSelected.AdditionalData;
                BCcode = 0;
                EnaBasiccontrolsolid = true;
            }
        }

        /// <summary>
        /// MCSwitch[3] is flipped and the button shows the new state. The setup is marked for
        /// sending, and the parameters are saved right away.
        /// </summary>
        private void ColorisOnoffbtn_Click(object sender, EventArgs e)
        {
            if (SolidGraphCtrl.MCSwitch[3])
            {
                SolidGraphCtrl.MCSwitch[3] = false;
            }
            else
            {
                SolidGraphCtrl.MCSwitch[3] = true;
            }
            if (!SolidGraphCtrl.MCSwitch[3])
            {
                ColorisOnoffbtn.Text = "OFF";
                ColorisOnoffbtn.BackColor = Color.White;
            }
            else
            {
                ColorisOnoffbtn.Text = "ON";
                ColorisOnoffbtn.BackColor = Color.LightGreen;
            }
            EnaBasiccontrolsolid = true;
            SolidGraphCtrl.SendPdiadSetup = true;
            SolidGraphCtrl.SaveTempMCPar();
        }


        /// <summary>
        /// The stock is reloaded only when a file is set, STL mode is on and the name differs from
        /// OldSTLFilename. Otherwise the button is hidden.
        /// </summary>
        private void enableSTLButton()
        {
            if (STLFilename != null && STLandGchange == 1)
            {
                if (STLFilename != OldSTLFilename)
                {
                    OpenStock(false);
                    STLandGchangeBtn.GlyphImage = Solid.STL;
                }
            }
            else
            {
                STLandGchangeBtn.Hide();
            }
        }

        /// <summary>
        /// The STL view choice is enabled only when a stock is loaded, and it shows as active when
        /// ChangeLS is 3. Opening this panel closes the other three so that only one overlay is
        /// open.
        /// </summary>
        private void ViewModebtn_Click(object sender, EventArgs e)
        {
            if (STLandGchange == 1)
            {
                if (ChangeLS == 3)
                {
                    view_STL_btn.GlyphImage = Solid.STLactive1;
                }
                else
                {
                    view_STL_btn.GlyphImage = Solid.STL;
                }
                view_STL_btn.Enabled = true;
            }
            else
            {
                view_STL_btn.GlyphImage = Solid.STLinactive;
                view_STL_btn.Enabled = false;
            }
            if (!changels_Select_panel.Visible)
            {
                changels_Select_panel.Show();
            }
            else
            {
                changels_Select_panel.Hide();
            }
            McresolutionPanel.Hide();
            SelectSectionpanel.Hide();
            view_btn_panel.Hide();
            if (!SolidGraphCtrl.MCSwitch[3])
            {
                ColorisOnoffbtn.Text = "OFF";
                ColorisOnoffbtn.BackColor = Color.White;
            }
            else
            {
                ColorisOnoffbtn.Text = "ON";
                ColorisOnoffbtn.BackColor = Color.LightGreen;
            }
        }

        /// <summary>
        /// A static request with no instance needed. Like the other view-mode commands, it sets the
        /// mode and BCcode 0, and the tick makes the call.
        /// </summary>
        public static void LineView_Command()
        {
            ChangeLS = 1;
            EnaBasiccontrolsolid = true;
            BCcode = 0;
        }

        public static void StlView_Command()
        {
            ChangeLS = 3;
            EnaBasiccontrolsolid = true;
            BCcode = 0;
        }

        public static void SolidView_Command()
        {
            ChangeLS = 0;
            EnaBasiccontrolsolid = true;
            BCcode = 0;
        }

        private void Gcharbtn_Click(object sender, EventArgs e)
        {
            // MCSwitch[29] is toggled, the setup is marked for sending and saved, and the mode
            // panel is closed.
            if (SolidGraphCtrl.MCSwitch[29])
            {
                SolidGraphCtrl.MCSwitch[29] = false;
                Gcharbtn.BackColor = Color.White;
                Gcharbtn.ForeColor = Color.Gray;
            }
            else
            {
                SolidGraphCtrl.MCSwitch[29] = true;
                Gcharbtn.BackColor = Color.Gray;
                Gcharbtn.ForeColor = Color.White;
            }
            SolidGraphCtrl.SendPdiadSetup = true;
            SolidGraphCtrl.SaveTempMCPar();
            changels_Select_panel.Hide();
        }

        /// <summary>
        /// All icons are reset first and then the chosen one is highlighted. Mode 3 is ignored
        /// unless STLandGchange is 1, but the basic-control request is still raised with the
        /// unchanged ChangeLS. Values outside 0 to 3 only reset icons and raise the request.
        /// </summary>
        private void Set_View_Mode(int ViewM)
        {
            Set_Defview_Mode_icon();
            if (ViewM == 0)
            {
                changeLS.GlyphImage = Solid.solid_view;
                view_solid_btn.GlyphImage = Solid.solid_viewactive;
                ChangeLS = 0;
            }
            else if (ViewM == 1)
            {
                changeLS.GlyphImage = Solid.line_view;
                view_Line_btn.GlyphImage = Solid.line_viewactive;
                ChangeLS = 1;
            }
            else if (ViewM == 2)
            {
                changeLS.GlyphImage = Solid.view_line_solid;
                view_LineandSolid_btn.GlyphImage = Solid.view_line_solid_active;
                ChangeLS = 2;
            }
            else if (ViewM == 3 && STLandGchange == 1)
            {
                changeLS.GlyphImage = Solid.STL;
                view_STL_btn.GlyphImage = Solid.STLactive1;
                ChangeLS = 3;
            }
            changels_Select_panel.Hide();
            BCcode = 0;
            EnaBasiccontrolsolid = true;
        }

        private void Set_Defview_Mode_icon()
        {
            view_Line_btn.GlyphImage = Solid.line_view;
            view_LineandSolid_btn.GlyphImage = Solid.view_line_solid;
            view_STL_btn.GlyphImage = Solid.STL;
            view_solid_btn.GlyphImage = Solid.solid_view;
        }

        private void view_solid_btn_Click(object sender, EventArgs e)
        {
            Set_View_Mode(0);
        }

        private void view_Line_btn_Click(object sender, EventArgs e)
        {
            Set_View_Mode(1);
        }

        private void view_LineandSolid_btn_Click(object sender, EventArgs e)
        {
            Set_View_Mode(2);
        }

        private void view_STL_btn_Click(object sender, EventArgs e)
        {
            Set_View_Mode(3);
            // Choosing STL view here clears the file-load marker that OpenStock sets.
            STLLoadFrom_file = false;
        }

        /// <summary>
        /// With open true, all graphics are cleared before the dialog is shown. Cancelling sets
        /// STLandGchange to 0, so STLFilename becomes null. With open false, the current
        /// STLFilename is sent again using the format from ExtMesh. Both MC and OpenGL parameters
        /// are saved in every case.
        /// </summary>
        public static void OpenStock(bool open)
        {
            string FilterOpen = "VELRETOR Solid Graphics Billet(*.stl;)|*.stl;|mesh(*.ply)|*.ply;";
            if (open)
            {
                VELRETOROpenFileDialog DialogOpenFile = new VELRETOROpenFileDialog();
                DialogOpenFile.Filter = FilterOpen;
                ClearAllGraph();
                if (DialogOpenFile.ShowDialog() == DialogResult.OK)
                {
                    STLFilename = Convert.ToString(DialogOpenFile.FileName);
                    STLandGchange = 1;
                    ExtMesh = Path.GetExtension(STLFilename);
                    // Format 1 is used for ".ply" and format 0 for anything else, including
                    // ".stl".
                    if (ExtMesh == ".ply")
                    {
                        SetOutSourceStock(STLFilename, 1, InchorMetric);
                    }
                    else
                    {
                        SetOutSourceStock(STLFilename, 0, InchorMetric);
                    }
                    STLLoadFromCS = true;
                    STLLoadFrom_file = true;
                }
                else
                {
                    STLandGchange = 0;
                }
            }
            else if (ExtMesh == ".ply")
            {
                SetOutSourceStock(STLFilename, 1, InchorMetric);
            }
            else
            {
                SetOutSourceStock(STLFilename, 0, InchorMetric);
            }
            if (STLandGchange == 0)
            {
                STLFilename = null;
            }
            SolidGraphCtrl.SaveTempMCPar();
            SolidGraphCtrl.SaveTempOpglPar();
        }

        public static void SaveStock()
        {
            string FilterOpen = "VELRETOR Solid Graphics Billet(*.stl;)|*.stl;|mesh(*.ply)|*.ply;";
            // The current work stock is written to the chosen file using the InchorMetric unit
            // flag. Nothing happens on cancel.
            NCTSaveFileDialog DialogSaveFile = new NCTSaveFileDialog();
            DialogSaveFile.Filter = FilterOpen;
            if (DialogSaveFile.ShowDialog() == DialogResult.OK)
            {
                STLSaveFilename = Convert.ToString(DialogSaveFile.FileName);
                GetWorkStock(STLSaveFilename, InchorMetric);
            }
        }

        /// <summary>
        /// Toggles between STL mixing and plain G-code. Turning it off clears the file, leaves STL
        /// view by switching to solid view and hides the button. Both paths request a basic-control
        /// call and save the OpenGL parameters.
        /// </summary>
        public void STLG()
        {
            if (STLandGchange == 1)
            {
                STLandGchange = 0;
                STLFilename = null;
                if (ChangeLS == 3)
                {
                    Set_View_Mode(0);
                }
                STLandGchangeBtn.Hide();
                STLLoadFromCS = false;
            }
            else
            {
                STLandGchange = 1;
                STLandGchangeBtn.GlyphImage = Solid.STL;
                STLLoadFromCS = true;
            }
            BCcode = 0;
            EnaBasiccontrolsolid = true;
            SolidGraphCtrl.SaveTempOpglPar();
        }


        private void STLandGchangeBtn_Click(object sender, EventArgs e)
        {
            STLG();
        }

        private void ChangeBackcolor()
        {
            // All overlay panels and axis labels get the graphics back colour, so they blend with
            // the 3D background.
            zoompanel.BackColor = Color.FromArgb(SolidGraphCtrl.BackcolorRed, SolidGraphCtrl.BackcolorGreen, SolidGraphCtrl.BackcolorBlue);
            viewMode2Dor3D.BackColor = Color.FromArgb(SolidGraphCtrl.BackcolorRed, SolidGraphCtrl.BackcolorGreen, SolidGraphCtrl.BackcolorBlue);
            clearpanel.BackColor = Color.FromArgb(SolidGraphCtrl.BackcolorRed, SolidGraphCtrl.BackcolorGreen, SolidGraphCtrl.BackcolorBlue);
            xyzpanel.BackColor = Color.FromArgb(SolidGraphCtrl.BackcolorRed, SolidGraphCtrl.BackcolorGreen, SolidGraphCtrl.BackcolorBlue);
            X.BackColor = Color.FromArgb(SolidGraphCtrl.BackcolorRed, SolidGraphCtrl.BackcolorGreen, SolidGraphCtrl.BackcolorBlue);
            Y.BackColor = Color.FromArgb(SolidGraphCtrl.BackcolorRed, SolidGraphCtrl.BackcolorGreen, SolidGraphCtrl.BackcolorBlue);
            Z.BackColor = Color.FromArgb(SolidGraphCtrl.BackcolorRed, SolidGraphCtrl.BackcolorGreen, SolidGraphCtrl.BackcolorBlue);
        }

        private void ResizeSolid(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Both layouts end at the same right edge: X-140+105 and X-212+177 both give X-35. The
        /// lathe layout drops the holder and shank buttons and shifts the cut button into their
        /// place.
        /// </summary>
        private void Resize_View_Tool_panel(bool Lathe_Tool, int X, int Y)
        {
            if (Lathe_Tool)
            {
                View_Tool_Holder_btn.Hide();
                ViewTool_Shank_btn.Hide();
                View_Tool_panel.Width = 105;
                View_Tool_panel.Location = new Point(X - 140, Y - 73);
                Tool_info_btn1.Location = new Point(3, 0);
                View_Tool_Cross_btn.Location = new Point(35, 0);
                View_Tool_Cut_btn.Location = new Point(68, 0);
                return;
            }
            View_Tool_Holder_btn.Show();
            ViewTool_Shank_btn.Show();
            View_Tool_panel.Width = 177;
            View_Tool_panel.Location = new Point(X - 212, Y - 73);
            Tool_info_btn1.Location = new Point(3, 0);
            View_Tool_Cross_btn.Location = new Point(35, 0);
            View_Tool_Holder_btn.Location = new Point(68, 0);
            ViewTool_Shank_btn.Location = new Point(101, 0);
            View_Tool_Cut_btn.Location = new Point(133, 0);
        }

        private void ResizeForm()
        {
            // Y is half the height. Each YOffsets step of -35 stacks right-edge buttons upward
            // from clearpanel at Y-73: resolution at Y-108, section at Y-143, measure at Y-178 and
            // extra zoom at Y-213.
            int YOffsets = -35;
            int X = Width;
            int Y = Height / 2;
            SelectSectionbtn.Location = new Point(X - 32, Y - 73 + 2 * YOffsets);
            SelectSectionpanel.Location = new Point(X - 410, Y - 73 + 2 * YOffsets);
            solidGraphCtrl1.Location = new Point(X - 100, 0);
            rendering.Location = new Point(X / 2 - 48, 0);
            error.Location = new Point(X / 2 - 96, 0);
            zoompanel.Location = new Point(1, Y - 200);
            Extra_Zoom_render_bnt.Location = new Point(X - 32, Y - 73 + 4 * YOffsets);
            Set_Extra_Zoom_panel.Location = new Point(X - 230, Y - 73 + 4 * YOffsets);
            Set_Zoom_flat_panel.Location = new Point(X - 156, Y - 66 + 3 * YOffsets);
            MeasBTN.Location = new Point(X - 32, Y - 73 + 3 * YOffsets);
            Mcresolutionpanelbtn.Location = new Point(X - 32, Y - 73 + YOffsets);
            if (Advancedsteup.Visible)
            {
                McresolutionPanel.Height = 498;
                McresolutionPanel.Width = 441;
                McresolutionPanel.Location = new Point(X - 473, Y - 270);
            }
            else
            {
                McresolutionPanel.Height = 71;
                McresolutionPanel.Width = 184;
                McresolutionPanel.Location = new Point(X - 230, Y - 140);
            }
            Resize_View_Tool_panel(Lathe_Tool, X, Y);
            clearpanel.Location = new Point(X - 32, Y - 73);
            changels_Select_panel.Location = new Point(X - 300 + YOffsets, Y + YOffsets);
            view_btn_panel.Location = new Point(X - 182, Y + YOffsets + 38);
            STLandGchangeBtn.Location = new Point(X - 32, Y + 78);
            viewMode2Dor3D.Location = new Point(X - 32, Y + 116);
            // G40Command(true) only refreshes the G40 button's visibility from graph state before
            // the button is centred.
            G40Command(true);
            G40_off_btn.Location = new Point(X / 2 - G40_off_btn.Width / 2, Y - G40_off_btn.Height / 2);
            xyzpanel.Location = new Point(0, Height - 24);
            drwTime.Location = new Point(X - 71, 0);
            mouserotateclick.Location = new Point(X - 60, Height - 96);
            ClearGraphBuffBtn.Location = new Point(X - 32, Height - 32);
            clearsolid_btn.Location = new Point(X - 68, Height - 32);
            clearLinebtn.Location = new Point(X - 104, Height - 32);
            HqSolidPrBar.Location = new Point(xyzpanel.Width + 10, Height - HqSolidPrBar.Height / 2 - xyzpanel.Height / 2);
            // The slider, the default-stock view and the zoom panel follow MCSwitch entries 21, 59
            // and 14. A hidden slider also shrinks the zoom panel from 347 to 109 pixels.
            if (SolidGraphCtrl.MCSwitch[21])
            {
                zoomslide.Show();
                zoomslide.Enabled = true;
            }
            else
            {
                zoomslide.Hide();
                zoomslide.Enabled = false;
            }
            Ena_Ddef_view_Stock = SolidGraphCtrl.MCSwitch[59];
            View_Ena_Defstock();
            if (zoomslide.Enabled)
            {
                zoompanel.Height = 347;
                zoompanel.Location = new Point(1, Y - 200);
                sizereset.Location = new Point(3, 35);
                sizedown.Location = new Point(3, 70);
                zoomslide.Location = new Point(3, 109);
            }
            else
            {
                zoompanel.Height = 109;
                zoompanel.Location = new Point(1, Y - 100);
                sizereset.Location = new Point(3, 35);
                sizedown.Location = new Point(3, 70);
            }
            if (SolidGraphCtrl.MCSwitch[14])
            {
                zoompanel.Show();
                ShowZoompanelbtn.BackColor = Color.Gray;
            }
            else
            {
                zoompanel.Hide();
                ShowZoompanelbtn.BackColor = Color.White;
            }
        }

        /// <summary>
        /// NotMode true only shows or hides the button from the ManualTransfReset state. False
        /// toggles that state and writes it back. Any exception is ignored.
        /// </summary>
        public void G40Command(bool NotMode)
        {
            try
            {
                GetGraphStates(ChannelIndex, enumGraphState.ManualTransfReset, ref G40_Enabled);
                if (NotMode)
                {
                    if (G40_Enabled)
                    {
                        G40_off_btn.Show();
                    }
                    else
                    {
                        G40_off_btn.Hide();
                    }
                }
                else
                {
                    if (G40_Enabled)
                    {
                        G40_Enabled = false;
                        G40_off_btn.Hide();
                    }
                    else
                    {
                        G40_Enabled = true;
                        G40_off_btn.Show();
                    }
                    SetGraphStates(ChannelIndex, enumGraphState.ManualTransfReset, G40_Enabled);
                }
            }
            catch
            {
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ResizeForm();
            // Layout always runs. The graphics surface is resized only once initgr is set.
            if (initgr)
            {
                UpdateGraphics(Handle, 0, Width, Height, Location.X, Location.Y, false, UserScreen.Width, UserScreen.Height);
            }
        }

        /// <summary>
        /// The graph buffer is cleared before the graphics. A stock-data counter above 1 is set
        /// back to 2.
        /// </summary>
        public static void ClearAllGraph()
        {
            clearsolid_Command();
            clearsolid();
            if (F_Runf_Stock_data > 1)
            {
                F_Runf_Stock_data = 2;
            }
        }

        /// <summary>
        /// The three wrappers differ only in the code passed to ClearGraphics: 0, 1 or 2.
        /// </summary>
        public static void clearsolid()
        {
            ClearGraphics(0);
        }

        public static void clearOnlysolid()
        {
            ClearGraphics(1);
        }

        public static void clearLine()
        {
            ClearGraphics(2);
        }

        /// <summary>
        /// Nothing is cleared while the control cannot take focus. A solid-only clear also empties
        /// the red error line.
        /// </summary>
        public void clearsolid_Click(object sender, EventArgs e)
        {
            if (CanFocus)
            {
                clearOnlysolid();
                errorlabel_Red.Text = "";
            }
        }

        private void clearLinebtn_Click(object sender, EventArgs e)
        {
            if (CanFocus)
            {
                clearLine();
            }
        }

        /// <summary>
        /// Clears the buffer and all graphics, then removes the error box.
        /// </summary>
        private void ClearGraphBuffBtn_Click(object sender, EventArgs e)
        {
            ClearAllGraph();
            Delete_Err_Box();
        }

        public static void Nog0Draw_Command()
        {
            // MCSwitch[11] is toggled and the setup is marked for sending. Unlike the button
            // toggles, this does not save the parameters.
            if (!SolidGraphCtrl.MCSwitch[11])
            {
                SolidGraphCtrl.MCSwitch[11] = true;
            }
            else
            {
                SolidGraphCtrl.MCSwitch[11] = false;
            }
            SolidGraphCtrl.SendPdiadSetup = true;
        }

        public static void mm_Command()
        {
            if (InchorMetric == 0)
            {
                InchorMetric = 1;
            }
            else
            {
                InchorMetric = 0;
            }
        }

        public static void OpenBillet_Command()
        {
            OpenStock(true);
        }

        public static void SaveStock_Command()
        {
            SaveStock();
        }

        public static void clearsolid_Command()
        {
            ClearGraphPuff(0);
        }

        public static void XYView_Command()
        {
            // The view commands only store a view code and raise the request. For example, 23
            // matches eSolidViewPos.XY, and the tick sends it on its next pass.
            BCcode = 23;
            EnaBasiccontrolsolid = true;
        }

        public static void IsometricView_Command()
        {
            BCcode = 24;
            // The isometric view also clears InactivDiscScr, which no other view command changes.
            InactivDiscScr = false;
            EnaBasiccontrolsolid = true;
        }

        public static void XYZminView_Command()
        {
            BCcode = 25;
            EnaBasiccontrolsolid = true;
        }

        public static void XYLeftview_Command()
        {
            BCcode = 27;
            EnaBasiccontrolsolid = true;
        }

        public static void YZView_Command()
        {
            BCcode = 21;
            EnaBasiccontrolsolid = true;
        }

        public static void XZView_Command()
        {
            BCcode = 22;
            EnaBasiccontrolsolid = true;
        }

        public static void XZFrontView_Command()
        {
            BCcode = 26;
            EnaBasiccontrolsolid = true;
        }

        public static void RightangleView_Command()
        {
            BCcode = 20;
            EnaBasiccontrolsolid = true;
        }

        private void view_btn_panelopen_Click(object sender, EventArgs e)
        {
            // The view panel cannot open while measuring. When extra zoom selection is active, the
            // panel stays closed but the other panels are still hidden.
            if (!MeasBTN_State)
            {
                if (!view_btn_panel.Visible)
                {
                    Bccodeview();
                    if (!Extra_Zoom_Select_ena)
                    {
                        view_btn_panel.Show();
                    }
                    changels_Select_panel.Hide();
                    McresolutionPanel.Hide();
                    SelectSectionpanel.Hide();
                }
                else
                {
                    view_btn_panel.Hide();
                }
            }
            else
            {
                view_btn_panel.Hide();
            }
        }
    }
}
