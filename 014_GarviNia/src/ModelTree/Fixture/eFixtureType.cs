/*
 * Fixture kinds numbered from 32, so ViseFixJaw is 33 and Chuck4Jaws 36.
 */
namespace GarviNia.ModelTree.Fixture
{
	public enum eFixtureType { Unknown = 32, ViseFixJaw, ViseSelfCentering, Chuck3Jaws, Chuck4Jaws }
}
