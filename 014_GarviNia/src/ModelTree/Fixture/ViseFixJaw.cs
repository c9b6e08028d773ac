/*
 * Vise fixture with two fixed joints and one moving joint, matched in the tree by its static Name.
 */
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.TreeViewModel;

namespace GarviNia.ModelTree.Fixture
{
    class ViseFixJaw : FixtureBase, IFixture
    {
        public ViseFixJaw(AsyncCMD iCMD) : base(iCMD)
        {
            this.FixedJtCnt = 2;
            this.MovingJtCnt = 1;
        }
        public static readonly string Name = "ViseFixedJaw";
    }
}
