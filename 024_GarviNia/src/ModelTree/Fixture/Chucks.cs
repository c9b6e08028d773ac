/*
 * Defines the three-jaw and four-jaw chuck fixtures on top of FixtureBase. Each sets how many
 * fixed and moving joints the base collects when it loads the fixture, supplies its node template
 * from TreeFrames, and names the collected nodes. The template's shape and these counts have to
 * agree: a single fixed root with three or four translational jaws.
 */
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.TreeViewModel;

namespace GarviNia.ModelTree.Fixture
{
    class Chuck3Jaws : FixtureBase, IFixture
    {
        public static readonly string Name = "Chuck3Jaws";
        public Chuck3Jaws(AsyncCMD iCMD) : base(iCMD)
        {
            // These counts cap how many joints StoreFixture collects, so MovingJts holds at most
            // three entries and SetElementNames may index up to MovingJts[2].
            FixedJtCnt = 1;
            MovingJtCnt = 3;
        }

        protected override NodeFrame GetFrame()
        {
            return TreeFrames.GetChuck3JawFrame();
        }

        protected override void SetElementNames()
        {
            // Names the first child of each collected joint rather than the joint itself, so each
            // joint needs at least one child and every list needs its full count, or the indexing
            // throws; the bool results of the commands are ignored.
            this.CallAsyncCMD<bool>(new AsyncCMDSetNodeName(this.FixedJts[0].Children[0].CustomID, Name));
            this.CallAsyncCMD<bool>(new AsyncCMDSetNodeName(this.MovingJts[0].Children[0].CustomID, "Jaw1"));
            this.CallAsyncCMD<bool>(new AsyncCMDSetNodeName(this.MovingJts[1].Children[0].CustomID, "Jaw2"));
            this.CallAsyncCMD<bool>(new AsyncCMDSetNodeName(this.MovingJts[2].Children[0].CustomID, "Jaw3"));
        }
        
    }

    class Chuck4Jaws : FixtureBase, IFixture
    {
        public static readonly string Name = "Chuck4Jaws";

        public Chuck4Jaws(AsyncCMD iCMD) : base(iCMD)
        {
            FixedJtCnt = 1;
            MovingJtCnt = 4;
        }

        protected override NodeFrame GetFrame()
        {
            return TreeFrames.GetChuck4JawFrame();
        }

        protected override void SetElementNames()
        {
            // Same scheme as the three-jaw chuck with one more moving joint; MovingJtCnt of 4 is
            // what makes MovingJts[3] available here.
            this.CallAsyncCMD<bool>(new AsyncCMDSetNodeName(this.FixedJts[0].Children[0].CustomID, Name));
            this.CallAsyncCMD<bool>(new AsyncCMDSetNodeName(this.MovingJts[0].Children[0].CustomID, "Jaw1"));
            this.CallAsyncCMD<bool>(new AsyncCMDSetNodeName(this.MovingJts[1].Children[0].CustomID, "Jaw2"));
            this.CallAsyncCMD<bool>(new AsyncCMDSetNodeName(this.MovingJts[2].Children[0].CustomID, "Jaw3"));
            this.CallAsyncCMD<bool>(new AsyncCMDSetNodeName(this.MovingJts[3].Children[0].CustomID, "Jaw4"));
        }
    }
}
