/*
 * Creates fixtures and keeps the live ones keyed by the ID of their root node. AddFixture builds a
 * fixture of the requested type, creates its node template under a parent, asks listeners to
 * reload the tree, and then loads the fixture from the resulting root node. UpdateFixtures
 * re-attaches a list of fixture roots, reloading the ones already known and rebuilding the others
 * from the name on their root node. Init must supply the EditorMethods before AddFixture, because
 * the node lookup after the reload goes through it.
 */
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.TreeViewModel;
using System.Collections.Generic;

namespace GarviNia.ModelTree.Fixture
{
    class FixtureHandler
    {
        private AsyncCMD aCMD;
        private EditorMethods eM;
        /// <summary>
        /// Keyed by RootID; SortedList.Add throws on a duplicate key, so one root can back only one
        /// fixture.
        /// </summary>
        private SortedList<int, FixtureBase> Fixtures = new SortedList<int, FixtureBase>();
        public FixtureHandler(AsyncCMD iCMD)
        {
            aCMD = iCMD;
        }

        public void Init(EditorMethods iEdM)
        {
            eM = iEdM;
        }
        public int AddFixture(eFixtureType iType, int iParentID)
        {
            // This plain instance is always replaced by a derived fixture or the method returns
            // early; a bare FixtureBase has no template and no names.
            FixtureBase nFixture = new FixtureBase(aCMD);
            switch (iType)
            {
                case eFixtureType.ViseFixJaw:
                    nFixture = new ViseFixJaw(aCMD);
                    break;
                case eFixtureType.ViseSelfCentering:
                    nFixture = new ViseSelfCentering(aCMD);
                    break;
                case eFixtureType.Chuck3Jaws:
                    nFixture = new Chuck3Jaws(aCMD);
                    break;
                case eFixtureType.Chuck4Jaws:
                    nFixture = new Chuck4Jaws(aCMD);
                    break;
                case eFixtureType.Unknown:
                default:
                    // Unknown or unlisted types return -1 before anything is created.
                    return -1;
            }
            nFixture.Init(eM);
            if (nFixture.CreateTreeFrame(iParentID))
            {
                // Fired before the lookup of the root node, so listeners can rebuild the tree view
                // before the root is looked up by ID.
                EventTreeReloadReqFire();
                var rootNode = eM.Ask.pGetNodeByID(nFixture.RootID);
                nFixture.LoadFixture(rootNode);

                // Registered only after loading, because LoadFixture may set RootID to the loaded
                // node's ID.
                Fixtures.Add(nFixture.RootID, nFixture);
                return nFixture.RootID;
            }

            return -1;
        }
        public void UpdateFixtures(List<NodeView> iFixtureRoots)
        {
            for (int i = 0; i < iFixtureRoots.Count; i++)
            {
                // A known root is reloaded in place, which clears and refills that fixture's joint
                // lists.
                if (Fixtures.ContainsKey(iFixtureRoots[i].CustomID))
                {
                    Fixtures[iFixtureRoots[i].CustomID].LoadFixture(iFixtureRoots[i]);
                }
                else
                {
                    // The fixture type is recovered from the root's CustomName, so a root whose
                    // name matches no fixture's Name is skipped by the continue below.
                    var fixType = GetFixtureTypeByName(iFixtureRoots[i].CustomName);
                    FixtureBase nFix = new FixtureBase(aCMD);
                    switch (fixType)
                    {
                        case eFixtureType.ViseFixJaw:
                            nFix = new ViseFixJaw(aCMD);
                            break;
                        case eFixtureType.ViseSelfCentering:
                            nFix = new ViseSelfCentering(aCMD);
                            break;
                        case eFixtureType.Chuck3Jaws:
                            nFix = new Chuck3Jaws(aCMD);
                            break;
                        case eFixtureType.Chuck4Jaws:
                            nFix = new Chuck4Jaws(aCMD);
                            break;
                        case eFixtureType.Unknown:
                        default:
                            continue;
                    }
                    nFix.Init(eM);
                    nFix.LoadFixture(iFixtureRoots[i]);
                    Fixtures.Add(nFix.RootID, nFix);
                }
            }
        }
        /// <summary>
        /// Exact, case-sensitive comparison against each fixture class's static Name; anything
        /// else, including null, yields Unknown.
        /// </summary>
        public static eFixtureType GetFixtureTypeByName(string iName)
        {
            if (iName == ViseFixJaw.Name)
                return eFixtureType.ViseFixJaw;
            else if (iName == ViseSelfCentering.Name)
                return eFixtureType.ViseSelfCentering;
            else
            if (iName == Chuck3Jaws.Name)
                return eFixtureType.Chuck3Jaws;
            else if (iName == Chuck4Jaws.Name)
                return eFixtureType.Chuck4Jaws;
            else
                return eFixtureType.Unknown;
        }

        public delegate void tTreeReloadReq();
        private tTreeReloadReq eTreeReloadReq;
        /// <summary>
        /// Explicit add and remove accessors over a private delegate, so only this class can raise
        /// the event.
        /// </summary>
        public event tTreeReloadReq TreeReloadReq { add { eTreeReloadReq += value; } remove { eTreeReloadReq -= value; } }
        private void EventTreeReloadReqFire()
        {
            // The null-conditional call makes firing with no subscribers do nothing.
            eTreeReloadReq?.Invoke();
        }
    }
}
