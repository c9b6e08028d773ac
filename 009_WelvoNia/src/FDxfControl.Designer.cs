using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

using TelmeDor;
using static TelmeDor.DxfConverter;

namespace WelvoNia
{
  public partial class FDXFcontrol : TelmeDor.TouchEventControl
  {
    private static NumberFormatInfo nfi = new NumberFormatInfo();

    #region Events
    public delegate void EventAddNewDxfPointDelegate(double xcoor, double ycoor, double zcoor);
    public delegate void EventClickDxfItemsDelegate(bool multi, int clickItemNr);
    public delegate void EventMenuEnabledCheckedChangeDelegate(bool EnabledChange, int MenuIndex, bool SetValue);
    public delegate void FDxfLoadReadyDelegate(bool Finished, bool unit = true, SortedList<string, LayerProperties> iLayerList = null, Encoding actEct = null);
    public delegate void FDxfTextGraphReadyDelegate(bool Finished, Graphics GraphicsPuffer, Bitmap BitmapPuffer, List<string> iProgramList, List<GraphObject> iSelectList, List<int> iIndexList);
    #endregion

    #region vars
    public enum ChangeIndex
    {
      DxfChange = 0,
      LayerChange = 1,
      DrawChange = 2,
    }
    public delegate void EventLoadDxfFileDelegate(ChangeIndex LoadIndex, bool LoadStart, bool Finished, Control sender);

    public delegate void EventTextGraphReadyDelegate(bool Finished, List<string> iProgramList, Control sender);
    public delegate void EventTextGraphSelectReadyDelegate(Control sender, bool Finished, List<string> iProgramList, List<GraphObject> iSelectList, List<int> iIndexList);
    public delegate void ClickFinishedDelegate(bool Finished, int clickindex);

    public static bool GridLinesDrawAfterPaint = false;

    public enum SelectTypeProperty : short
    {
      None = -1,
      Select = 0,
      SelectCircle = 1,
      SelectPoints = 2,
      Zoom = 3,
      Move = 4,
      ChangeWP = 5,
      ChangeCircleWP = 6,
      ChangeWPback = 7,
      SelectChain = 8,
      SelectMulti = 9,
      SelectDirChange = 10,
      SelectOneNext = 11,
      SelectOneBack = 12,
      SelectOneAnother = 13,
      FreeHand = 14,
      // names of the ranges the mouse code tests: the select (hand) mode, the modes that change
      // the work zero (P0, X/Y, spin axis) from ChangeWP on, and the chain / step modes from SelectChain on
      Hand = Select,
      ChangeP0 = ChangeWP,
      ChangeWPX = ChangeWP,
      ChangeSpinAxis = ChangeWP,
      selectTypeFix = SelectChain
    }
    /// <summary>Menu items whose state the control changes (EventMenuEnabledCheckedChange MenuIndex).</summary>
    public enum EnabledMenu
    {
      MiDxfWPSet = 10,
      MiDxfWPSetArc = 11
    }
    public enum PlaneProperty
    {
      None = -1,
      G17XY = 0,
      G18ZX = 1,
      G19YZ = 2,
      G17XC = 3,
      G19CZ = 4
    }
    public enum DiamProperty
  {
      None = -1,
      BothRadius = 0,
      FirstDiam = 1,
      SecondDiam = 2,
      BothDiam = 3,
    }

    public struct ValuesOfToolsStruckt
    {
      public double SafeDistance;
      public double WorkDepth;
      public double Feed;
      public double Revolution;
      public double PlungeFeed;
      public double RetractFeed;
      public int SpindleDirection;
      public bool NoAxis3;

      public ValuesOfToolsStruckt(bool bDef, bool noaxis = false)
      {
        if (bDef)
        {
          Feed = 100;
          PlungeFeed = 50;
          RetractFeed = 200;
          Revolution = 1000;
          SafeDistance = 50;
          SpindleDirection = 5;
          WorkDepth = -10;
          NoAxis3 = noaxis;
        }
        else
        {
          Feed = 0;
          PlungeFeed = 0;
          RetractFeed = 0;
          Revolution = 0;
          SafeDistance = 0;
          SpindleDirection = 0;
          WorkDepth = 0;
          NoAxis3 = false;
        }
      }
    }
    private class CircleType
    {
      public double x;
      public double y;
      public double r;
    }

    #endregion

    protected override void WndProc(ref Message m)
    {
      base.WndProc(ref m);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }



    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
    }
    #endregion
  }
}
