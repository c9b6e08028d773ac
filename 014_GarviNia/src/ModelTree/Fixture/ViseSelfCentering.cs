/*
 * Self-centering vise fixture with one fixed joint and two moving joints, found in the tree by the
 * static Name below.
 */
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.TreeViewModel;

namespace GarviNia.ModelTree.Fixture
{
    class ViseSelfCentering : FixtureBase, IFixture
    {
        public ViseSelfCentering(AsyncCMD iCMD) : base (iCMD)
        {
            this.FixedJtCnt = 1;
            this.MovingJtCnt = 2;
        }
        public static readonly string Name = "ViseSelfCentering";
    }
}
