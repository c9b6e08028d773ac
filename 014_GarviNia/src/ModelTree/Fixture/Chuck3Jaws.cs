/*
 * Configures a fixture with one fixed joint and three moving joints. All tree building is left to
 * the shared fixture base.
 */
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;

namespace GarviNia.ModelTree.Fixture
{
    class Chuck3Jaws : FixtureBase, IFixture
    {
        public static readonly string Name = "Chuck3Jaws";

        public Chuck3Jaws(AsyncCMD iCMD) : base(iCMD) {
            FixedJtCnt = 1;
            MovingJtCnt = 3;
        }
    }
}
