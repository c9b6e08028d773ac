/*
 * Runs the graph window's background drawing loop and the helpers it uses. RedrawThread loops
 * while killed is true. For each used, checked channel it reads vectors from GraphReadFromRt
 * starting at graphControl.Pointer, classifies and colours each one, and passes it, together with
 * the previous point of its kind, to AddNewPoint on the main and split views; command codes 2902
 * and 2905 load the stock model instead. After a pass it draws through Invoke on the UI thread,
 * then blocks on RefreshAllEvent until RedrawAllTimer_Tick signals it, unless a batch was cut
 * short. GetActWPvalue sums work offsets per axis, and RefreshLimit copies limits to the split
 * views.
 */
using Channel = AlnoTo.Channel;
using Measure = AlnoTo.Measure;
using Direct = AlnoTo.Direct;
using Parameters = AlnoTo.Parameters;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;
using AlnoTo;
using System.Drawing.Text;
using Control = System.Windows.Forms.Control;
using ControlEventHandler = System.Windows.Forms.ControlEventHandler;

namespace PelnoZo
{
  public partial class FGrap : CalraDor.TouchForm
  {
    /// <summary>
    /// Loads the channel's graph settings from Config.GraphicValueList into menu checks and flags.
    /// Index 14 is a packed integer whose bits 4 and 5 drive misubIntErr and misubUnwrap. In split
    /// mode the main view is switched to iso after graphControl.SetPV.
    /// </summary>
    private void SetPV()
    {
      graphControl.SetPV();
      if (bSplit)
        graphControl.SetViewIso(1);
      migraphAutoClear.Checked = Convert.ToBoolean(Config.GraphicValueList[ChannelIndex][(int)VelretorGraphPosition.ClearView]);
      migraphG40.Checked = Convert.ToBoolean(Config.GraphicValueList[ChannelIndex][(int)VelretorGraphPosition.G40]);
      migraphG53.Checked = Convert.ToBoolean(Config.GraphicValueList[ChannelIndex][(int)VelretorGraphPosition.G53]);
      bShowParallel = Convert.ToBoolean(Config.GraphicValueList[ChannelIndex][(int)VelretorGraphPosition.Paralell]);
      bitsGraphState.IntNumber = Convert.ToInt32(Config.GraphicValueList[ChannelIndex][14]);
      misubIntErr.Checked = bitsGraphState[4];
      misubUnwrap.Checked = bitsGraphState[5];
      migraphParallelEnabled.Checked = bShowParallel;
    }
    


    /// <summary>
    /// A false return from graphControl means no stored view, and the user gets a message; RedoView
    /// works the same way.
    /// </summary>
    private void UndoView()
    {
      if (graphControl.UndoView() == false)
        VELRETORMessageBox.Show(this, "No undo value");
    }

    private void RedoView()
    {
      if (graphControl.RedoView() == false)
        VELRETORMessageBox.Show(this, "No redo value");
    }


    /// <summary>
    /// Passes the FKR menu state to every view before rebuilding that view's buffers: the main view
    /// first, then the three split views in split mode.
    /// </summary>
    private void SetBuffers()
    {
      graphControl.SetFkr(migraphviewFKR.Checked);
      graphControl.SetBuffers();

      if (bSplit)
      {
        for (var i = 0; i < graphSplit.Length; i++)
        {
          graphSplit[i].SetFkr(migraphviewFKR.Checked);
          graphSplit[i].SetBuffers();
        }
      }
    }


