/*
 * Builds a vise fixture with two fixed joints and one moving joint on the fixed-jaw frame.
 * SetElementNames renames the first child of each joint, so every joint needs at least one child.
 */
using GLVisualizerNET;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.TreeViewModel;

namespace GarviNia.ModelTree.Fixture
{
  class ViseFixJaw : FixtureBase, IFixture
  {
    public static readonly string Name = "ViseFixedJaw";

    public ViseFixJaw(AsyncCMD iCMD)
      : base(iCMD)
    { FixedJtCnt = 2; MovingJtCnt = 1; }

    protected override NodeFrame GetFrame()
    {
      return TreeFrames.GetViseFixedJawFrame();
    }
    protected override void SetElementNames()
    {
      this.CallAsyncCMD<bool>(new AsyncCMDSetNodeName(this.FixedJts[0].Children[0].CustomID, Name));
      this.CallAsyncCMD<bool>(new AsyncCMDSetNodeName(this.FixedJts[1].Children[0].CustomID, "FixedJaw"));
      this.CallAsyncCMD<bool>(new AsyncCMDSetNodeName(this.MovingJts[0].Children[0].CustomID, "MovingJaw"));
    }
  }
}
