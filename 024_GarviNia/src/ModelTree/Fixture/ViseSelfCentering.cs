/*
 * Builds a self-centering vise fixture with one fixed joint and two moving joints on its own
 * frame. SetElementNames names the fixed joint's first child after the fixture and the moving
 * joints' first children as the two jaws.
 */
using GLVisualizerNET;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.TreeViewModel;

namespace GarviNia.ModelTree.Fixture
{
  class ViseSelfCentering : FixtureBase, IFixture
  {
    public static readonly string Name = "ViseSelfCentering";

    public ViseSelfCentering(AsyncCMD iCMD)
      : base(iCMD)
    {  FixedJtCnt = 1; MovingJtCnt = 2; }

    protected override NodeFrame GetFrame()
    {
      return TreeFrames.GetViseSelfCenteringFrame();
    }
    protected override void SetElementNames()
    {
      this.CallAsyncCMD<bool>(new AsyncCMDSetNodeName(this.FixedJts[0].Children[0].CustomID, Name));
      this.CallAsyncCMD<bool>(new AsyncCMDSetNodeName(this.MovingJts[0].Children[0].CustomID, "Jaw1"));
      this.CallAsyncCMD<bool>(new AsyncCMDSetNodeName(this.MovingJts[1].Children[0].CustomID, "Jaw2"));
    }
  }
}