    /// <summary>
    /// Each pass walks every used, checked channel. Per channel it resumes at
    /// graphControl.Pointer[id] and stops at the end of the data, after more than
    /// refreshNumberOfItems drawn vectors, or when stopPainting is set. The thread exits when
    /// killed turns false or an exception occurs, and it clears ThRedraw on the way out.
    /// </summary>
    public void RedrawThread()
    {
      try
      {
        Direct.Channel.GraphicsLine.CGraphVector pVct;

        GraphicTestVector lastVect = null;

        int Createdcnt = 0;
        int percet = 0;

        bool needRepaint = false;
        bool msgV;

        bool InvalidDraw = false;
        uint nr = 0;
        // Remembers per channel whether the previous vector was in test mode, so that a switch can
        // break the line.
        bool[] testmode = new bool[Direct.Config.NumberOfChannels];

        bool graphData_NumberOfAllVectors_0;

        bool testm;
        bool isCom;
        bool isPos;
        bool noEmpty;
        bool firstScope;

        // killed is true while the thread should run. OnClosed, OnHandleDestroyed and the
        // DisposedForm check below set it to false.
        while (killed)
        {
          nr = 0;
          needRepaint = false;
          for (int id = 0; id < Direct.Config.NumberOfChannels; id++)
          {
            if (!Parameters.Params.ArrayChannelsUsed[id])
              continue;
            
            if (!graphControl.ChannelsChecked[id])
              continue;
            
            // graphData supplies the loop bound, while each item is read through a fresh
            // GetGraphData call.
            var graphData = GraphReadFromRt.GetGraphData(id);

            Createdcnt = 0;

            // Pointer 0 means this pass draws the channel from its first vector. The counters are
            // reset, and the two flags let the first com vector and the first non-com vector each
            // seed their own last-point slot.
            graphData_NumberOfAllVectors_0 = (graphControl.Pointer[id] == 0);
            firstScope = graphData_NumberOfAllVectors_0;
            if (graphData_NumberOfAllVectors_0)
            {
              graphControl.NrWorkChanged[id] = 0;
              graphControl.NrLostPointCount[id] = 0;
            }

            nr = graphControl.Pointer[id];
            // nr outlives this loop and becomes the new Pointer for the channel.
            for (; nr < graphData.NumberOfAllVectors; nr++)
            {
              // A disposed form ends the thread from inside the batch.
              if (DisposedForm)
                killed = false;
              if (killed == false)
                break;
              // getListItem may return no value. The item is then skipped, and lastValid records
              // the gap for the next vector.
              Direct.Channel.GraphicsLine.CGraphVector? pVovn = GraphReadFromRt.GetGraphData(id).getListItem(nr, true);
              if (pVovn.HasValue)
              {
                pVct = pVovn.Value;
                // Non-command codes are drawn. Command codes fall to the else branch, which
                // handles stock setup.
                if (!pVct.Code.IsCommandCode)
                {
                  msgV = false;

                  Color color_P3 = Color.Empty;
                  // In scope mode the code's own flag separates com data from position data.
                  // Otherwise G-codes 100 to 199 count as com and 200 to 299 as pos, and codes
                  // below 70 are drawn whatever the scope options (noEmpty).
                  if (pVct.Code.IsScopeMode)
                  {
                    isCom = pVct.Code.IsScopeModeCom;
                    isPos = !pVct.Code.IsScopeModeCom;
                    noEmpty = false;
                  }
                  else
                  {
                    isCom = pVct.Code.Gcode > 99 && pVct.Code.Gcode < 200;
                    noEmpty = pVct.Code.Gcode < 70;
                    isPos = pVct.Code.Gcode > 199 && pVct.Code.Gcode < 300;
                  }
                  // The test-mode flag on the code wins. Otherwise G54 is never test mode, and
                  // codes 40 to 69 are.
                  if (pVct.Code.IsTestMode)
                  {
                    testm = true;
                  }
                  else if (pVct.Code.Gcode == 54)
                  {
                    testm = false;
                  }
                  else
                  {
                    testm = pVct.Code.Gcode >= 40 && pVct.Code.Gcode < 70;
                  }

                  // G54 to G59 break the line (msgV) and are counted in NrWorkChanged.
                  if (pVct.Code.Gcode < 60 && pVct.Code.Gcode >= 54)
                  {
                    msgV = true;
                    graphControl.NrWorkChanged[id]++;
                  }

                  // Counter gap check. With lastReadID 10 and Counter 13, 11 < 13, so vectors were
                  // missed: the line is broken and NrLostPointCount rises, unless the vector
                  // already breaks the line or debug test mode is on. The first vector of a fresh
                  // channel pass is exempt.
                  if (!firstScope && lastReadID[id] + 1 < pVct.Counter)
                  {
                    if (!msgV && !Config.Debug.DebugTest)
                    {
                      msgV = true;
                      graphControl.NrLostPointCount[id]++;
                    }
                    Config.Debug.Write("Fgrap NrLostPointCount " + pVct.Counter + " last:" + lastReadID[id]);
                  }
                  lastReadID[id] = pVct.Counter;

                  // Colour mode. Com codes get gray, goldenrod or black. All other codes take the
                  // tool's colour from DxfConverter.ColorList by tool number modulo list length;
                  // for example, tool 7 with 5 colours uses index 2. Yellow is drawn as gold.
                  if (migraphColor.Checked)
                  {
                    if (pVct.Code.Gcode > 99 && pVct.Code.Gcode < 200)
                    {
                      isCom = true;
                      if (pVct.Code.Gcode == 100 || pVct.Code.Gcode == 105)
                        color_P3 = Color.DarkGray;
                      else if (pVct.Code.Gcode == 133)
                        color_P3 = Color.DarkGoldenrod;
                      else
                        color_P3 = Color.Black;
                    }
                    else
                    {
                      int colLines = pVct.Tool%DxfConverter.ColorList.Length;
                      color_P3 = DxfConverter.ColorList[colLines];
                      if (color_P3 == Color.Yellow)
                        color_P3 = Color.Gold;
                    }
                  }
                  else
                  {
                    // Standard palette by G-code band. 33 uses the thread colour, and 60 to 69 use
                    // the test colours, with 60 and 65 as rapid. 40 to 99 give gray for 40 and 45
                    // and black for the rest, and 100 to 199 follow the com colours above. From
                    // 200 up, codes 200, 205, 210 and 215 are dark blue, 233 is dark cyan and the
                    // rest blue. Below 40, codes 0 and 5 use the rapid colour and the rest the
                    // normal colour.
                    if (pVct.Code.Gcode == 33)
                      color_P3 = Display.ColorGraphThread;
                    else if (pVct.Code.Gcode > 39)
                    {
                      if (pVct.Code.Gcode < 70 && pVct.Code.Gcode >= 60)
                      {
                        if (pVct.Code.Gcode == 60 || pVct.Code.Gcode == 65)
                          color_P3 = colorTestG0;
                        else
                          color_P3 = colorTestG1;
                      }
                      else if (pVct.Code.Gcode < 100)
                      {
                        if (pVct.Code.Gcode == 40 || pVct.Code.Gcode == 45)
                          color_P3 = Color.DarkGray;
                        else
                          color_P3 = Color.Black;
                      }
                      else if (pVct.Code.Gcode < 200)
                      {
                        isCom = true;
                        if (pVct.Code.Gcode == 100 || pVct.Code.Gcode == 105)
                          color_P3 = Color.DarkGray;
                        else if (pVct.Code.Gcode == 133)
                          color_P3 = Color.DarkGoldenrod;
                        else
                          color_P3 = Color.Black;
                      }
                      else if (pVct.Code.Gcode == 200 || pVct.Code.Gcode == 210 || pVct.Code.Gcode == 205 || pVct.Code.Gcode == 215)
                        color_P3 = Color.DarkBlue;
                      else if (pVct.Code.Gcode == 233)
                        color_P3 = Color.DarkCyan;
                      else
                        color_P3 = Color.Blue;
                    }
                    else if (pVct.Code.Gcode == 0 || pVct.Code.Gcode == 5)
                      color_P3 = Display.ColorGraphRapid;
                    else
                      color_P3 = Display.ColorGraphNorm;
                    // Test-mode vectors override the band colour. Error mode gives violet red, and
                    // G40 mode, checked afterwards, gives gray for codes divisible by 5 and black
                    // for the others.
                    if (pVct.Code.IsTestMode)
                    {
                      if (pVct.Code.IsErrMode)
                        color_P3 = Color.MediumVioletRed;
                      if (pVct.Code.IsG40Mode)
                      {
                        if (pVct.Code.Gcode%5 == 0)
                          color_P3 = Color.DarkGray;
                        else
                          color_P3 = Color.Black;
                      }
                    }
                  }

                  GraphicTestVector lastActual = new GraphicTestVector(pVct.X, pVct.Y, pVct.Z, color_P3, pVct.Counter);


                  // A line break stores the current point as the previous point of its kind. The
                  // pair passed to AddNewPoint below then starts and ends at this point instead of
                  // joining the earlier one.
                  if (msgV)
                  {
                    if (isCom)
                    {
                      lastVectorCom[id] = lastActual;
                    }
                    else
                    {
                      lastVector[id] = lastActual;
                    }
                  }


                  /////////////////////                                  WPACT               
                  if (graphControl.StockWPindex > -1)
                  {
                    if (graphControl.StockWPindex != pVct.Offset && graphControl.ActWPindex != pVct.Offset)
                    {
                      double wpX = 0.0, wpY = 0.0, wpZ = 0.0;
                      if (GetActWPvalue(id, pVct.Offset, ref wpX, ref wpY, ref wpZ))
                      {
                        graphControl.ActWPindex = pVct.Offset;
                        graphControl.ActWPX = -wpX;
                        graphControl.ActWPY = -wpY;
                        graphControl.ActWPZ = -wpZ;
                        if (bSplit)
                        {
                          for (var i = 0; i < graphSplit.Length; i++)
                          {
                            if (killed)
                            {
                              if (graphSplit[i] != null)
                              {
                                graphSplit[i].ActWPindex = graphControl.ActWPindex;
                                graphSplit[i].ActWPX = graphControl.ActWPX;
                                graphSplit[i].ActWPY = graphControl.ActWPY;
                                graphSplit[i].ActWPZ = graphControl.ActWPZ;
                              }
                            }
                          }
                        }

                        if (!migraphG53.Checked && !bNeedScopePos && !bNeedScopeCom)
                          graphControl.CalcLimitStock(false);
                      }
                    }
                  }

                  ////////////////////

                  if (graphData_NumberOfAllVectors_0 & isCom)
                  {
                    graphData_NumberOfAllVectors_0 = false;
                    lastVectorCom[id] = lastActual;
                  }
                  if (firstScope & !isCom)
                  {
                    firstScope = false;
                    lastVector[id] = lastActual;
                  }
                  // Entering or leaving test mode breaks the line, except on G30 and G33, which
                  // leave testmode unchanged.
                  if (testm != testmode[id])
                  {
                    if (pVct.Code.Gcode != 30 && pVct.Code.Gcode != 33)
                    {
                      testmode[id] = testm;
                      if (isCom)
                      {
                        lastVectorCom[id] = lastActual;
                      }
                      else
                      {
                        lastVector[id] = lastActual;
                      }
                    }
                  }
                  if (isCom)
                    lastVect = lastVectorCom[id];
                  else
                    lastVect = lastVector[id];


                  double difmax2 = Math.Sqrt((pVct.X - lastVect.X) * (pVct.X - lastVect.X) +
                      (pVct.Y - lastVect.Y) * (pVct.Y - lastVect.Y) + 
                      (pVct.Z - lastVect.Z) * (pVct.Z - lastVect.Z));
                  // If the previous list item had no value, the line is broken here.
                  if (!lastValid[id])
                  {
                    if (isCom)
                    {
                      lastVectorCom[id] = lastActual;
                    }
                    else
                    {
                      lastVector[id] = lastActual;
                    }
                  }
                  if (isCom)
                    lastVect = lastVectorCom[id];
                  else
                    lastVect = lastVector[id];
                  // The point is drawn when the code is below 70 or the matching scope option is
                  // on. Each AddNewPoint call is skipped once killed turns false, so a closing
                  // form stops feeding the views part way through a vector.
                  if (noEmpty ||
                    ((bNeedScopeCom & isCom) || (bNeedScopePos & isPos)))
                  {
                    if (killed)
                      graphControl.AddNewPoint(lastActual, lastVect, id, pVct.Code.Gcode);
                    if (bSplit)
                    {
                      if (killed)
                      {
                        if (graphSplit[0] != null)
                          graphSplit[0].AddNewPoint(lastActual, lastVect, id, pVct.Code.Gcode);
                      }
                      if (killed)
                      {
                        if (graphSplit[1] != null)
                          graphSplit[1].AddNewPoint(lastActual, lastVect, id, pVct.Code.Gcode);
                      }
                      if (killed)
                      {
                        if (graphSplit[2] != null)
                          graphSplit[2].AddNewPoint(lastActual, lastVect, id, pVct.Code.Gcode);
                      }
                    }
                  }
                  // The current point becomes the previous point of its kind for the next vector.
                  if (isCom)
                  {
                    lastVectorCom[id] = lastActual;
                  }
                  else
                  {
                    lastVector[id] = lastActual;
                  }
                  // A work-offset change on the channel shown in this window refreshes the limit
                  // display.
                  if ((pVct.Offset != lastOffsetVal) && id == ChannelIndex)
                  {
                    lastOffsetVal = pVct.Offset;
                    RefreshLimit(id, (!migraphG53.Checked && !bNeedScopePos && !bNeedScopeCom && migraphLimitShow.Checked && true));
                  }

                  // Batch limit: after more than refreshNumberOfItems vectors the channel stops so
                  // the views can be drawn. nr++ moves the resume index past this vector, because
                  // break skips the loop's own increment. A stopPainting break leaves nr on this
                  // vector. Either break also skips the progress update below for this vector.
                  Createdcnt++;
                  if (stopPainting)
                    break;
                  if (Createdcnt > refreshNumberOfItems)
                  {
                    InvalidDraw = true;
                    nr++;
                    break;
                  }
                }
                else
                {
                  // Command vectors advance lastReadID, so they are not counted as gaps.
                  lastReadID[id] = pVct.Counter;

                  // Codes 2902 and 2905 carry a stock definition. The channel's tool and work
                  // struct and its work offset are fetched, and the stock geometry is written to
                  // the views. Any failure inside this block is swallowed.
                  if (pVct.Code.Gcode == 2902 || pVct.Code.Gcode == 2905)
                  {
                    try
                    {
                      Direct.Channel.GraphicsSolid.sToolAndWorkStruct TandWS = new Direct.Channel.GraphicsSolid.sToolAndWorkStruct();
                      double wpX = 0.0, wpY = 0.0, wpZ = 0.0;
                      int teCHn = id;
                      GetActWPvalue(teCHn, pVct.Offset, ref wpX, ref wpY, ref wpZ);
                      if (Direct.Channel.GraphicsSolid.GetToolAndWorkStruct(teCHn, ref TandWS) == 1)
                      {
                        graphControl.StockWPindex = pVct.Offset;
                        graphControl.ActWPindex = graphControl.StockWPindex;
                        // BType 0 is a box. Without an explicit maximum, an axis is centred on
                        // zero with Xbmin as its length: Xbmin 100 gives Xmax 50 and Xmin -50.
                        // With a nonzero, non-NaN Xbmax, the two values are ordered into min and
                        // max.
                        if (TandWS.BType == 0)
                        {
                          bool set4 = false;
                          bool set5 = false;
                          graphControl.StockDir = -1;
                          graphControl.StockWPX = -wpX;
                          graphControl.StockWPY = -wpY;
                          graphControl.StockWPZ = -wpZ;
                          graphControl.ActWPX = wpX;
                          graphControl.ActWPY = wpY;
                          graphControl.ActWPZ = wpZ;
                          graphControl.StockWPI = TandWS.WorkOriginX;
                          graphControl.StockWPJ = TandWS.WorkOriginY;
                          graphControl.StockWPK = TandWS.WorkOriginZ;
                          graphControl.StockXmax = TandWS.Xbmin / 2F;
                          graphControl.StockXmin = graphControl.StockXmax - TandWS.Xbmin;
                          if (TandWS.Xbmax != 0 && !Single.IsNaN(TandWS.Xbmax))
                          {

                            set4 = true;
                            if (TandWS.Xbmax > TandWS.Xbmin)
                            {
                              graphControl.StockXmax = TandWS.Xbmax;
                              graphControl.StockXmin = TandWS.Xbmin;
                            }
                            else
                            {
                              graphControl.StockXmax = TandWS.Xbmin;
                              graphControl.StockXmin = TandWS.Xbmax;
                            }
                            double nskWorks = -(graphControl.StockXmin + graphControl.StockXmax) / 2;
                            if (nskWorks != graphControl.StockWPI)
                            {
                              graphControl.StockWPI = nskWorks;
                            }
                            graphControl.StockWPI = 0.0;
                          }
                          // Y follows the same rule as X, with Ybmin and Ybmax.
                          graphControl.StockYmax = TandWS.Ybmin / 2F;
                          graphControl.StockYmin = graphControl.StockYmax - TandWS.Ybmin;
                          if (TandWS.Ybmax != 0 && !Single.IsNaN(TandWS.Ybmax))
                          {
                            set5 = true;
                            if (TandWS.Ybmax > TandWS.Ybmin)
                            {
                              graphControl.StockYmax = TandWS.Ybmax;
                              graphControl.StockYmin = TandWS.Ybmin;
                            }
                            else
                            {
                              graphControl.StockYmax = TandWS.Ybmin;
                              graphControl.StockYmin = TandWS.Ybmax;
                            }
                            double nskWorks = -(graphControl.StockYmin + graphControl.StockYmax) / 2;
                            if (nskWorks != graphControl.StockWPJ)
                            {
                              graphControl.StockWPJ = nskWorks;
                            }
                            graphControl.StockWPJ = 0.0;
                          }
                          // Z is ordered like X only when both X and Y had explicit maxima.
                          // Otherwise, when Zbmax is 0 and not above Zbmin, Zbmin is a depth below
                          // zero: Zbmin 30 gives 0 down to -30. In the remaining cases the values
                          // are swapped or used as given, so that max is the larger.
                          if (set4 && set5)
                          {
                            if (TandWS.Zbmax > TandWS.Zbmin)
                            {
                              graphControl.StockZmax = TandWS.Zbmax;
                              graphControl.StockZmin = TandWS.Zbmin;
                            }
                            else
                            {
                              graphControl.StockZmax = TandWS.Zbmin;
                              graphControl.StockZmin = TandWS.Zbmax;
                            }
                            double nskWorks = -graphControl.StockZmax;
                            if (nskWorks != graphControl.StockWPK)
                            {
                              graphControl.StockWPK = nskWorks;
                            }
                            graphControl.StockWPK = 0.0;
                          }
                          else if (TandWS.Zbmax <= TandWS.Zbmin)
                          {
                            if (TandWS.Zbmax == 0)
                            {
                              graphControl.StockZmax = TandWS.Zbmax;
                              graphControl.StockZmin = graphControl.StockZmax - TandWS.Zbmin;
                            }
                            else
                            {
                              graphControl.StockZmax = TandWS.Zbmin;
                              graphControl.StockZmin = TandWS.Zbmax;
                            }
                          }
                          else
                          {
                            graphControl.StockZmax = TandWS.Zbmax;
                            graphControl.StockZmin = TandWS.Zbmin;
                          }
                          // Limits are recomputed, but the view is repainted only when the stock
                          // is shown.
                          graphControl.CalcLimitStock(false);
                          if (graphControl.StockShow)
                            graphControl.Invalidate();
                        }
                        else if (TandWS.BType == 1)
                        {
                          graphControl.StockDir = 0;
                          graphControl.StockWPI = TandWS.WorkOriginX;
                          graphControl.StockWPJ = TandWS.WorkOriginY;
                          graphControl.StockWPK = TandWS.WorkOriginZ;
                          graphControl.StockWPX = -wpX;
                          graphControl.StockWPY = -wpY;
                          graphControl.StockWPZ = -wpZ;
                          graphControl.ActWPX = wpX;
                          graphControl.ActWPY = wpY;
                          graphControl.ActWPZ = wpZ;
                          graphControl.StockDmin = TandWS.R;
                          if (TandWS.Xbmin != 0)
                          {
                            graphControl.StockDir = 2;
                            graphControl.StockZmin = -TandWS.Depth / 2;
                            graphControl.StockZmax = TandWS.Depth / 2;
                            graphControl.StockYmin = -TandWS.Depth / 2;
                            graphControl.StockYmax = TandWS.Depth / 2;
                            if (TandWS.Xbmin < 0)
                            {
                              TandWS.Height *= -1;
                            }
                            graphControl.StockXmin = -TandWS.Height;
                            graphControl.StockXmax = 0;
                            if (graphControl.StockXmin > graphControl.StockXmax)
                            {
                              var temp4 = graphControl.StockXmax;
                              graphControl.StockXmax = graphControl.StockXmin;
                              graphControl.StockXmin = temp4;
                            }
                          }
                          else if (TandWS.Ybmin != 0)
                          {
                            graphControl.StockDir = 1;
                            if (TandWS.Ybmin < 0)
                            {
                              TandWS.Height *= -1;
                            }
                            graphControl.StockXmin = -TandWS.Depth / 2;
                            graphControl.StockXmax = TandWS.Depth / 2;
                            graphControl.StockZmin = -TandWS.Depth / 2;
                            graphControl.StockZmax = TandWS.Depth / 2;
                            graphControl.StockYmin = -TandWS.Height;
                            graphControl.StockYmax = 0;
                            if (graphControl.StockYmin > graphControl.StockYmax)
                            {
                              var temp4 = graphControl.StockYmax;
                              graphControl.StockYmax = graphControl.StockYmin;
                              graphControl.StockYmin = temp4;
                            }
                          }
                          else
                          {
                            if (TandWS.Zbmin < 0)
                            {
                              TandWS.Height *= -1;
                            }
                            graphControl.StockXmin = -TandWS.Depth / 2;
                            graphControl.StockXmax = TandWS.Depth / 2;
                            graphControl.StockYmin = -TandWS.Depth / 2;
                            graphControl.StockYmax = TandWS.Depth / 2;
                            graphControl.StockZmin = -TandWS.Height;
                            graphControl.StockZmax = 0;
                            if (graphControl.StockZmin > graphControl.StockZmax)
                            {
                              var temp4 = graphControl.StockZmax;
                              graphControl.StockZmax = graphControl.StockZmin;
                              graphControl.StockZmin = temp4;
                            }
                          }
                          graphControl.CalcLimitStock(false);
                          if (graphControl.StockShow)
                            graphControl.Invalidate();
                        }
                        // For BType 3 with D other than 1, the offsets are set and GraphStockOpen
                        // reads TandWS.STLFileName.
                        if (TandWS.BType == 3)
                        {
                          if (TandWS.D == 1)
                          {
                            // the stock file was not readed on client side
                          }
                          else
                          {
                            // must read
                            string nameFile = TandWS.STLFileName;
                            graphControl.StockWPI = TandWS.WorkOriginX;
                            graphControl.StockWPJ = TandWS.WorkOriginY;
                            graphControl.StockWPK = TandWS.WorkOriginZ;
                            graphControl.StockWPX = -wpX;
                            graphControl.StockWPY = -wpY;
                            graphControl.StockWPZ = -wpZ;
                            graphControl.ActWPX = wpX;
                            graphControl.ActWPY = wpY;
                            graphControl.ActWPZ = wpZ;

                            GraphStockOpen(nameFile, false);
                          }

                        }
                        // Each split view receives a full copy of the stock and work-offset fields
                        // and recomputes its own limits.
                        if (bSplit)
                        {
                          for (var i = 0; i < graphSplit.Length; i++)
                          {
                            graphSplit[i].StockShow = graphControl.StockShow;
                            graphSplit[i].StockDir = graphControl.StockDir;
                            graphSplit[i].StockWPindex = graphControl.StockWPindex;
                            graphSplit[i].StockWPX = graphControl.StockWPX;
                            graphSplit[i].StockWPY = graphControl.StockWPY;
                            graphSplit[i].StockWPZ = graphControl.StockWPZ;
                            graphSplit[i].StockXmax = graphControl.StockXmax;
                            graphSplit[i].StockXmin = graphControl.StockXmin;
                            graphSplit[i].StockYmax = graphControl.StockYmax;
                            graphSplit[i].StockYmin = graphControl.StockYmin;
                            graphSplit[i].StockZmax = graphControl.StockZmax;
                            graphSplit[i].StockZmin = graphControl.StockZmin;
                            graphSplit[i].StockDmin = graphControl.StockDmin;
                            graphSplit[i].ActWPindex = graphControl.ActWPindex;
                            graphSplit[i].ActWPX = graphControl.ActWPX;
                            graphSplit[i].ActWPY = graphControl.ActWPY;
                            graphSplit[i].ActWPZ = graphControl.ActWPZ;
                            graphSplit[i].StockWPI = graphControl.StockWPI;
                            graphSplit[i].StockWPJ = graphControl.StockWPJ;
                            graphSplit[i].StockWPK = graphControl.StockWPK;
                            graphSplit[i].CalcLimitStock(false);
                            if (graphSplit[i].StockShow)
                              graphSplit[i].Invalidate();
                          }
                        }

                      }
                    }
                    catch
                    {

                    }

                  }
                }
              }

              // Below MaxNumberData, progress is the share read: nr 49 of 200 vectors gives 25.
              // Once the data reaches MaxNumberData it is measured against that capacity, clamped
              // at 0. With MaxNumberData 1000 and 1500 vectors, nr 999 gives 100 - 50 = 50.
              if (graphData.NumberOfAllVectors == 0)
                percet = 100;
              else if (graphData.NumberOfAllVectors < GraphReadFromRt.MaxNumberData)
                percet = (int)((nr + 1) * 100 / graphData.NumberOfAllVectors);
              else
              {
                percet = 100 - (int)((float)(graphData.NumberOfAllVectors - (nr + 1)) * 100f / GraphReadFromRt.MaxNumberData);
                if (percet < 0)
                  percet = 0;
              }

              // CalcPercent turns the channel value into the overall figure. The bar is updated
              // through Invoke on the UI thread only at multiples of 5 that differ from iprogsVal,
              // which keeps cross-thread calls few.
              percet = graphControl.CalcPercent(id, percet);
              if (bVisProgress && !DisposedForm && killed)
              {
                if ((percet % 5) == 0 && iprogsVal != percet)
                  Invoke(new ProgressDelegate(PerformProgress), new object[] { percet });
              }
              // Records whether this item had a value; the gap check on the next vector reads it.
              lastValid[id] = (pVovn.HasValue);
            }
            // An empty channel reports 100.
            if (graphData.NumberOfAllVectors == 0)
            {
              percet = graphControl.CalcPercent(id, 100);

              if (bVisProgress && !DisposedForm && killed)
              {
                if ((percet % 5) == 0 && iprogsVal != percet)
                  Invoke(new ProgressDelegate(PerformProgress), new object[] { percet });
              }
            }
            // Stores the resume index. When Pointer was 0, the index is kept only if the pass
            // advanced fewer than 2 × refreshNumberOfItems + 1 vectors; with refreshNumberOfItems
            // 500, that is up to 1000. The trailing decrement changes only the local nr.
            if (nr != graphControl.Pointer[id])
            {
              if (graphControl.Pointer[id] > 0 || ((nr - graphControl.Pointer[id]) < (refreshNumberOfItems * 2) + 1))
                graphControl.Pointer[id] = nr--;
            }

            if (killed == false)
              break;

          }
          // Only logs when the form's own disposal state disagrees with DisposedForm.
          if (IsDisposed != DisposedForm || Disposing != DisposedForm)
          {
            Config.Debug.Write("FGrap IsDisposed != DisposedForm " + IsDisposed + " " + DisposedForm + " " + Disposing);
          }
          if (DisposedForm == false && IsHandleCreated)   // the thread starts at Load, before the window is created in the main window
          {
            if (killed)
            {
              // PerformDrawing runs on the UI thread and is told whether the pass stopped at the
              // batch limit.
              Invoke(new DrawingDelegate(PerformDrawing), new object[] { InvalidDraw });
            }
          }
          // With no pending batch, the thread sleeps until RedrawAllTimer_Tick calls
          // RefreshAllEvent.Set. Otherwise it goes straight into the next pass.
          if (!InvalidDraw)
          {
            RefreshAllEvent.WaitOne();
          }
          // Cleared after the wait, so the stop request made by the timer tick does not cut the
          // pass it has just started short.
          stopPainting = false;
          // After an uninterrupted pass, each used, checked channel has its GrapPuffDistanceBool
          // flag reset. After a pass cut short, nothing is reset.
          for (int i = 0; i < Config.NumberOfChannels; i++)
          {
            if (killed == false )
              break;
            if (!Parameters.Params.ArrayChannelsUsed[i])
              continue;
            if (!graphControl.ChannelsChecked[i])
              continue;
            if (InvalidDraw)
              continue;
            Channel.GraphicsLine.GrapPuffDistanceBool[i] = false;
          }
        }
      }
      catch (Exception ex)
      {
        // Any exception ends the thread. The message is logged and, while the form is alive, shown
        // through the UI thread.
        string Mess = TelmeDor.Config.GetMemoryException(ex);

        TelmeDor.Config.Debug.Write("RedrawThread catch: " + Mess);
        if (DisposedForm == false)
        {
          Invoke(new SetTextInfoDelegate(PerformSetTextToLog), new object[] { Mess });
        }
      }
      // Lets OnHandleDestroyed see that the thread has finished.
      ThRedraw = null;
    }

