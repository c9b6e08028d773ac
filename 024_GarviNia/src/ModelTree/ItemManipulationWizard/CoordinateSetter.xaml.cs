/*
 * Edits the pose of the measured body as XYZ translation and ABC rotation in two value boxes. Init
 * must run first to bind the axes and FColl. Show reads the measurement matrix, converts it with
 * MatrToRpy and fills both boxes. An edit in either box reaches CoordView_ValueChanged, which
 * sends the full six values to pMoveBodyMeasured and then calls Show again, so the boxes always
 * show the matrix after the move.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GLVisualizerNET;
using GarviNia.ModelTree.DataHandling;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
  /// <summary>
  /// Interaction logic for CoordinateSetter.xaml
  /// </summary>
  public partial class CoordinateSetter : UserControl, INormalItem, IMenuItem, ItemManipulation.IEditorControl
  {
      private Command.EditorMethods FColl;
      public int ID { get; private set; }
      public string ItemName { get; private set; }
      public object ParentItem { get; set; }
      public object ChildItem { get; set; }
      public object ProgressStatus { get; set; } = new ProgressData("", eProgressState.Inactive);
      public bool Subscribed { get; set; }
      public double FontSizeM
      {
        get { return (double)GetValue(FontSizeMProperty); }
        set { SetValue(FontSizeMProperty, value); }
      }
      public static readonly DependencyProperty FontSizeMProperty =
        DependencyProperty.Register("FontSizeM", typeof(double), typeof(CoordinateSetter),
          new PropertyMetadata(12.0));
      public event EventHandler OpRequest;

      public CoordinateSetter()
      {
        InitializeComponent();
      }

      public void Init(int iID, string iName, Command.EditorMethods functions)
      {
        ID = iID;
        ItemName = iName;
        FColl = functions;
        // GetTargetValues reads X, Y and Z only from xyzTBox and A, B and C only from abcTBox,
        // matching these axis assignments.
        xyzTBox.Init(eAxis.X, eAxis.Y, eAxis.Z);
        abcTBox.Init(eAxis.A, eAxis.B, eAxis.C);
      }
      public void Show()
      {
        matH4 mx = FColl.Ask.pGetMeasMatrix();
        // Both boxes get the same converted value, and each shows the axes it was initialised
        // with.
        SetTargetValues(mx);
      }
      public bool Validate()
      {
        DataHandling.TransformCalc tc = GetTargetValues();
        DataHandling.TransformCalc cal = DataHandling.TransformCalc.MatrToRpy(FColl.Ask.pGetMeasMatrix());
        // True only when the entered values match the ones recomputed from the current matrix, as
        // decided by TransformCalc's == operator.
        return tc == cal;
      }
      public bool CheckValidity()
      {
        // Only requires that a measurement matrix exists.
        return (FColl.Ask.pGetMeasMatrix() != null);
      }
      public void Retreat()
      {
      }
      private void CoordView_ValueChanged(Command.ChangedValue iChanged)
      {
        if (iChanged != null)
        {
          // The whole six-value pose goes out together with the changed axis, not just the one
          // edited value.
          TransformCalc tc = GetTargetValues();
          Command.ChangedValue cv = new Command.ChangedValue(iChanged.Axis, tc);
          FColl.Do.pMoveBodyMeasured(cv);
        }
        // Runs even for a null change, so the boxes are refreshed from the matrix either way.
        Show();
      }

      private DataHandling.TransformCalc GetTargetValues()
      {
        DataHandling.TransformCalc t = xyzTBox.GetValues();
        DataHandling.TransformCalc r = abcTBox.GetValues();
        return new DataHandling.TransformCalc(t.X, t.Y, t.Z, r.A, r.B, r.C);
      }
      private void SetTargetValues(matH4 mx)
      {
        DataHandling.TransformCalc tc = DataHandling.TransformCalc.MatrToRpy(mx);
        xyzTBox.SetValues(tc);
        abcTBox.SetValues(tc);
      }
      public override string ToString()
      {
        return ItemName;
      }
      private void OnOperationRequest(OpEventArgs e)
      {
        OpRequest?.Invoke(this, e);
      }
    }
}
