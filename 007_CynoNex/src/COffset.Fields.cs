namespace CynoNex
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using CalraDor;
  using TelmeDor;
  using CalvoLio;
  using AlnoTo;

  /// <summary>
  /// Class with all methods related to the offset.
  /// </summary>
  public static partial class COffset
  {
    /// <summary>
    /// if true the init function is already called
    /// </summary>
    private const double PIvalue = Math.PI;    // pi for the angle conversions (as FPos has it)
    private static bool bIsInit = false;

    /// <summary>
    /// number format info variable
    /// </summary>
    private static NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
    private static int nrSubWork = AlnoTo.Direct.Config.NumberOfSubWorkOffset; // number of subworks
    private static int ReadCellIndex = 0; // index für die READ_WOFF action (spezialfall für Eingabe wegen dynamischer spalten)
    private static readonly double versionActT = 1.2;  // for toff savefile
    private static readonly double versionActW = 1.4;  // for woff savefile
    private static int lastTErrorNr = 0;

    /// <summary>
    /// Message type.
    /// </summary>
    private static int MsgType = 3;

    /// <summary>
    /// form für undoredo-funktionalität WOFF (Window)
    /// </summary>
    public static FWoffUndoRedo fwoffundoredo = null;

    #region Save enabled

    /// <summary>
    /// set this value to disable save in WOFF
    /// </summary>
    private static bool WoffSaveEnable = true;

    /// <summary>
    /// set this value to disable save in TOFF Milling
    /// </summary>
    private static bool ToffMillSaveEnable = true;

    /// <summary>
    /// set this value to disable save in TOFF Turning 1
    /// </summary>
    private static bool ToffTurn1SaveEnable = true;

    /// <summary>
    /// set this value to disable save in 2nd TOFF Turning table
    /// </summary>
    private static bool ToffTurn2SaveEnable = true;
    #endregion

    #region Windows

    /// <summary>
    /// Offset phase window
    /// </summary>
    public static FPhase fPhase = null;

    /// <summary>
    /// List of windows for the offset
    /// </summary>
    public static List<VELRETORFormPanel> fwoff = null;

    /// <summary>
    /// List of windows for the offset
    /// </summary>
    public static List<VELRETORFormPanel> ftoffmilltable = null;

    /// <summary>
    /// List of windows for the offset
    /// </summary>
    public static List<VELRETORFormPanel> ftoffturntable = null;

    /// <summary>
    /// List of windows for the offset
    /// </summary>
    public static List<VELRETORFormPanel> ftoffturntable2 = null;

    /// <summary>
    /// List of windows for the offset
    /// </summary>
    public static List<VELRETORFormPanel> fwofftable = null;

    /// <summary>
    /// List of windows for the offset
    /// </summary>
    public static List<VELRETORFormPanel> ftoolprop = null;

    /// <summary>
    /// List of windows for the offset
    /// </summary>
    public static List<VELRETORFormPanel> ftofftable = null;

    #endregion

    #region undo/redo
    /// <summary>
    /// Interface of Offset Undo item
    /// </summary>
    public interface INCTOffsetUndoItem
    {
      /// <summary>
      /// Gets the time stamp.
      /// </summary>
      DateTime TimeStamp
      {
        get;
      }

      /// <summary>
      /// Gets the undo type.
      /// </summary>
      object UndoType
      {
        get;
      }

      /// <summary>
      /// Gets the offset identifier including offset identification to set value.
      /// </summary>
      string OffsetID
      {
        get;
      }

      /// <summary>
      /// Gets the old value.
      /// </summary>
      object OldValue
      {
        get;
      }

      /// <summary>
      /// Gets the new value.
      /// </summary>
      object NewValue
      {
        get;
      }

      /// <summary>
      /// Gets the remark.
      /// </summary>
      string Remark
      {
        get;
      }
    }

    /// <summary>
    /// Enums for the undo type 
    /// </summary>
    public enum UndoType
    {
      Woffoffset = 0,
      WoffRotate = 1,
      WoffComment = 2,

      MillLGeom = 3,
      MillLWear = 4,
      MillRGeom = 5,
      MillRWear = 6,
      MillQ = 7,
      MillComment = 8,

      TurnIGeom = 9,
      TurnIWear = 10,
      TurnIRGeom = 11,
      TurnIRWear = 12,
      TurnIQ = 13,
      TurnIComment = 14,

      TurnIIGeom = 15,
      TurnIIWear = 16,
      TurnIIRGeom = 17,
      TurnIIRWear = 18,
      TurnIIQ = 19,
      TurnIIComment = 20,
     
      // tooltype
      MillType = 21,
      MillCornerRgeo = 22,
      MillCornerRwear = 23,
      MillAngle = 24,
      MillCutLength = 25,
      MillCutEdge = 26,
      MillShankDia = 27,

      TurnTDir = 31,
      TurnTType = 32,
      TurnTTypeSub = 33,
      TurnTThick = 34,
      TurnTDia = 35,
      TurnTAngle = 36,
      TurnTCWidth = 37,
      TurnTCLength = 38,
      TurnTExtraC = 39,
      TurnTExtraD = 40,
      TurnTExtraE = 41,

      TurnHType = 50,
      TurnHHeigtht = 51,
      TurnHLength = 52,
      TurnHWidth = 53,
      TurnHArbLength = 54,
      TurnHArbWidth = 55,
      TurnHArbChLength = 56,
      TurnHArbChWidth = 57,
      TurnHArbAngle = 58,
      TurnHArbOverLength = 59,
      TurnHArbOverWidth = 60,

      RobotXGeom = 61,
      RobotYGeom = 62,
      RobotZGeom = 63,
      RobotAGeom = 64,
      RobotBGeom = 65,
      RobotCGeom = 66,
      RobotComment = 67,
    }

    /// <summary>
    /// Structure for saving the WoffUndo datas
    /// </summary>
    public struct WoffUndoVal
    {
      /// <summary>
      /// Table type
      /// </summary>
      public UndoType Type;

      /// <summary>
      /// Channel Index
      /// </summary>
      public int ChannelIndex;

      /// <summary>
      /// LocalAxisNumber
      /// </summary>
      public int LocalAxisNumber;

      /// <summary>
      /// Plane Number
      /// </summary>
      public int PlaneNumber;

      /// <summary>
      /// Offset Number
      /// </summary>
      public int OffsetNumber;
      /// <summary>
      /// Новый оффсет
      /// </summary>
      public double NewOffsetValue;
      /// <summary>
      /// Старый оффсет
      /// </summary>
      public double OldOffsetValue;
      /// <summary>
      /// Новый комментарий
      /// </summary>
      public string NewCommentValue;
      /// <summary>
      /// Старый комментарий
      /// </summary>
      public string OldCommentValue;
      /// <summary>
      /// Комментарий
      /// </summary>
      public string Comment;
    }

    /// <summary>
    /// The WOFF undo list
    /// </summary>
    public static List<WoffUndoVal> WoffUndoList = null;

    /// <summary>
    /// The W off redo list
    /// </summary>
    public static List<WoffUndoVal> WoffRedoList = null;

    #endregion

    /// <summary>
    /// Delegate method to change the property color
    /// </summary>
    /// <param name="index">index of the tools or axis to color it in purple</param>
    public delegate void EventChange5AxFixAnglePropertyDelegate(int index);
 
    /// <summary>
    /// Calculate the Rotation matrix for the 5 axis solution. 
    /// </summary>
    /// <param name="fi1">Angle of the first rotation axis</param>
    /// <param name="fi2">Angle of the second rotation axis</param>
    /// <param name="RD1">True = Direction of rotation is negative, False = Direction of rotation is positive</param>
    /// <param name="RD2">True = Direction of rotation is negative, False = Direction of rotation is positive</param>
    /// <param name="axRotDirFirst">Axis defination how the first axis is rotating.
    ///     1 = Axis X, 
    ///     2 = Axis Y,
    ///     3 = Axis Z, 
    ///     4 = Axis X model Y/Z, 
    ///     5 = Axis Y model Z/X, 
    ///     6 = Axis Z model X/Y.
    /// </param>
    /// <param name="axRotDirSec">Axis defination how the second axis is rotating.
    ///     1 = Axis X, 
    ///     2 = Axis Y,
    ///     3 = Axis Z, 
    ///     4 = Axis X model Y/Z, 
    ///     5 = Axis Y model Z/X, 
    ///     6 = Axis Z model X/Y.         
    /// </param>
    /// <param name="dRot1Angle">Automatic rotation angle of the first rotation axis.</param>
    /// <param name="dRot2Angle">Automatic rotation angle of the second rotation axis.</param>
    /// <param name="matrix1">Rotation matrix of the first rotation axis</param>
    /// <param name="matrix2">Rotation matrix of the second rotation axis</param>
    private static void CalcMatrix(
        double fi1,
        double fi2,
        bool RD1,
        bool RD2,
        int axRotDirFirst,
        int axRotDirSec,
        double dRot1Angle,
        double dRot2Angle,
        ref CMatrix matrix1,
        ref CMatrix matrix2)
    {
      // ask direction of rotation
      fi1 = fi1 / 180.0 * PIvalue;
      if (RD1)
      {
        // Direction of rotation is negative
        fi1 = -1.0 * fi1;
      }

      //
      // Rotate
      //
      CMatrixVector matrixVectorA;
      CMatrixVector matrixVectorB;
      CMatrixVector matrixVectorC;
      switch (axRotDirFirst)
      {
        case 1:
          // rotate to x axis 
          matrixVectorA = new CMatrixVector(1.0, 0.0, 0.0);
          matrixVectorB = new CMatrixVector(0.0, Math.Cos(fi1), -Math.Sin(fi1));
          matrixVectorC = new CMatrixVector(0.0, Math.Sin(fi1), Math.Cos(fi1));
          matrix1 = new CMatrix(matrixVectorA, matrixVectorB, matrixVectorC);
          break;
        case 2:
          // rotate to y axis 
          matrixVectorA = new CMatrixVector(Math.Cos(fi1), 0.0, Math.Sin(fi1));
          matrixVectorB = new CMatrixVector(0.0, 1.0, 0.0);
          matrixVectorC = new CMatrixVector(-Math.Sin(fi1), 0.0, Math.Cos(fi1));
          matrix1 = new CMatrix(matrixVectorA, matrixVectorB, matrixVectorC);
          break;
        case 3:
          // rotate to z axis 
          matrixVectorA = new CMatrixVector(Math.Cos(fi1), -Math.Sin(fi1), 0.0);
          matrixVectorB = new CMatrixVector(Math.Sin(fi1), Math.Cos(fi1), 0.0);
          matrixVectorC = new CMatrixVector(0.0, 0.0, 1.0);
          matrix1 = new CMatrix(matrixVectorA, matrixVectorB, matrixVectorC);
          break;
        case 4:
          // rotate around x in the y/z plane
          matrixVectorA = new CMatrixVector(1.0, 0.0, 0.0);
          matrixVectorB = new CMatrixVector(0.0, Math.Cos(fi1), -Math.Sin(fi1));
          matrixVectorC = new CMatrixVector(0.0, Math.Sin(fi1), Math.Cos(fi1));
          CMatrix matrixR = new CMatrix(matrixVectorA, matrixVectorB, matrixVectorC); // Rotation in x direction

          CMatrixVector matrixANG = new CMatrixVector(Math.Cos(dRot1Angle), -Math.Sin(dRot1Angle), 0.0);
          CMatrixVector matrixBNG = new CMatrixVector(Math.Sin(dRot1Angle), Math.Cos(dRot1Angle), 0.0);
          CMatrixVector matrixCNG = new CMatrixVector(0.0, 0.0, 1.0);
          CMatrix matrixRotAngle = new CMatrix(matrixANG, matrixBNG, matrixCNG); // Angle of the spindle without automatic rotation

          CMatrixVector matrixANGi = new CMatrixVector(Math.Cos(-dRot1Angle), -Math.Sin(-dRot1Angle), 0.0);
          CMatrixVector matrixBNGi = new CMatrixVector(Math.Sin(-dRot1Angle), Math.Cos(-dRot1Angle), 0.0);
          CMatrixVector matrixCNGi = new CMatrixVector(0.0, 0.0, 1.0);
          CMatrix matrixRotAngleInv = new CMatrix(matrixANGi, matrixBNGi, matrixCNGi); // Inverse angle modeled to the x/y plane

          matrix1 = matrixRotAngle * matrixR * matrixRotAngleInv; // x rotation
          break;
        case 5:
          // rotate around y in the x/z plane
          matrixVectorA = new CMatrixVector(Math.Cos(fi1), 0.0, Math.Sin(fi1));
          matrixVectorB = new CMatrixVector(0.0, 1.0, 0.0);
          matrixVectorC = new CMatrixVector(-Math.Sin(fi1), 0.0, Math.Cos(fi1));
          CMatrix matrixR2 = new CMatrix(matrixVectorA, matrixVectorB, matrixVectorC);

          CMatrixVector matrixANG2 = new CMatrixVector(1.0, 0.0, 0.0);
          CMatrixVector matrixBNG2 = new CMatrixVector(0.0, Math.Cos(dRot1Angle), -Math.Sin(dRot1Angle));
          CMatrixVector matrixCNG2 = new CMatrixVector(0.0, Math.Sin(dRot1Angle), Math.Cos(dRot1Angle));
          CMatrix matrixRotAngle2 = new CMatrix(matrixANG2, matrixBNG2, matrixCNG2);

          CMatrixVector matrixANGi2 = new CMatrixVector(1.0, 0.0, 0.0);
          CMatrixVector matrixBNGi2 = new CMatrixVector(0.0, Math.Cos(-dRot1Angle), -Math.Sin(-dRot1Angle));
          CMatrixVector matrixCNGi2 = new CMatrixVector(0.0, Math.Sin(-dRot1Angle), Math.Cos(-dRot1Angle));
          CMatrix matrixRotAngleInv2 = new CMatrix(matrixANGi2, matrixBNGi2, matrixCNGi2);

          matrix1 = matrixRotAngle2 * matrixR2 * matrixRotAngleInv2; // y rotation
          break;
        case 6:
          // rotate around z in the x/y plane
          matrixVectorA = new CMatrixVector(Math.Cos(fi1), -Math.Sin(fi1), 0.0);
          matrixVectorB = new CMatrixVector(Math.Sin(fi1), Math.Cos(fi1), 0.0);
          matrixVectorC = new CMatrixVector(0.0, 0.0, 1.0);
          CMatrix matrixR3 = new CMatrix(matrixVectorA, matrixVectorB, matrixVectorC);

          CMatrixVector matrixANG3 = new CMatrixVector(Math.Cos(dRot1Angle), 0.0, Math.Sin(dRot1Angle));
          CMatrixVector matrixBNG3 = new CMatrixVector(0.0, 1.0, 0.0);
          CMatrixVector matrixCNG3 = new CMatrixVector(-Math.Sin(dRot1Angle), 0.0, Math.Cos(dRot1Angle));
          CMatrix matrixRotAngle3 = new CMatrix(matrixANG3, matrixBNG3, matrixCNG3);

          CMatrixVector matrixANGi3 = new CMatrixVector(Math.Cos(-dRot1Angle), 0.0, Math.Sin(-dRot1Angle));
          CMatrixVector matrixBNGi3 = new CMatrixVector(0.0, 1.0, 0.0);
          CMatrixVector matrixCNGi3 = new CMatrixVector(-Math.Sin(-dRot1Angle), 0.0, Math.Cos(-dRot1Angle));
          CMatrix matrixRotAngleInv3 = new CMatrix(matrixANGi3, matrixBNGi3, matrixCNGi3);

          matrix1 = matrixRotAngle3 * matrixR3 * matrixRotAngleInv3; // z rotation
          break;
      }

      // ask direction of rotation
      fi2 = fi2 / (180.0) * PIvalue;
      if (RD2)
      {
        // Direction of rotation is negative
        fi2 = -1.0 * fi2;
      }

      //
      // Rotate
      // 
      switch (axRotDirSec)
      {
        case 1:
          // rotate to x axis 
          matrixVectorA = new CMatrixVector(1.0, 0.0, 0.0);
          matrixVectorB = new CMatrixVector(0.0, Math.Cos(fi2), -Math.Sin(fi2));
          matrixVectorC = new CMatrixVector(0.0, Math.Sin(fi2), Math.Cos(fi2));
          matrix2 = new CMatrix(matrixVectorA, matrixVectorB, matrixVectorC);
          break;
        case 2:
          // rotate to y axis 
          matrixVectorA = new CMatrixVector(Math.Cos(fi2), 0.0, Math.Sin(fi2));
          matrixVectorB = new CMatrixVector(0.0, 1.0, 0.0);
          matrixVectorC = new CMatrixVector(-Math.Sin(fi2), 0.0, Math.Cos(fi2));
          matrix2 = new CMatrix(matrixVectorA, matrixVectorB, matrixVectorC);
          break;
        case 3:
          // rotate to z axis 
          matrixVectorA = new CMatrixVector(Math.Cos(fi2), -Math.Sin(fi2), 0.0);
          matrixVectorB = new CMatrixVector(Math.Sin(fi2), Math.Cos(fi2), 0.0);
          matrixVectorC = new CMatrixVector(0.0, 0.0, 1.0);
          matrix2 = new CMatrix(matrixVectorA, matrixVectorB, matrixVectorC);
          break;
        case 4:
          // rotate around x in the y/z plane
          matrixVectorA = new CMatrixVector(1.0, 0.0, 0.0);
          matrixVectorB = new CMatrixVector(0.0, Math.Cos(fi2), -Math.Sin(fi2));
          matrixVectorC = new CMatrixVector(0.0, Math.Sin(fi2), Math.Cos(fi2));
          CMatrix matrixR = new CMatrix(matrixVectorA, matrixVectorB, matrixVectorC); // Rotation in x direction

          CMatrixVector matrixANG = new CMatrixVector(Math.Cos(dRot2Angle), -Math.Sin(dRot2Angle), 0.0);
          CMatrixVector matrixBNG = new CMatrixVector(Math.Sin(dRot2Angle), Math.Cos(dRot2Angle), 0.0);
          CMatrixVector matrixCNG = new CMatrixVector(0.0, 0.0, 1.0);
          CMatrix matrixRotAngle = new CMatrix(matrixANG, matrixBNG, matrixCNG); // Angle of the spindle without automatic rotation

          CMatrixVector matrixANGi = new CMatrixVector(Math.Cos(-dRot2Angle), -Math.Sin(-dRot2Angle), 0.0);
          CMatrixVector matrixBNGi = new CMatrixVector(Math.Sin(-dRot2Angle), Math.Cos(-dRot2Angle), 0.0);
          CMatrixVector matrixCNGi = new CMatrixVector(0.0, 0.0, 1.0);
          CMatrix matrixRotAngleInv = new CMatrix(matrixANGi, matrixBNGi, matrixCNGi); // Inverse angle modeled to the x/y plane

          matrix2 = matrixRotAngle * matrixR * matrixRotAngleInv; // x rotation
          break;
        case 5:
          // rotate around y in the x/z plane
          matrixVectorA = new CMatrixVector(Math.Cos(fi2), 0.0, Math.Sin(fi2));
          matrixVectorB = new CMatrixVector(0.0, 1.0, 0.0);
          matrixVectorC = new CMatrixVector(-Math.Sin(fi2), 0.0, Math.Cos(fi2));
          CMatrix matrixR2 = new CMatrix(matrixVectorA, matrixVectorB, matrixVectorC);

          CMatrixVector matrixANG2 = new CMatrixVector(1.0, 0.0, 0.0);
          CMatrixVector matrixBNG2 = new CMatrixVector(0.0, Math.Cos(dRot2Angle), -Math.Sin(dRot2Angle));
          CMatrixVector matrixCNG2 = new CMatrixVector(0.0, Math.Sin(dRot2Angle), Math.Cos(dRot2Angle));
          CMatrix matrixRotAngle2 = new CMatrix(matrixANG2, matrixBNG2, matrixCNG2);

          CMatrixVector matrixANGi2 = new CMatrixVector(1.0, 0.0, 0.0);
          CMatrixVector matrixBNGi2 = new CMatrixVector(0.0, Math.Cos(-dRot2Angle), -Math.Sin(-dRot2Angle));
          CMatrixVector matrixCNGi2 = new CMatrixVector(0.0, Math.Sin(-dRot2Angle), Math.Cos(-dRot2Angle));
          CMatrix matrixRotAngleInv2 = new CMatrix(matrixANGi2, matrixBNGi2, matrixCNGi2);

          matrix2 = matrixRotAngle2 * matrixR2 * matrixRotAngleInv2; // y rotation
          break;
        case 6:
          // rotate around z in the x/y plane
          matrixVectorA = new CMatrixVector(Math.Cos(fi2), -Math.Sin(fi2), 0.0);
          matrixVectorB = new CMatrixVector(Math.Sin(fi2), Math.Cos(fi2), 0.0);
          matrixVectorC = new CMatrixVector(0.0, 0.0, 1.0);
          CMatrix matrixR3 = new CMatrix(matrixVectorA, matrixVectorB, matrixVectorC);

          CMatrixVector matrixANG3 = new CMatrixVector(Math.Cos(dRot2Angle), 0.0, Math.Sin(dRot2Angle));
          CMatrixVector matrixBNG3 = new CMatrixVector(0.0, 1.0, 0.0);
          CMatrixVector matrixCNG3 = new CMatrixVector(-Math.Sin(dRot2Angle), 0.0, Math.Cos(dRot2Angle));
          CMatrix matrixRotAngle3 = new CMatrix(matrixANG3, matrixBNG3, matrixCNG3);

          CMatrixVector matrixANGi3 = new CMatrixVector(Math.Cos(-dRot2Angle), 0.0, Math.Sin(-dRot2Angle));
          CMatrixVector matrixBNGi3 = new CMatrixVector(0.0, 1.0, 0.0);
          CMatrixVector matrixCNGi3 = new CMatrixVector(-Math.Sin(-dRot2Angle), 0.0, Math.Cos(-dRot2Angle));
          CMatrix matrixRotAngleInv3 = new CMatrix(matrixANGi3, matrixBNGi3, matrixCNGi3);

          matrix2 = matrixRotAngle3 * matrixR3 * matrixRotAngleInv3; // z rotation
          break;
      }
    }
  }
}