    /// <summary>
    /// Sums the work offset of index actWPInd over the channel's X, Y and Z axis lists into wpX,
    /// wpY and wpZ. Without parallel axes, only the first listed axis with a non-negative index
    /// counts. With parallel axes, every axis whose bitsXpar, bitsYpar or bitsZpar bit is set adds
    /// in. Returns false only when an exception occurred; the outputs may then be partly filled.
    /// </summary>
    private bool GetActWPvalue(int getch, int actWPInd, ref double wpX, ref double wpY, ref double wpZ)
    {
      bool ret1 = false;
      try
      {
        double value = 0;
        double multtimer = 1.0;
        double axisOffset = 0;

        int axisWPInd = -1;
        int axisWPIndY = -1;
        int axisWPIndZ = -1;
        // Outputs start at zero, so an axis list with no usable axis yields 0.
        wpX = 0;
        wpY = 0;
        wpZ = 0;
        for (int forch = 0; forch < DescartesAxis[getch].X.Count; forch++)
        {
          if (Config.GraphicValueList[getch][(int)VelretorGraphPosition.Paralell] == 0)
          {
            if (DescartesAxis[getch].X.Count > 0)
              axisWPInd = DescartesAxis[getch].X[forch];
          }
          else
          {
            if (DescartesAxis[getch].X.Count > forch && bitsXpar[forch])
              axisWPInd = DescartesAxis[getch].X[forch];
            else
              axisWPInd = -1;
          }
          if (axisWPInd > -1)
          {
            // Diameter axes double the offset, and an offset that Get_Offset cannot read counts as
            // 0. With CommonOffsetWith, the common offset at index -1 is added first: 10 plus 2 on
            // a diameter axis gives 24 before unit conversion.
            if (Measure.Axes.AxData[axisWPInd].Diam)
              multtimer = 2;
            else
              multtimer = 1;
            if (Direct.Channel.WorkOffsets.Get_Offset(actWPInd, axisWPInd, ref value) != 0)
            {
              value = 0;
            }
            axisOffset = value;

            if (CommonOffsetWith && 0 == Direct.Channel.WorkOffsets.Get_Offset(-1, axisWPInd, ref value))
              axisOffset += (float)value;

            // The last argument is true for axes that are not rotary.
            axisOffset = Channel.Positions.InchDetCalculatorIn(axisOffset * multtimer, getch, !Measure.Axes.AxData[axisWPInd].Rotary);
            wpX += axisOffset;
            if (Config.GraphicValueList[getch][(int)VelretorGraphPosition.Paralell] == 0)
              break;
          }
        }

        // Y and Z repeat the X logic with their own axis lists and bit masks.
        for (int forch = 0; forch < DescartesAxis[getch].Y.Count; forch++)
        {
          if (Config.GraphicValueList[getch][(int)VelretorGraphPosition.Paralell] == 0)
          {
            if (DescartesAxis[getch].Y.Count > 0)
              axisWPIndY = DescartesAxis[getch].Y[forch];
          }
          else
          {
            if (DescartesAxis[getch].Y.Count > forch && bitsYpar[forch])
              axisWPIndY = DescartesAxis[getch].Y[forch];
            else
              axisWPIndY = -1;
          }
          if (axisWPIndY > -1)
          {
            if (Measure.Axes.AxData[axisWPIndY].Diam)
              multtimer = 2;
            else
              multtimer = 1;
            if (Direct.Channel.WorkOffsets.Get_Offset(actWPInd, axisWPIndY, ref value) != 0)
            {
              value = 0;
            }
            axisOffset = value;

            if (CommonOffsetWith && 0 == Direct.Channel.WorkOffsets.Get_Offset(-1, axisWPIndY, ref value))
              axisOffset += (float)value;

            axisOffset = Channel.Positions.InchDetCalculatorIn(axisOffset * multtimer, getch, !Measure.Axes.AxData[axisWPIndY].Rotary);
            wpY += axisOffset;
            if (Config.GraphicValueList[getch][(int)VelretorGraphPosition.Paralell] == 0)
              break;
          }
        }
        for (int forch = 0; forch < DescartesAxis[getch].Z.Count; forch++)
        {
          if (Config.GraphicValueList[getch][(int)VelretorGraphPosition.Paralell] == 0)
          {
            if (DescartesAxis[getch].Z.Count > 0)
              axisWPIndZ = DescartesAxis[getch].Z[forch];
          }
          else
          {
            if (DescartesAxis[getch].Z.Count > forch && bitsZpar[forch])
              axisWPIndZ = DescartesAxis[getch].Z[forch];
            else
              axisWPIndZ = -1;
          }
          if (axisWPIndZ > -1)
          {
            if (Measure.Axes.AxData[axisWPIndZ].Diam)
              multtimer = 2;
            else
              multtimer = 1;
            if (Direct.Channel.WorkOffsets.Get_Offset(actWPInd, axisWPIndZ, ref value) != 0)
            {
              value = 0;
            }
            axisOffset = value;
            if (CommonOffsetWith && 0 == Direct.Channel.WorkOffsets.Get_Offset(-1, axisWPIndZ, ref value))
              axisOffset += (float)value;

            axisOffset = Channel.Positions.InchDetCalculatorIn(axisOffset * multtimer, getch, !Measure.Axes.AxData[axisWPIndZ].Rotary);
            wpZ += axisOffset;
            if (Config.GraphicValueList[getch][(int)VelretorGraphPosition.Paralell] == 0)
              break;
          }
        }
        ret1 = true;
      }
      catch
      {

      }
      return ret1;
    }

