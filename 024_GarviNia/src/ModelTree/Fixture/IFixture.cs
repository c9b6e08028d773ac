namespace GarviNia.ModelTree.Fixture
{
    /// <summary>
    /// A fixture (vise or chuck) built on FixtureBase
    /// </summary>
    interface IFixture
    {
    }
}
