using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelnoZo
{
  // ReSharper disable once UnusedMember.Global
  public partial class GraphControl : TelmeDor.TouchEventControl
  {
    #region Reset / add graphic line
    /// <summary>
    /// Plots one path step for channel chind from iLastVector to inewVector. Both vectors are
    /// projected, and nothing is drawn when they land on the same screen point. Right after
    /// SetTransClear (start true), only a 4-pixel dot is set at the last point, using the pen
    /// colour left over from the previous call. After that, the method either draws a bitmap line
    /// (bGraphLine false) or sets a dot at the new point (bGraphLine true).
    /// </summary>
    public void AddNewPoint(GraphicTestVector inewVector,
                            GraphicTestVector iLastVector, int chind, int gcode)
    {
      // Both counters advance even when the step is later skipped because the points coincide or
      // the gcode filter rejects it.
      Pointer[chind]++;
      iPointerPlotted[chind]++;
      // GetRefresh is called before ActNVector is read, so the normal vector used for both
      // projections is taken after that call.
      Trans.GetRefresh();
      GraphicProjectPhase.NVector nVector = Trans.ActNVector;
      GraphicTestVector projectPhaseINew =
          GraphicProjectPhase.ProjectPhaseI(inewVector, Trans.Trans, nVector);
      GraphicTestVector projectPhaseILast =
          GraphicProjectPhase.ProjectPhaseI(iLastVector, Trans.Trans, nVector);

      GraphicProjectPhase.cPoint projectPhaseIINew =
          GraphicProjectPhase.ProjectPhaseII(projectPhaseINew,
                                             Trans.Trans);
      GraphicProjectPhase.cPoint projectPhaseIILast =
          GraphicProjectPhase.ProjectPhaseII(projectPhaseILast,
                                             Trans.Trans);
      // Moves too short to change the projected pixel produce no drawing, and drawIdList gets no
      // new ids from them.
      if (projectPhaseIINew.iPoint != projectPhaseIILast.iPoint)
      {
        if (start == false)
        {
          myPen.Color = projectPhaseIINew.iColor;
          if (bGraphLine == false)
          {
            // When bSetG0 is set, steps whose gcode is a multiple of 5 are skipped. For example,
            // gcode 0, 5 or 10 is not drawn, while gcode 1 is drawn. Without bSetG0, every gcode
            // is drawn. The same filter guards all three drawing branches.
            if (bSetG0 == false || (bSetG0 && gcode % 5 != 0))
            {
              if (BitmapLine(myPen,
                              projectPhaseIILast.iPoint.intX,
                              projectPhaseIILast.iPoint.intY,
                              projectPhaseIINew.iPoint.intX,
                              projectPhaseIINew.iPoint.intY,true))
              {
                // Ids are recorded only when BitmapLine returns true. Recording stops once the
                // count reaches maxListCount - 4, and each call adds at most two ids. The Contains
                // checks keep each id in the list only once.
                if (drawIdList.Count < (maxListCount - 4))
                {
                  if (!drawIdList.Contains(iLastVector.id))
                    drawIdList.Add(iLastVector.id);
                  if (!drawIdList.Contains(inewVector.id))
                    drawIdList.Add(inewVector.id);
                }
              }
            }
          }
          else
          {
            if (bSetG0 == false || (bSetG0 && gcode % 5 != 0))
            {
              int x = projectPhaseIINew.iPoint.intX;
              // Projected Y grows upward, while bitmap rows grow downward. For example, with a
              // height of 600, projected Y 0 becomes row 599.
              int y = sizeSave.Height - projectPhaseIINew.iPoint.intY - 1;
              Set4Pixel(x, y, myPen.Color);
            }
          }
        }
        else
        {
          if (bSetG0 == false || (bSetG0 && gcode % 5 != 0))
          {
            int y = sizeSave.Height - projectPhaseIILast.iPoint.intY - 1;
            Set4Pixel(projectPhaseIILast.iPoint.intX, y, myPen.Color);
          }
        }
      }
      // Cleared on every call, including calls that drew nothing, so only the first step after a
      // clear takes the single-dot branch.
      start = false;
    }

    /// <summary>
    /// Walks the four arms of a cross, each CrossLength pixels long, around ipoint for one channel.
    /// With iPen true, it paints every arm pixel in the cross pen colour. With iPen false, it
    /// writes back the colours saved in CrossColor for that channel.
    /// </summary>
    private void SetPixelColorToCross(GraphicProjectPhase.cPoint ipoint, bool iPen, int CrossChannelIndex)
    {
      // Turns the projected Y into a bitmap row counted from the top. The arm pixels are then
      // addressed through intX and intY.
      ipoint.iPoint.Y = sizeSave.Height - ipoint.iPoint.Y - 1;
      for (int i = 1; i <= CrossLength; i++)
      {
        int PointX= ipoint.iPoint.intX + i, PointY=ipoint.iPoint.intY;
        // CrossColor is indexed by arm distance minus one and by channel. Xp, Xn, Yp and Yn hold
        // the saved pixel at +i and -i along each screen axis.
        Color ColorXY= CrossColor[i-1, CrossChannelIndex].Xp ;
        SetPixelColorSubToCross(PointX, PointY, ColorXY, iPen);

        PointX= ipoint.iPoint.intX - i;
        PointY= ipoint.iPoint.intY;
        ColorXY= CrossColor[i-1, CrossChannelIndex].Xn ;
        SetPixelColorSubToCross(PointX, PointY, ColorXY, iPen);

        PointX = ipoint.iPoint.intX;
        PointY = ipoint.iPoint.intY + i;
        ColorXY= CrossColor[i-1, CrossChannelIndex].Yp ;
        SetPixelColorSubToCross(PointX, PointY, ColorXY, iPen);

        PointX = ipoint.iPoint.intX;
        PointY = ipoint.iPoint.intY - i;
        ColorXY = CrossColor[i-1, CrossChannelIndex].Yn ;
        SetPixelColorSubToCross(PointX, PointY, ColorXY, iPen);
      }
    }

    /// <summary>
    /// When restoring, a saved colour goes back only where the pixel still matches the cross pen
    /// colour in R, G and B, with alpha ignored. Pixels that path drawing has changed since the
    /// cross was painted are kept.
    /// </summary>
    private void SetPixelColorSubToCross(int PointX, int PointY, Color ColorXY, bool iPen)
    {
      if (iPen)
      {
        SetPixel(PointX, PointY, CrossPen.Color);
        return;
      }
      if (GetPixel(PointX, PointY).R == CrossPen.Color.R)
        if (GetPixel(PointX, PointY).G == CrossPen.Color.G)
          if (GetPixel(PointX, PointY).B == CrossPen.Color.B)
            SetPixel(PointX, PointY, ColorXY);
    }

    /// <summary>
    /// Saves the current colours under all four arms of a cross at ipoint for one channel. It must
    /// run before SetPixelColorToCross paints the cross; otherwise the saved colours would be the
    /// cross colour itself.
    /// </summary>
    private void GetPixelColorToCross(GraphicProjectPhase.cPoint ipoint, int CrossChannelIndex)
    {
      ipoint.iPoint.Y = sizeSave.Height - ipoint.iPoint.Y - 1;
      for (int i = 1; i <= CrossLength; i++)
      {
        CrossColor[i-1, CrossChannelIndex].Xp = (GetPixel(ipoint.iPoint.intX + i, ipoint.iPoint.intY));
        CrossColor[i-1, CrossChannelIndex].Xn = (GetPixel(ipoint.iPoint.intX - i, ipoint.iPoint.intY));
        CrossColor[i-1, CrossChannelIndex].Yp = (GetPixel(ipoint.iPoint.intX, ipoint.iPoint.intY + i));
        CrossColor[i-1, CrossChannelIndex].Yn = (GetPixel(ipoint.iPoint.intX, ipoint.iPoint.intY - i));
      }
    }

    /// <summary>
    /// Moves the cross of a channel to newVector. The steps run in this order: restore the pixels
    /// under the old cross at lastCrossPoint, plot the new point in its own colour, save the pixels
    /// under the new arms, paint the new cross, then remember the point and repaint. If saving and
    /// painting were swapped, the next restore would write cross colour back.
    /// </summary>
    public void DrawCross(GraphicTestVector newVector, int Channel)
    {
      if (Channel == chIndex)
      {
        // For the active channel only, the raw vector is kept in pointActCross and the tool screen
        // positions below are updated.
        pointActCross = newVector;
      }
      // The normal vector here is computed fresh from Trans.Trans with Color.Empty, instead of
      // being read from Trans.ActNVector as in AddNewPoint.
      GraphicProjectPhase.NVector nVector = GraphicProjectPhase.CalculateNormalVector(Color.Empty, Trans.Trans);
      GraphicTestVector projectPhaseINew = GraphicProjectPhase.ProjectPhaseI(newVector, Trans.Trans,nVector);

      GraphicProjectPhase.cPoint projectPhaseIINew =
          GraphicProjectPhase.ProjectPhaseII(projectPhaseINew, Trans.Trans);
      if (Channel == chIndex)
      {
        ToolLoc = new Point(projectPhaseIINew.iPoint.intX, sizeSave.Height - projectPhaseIINew.iPoint.intY - 1);
        // A non-zero tool length on any axis is added to the vector, and the offset point is
        // projected on its own into ToolLocLength. With all three lengths zero, ToolLocLength
        // equals ToolLoc.
        if ((toolLengthX != 0) || (toolLengthY != 0) || (toolLengthZ != 0))
        {
          GraphicProjectPhase.cPoint projectPhaseIITemp =
              GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(newVector.X + toolLengthX, newVector.Y + toolLengthY, newVector.Z + toolLengthZ, Color.Black), Trans.Trans, nVector), Trans.Trans);
          ToolLocLength = new Point(projectPhaseIITemp.iPoint.intX, sizeSave.Height - projectPhaseIITemp.iPoint.intY - 1);
        }
        else
        {
          ToolLocLength = ToolLoc;
        }
      }
      SetPixelColorToCross(lastCrossPoint[Channel], false, Channel);
      SetPixel(projectPhaseIINew.iPoint.intX, sizeSave.Height - projectPhaseIINew.iPoint.intY - 1, projectPhaseIINew.iColor);
      GetPixelColorToCross(projectPhaseIINew, Channel);
      SetPixelColorToCross(projectPhaseIINew, true, Channel);
      lastCrossPoint[Channel] = projectPhaseIINew;
      Invalidate();
    }

    /// <summary>
    /// Resets the saved cross background of channels 0 through NumberOfChannels - 1, so the next
    /// restore paints BackColor.
    /// </summary>
    public void DrawCrossResetAllChannel()
    {
      for (int i = 0; i < TelmeDor.Config.NumberOfChannels; i++)
      {
        DrawCrossReset(i);
      }
    }

    /// <summary>
    /// After this runs, the next DrawCross on the channel erases the old arms to the control's
    /// BackColor, not to the path pixels that were under them.
    /// </summary>
    private void DrawCrossReset(int CrossChannelIndex)
    {
      for (int i = 1; i <= CrossLength; i++)
      {
        CrossColor[i-1, CrossChannelIndex].Xn = BackColor;
        CrossColor[i-1, CrossChannelIndex].Xp = BackColor;
        CrossColor[i-1, CrossChannelIndex].Yn = BackColor;
        CrossColor[i-1, CrossChannelIndex].Yp = BackColor;
      }
    }
    #endregion

    #region Change graphic view
    /// <summary>
    /// Switches the active channel and refreshes the settings derived from it: minDigit, bMill and
    /// b5D.
    /// </summary>
    public void SetChannelIndex(int index)
    {
      chIndex = index;

      // minDigit is ChIncrement + 1, with a floor of 4. For example, an increment of 2 gives 3,
      // which is raised to 4, and an increment of 5 gives 6. When ChIncrement is null, the
      // previous minDigit is kept and only the floor is applied.
      if (AlnoTo.Parameters.Params.ChIncrement != null)
        minDigit = AlnoTo.Parameters.Params.ChIncrement[chIndex] + 1;
      if (minDigit < 4)
        minDigit = 4;
      // bMill is true only for the Mill and MillTurn channel types, and false when no channel
      // table is loaded.
      if (AlnoTo.Parameters.Params.Channel != null)
        bMill = (AlnoTo.Parameters.Params.Channel[chIndex].Type == AlnoTo.Parameters.Params.FormTypeEnum.Mill || AlnoTo.Parameters.Params.Channel[chIndex].Type == AlnoTo.Parameters.Params.FormTypeEnum.MillTurn);
      else
        bMill = false;
      
      long prm3200Value = 0;
      TypeCode tc = TypeCode.Empty;
      // Reads machine parameter 3200 for this channel. A return value of zero or more counts as a
      // successful read, and then any non-zero value sets b5D. A failed read clears b5D.
      if (0 <= AlnoTo.Direct.Parameters.Params.GetInt64( 3200, (uint)chIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref prm3200Value, ref tc))
      {
        if (prm3200Value != 0)
          b5D = true;
        else
          b5D = false;
      }
      else
        b5D = false;
      
    }

    /// <summary>
    /// Loads angles, origin, scale and flags into Trans, then works out which view family the new
    /// angles match and records it in changeView. The families are tested in the order Iso, Car,
    /// XY, XZ, ZY, and the first match wins. When none matches, changeView is left as it was.
    /// </summary>
    internal void SetTrans(double dFi, double dTheta, double dTransOX, double dTransOY, double dTransScaling, bool bTrMx,
                           bool bTrMy, bool bTrCh, int iTrInt)
    {
      Trans.SetEventStartStop(true);
      Trans.Fi = dFi;
      Trans.Theta = dTheta;
      Trans.OX = dTransOX;
      Trans.OY = dTransOY;
      Trans.Scaling = dTransScaling;
      Trans.MirrorX = bTrMx;
      Trans.MirrorY = bTrMy;
      Trans.AxChange = bTrCh;

      // channelsChecked is given the raw int as a whole, and its bits are read elsewhere as
      // per-channel flags through the indexer.
      channelsChecked.IntNumber = iTrInt;
      if (GetThetaIso && GetFiIso)
      {
        changeView[0] = 0;
        // The Iso and Car families keep their previous sub-view when it lies in 1 to 4, and
        // otherwise fall back to 1. The mirror flags play no part for these families.
        if (changeView[1] < 1 || changeView[1] > 4)
          changeView[1] = 1;
      }
      else if (GetThetaCar && GetFiCar)
      {
        changeView[0] = 1;
        if (changeView[2] < 1 || changeView[2] > 4)
          changeView[2] = 1;
      }
      else if (GetThetaXY && GetFiXY)
      {
        changeView[0] = 2;
        // For a plane view, the three flags select a sub-view from 1 to 8: 1 none, 2 MirrorY, 3
        // both mirrors, 4 MirrorX, 5 AxChange, 6 MirrorX with AxChange, 7 MirrorY with AxChange, 8
        // all three. SetViewXY, SetViewXZ and SetViewYZ use the same table in reverse.
        if (Trans.MirrorX == false && Trans.MirrorY == false && Trans.AxChange)
          changeView[3] = 5;
        if (Trans.MirrorX && Trans.MirrorY == false && Trans.AxChange)
          changeView[3] = 6;
        if (Trans.MirrorX == false && Trans.MirrorY == false && Trans.AxChange == false)
          changeView[3] = 1;
        if (Trans.MirrorX == false && Trans.MirrorY && Trans.AxChange == false)
          changeView[3] = 2;
        if (Trans.MirrorX && Trans.MirrorY && Trans.AxChange == false)
          changeView[3] = 3;
        if (Trans.MirrorX && Trans.MirrorY == false && Trans.AxChange == false)
          changeView[3] = 4;
        if (Trans.MirrorX == false && Trans.MirrorY && Trans.AxChange)
          changeView[3] = 7;
        if (Trans.MirrorX && Trans.MirrorY && Trans.AxChange)
          changeView[3] = 8;
      }
      else if (GetThetaXZ && GetFiXZ)
      {
        changeView[0] = 3;
        if (Trans.MirrorX == false && Trans.MirrorY == false && Trans.AxChange)
          changeView[4] = 5;
        if (Trans.MirrorX && Trans.MirrorY == false && Trans.AxChange)
          changeView[4] = 6;
        if (Trans.MirrorX == false && Trans.MirrorY == false && Trans.AxChange == false)
          changeView[4] = 1;
        if (Trans.MirrorX == false && Trans.MirrorY && Trans.AxChange == false)
          changeView[4] = 2;
        if (Trans.MirrorX && Trans.MirrorY && Trans.AxChange == false)
          changeView[4] = 3;
        if (Trans.MirrorX && Trans.MirrorY == false && Trans.AxChange == false)
          changeView[4] = 4;
        if (Trans.MirrorX == false && Trans.MirrorY && Trans.AxChange)
          changeView[4] = 7;
        if (Trans.MirrorX && Trans.MirrorY && Trans.AxChange)
          changeView[4] = 8;
      }
      else if (GetThetaZY && GetFiZY)
      {
        changeView[0] = 4;
        if (Trans.MirrorX == false && Trans.MirrorY == false && Trans.AxChange)
          changeView[5] = 5;
        if (Trans.MirrorX && Trans.MirrorY == false && Trans.AxChange)
          changeView[5] = 6;
        if (Trans.MirrorX == false && Trans.MirrorY == false && Trans.AxChange == false)
          changeView[5] = 1;
        if (Trans.MirrorX == false && Trans.MirrorY && Trans.AxChange == false)
          changeView[5] = 2;
        if (Trans.MirrorX && Trans.MirrorY && Trans.AxChange == false)
          changeView[5] = 3;
        if (Trans.MirrorX && Trans.MirrorY == false && Trans.AxChange == false)
          changeView[5] = 4;
        if (Trans.MirrorX == false && Trans.MirrorY && Trans.AxChange)
          changeView[5] = 7;
        if (Trans.MirrorX && Trans.MirrorY && Trans.AxChange)
          changeView[5] = 8;
      }
      Trans.SetEventStartStop(false);
    }

    /// <summary>
    /// Takes a snapshot of the current view in CurrentPv, including control size, and writes it
    /// into the active channel's GraphicValueList row. It also returns eight strings: Fi, Theta,
    /// OX, OY, Scaling and the three flags.
    /// </summary>
    public string[] SetCurrentPV()
    {
      string[] s = new string[8];
      CurrentPv.PreviousFi = Trans.Fi;
      CurrentPv.PreviousTheta = Trans.Theta;
      CurrentPv.PreviousOX = Trans.OX;
      CurrentPv.PreviousOY = Trans.OY;
      CurrentPv.PreviousScaling = Trans.Scaling;
      CurrentPv.PreviousMirrorX = Trans.MirrorX;
      CurrentPv.PreviousMirrorY = Trans.MirrorY;
      CurrentPv.PreviousAxChange = Trans.AxChange;
      CurrentPv.PreviousWidth = Width;
      CurrentPv.PreviousHeight = Height;

      // The comma is replaced by a dot so that the text uses a dot decimal separator even under
      // cultures that format with a comma.
      s[0] = Trans.Fi.ToString().Replace(",", ".");
      s[1] = Trans.Theta.ToString().Replace(",", ".");
      s[2] = Trans.OX.ToString().Replace(",", ".");
      s[3] = Trans.OY.ToString().Replace(",", ".");
      s[4] = Trans.Scaling.ToString().Replace(",", ".");
      s[5] = Trans.MirrorX.ToString();
      s[6] = Trans.MirrorY.ToString();
      s[7] = Trans.AxChange.ToString();
      // Packs changeView into one decimal number, with changeView[0] as the most significant
      // digit. For example, {0,1,1,1,7,1} gives 11171, because the leading 0 drops out. Every
      // entry must be a single digit 0 to 9, or neighbouring digits would overlap.
      int changeViewCode = 0;
      int power = 0;
      for (int j = (changeView.Length - 1); j > -1; j--)
      {
        changeViewCode += changeView[j] * (int)Math.Pow(10, power);
        power++;
      }
      TelmeDor.Config.GraphicValueList[chIndex][0] = Trans.Fi;
      TelmeDor.Config.GraphicValueList[chIndex][1] = Trans.Theta;
      TelmeDor.Config.GraphicValueList[chIndex][2] = Trans.OX;
      TelmeDor.Config.GraphicValueList[chIndex][3] = Trans.OY;
      TelmeDor.Config.GraphicValueList[chIndex][4] = Trans.Scaling;
      TelmeDor.Config.GraphicValueList[chIndex][5] = Convert.ToDouble(Trans.MirrorX);
      TelmeDor.Config.GraphicValueList[chIndex][6] = Convert.ToDouble(Trans.MirrorY);
      TelmeDor.Config.GraphicValueList[chIndex][7] = Convert.ToDouble(Trans.AxChange);
      TelmeDor.Config.GraphicValueList[chIndex][8] = channelsChecked.IntNumber;
      TelmeDor.Config.GraphicValueList[chIndex][(int)VelretorGraphPosition.ClearView] = Convert.ToDouble(bSetAutoClear);
      TelmeDor.Config.GraphicValueList[chIndex][(int)VelretorGraphPosition.G40] = Convert.ToDouble(bSetG40);
      TelmeDor.Config.GraphicValueList[chIndex][(int)VelretorGraphPosition.G53] = Convert.ToDouble(bSetG53);
      TelmeDor.Config.GraphicValueList[chIndex][12] = changeViewCode;
      TelmeDor.Config.GraphicValueList[chIndex][(int)VelretorGraphPosition.Paralell] = Convert.ToDouble(bSetParallel);
      return s;
    }

    /// <summary>
    /// Restores the active channel's view from GraphicValueList, which is the reverse of
    /// SetCurrentPV. Any non-zero stored double reads back as true. SetViewAll runs last and
    /// decodes slot 12 into changeView.
    /// </summary>
    public void SetPV()
    {
      Trans.SetEventStartStop(true);
      Trans.Fi = TelmeDor.Config.GraphicValueList[chIndex][0];
      Trans.Theta = TelmeDor.Config.GraphicValueList[chIndex][1];
      Trans.OX = TelmeDor.Config.GraphicValueList[chIndex][2];
      Trans.OY = TelmeDor.Config.GraphicValueList[chIndex][3];
      Trans.Scaling = TelmeDor.Config.GraphicValueList[chIndex][4];
      Trans.MirrorX = Convert.ToBoolean(TelmeDor.Config.GraphicValueList[chIndex][5]);
      Trans.MirrorY = Convert.ToBoolean(TelmeDor.Config.GraphicValueList[chIndex][6]);
      Trans.AxChange = Convert.ToBoolean(TelmeDor.Config.GraphicValueList[chIndex][7]);
      Trans.SetEventStartStop(false);
      channelsChecked.IntNumber = Convert.ToInt32(TelmeDor.Config.GraphicValueList[chIndex][8]);
      bSetAutoClear = Convert.ToBoolean(TelmeDor.Config.GraphicValueList[chIndex][(int)VelretorGraphPosition.ClearView]);
      bSetG40 = Convert.ToBoolean(TelmeDor.Config.GraphicValueList[chIndex][(int)VelretorGraphPosition.G40]);
      bSetG53 = Convert.ToBoolean(TelmeDor.Config.GraphicValueList[chIndex][(int)VelretorGraphPosition.G53]);
      bSetParallel = Convert.ToBoolean(TelmeDor.Config.GraphicValueList[chIndex][(int)VelretorGraphPosition.Paralell]);
      bitsGraph.IntNumber= Convert.ToInt32(TelmeDor.Config.GraphicValueList[chIndex][14]);
      SetViewAll();
    }

    /// <summary>
    /// Chooses the drawing mode for AddNewPoint: true sets dots at each new point, false connects
    /// the points with lines.
    /// </summary>
    public void SetGraphLine(bool set)
    {
      bGraphLine = set;
    }

    internal void SetFkr(bool set)
    {
      bFKR = set;
    }

    /// <summary>
    /// Clears the transformation state and the draw counters so the path starts afresh. The next
    /// AddNewPoint will only set a dot. With needNC, the runtime graphic buffers are also emptied
    /// for the active channel and for every other checked channel marked in channelsReal. Without
    /// needNC, those other channels only get their Pointer reset.
    /// </summary>
    public void SetTransClear(bool needNC)
    {
      Trans.Clear(false);
      start = true;
      Pointer[chIndex] = 0;
      drawPointLineNr = 0;
      SetBuffers();
      if (needNC)
      {
        GraphReadFromRt.Clear(chIndex);

        AlnoTo.Direct.Channel.GraphicsLine.ClearGraphPuff(chIndex);
        for (int i = 0; i < TelmeDor.Config.NumberOfChannels; i++)
        {
          if (channelsChecked[i])
          {
            if ((i != chIndex) && (channelsReal[i]))
            {
              Pointer[i] = 0;
              GraphReadFromRt.Clear(i);
              AlnoTo.Direct.Channel.GraphicsLine.ClearGraphPuff(i);
            }
          }
        }
      }
      else
      {
        for (int i = 0; i < TelmeDor.Config.NumberOfChannels; i++)
        {
          if (channelsChecked[i])
          {
            if ((i != chIndex) && (channelsReal[i]))
            {
              Pointer[i] = 0;
            }
          }
        }
      }

      Invalidate();
    }
    #region Change view properties
    /// <summary>
    /// The Iso and Car theta tests allow a difference of 0.001, while the plane tests below compare
    /// exactly, because the SetView methods assign those plane angles as exact constants.
    /// </summary>
    public bool GetThetaIso
    {
      get { return Math.Abs(Trans.Theta - ThetaIso) < 0.001; }
    }

    public bool GetThetaCar
    {
      get { return Math.Abs(Trans.Theta - ThetaCar) < 0.001; }
    }
    public bool GetThetaXY
    {
      // ReSharper disable once CompareOfFloatsByEqualityOperator
      get { return Trans.Theta == 0; }
    }

    public bool GetThetaXZ
    {
      // ReSharper disable once CompareOfFloatsByEqualityOperator
      get { return Trans.Theta == 270; }
    }

    public bool GetThetaZY
    {
      // ReSharper disable once CompareOfFloatsByEqualityOperator
      get { return Trans.Theta == 270; }
    }

    public bool GetFiXY
    {
      // ReSharper disable once CompareOfFloatsByEqualityOperator
      get { return Trans.Fi == 0; }
    }

    public bool GetFiXZ
    {
      // ReSharper disable once CompareOfFloatsByEqualityOperator
      get { return Trans.Fi == FiXZ; }
    }

    public bool GetFiZY
    {
      // ReSharper disable once CompareOfFloatsByEqualityOperator
      get { return Trans.Fi == 270; }
    }

    /// <summary>
    /// Matches FiIso or any angle whose distance from FiIso is a multiple of 90. For example, FiIso
    /// + 180 gives 180 % 90 = 0 and matches. This covers the four Fi values that SetViewIso sets
    /// for sub-views 1 to 4.
    /// </summary>
    public bool GetFiIso
    {
      get { return (Trans.Fi == FiIso || Math.Abs(Trans.Fi - FiIso) % 90 < 0.001); }
    }

    public bool GetFiCar
    {
      get { return (Trans.Fi == FiCar || Math.Abs(Trans.Fi - FiCar) % 90 < 0.001); }
    }

    public bool GetMirrorX
    {
      get { return Trans.MirrorX; }
    }

    public bool GetMirrorY
    {
      get { return Trans.MirrorY; }
    }

    public bool GetAxChange
    {
      get { return Trans.AxChange; }
    }

    /// <summary>
    /// Encodes the current family and sub-view as one number: changeView[0] * CrossLength plus that
    /// family's sub-view entry, stored at index changeView[0] + 1. For example, with family 2 (XY)
    /// and changeView[3] = 5, the result is 2 * CrossLength + 5. Family 0 takes the fallback line,
    /// which reads changeView[1].
    /// </summary>
    public int GetView()
    {
      if (changeView[0] > 0 && changeView[0] + 1 < changeView.Length)
        return changeView[0] * CrossLength + changeView[changeView[0] + 1];
      return changeView[0] * CrossLength + changeView[1];
    }

    /// <summary>
    /// Plane 1 returns the XZ slot, plane 2 the YZ slot, and any other value the XY slot. These
    /// match the indices written by SetViewXZ, SetViewYZ and SetViewXY.
    /// </summary>
    public int GetViewXYZ(int plane)
    {
      if (plane == 1)
        return changeView[4];
      if (plane == 2)
        return changeView[5];
      return changeView[3];
    }

    public sbyte GetViewZoom()
    {
      return bZoomMoveSelect;
    }

    public bool GetGraphLine()
    {
      return bGraphLine;
    }

    public bool GetFkr()
    {
      return bFKR;
    }

    public void SetViewZoom(sbyte zoom)
    {
      bZoomMoveSelect = zoom;
    }

    public void SetViewSketch(bool sketch)
    {
      bSketch = sketch;
    }
    #endregion

    /// <summary>
    /// Each call shifts OX by the saved width, whatever the previous flag was: it subtracts the
    /// width when turning mirroring on and adds it when turning it off. OX returns to its start
    /// only when on and off calls alternate.
    /// </summary>
    public void SetMirrorX(bool MirrorXState)
    {
      double oldOX = Trans.OX;
      Trans.MirrorX = MirrorXState;
      if (MirrorXState)
        Trans.OX = oldOX - sizeSave.Width;
      else
        Trans.OX = oldOX + sizeSave.Width;
    }

    public void SetMirrorY(bool MirrorYState)
    {
      double oldOY = Trans.OY;
      Trans.MirrorY = MirrorYState;
      if (MirrorYState)
        Trans.OY = oldOY - sizeSave.Height;
      else
        Trans.OY = oldOY + sizeSave.Height;
    }

    /// <summary>
    /// Moves the origin diagonally by the width-minus-height difference. For example, with 800 x
    /// 600 the difference is 200, so turning the flag on gives OX - 200 and OY + 200, and turning
    /// it off undoes that. As with mirroring, calls must alternate.
    /// </summary>
    public void SetAxisChange(bool AxChangeState)
    {
      double sizeDifference = sizeSave.Width - sizeSave.Height;
      Trans.AxChange = AxChangeState;
      if (AxChangeState)
        Trans.SetOX_OY(Trans.OX - sizeDifference, Trans.OY + sizeDifference);
      else
        Trans.SetOX_OY(Trans.OX + sizeDifference, Trans.OY - sizeDifference);
    }

    /// <summary>
    /// Decodes slot 12 back into changeView, taking one digit per entry after left-padding to the
    /// array length. For example, 11171 becomes "011171" and then {0,1,1,1,7,1}. A zero value, or a
    /// family digit outside 0 to 4, restores the default {0,1,1,1,7,1}.
    /// </summary>
    public void SetViewAll()
    {
      if (TelmeDor.Config.GraphicValueList[chIndex][12] != 0)
      {
        string viewDigits = ((int)TelmeDor.Config.GraphicValueList[chIndex][12]).ToString().PadLeft(changeView.Length, '0');
        // ReSharper disable once ForCanBeConvertedToForeach
        for (int k = 0; k < changeView.Length; k++)
        {
          if (viewDigits.Length > k)
            changeView[k] = viewDigits[k] - 48;
        }
        if (changeView[0] < 0 || changeView[0] > 4)
          changeView = new[] { 0, 1, 1, 1, 7, 1 };
      }
      else
      {
        changeView = new[] { 0, 1, 1, 1, 7, 1 };
      }
    }

    public int GetIndexIso
    {
      get { return changeView[1]; }
    }

    public int GetIndexCar
    {
      get { return changeView[2]; }
    }

    /// <summary>
    /// Sets the isometric view. Sub-views 1 to 4 rotate Fi in steps of 90 from FiIso; for example,
    /// set 3 gives FiIso + 180. The Y mirror and the axis swap follow !bMill. Sub-view 9 is a fixed
    /// variant with Fi 225 and both flags on, whatever the channel type. Any other value only
    /// resets changeView to family 0 with sub-view 1 and leaves Trans unchanged.
    /// </summary>
    public void SetViewIso(int set)
    {
      changeView[0] = 0;
      changeView[1] = 1;
      drawPlane = 0;
      switch (set)
      {
        case 1:
          changeView[1] = set;
          Trans.SetEventStartStop(true);
          Trans.Theta = ThetaIso;
          Trans.Fi = FiIso + (set - 1) * 90;
          Trans.MirrorX = false;
          Trans.MirrorY = !bMill;
          Trans.AxChange = !bMill;
          Fit();
          Invalidate();
          break;
        case 2:
          changeView[1] = set;
          Trans.SetEventStartStop(true);
          Trans.Theta = ThetaIso;
          Trans.Fi = FiIso + (set - 1) * 90;
          Trans.MirrorX = false;
          Trans.MirrorY = !bMill;
          Trans.AxChange = !bMill;
          Fit();
          Invalidate();
          break;
        case 3:
          changeView[1] = set;
          Trans.SetEventStartStop(true);
          Trans.Theta = ThetaIso;
          Trans.Fi = FiIso + (set - 1) * 90;
          Trans.MirrorX = false;
          Trans.MirrorY = !bMill;
          Trans.AxChange = !bMill;
          Fit();
          Invalidate();
          break;
        case 4:
          changeView[1] = set;
          Trans.SetEventStartStop(true);
          Trans.Theta = ThetaIso;
          Trans.Fi = FiIso + (set - 1) * 90;
          Trans.MirrorX = false;
          Trans.MirrorY = !bMill;
          Trans.AxChange = !bMill;
          Fit();
          Invalidate();
          break;
        case 9:
          changeView[1] = set;
          Trans.SetEventStartStop(true);
          Trans.Theta = ThetaIso;
          Trans.Fi = 225;
          Trans.MirrorX = false;
          Trans.MirrorY = true;
          Trans.AxChange = true;
          Fit();
          Invalidate();
          break;
      }
    }

    /// <summary>
    /// Works like SetViewIso, using ThetaCar and FiCar, for sub-views 1 to 4. Other values reset
    /// changeView to family 1 with sub-view 1 and leave Trans unchanged.
    /// </summary>
    public void SetViewCar(int set)
    {
      changeView[0] = 1;
      changeView[2] = 1;
      drawPlane = 0;
      switch (set)
      {
        case 1:
          changeView[2] = set;
          Trans.SetEventStartStop(true);
          Trans.Theta = ThetaCar;
          Trans.Fi = FiCar + (set - 1) * 90;
          Trans.MirrorX = false;
          Trans.MirrorY = !bMill;
          Trans.AxChange = !bMill;
          Fit();
          Invalidate();
          break;
        case 2:
          changeView[2] = set;
          Trans.SetEventStartStop(true);
          Trans.Theta = ThetaCar;
          Trans.Fi = FiCar + (set - 1) * 90;
          Trans.MirrorX = false;
          Trans.MirrorY = !bMill;
          Trans.AxChange = !bMill;
          Fit();
          Invalidate();
          break;
        case 3:
          changeView[2] = set;
          Trans.SetEventStartStop(true);
          Trans.Theta = ThetaCar;
          Trans.Fi = FiCar + (set - 1) * 90;
          Trans.MirrorX = false;
          Trans.MirrorY = !bMill;
          Trans.AxChange = !bMill;
          Fit();
          Invalidate();
          break;
        case 4:
          changeView[2] = set;
          Trans.SetEventStartStop(true);
          Trans.Theta = ThetaCar;
          Trans.Fi = FiCar + (set - 1) * 90;
          Trans.MirrorX = false;
          Trans.MirrorY = !bMill;
          Trans.AxChange = !bMill;
          Fit();
          Invalidate();
          break;
      }
    }

    /// <summary>
    /// Sets the XY plane view (Theta 0, Fi 0) with the flag combination of the sub-view table in
    /// SetTrans. An out-of-range sub-view reuses the one stored in changeView[3], so Trans is
    /// always set.
    /// </summary>
    public void SetViewXY(int set)
    {
      if (set < 1 || set > 8)
        set = changeView[3];
      changeView[0] = 2;
      changeView[3] = set;
      drawPlane = (int)TelmeDor.TGrPlane.XY;
      switch (set)
      {
        case 1:
          Trans.SetEventStartStop(true);
          Trans.Theta = 0;
          Trans.Fi = 0;
          Trans.MirrorX = false;
          Trans.MirrorY = false;
          Trans.AxChange = false;
          Fit();
          Invalidate();
          break;
        case 2:
          Trans.SetEventStartStop(true);
          Trans.Theta = 0;
          Trans.Fi = 0;
          Trans.MirrorX = false;
          Trans.MirrorY = true;
          Trans.AxChange = false;
          Fit();
          Invalidate();
          break;
        case 3:
          Trans.SetEventStartStop(true);
          Trans.Theta = 0;
          Trans.Fi = 0;
          Trans.MirrorX = true;
          Trans.MirrorY = true;
          Trans.AxChange = false;
          Fit();
          Invalidate();
          break;
        case 4:
          Trans.SetEventStartStop(true);
          Trans.Theta = 0;
          Trans.Fi = 0;
          Trans.MirrorX = true;
          Trans.MirrorY = false;
          Trans.AxChange = false;
          Fit();
          Invalidate();
          break;
        case 5:
          Trans.SetEventStartStop(true);
          Trans.Theta = 0;
          Trans.Fi = 0;
          Trans.MirrorX = false;
          Trans.MirrorY = false;
          Trans.AxChange = true;
          Fit();
          Invalidate();
          break;
        case 6:
          Trans.SetEventStartStop(true);
          Trans.Theta = 0;
          Trans.Fi = 0;
          Trans.MirrorX = true;
          Trans.MirrorY = false;
          Trans.AxChange = true;
          Fit();
          Invalidate();
          break;
        case 7:
          Trans.SetEventStartStop(true);
          Trans.Theta = 0;
          Trans.Fi = 0;
          Trans.MirrorX = false;
          Trans.MirrorY = true;
          Trans.AxChange = true;
          Fit();
          Invalidate();
          break;
        case 8:
          Trans.SetEventStartStop(true);
          Trans.Theta = 0;
          Trans.Fi = 0;
          Trans.MirrorX = true;
          Trans.MirrorY = true;
          Trans.AxChange = true;
          Fit();
          Invalidate();
          break;
      }
    }

    /// <summary>
    /// Sets the YZ plane view with Theta 270 and Fi 270. The sub-view table is the same as for XY,
    /// and an out-of-range value reuses changeView[5].
    /// </summary>
    public void SetViewYZ(int set)
    {
      if (set < 1 || set > 8)
        set = changeView[5];
      changeView[0] = 4;
      changeView[5] = set;
      drawPlane = (int)TelmeDor.TGrPlane.YZ;
      switch (set)
      {
        case 1:
          Trans.SetEventStartStop(true);
          Trans.Theta = 270;
          Trans.Fi = 270;
          Trans.MirrorX = false;
          Trans.MirrorY = false;
          Trans.AxChange = false;
          Fit();
          Invalidate();
          break;
        case 2:
          Trans.SetEventStartStop(true);
          Trans.Theta = 270;
          Trans.Fi = 270;
          Trans.MirrorX = false;
          Trans.MirrorY = true;
          Trans.AxChange = false;
          Fit();
          Invalidate();
          break;
        case 3:
          Trans.SetEventStartStop(true);
          Trans.Theta = 270;
          Trans.Fi = 270;
          Trans.MirrorX = true;
          Trans.MirrorY = true;
          Trans.AxChange = false;
          Fit();
          Invalidate();
          break;
        case 4:
          Trans.SetEventStartStop(true);
          Trans.Theta = 270;
          Trans.Fi = 270;
          Trans.MirrorX = true;
          Trans.MirrorY = false;
          Trans.AxChange = false;
          Fit();
          Invalidate();
          break;
        case 5:
          Trans.SetEventStartStop(true);
          Trans.Theta = 270;
          Trans.Fi = 270;
          Trans.MirrorX = false;
          Trans.MirrorY = false;
          Trans.AxChange = true;
          Fit();
          Invalidate();
          break;
        case 6:
          Trans.SetEventStartStop(true);
          Trans.Theta = 270;
          Trans.Fi = 270;
          Trans.MirrorX = true;
          Trans.MirrorY = false;
          Trans.AxChange = true;
          Fit();
          Invalidate();
          break;
        case 7:
          Trans.SetEventStartStop(true);
          Trans.Theta = 270;
          Trans.Fi = 270;
          Trans.MirrorX = false;
          Trans.MirrorY = true;
          Trans.AxChange = true;
          Fit();
          Invalidate();
          break;
        case 8:
          Trans.SetEventStartStop(true);
          Trans.Theta = 270;
          Trans.Fi = 270;
          Trans.MirrorX = true;
          Trans.MirrorY = true;
          Trans.AxChange = true;
          Fit();
          Invalidate();
          break;
      }
    }

    /// <summary>
    /// Sets the XZ plane view with Theta 270 and Fi FiXZ. The cases appear out of order, but each
    /// number gives the same flag combination as in the XY table. An out-of-range value reuses
    /// changeView[4].
    /// </summary>
    public void SetViewXZ(int set)
    {
      if (set < 1 || set > 8)
        set = changeView[4];
      changeView[0] = 3;
      changeView[4] = set;
      drawPlane = (int)TelmeDor.TGrPlane.XZ;
      switch (set)
      {
        case 7:
          Trans.SetEventStartStop(true);
          Trans.Theta = 270;
          Trans.Fi = FiXZ;
          Trans.MirrorX = false;
          Trans.MirrorY = true;
          Trans.AxChange = true;
          Fit();
          Invalidate();
          break;
        case 5:
          Trans.SetEventStartStop(true);
          Trans.Theta = 270;
          Trans.Fi = FiXZ;
          Trans.MirrorX = false;
          Trans.MirrorY = false;
          Trans.AxChange = true;
          Fit();
          Invalidate();
          break;
        case 3:
          Trans.SetEventStartStop(true);
          Trans.Theta = 270;
          Trans.Fi = FiXZ;
          Trans.MirrorX = true;
          Trans.MirrorY = true;
          Trans.AxChange = false;
          Fit();
          Invalidate();
          break;
        case 2:
          Trans.SetEventStartStop(true);
          Trans.Theta = 270;
          Trans.Fi = FiXZ;
          Trans.MirrorX = false;
          Trans.MirrorY = true;
          Trans.AxChange = false;
          Fit();
          Invalidate();
          break;
        case 4:
          Trans.SetEventStartStop(true);
          Trans.Theta = 270;
          Trans.Fi = FiXZ;
          Trans.MirrorX = true;
          Trans.MirrorY = false;
          Trans.AxChange = false;
          Fit();
          Invalidate();
          break;
        case 1:
          Trans.SetEventStartStop(true);
          Trans.Theta = 270;
          Trans.Fi = FiXZ;
          Trans.MirrorX = false;
          Trans.MirrorY = false;
          Trans.AxChange = false;
          Fit();
          Invalidate();
          break;
        case 6:
          Trans.SetEventStartStop(true);
          Trans.Theta = 270;
          Trans.Fi = FiXZ;
          Trans.MirrorX = true;
          Trans.MirrorY = false;
          Trans.AxChange = true;
          Fit();
          Invalidate();
          break;
        case 8:
          Trans.SetEventStartStop(true);
          Trans.Theta = 270;
          Trans.Fi = FiXZ;
          Trans.MirrorX = true;
          Trans.MirrorY = true;
          Trans.AxChange = true;
          Fit();
          Invalidate();
          break;
      }
    }
    #endregion

    #region Change view with mouse
    /// <summary>
    /// Places the zoom rectangle at the control's centre, with half-sizes of a quarter of the saved
    /// size, using integer division. For example, 800 x 600 gives centre (400, 300) and half-sizes
    /// 200 and 150.
    /// </summary>
    public void ZoomWin()
    {
      ZW.Xdis = sizeSave.Width / 4;
      ZW.Xcen = sizeSave.Width / 2;
      ZW.Ydis = sizeSave.Height / 4;
      ZW.Ycen = sizeSave.Height / 2;
      Rectangle();
    }

    public void ZoomWinClear()
    {
      ClearRectangle();
    }

    /// <summary>
    /// Each move shifts the rectangle centre by 5 pixels and is ignored when the centre would leave
    /// 0 to width - 1, or 0 to height - 1 for the vertical moves. The rectangle's edges are not
    /// limited, only its centre.
    /// </summary>
    public void ZoomWinLeft()
    {
      if (ZW.Xcen - 5 >= 0)
      {
        ZW.Xcen -= 5;
        Rectangle();
      }
    }

    public void ZoomWinRight()
    {
      if (ZW.Xcen + 5 < sizeSave.Width)
      {
        ZW.Xcen += 5;
        Rectangle();
      }
    }

    public void ZoomWinUp()
    {
      if (ZW.Ycen - 5 >= 0)
      {
        ZW.Ycen -= 5;
        Rectangle();
      }
    }

    public void ZoomWinDown()
    {
      if (ZW.Ycen + 5 < sizeSave.Height)
      {
        ZW.Ycen += 5;
        Rectangle();
      }
    }
    #endregion
  }
}