    /// <summary>
    /// Returns at once when limits are hidden. Otherwise, if GetLimitsValue succeeds, the main view
    /// recomputes its limits and is repainted when bneeddraw is set. In split mode, each split view
    /// gets a copy of the six limit values and does the same.
    /// </summary>
    private void RefreshLimit(int ch, bool bneeddraw)
    {
      if (migraphLimitShow.Checked == false)
        return;

      if (GetLimitsValue())
      {
        graphControl.CalcLimitStock(true);
        if (bneeddraw)
          graphControl.Invalidate();
        if (bSplit)
        {
          for (var i = 0; i < graphSplit.Length; i++)
          {
            graphSplit[i].LimitXmax = graphControl.LimitXmax;
            graphSplit[i].LimitYmax = graphControl.LimitYmax;
            graphSplit[i].LimitZmax = graphControl.LimitZmax;
            graphSplit[i].LimitXmin = graphControl.LimitXmin;
            graphSplit[i].LimitYmin = graphControl.LimitYmin;
            graphSplit[i].LimitZmin = graphControl.LimitZmin;
            if (migraphLimitShow.Checked)
              graphSplit[i].CalcLimitStock(true);
            if (bneeddraw)
              graphSplit[i].Invalidate();
          }
        }
      }
    }



    /// <summary>
    /// Mirror and axis swap apply to graphControl only; split views are not changed here.
    /// </summary>
    public void MirrorX(bool MirrorXState)
    {
      graphControl.SetMirrorX(MirrorXState);
    }

    public void MirrorY(bool MirrorYState)
    {
      graphControl.SetMirrorY(MirrorYState);
    }

    public void AxChange(bool AxChangeState)
    {
      graphControl.SetAxisChange(AxChangeState);
    }
  }
}
