/*
 * Defines the inputs of a straight-groove milling operation and generates its NC motion code.
 * AddControls creates tool fields, heights, step sizes, plunge type, milling direction, start and
 * end points, groove width and radial step, and GetOperationNCCode reads them back by their
 * EAddresses names. The generated code steps down from the working plane and, at each depth, cuts
 * the centre line from start to end. When the groove is wider than the tool, it adds side passes
 * mirrored on both sides of that line, then retracts and returns over the start. An empty width is
 * replaced by the tool diameter, written into the width control.
 */
using System;
using System.Collections.Generic;
using AlnoTo.Parameters;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using SELRADOR.SubOpData.ContourPanelInputlistItem;

namespace SELRADOR.SubOpData
{
   public class GrooveMillingPanelInput : SubOpDataBase
   {
      /// <summary>
      /// These names are the WindowInput keys that GetOperationNCCode uses to look up values.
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
         DepthOfCutRadial,
         millingDirection
      }

      public override string SubOperationId
      {
         get;
         set;
      } = "GrooveMillingPanel";

      public GrooveMillingPanelInput(SubPanelCtor iSpCtor) : base(iSpCtor, false)
      {
      }

      public override void AddControls(bool iEnabled)
      {
         AddToolInputControls();

         InputDataTextBox TB000 = new InputDataTextBox(EAddresses.clearance.ToString(), lorleToLang.AmountofClearance, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G435_M", lorleToLang.AmountofClearanceHelpText, InputDataTextBox.eValueType.DoubleAny);
         AddInputControl(TB000);

         InputDataTextBox TB001 = new InputDataTextBox(EAddresses.workPlane.ToString(), lorleToLang.WorkingPlane, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G430_B", lorleToLang.WorkingPlaneHelpText, InputDataTextBox.eValueType.DoubleAny);
         AddInputControl(TB001);

         InputDataTextBox TB002 = new InputDataTextBox(EAddresses.bottomPoint.ToString(), lorleToLang.BottomPoint, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G430_Z", lorleToLang.BottomPointHelpText, InputDataTextBox.eValueType.DoubleAny);
         AddInputControl(TB002);

         InputDataTextBox TB005 = new InputDataTextBox(EAddresses.depthOfCut.ToString(), lorleToLang.DepthOfCut, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "G435_J", lorleToLang.DepthOfCutHelpText, InputDataTextBox.eValueType.DoubleAny);
         AddInputControl(TB005);

         // Item values "0" and "1" map to G0 and G1 in GetOperationNCCode. The chosen word is used
         // both for plunging and for the linking moves between side passes.
         InputDataComboBox CB000 = new InputDataComboBox(EAddresses.plungeType.ToString(), lorleToLang.RapidFeed, InputDataBase.eLinkType.FuncGcode, InputDataBase.eTagType.Operation, new ComboListItemBase("G0", "0", true, "connecting_move_G0", lorleToLang.G0_connection_HelpText), new ComboListItemBase("G1", "1", true, "connecting_move_G1", lorleToLang.G1_connection_HelpText));
         AddInputControl(CB000);

         // Item values "Down" and "UP" decide which side is cut first. The later comparison
         // ignores case, so "Down" gives plungeDirection 1 and anything else gives -1.
         InputDataComboBox CB001 = new InputDataComboBox(EAddresses.millingDirection.ToString(), lorleToLang.MillingDirection, InputDataBase.eLinkType.FuncGcode, InputDataBase.eTagType.Operation, new ComboListItemBase(lorleToLang.DownMilling, "Down", true, "downmilling", lorleToLang.DownMillingHelpText), new ComboListItemBase(lorleToLang.UpMilling, "UP", true, "upmilling", lorleToLang.UpMillingHelpText));
         AddInputControl(CB001);

         InputDataTextBox TB006 = new InputDataTextBox(EAddresses.startX.ToString(), lorleToLang.Geometry_StartPoint + " " + FirstAxis, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "groove_startpoint", lorleToLang.Geometry_StartPointHelpText, InputDataTextBox.eValueType.DoubleAny);
         AddInputControl(TB006);

         InputDataTextBox TB007 = new InputDataTextBox(EAddresses.startY.ToString(), lorleToLang.Geometry_StartPoint + " " + SecondAxis, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "groove_startpoint", lorleToLang.Geometry_StartPointHelpText, InputDataTextBox.eValueType.DoubleAny);
         AddInputControl(TB007);

         InputDataTextBox TB008 = new InputDataTextBox(EAddresses.endX.ToString(), lorleToLang.EndPoint + " " + FirstAxis, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "groove_endpoint", lorleToLang.Geometry_EndPointHelpText, InputDataTextBox.eValueType.DoubleAny);
         AddInputControl(TB008);

         InputDataTextBox TB009 = new InputDataTextBox(EAddresses.endY.ToString(), lorleToLang.EndPoint + " " + SecondAxis, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "groove_endpoint", lorleToLang.Geometry_EndPointHelpText, InputDataTextBox.eValueType.DoubleAny);
         AddInputControl(TB009);

         InputDataTextBox TB010 = new InputDataTextBox(EAddresses.width.ToString(), lorleToLang.Geometry_GrooveWidth, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, false, true, false, true, "G433_V", lorleToLang.Geometry_GrooveWidth + "." + lorleToLang.PerpendicularToDir, InputDataTextBox.eValueType.DoubleGT0);
         AddInputControl(TB010);

         // The radial step is a percent of the tool diameter, converted to a length later; for
         // example, 40 with a diameter of 10 gives 4.
         InputDataTextBox TB011 = new InputDataTextBox(EAddresses.DepthOfCutRadial.ToString(), lorleToLang.DepthOfCutRadial, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false,
                                                       true, false, false, "G424_I", lorleToLang.DepthOfCutRadialHelpText + "\r\n" + lorleToLang.MaxValueOfToolDiameter + " " + 99 + " " + percent, InputDataTextBox.eValueType.DoubleGT0, InputDataTextBox.eMaxValueType.DoubleLE100);
         AddInputControl(TB011);

         base.AddControls(iEnabled);
      }

      public override string GetOperationNCCode()
      {
         string retVal = "";

         // AxisW is the working plane plus clearance, e.g. plane 0 with clearance 2 gives 2. It is
         // the retract height before the first plunge and after every depth pass.
         double Axis1 = Reader.ToDoubleFromString(GetNCValue(EAddresses.workPlane.ToString()));
         double AxisW = Axis1 +
                        Reader.ToDoubleFromString(GetNCValue(EAddresses.clearance.ToString()));
         double bottomPoint = Reader.ToDoubleFromString(GetNCValue(EAddresses.bottomPoint.ToString()));
         double depthOfCut = Reader.ToDoubleFromString(GetNCValue(EAddresses.depthOfCut.ToString()));

         double startX = Reader.ToDoubleFromString(GetNCValue(EAddresses.startX.ToString()));
         double startY = Reader.ToDoubleFromString(GetNCValue(EAddresses.startY.ToString()));
         double endX = Reader.ToDoubleFromString(GetNCValue(EAddresses.endX.ToString()));
         double endY = Reader.ToDoubleFromString(GetNCValue(EAddresses.endY.ToString()));

         // Gives the groove direction in degrees from start to end point. For example, start (0,0)
         // and end (10,10) give Atan2(10,10) = 45 degrees, which drives the side offsets below.
         double alpha = Math.Atan2(endY - startY, endX - startX) * 180 / Math.PI;

         double CuttPosition = Reader.ToDoubleFromString(GetNCValue(EAddresses.DepthOfCutRadial.ToString())) / 100 *
                               Reader.ToDoubleFromString(GetNCValue(SubOpDataBase.ToolAddresses.Diameter.ToString()));

         // Each depth level from Reader.CutDepthList is emitted exactly as returned after the
         // plunge word.
         List<string> depths = Reader.CutDepthList(Axis1.ToString(), bottomPoint.ToString(), depthOfCut.ToString());
         // With no width entered, the tool diameter is copied into the width control, so later
         // width reads see it. If the diameter is also empty, the width stays empty.
         if (GetNCValue(EAddresses.width.ToString()) == "")
         {
            if (GetNCValue(SubOpDataBase.ToolAddresses.Diameter.ToString()) != "")
            {
               WindowInput[EAddresses.width.ToString()].NCValue = GetNCValue(SubOpDataBase.ToolAddresses.Diameter.ToString());
            }
         }
         // Side offsets come from the diameter, the width and the radial step length, and are used
         // only when the width exceeds the diameter.
         List<string> widths = Reader.CutWidthList(GetNCValue(SubOpDataBase.ToolAddresses.Diameter.ToString()), GetNCValue(EAddresses.width.ToString()), CuttPosition);
         string plungeType;
         if (WindowInput[EAddresses.plungeType.ToString()].NCWord == "0")
         {
            plungeType = "G0";
         }
         else
         {
            plungeType = "G1";
         }

         AbandonMethods abandon = new AbandonMethods(FirstAxis, SecondAxis);
         double x_offset = 0.0;
         double y_offset = 0.0;

         // With 1, the first side pass lies at +x_offset/-y_offset from the centre line; with -1,
         // it lies on the opposite side.
         int plungeDirection = -1;
         if (string.Equals(WindowInput[EAddresses.millingDirection.ToString()].NCWord, "DOWN", StringComparison.OrdinalIgnoreCase))
            plungeDirection = 1;

         // Rapid over the start point, then along the working axis to AxisW, before the first
         // plunge.
         retVal += "G0 " + FirstAxis + Reader.CommaToDot(WindowInput[EAddresses.startX.ToString()].NCValue) + " " + SecondAxis + Reader.CommaToDot(WindowInput[EAddresses.startY.ToString()].NCValue) + "\r\n";
         retVal += "G0 " + WorkingAxis + Reader.CommaToDot(AxisW) + "\r\n";

         foreach (string depth in depths)
         {
            retVal += plungeType + " " + WorkingAxis + depth + "\r\n";
            retVal += "G1 " + FirstAxis + Reader.CommaToDot(WindowInput[EAddresses.endX.ToString()].NCValue) + " " + SecondAxis + Reader.CommaToDot(WindowInput[EAddresses.endY.ToString()].NCValue) + "\r\n";

            // Side passes need a width greater than the tool diameter and a non-null list. With a
            // width equal to the diameter, only the centre line is cut.
            if ((Reader.ToDoubleFromString(GetNCValue(EAddresses.width.ToString())) > Reader.ToDoubleFromString(GetNCValue(SubOpDataBase.ToolAddresses.Diameter.ToString()))) && widths != null)
            {
               foreach (string width in widths)
               {
                  double value = Reader.ToDoubleFromString(width);
                  // Fills x_offset and y_offset from alpha. Each width value scales them into
                  // points 3 and 4 on one side, and points 5 and 6 mirrored on the other.
                  abandon.getSinCosAlphaValue(alpha, ref x_offset, ref y_offset);

                  // For example, with plungeDirection 1, value 2 and offsets (0.6, 0.8), point 3
                  // is end + (1.2, -1.6) and point 5 is end - (1.2, -1.6).
                  double X3 = endX + plungeDirection * value * x_offset;
                  double Y3 = endY - plungeDirection * value * y_offset;
                  double X4 = startX + plungeDirection * value * x_offset;
                  double Y4 = startY - plungeDirection * value * y_offset;

                  double X5 = endX - plungeDirection * value * x_offset;
                  double Y5 = endY + plungeDirection * value * y_offset;
                  double X6 = startX - plungeDirection * value * x_offset;
                  double Y6 = startY + plungeDirection * value * y_offset;


                  // Loops around the groove. It links to the end on side one, cuts back to the
                  // start, links to the start on side two, cuts to the end, then links back to the
                  // centre end point.
                  retVal += plungeType + " " + FirstAxis + Reader.CommaToDot(X3) + " " + SecondAxis + Reader.CommaToDot(Y3) + "\r\n";
                  retVal += "G1 " + FirstAxis + Reader.CommaToDot(X4) + " " + SecondAxis + Reader.CommaToDot(Y4) + "\r\n";
                  retVal += plungeType + " " + FirstAxis + Reader.CommaToDot(X6) + " " + SecondAxis + Reader.CommaToDot(Y6) + "\r\n";
                  retVal += "G1 " + FirstAxis + Reader.CommaToDot(X5) + " " + SecondAxis + Reader.CommaToDot(Y5) + "\r\n";
                  retVal += plungeType + " " + FirstAxis + Reader.CommaToDot(endX) + " " + SecondAxis + Reader.CommaToDot(endY) + "\r\n";
               }
            }

            // Retracts and returns over the start so that every depth pass begins from the same
            // place.
            retVal += "G0 " + WorkingAxis + Reader.CommaToDot(AxisW) + "\r\n";
            retVal += "G0 " + FirstAxis + Reader.CommaToDot(WindowInput[EAddresses.startX.ToString()].NCValue) + " " + SecondAxis + Reader.CommaToDot(WindowInput[EAddresses.startY.ToString()].NCValue) + "\r\n";
         }

         // RotaryPlane operations get their end code before the coolant-off line, which is always
         // appended last.
         if (OperationListData.GetControlType() == Params.FormTypeEnum.RotaryPlane)
         {
            retVal += "\r\n";
            retVal += GetRotaryMillingEndCode();
         }

         retVal += GetNCCoolantEnd() + "\r\n";

         return retVal;
      }
   }
}
