/*
 * Configures a fixture with one fixed joint and four moving joints. All tree building is left to
 * the shared fixture base.
 */
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;

namespace GarviNia.ModelTree.Fixture
{
    class Chuck4Jaws : FixtureBase, IFixture
    {
        public static readonly string Name = "Chuck4Jaws";

        public Chuck4Jaws(AsyncCMD iCMD) : base(iCMD) {
            FixedJtCnt = 1;
            MovingJtCnt = 4;
        }
    }
}
