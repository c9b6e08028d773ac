/*
 * Edits a six-axis target with two value boxes, one for X, Y and Z and one for A, B and C. When a
 * box reports a change, the control combines both boxes into one TransformCalc and raises
 * InputChanged with the changed axis and that full set. SetTargetValues writes values back into
 * both boxes.
 */
using GLUtility.COMB;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.ItemManipulation;
using System.Windows;
using GarviNia.ModelTree.Command;
using System.Windows.Controls;
using mHandling;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
  /// <summary>
  /// Interaction logic for CoordinateSetter.xaml
  /// </summary>
  public partial class CoordinateSetter : UserControl, IMenuItemUI, IEditorControl
  {
    public static readonly DependencyProperty FontSizeMProperty = DependencyProperty.Register(nameof(FontSizeM), typeof(double), typeof(CoordinateSetter), new PropertyMetadata(12.0));
    public double FontSizeM
    {
      get { return (double)GetValue(FontSizeMProperty); }
      set { SetValue(FontSizeMProperty, value); }
    }

    public event EditorPath.tOpRequestUI OpRequestUI;
    public CoordinateSetter()
    {
      InitializeComponent();
    }
    /// <summary>
    /// Call this before the boxes are used, since it binds each box to its three axes.
    /// </summary>
    public void Init()
    {
      xyzTBox.Init(eAxis.X, eAxis.Y, eAxis.Z);
      abcTBox.Init(eAxis.A, eAxis.B, eAxis.C);
    }
    /// <summary>
    /// A null change is ignored. Otherwise the changed axis is sent together with a fresh snapshot
    /// of all six values.
    /// </summary>
    private void CoordView_ValueChanged(ChangedValue iChanged)
    {
      if (iChanged != null) {
        TransformCalc TC = GetTargetValues();
        ChangedValue CV = new ChangedValue(iChanged.Axis, TC);
        OnOperationRequest(eOperation.InputChanged, CV);
      }
    }

    public TransformCalc GetTargetValues()
    {
      // Only the linear parts of the first box and the rotational parts of the second are kept,
      // and the other components of each result are dropped.
      TransformCalc T1 = xyzTBox.GetValues();
      TransformCalc T2 = abcTBox.GetValues();
      return new TransformCalc(T1.X, T1.Y, T1.Z, T2.A, T2.B, T2.C);
    }

    public void SetTargetValues(TransformCalc tc)
    {
      // Both boxes receive the same full TransformCalc.
      xyzTBox.SetValues(tc);
      abcTBox.SetValues(tc);
    }

    private void OnOperationRequest(eOperation iReqOp, object iData = null)
    {
      // The request is dropped when nothing is subscribed.
      if (OpRequestUI != null) OpRequestUI(iReqOp, iData);
    }
  }
}
