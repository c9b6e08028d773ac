/*
 * Builds a side-milling groove operation. AddControls registers the tool inputs, then text and
 * combo inputs keyed by EAddresses names. GetOperationNCCode reads those same keys back and builds
 * a G-code string. The code retracts to clearance height and moves to the groove start point. For
 * each depth in the cut-depth list it plunges and cuts both sides of the groove, offset from the
 * start-end line by half the groove width minus half the tool diameter, and then retracts. The
 * address strings link the two methods, so renaming an enum member changes both the control key
 * and the lookup.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using RALNERIO;
using SELRADOR.InputData;

using PelnoZo;

namespace SELRADOR.SubOpData
{
  public class GrooveMillingSidePanelInput : SubOpDataBase
  {
    
    public override string SubOperationId { get; set; } = "GrooveMillingSidePanelInput";



    #region Address Enum

    /// <summary>
    /// Each member name, via ToString(), is the key of one input control and of the matching
    /// GetNCValue or WindowInput lookup in GetOperationNCCode; the order in which controls are
    /// added comes from AddControls, not from this enum.
    /// </summary>
    public enum EAddresses
    {
      workPlane,
      bottomPoint,
      startX,
      startY,
      endX,
      endY,
      clearance,
      depthOfCut,
      plungeType,
      width,
      step,
      millingDirection
    }

    #endregion

    public GrooveMillingSidePanelInput(SubPanelCtor iSpCtor) : base(iSpCtor, false)
    {

    }

    public override void AddControls(bool iEnabled)
    {
      // Tool inputs are added first, which is where the ToolAddresses.Diameter value read by
      // GetOperationNCCode for the side offset comes from.
      AddToolInputControls();

      // Clearance is entered as an amount relative to the working plane; GetOperationNCCode adds
      // it to the working plane value to get the absolute retract height.
      InputDataTextBox clearance = new InputDataTextBox(EAddresses.clearance.ToString(), lorleToLang.AmountofClearance,
       InputDataTextBox.eLinkType.NCDirectAddress, InputDataTextBox.eTagType.Operation, false, false, true, false, false,
       "G435_M", lorleToLang.AmountofClearanceHelpText,
       InputDataTextBox.eValueType.DoubleAny);
      AddInputControl(clearance);

      InputDataTextBox workPlane = new InputDataTextBox(EAddresses.workPlane.ToString(), lorleToLang.WorkingPlane,
        InputDataTextBox.eLinkType.NCDirectAddress, InputDataTextBox.eTagType.Operation, false, false, true, false, false,
        "G430_B", lorleToLang.WorkingPlaneHelpText,
        InputDataTextBox.eValueType.DoubleAny);
      AddInputControl(workPlane);

      InputDataTextBox bottomPoint = new InputDataTextBox(EAddresses.bottomPoint.ToString(), lorleToLang.BottomPoint,
       InputDataTextBox.eLinkType.NCDirectAddress, InputDataTextBox.eTagType.Operation, false, false, true, false, false,
       "G430_Z", lorleToLang.BottomPointHelpText,
        InputDataTextBox.eValueType.DoubleAny);
      AddInputControl(bottomPoint);

      // Depth of cut is the step between passes; Reader.CutDepthList combines it with the working
      // plane and bottom point into the list of pass depths.
      InputDataTextBox depthOfCut = new InputDataTextBox(EAddresses.depthOfCut.ToString(), lorleToLang.DepthOfCut,
        InputDataTextBox.eLinkType.NCDirectAddress, InputDataTextBox.eTagType.Operation, false, false, true, false, false,
        "G435_J", lorleToLang.DepthOfCutHelpText,
        InputDataTextBox.eValueType.DoubleAny);
      AddInputControl(depthOfCut);

      // The stored NC word "0" or "1" is what GetOperationNCCode tests: "0" selects G0, and any
      // other value selects G1, for both the plunge and the repositioning moves inside each pass.
      InputDataComboBox plungeType = new InputDataComboBox(EAddresses.plungeType.ToString(), lorleToLang.RapidFeed,
        InputDataTextBox.eLinkType.FuncGcode, InputDataTextBox.eTagType.Operation,
        new ComboListItemBase("G0", "0", true, "connecting_move_G0",lorleToLang.G0_connection_HelpText),
        new ComboListItemBase("G1", "1", true, "connecting_move_G1", lorleToLang.G1_connection_HelpText));
      AddInputControl(plungeType);

      // Only the NC word "Down" is tested later; it sets the side sign to +1, while "UP" or any
      // other value leaves it at -1.
      InputDataComboBox millingDirection = new InputDataComboBox(EAddresses.millingDirection.ToString(), lorleToLang.MillingDirection,
       InputDataTextBox.eLinkType.FuncGcode, InputDataTextBox.eTagType.Operation,
        new ComboListItemBase(lorleToLang.DownMilling, "Down", true, "downmilling",lorleToLang.DownMillingHelpText),
        new ComboListItemBase(lorleToLang.UpMilling, "UP", true, "upmilling",lorleToLang.UpMillingHelpText));
      AddInputControl(millingDirection);


      // StartPointX
      InputDataTextBox startX = new InputDataTextBox(EAddresses.startX.ToString(), lorleToLang.Geometry_StartPoint + " " + FirstAxis,
        InputDataTextBox.eLinkType.NCDirectAddress, InputDataTextBox.eTagType.Operation, false, false, true, false, false,
        "groove_startpoint", lorleToLang.Geometry_StartPointHelpText,
        InputDataTextBox.eValueType.DoubleAny);
      // Start and end points describe the groove centre line: the passes run parallel to it on
      // both sides, and the tool returns to the start point after every depth.
      AddInputControl(startX);


      // StartPointY
      InputDataTextBox startY = new InputDataTextBox(EAddresses.startY.ToString(), lorleToLang.Geometry_StartPoint + " " + SecondAxis,
       InputDataTextBox.eLinkType.NCDirectAddress, InputDataTextBox.eTagType.Operation, false, false, true, false, false,
       "groove_startpoint", lorleToLang.Geometry_StartPointHelpText,
       InputDataTextBox.eValueType.DoubleAny);
      AddInputControl(startY);


      // EndPointX
      InputDataTextBox endX = new InputDataTextBox(EAddresses.endX.ToString(), lorleToLang.EndPoint + " " + FirstAxis,
        InputDataTextBox.eLinkType.NCDirectAddress, InputDataTextBox.eTagType.Operation, false, false, true, false, false,
        "groove_endpoint", lorleToLang.Geometry_EndPointHelpText,
        InputDataTextBox.eValueType.DoubleAny);
      AddInputControl(endX);

      
      // EndPointY 
      InputDataTextBox endY = new InputDataTextBox(EAddresses.endY.ToString(), lorleToLang.EndPoint + " " + SecondAxis,
       InputDataTextBox.eLinkType.NCDirectAddress, InputDataTextBox.eTagType.Operation, false, false, true, false, false,
       "groove_endpoint", lorleToLang.Geometry_EndPointHelpText,
       InputDataTextBox.eValueType.DoubleAny);
      AddInputControl(endY);


      // GrooveWidth
      InputDataTextBox width = new InputDataTextBox(EAddresses.width.ToString(), lorleToLang.Geometry_GrooveWidth,
        InputDataTextBox.eLinkType.NCDirectAddress, InputDataTextBox.eTagType.Operation, false, false, true, true, false, true,
        "G433_V", lorleToLang.Geometry_GrooveWidth + "." + lorleToLang.PerpendicularToDir,
        InputDataTextBox.eValueType.DoubleGT0);
      // Width must be greater than zero (DoubleGT0); together with the tool diameter it sets how
      // far each side pass lies from the centre line.
      AddInputControl(width);


      base.AddControls(iEnabled);
    }

    public override string GetOperationNCCode()
    {
      string rVal = "";

      double zValofWorkringPlane = Reader.ToDoubleFromString(GetNCValue(EAddresses.workPlane.ToString()));
      double clearance = zValofWorkringPlane + Reader.ToDoubleFromString(GetNCValue(EAddresses.clearance.ToString()));
      double bottomPoint = Reader.ToDoubleFromString(GetNCValue(EAddresses.bottomPoint.ToString()));
      double depthOfCut = Reader.ToDoubleFromString(GetNCValue(EAddresses.depthOfCut.ToString()));
      double startPointX = Reader.ToDoubleFromString(GetNCValue(EAddresses.startX.ToString()));
      double startPointY = Reader.ToDoubleFromString(GetNCValue(EAddresses.startY.ToString()));
      double endPointX = Reader.ToDoubleFromString(GetNCValue(EAddresses.endX.ToString()));
      double endPointY = Reader.ToDoubleFromString(GetNCValue(EAddresses.endY.ToString()));
      // Angle of the centre line in degrees, measured from FirstAxis: start (0,0) to end (10,10)
      // gives atan2(10,10) = 45°, and identical start and end points give atan2(0,0) = 0°.
      double contourAngle = Math.Atan2((endPointY - startPointY), (endPointX - startPointX)) * 180 / Math.PI;
      double grooveWidth = Reader.ToDoubleFromString(GetNCValue(EAddresses.width.ToString()));
      double toolDiameter = Reader.ToDoubleFromString(GetNCValue(ToolAddresses.Diameter.ToString()));

      // Pass heights come back as strings; each one becomes one plunge and one full loop round
      // both groove walls in the loop below.
      List<string> cutDepths = Reader.CutDepthList(zValofWorkringPlane.ToString(), bottomPoint.ToString(), depthOfCut.ToString()); //Liste der Zustellungshöhen


      string plunge = "";
      if (WindowInput[EAddresses.plungeType.ToString()].NCWord == "0")
      {
        plunge = "G0";
      }
      else
      {
        plunge = "G1";
      }


      //Mittelpunkte berechnen
      var contour = new ContourPanelInputlistItem.AbandonMethods(FirstAxis, SecondAxis);
      double helpX = 0.0;
      double helpY = 0.0;
      // Side sign, -1 unless the direction is "Down"; it decides on which side of the centre line
      // pass 1 runs and which side pass 2 runs.
      int richtung = -1;
      // Fills helpX and helpY from the centre line angle; they scale the lateral offset below,
      // with helpY always applied with the opposite sign to helpX.
      contour.getSinCosAlphaValue(contourAngle, ref helpX, ref helpY);

      if (WindowInput[EAddresses.millingDirection.ToString()].NCWord == "Down")
      {
        richtung = 1;
      }

      // Mittelpunkt herrausgefahren Startbewegung 1 
      double startX1 = startPointX + richtung * (grooveWidth / 2 - toolDiameter / 2) * helpX;
      // Offset magnitude is grooveWidth/2 - toolDiameter/2, so the tool edge reaches the groove
      // wall: width 10 and diameter 6 give 5 - 3 = 2 on each side of the centre line.
      double startY1 = startPointY - richtung * (grooveWidth / 2 - toolDiameter / 2) * helpY;

      double endX1 = endPointX + richtung * (grooveWidth / 2 - toolDiameter / 2) * helpX;
      double endY1 = endPointY - richtung * (grooveWidth / 2 - toolDiameter / 2) * helpY;

      // Mittelpunkt hereingefahren Startbewegung 2
      double startX2 = startPointX - richtung * (grooveWidth / 2 - toolDiameter / 2) * helpX;
      // Side 2 mirrors side 1 by flipping both signs, so the two tool-centre paths lie twice the
      // offset apart across the centre line.
      double startY2 = startPointY + richtung * (grooveWidth / 2 - toolDiameter / 2) * helpY;

      double endX2 = endPointX - richtung * (grooveWidth / 2 - toolDiameter / 2) * helpX;
      double endY2 = endPointY + richtung * (grooveWidth / 2 - toolDiameter / 2) * helpY;


      //G0 alle Achsen
      rVal = rVal + "G0 " + WorkingAxis + Reader.CommaToDot(clearance) + "\r\n";
      rVal = rVal + "G0 " + FirstAxis + Reader.CommaToDot(startPointX) + " "
              + SecondAxis + Reader.CommaToDot(startPointY) + "\r\n";

      // Starten
      foreach (var cutDepth in cutDepths)
      {
        // Each depth is entered at the groove start point on the centre line, where the previous
        // pass ended.
        rVal = rVal + plunge + " " + WorkingAxis + Reader.CommaToDot(cutDepth) + "\r\n";

        // Bewegung 1 bis Ursprung 

        rVal = rVal + plunge + " " + FirstAxis + Reader.CommaToDot(startX1) + " "
              + SecondAxis + Reader.CommaToDot(startY1) + "\r\n";

        // Side 1 is cut with G1 from start to end; the move onto it before uses the plunge type.
        rVal = rVal + "G1" + " " + FirstAxis + Reader.CommaToDot(endX1) + " "
              + SecondAxis + Reader.CommaToDot(endY1) + "\r\n";

        // Bewegung 2 bis Ursprung
        rVal = rVal + plunge + " " + FirstAxis + Reader.CommaToDot(endX2) + " "
              + SecondAxis + Reader.CommaToDot(endY2) + "\r\n";

        // After crossing to side 2 at the end point, side 2 is cut back from end to start, so each
        // depth covers both walls in one loop.
        rVal = rVal + "G1" + " " + FirstAxis + Reader.CommaToDot(startX2) + " "
              + SecondAxis + Reader.CommaToDot(startY2) + "\r\n";

        // Returning to the start point puts the tool where the next depth is plunged.
        rVal = rVal + plunge + " " + FirstAxis + Reader.CommaToDot(startPointX) + " "
              + SecondAxis + Reader.CommaToDot(startPointY) + "\r\n";


      }


      //Enden
      rVal = rVal + "G0 " + WorkingAxis + Reader.CommaToDot(clearance) + "\r\n";
      rVal = rVal + "M9\r\n";

      // Lines end with CR LF; an empty cut-depth list still yields the approach and retract lines,
      // just without any cutting moves.
      return rVal;

    }
  }
}
