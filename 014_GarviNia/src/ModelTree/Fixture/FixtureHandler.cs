/*
 * Keeps a registry of fixture objects keyed by the ID of their root tree node, and creates them
 * either on request from a fixture type or by matching the names of existing tree roots.
 * AddFixture builds a fixture of the requested kind, lets it create its tree frame under the given
 * parent, requests a tree reload and then registers it under its new root ID. UpdateFixtures only
 * fills in registry entries for roots that have no fixture yet. Init must run first, because every
 * new fixture is initialised with the stored editor methods and AddFixture looks its node up
 * through them.
 */
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.TreeViewModel;
using System.Collections.Generic;

namespace GarviNia.ModelTree.Fixture
{
    internal class FixtureHandler
    {
        /// <summary>
        /// SortedList.Add throws on a duplicate key, so each root node ID can be registered only
        /// once.
        /// </summary>
        private SortedList<int, FixtureBase> Fixtures = new SortedList<int, FixtureBase>();

        private AsyncCMD aCMD;

        private EditorMethods eM;

        #region Events

        public delegate void tTreeReloadReq();
        private tTreeReloadReq eTreeReloadReq;
        public event tTreeReloadReq TreeReloadReq
        {
            add { this.eTreeReloadReq += value; }
            remove { this.eTreeReloadReq -= value; }
        }
        private void EventTreeReloadReqFire()
        {
            eTreeReloadReq?.Invoke();
        }

        #endregion Events

        public FixtureHandler(AsyncCMD iCMD)
        {
            aCMD = iCMD;
        }

        /// <summary>
        /// Gets the reference of the 'EditorMethods'.
        /// </summary>
        /// <param name="iEdM">The editor tools.</param>
        public void Init(EditorMethods iEdM)
        {
            eM = iEdM;
        }

        public int AddFixture(eFixtureType iType, int iParentID)
        {
            // This base instance is replaced in every listed case. Unknown and any unlisted type
            // return -1 before Init, so nothing is registered for them.
            FixtureBase newFix = new FixtureBase(aCMD);
            switch (iType)
            {
                case eFixtureType.ViseFixJaw:
                    newFix = new ViseFixJaw(aCMD);
                    break;
                case eFixtureType.ViseSelfCentering:
                    newFix = new ViseSelfCentering(aCMD);
                    break;
                case eFixtureType.Chuck3Jaws:
                    newFix = new Chuck3Jaws(aCMD);
                    break;
                case eFixtureType.Chuck4Jaws:
                    newFix = new Chuck4Jaws(aCMD);
                    break;
                case eFixtureType.Unknown:
                default:
                    return -1;
            }
            newFix.Init(eM);
            // If the fixture fails to build its frame, nothing is registered and -1 is returned.
            // On success, the reload event fires before the fixture is added to Fixtures.
            if (newFix.CreateTreeFrame(iParentID))
            {
                this.EventTreeReloadReqFire();
                NodeView basenode =  eM.Ask.pGetNodeByID(newFix.RootID);
                Fixtures.Add(newFix.RootID, newFix);
                return newFix.RootID;
            }
            return -1;

        }

        /// <summary>
        /// Only roots whose CustomID is not yet a key are handled. The fixture kind is recovered
        /// from the root's CustomName, and names that match no kind are skipped. Unlike AddFixture,
        /// no frame is built here and no reload is requested.
        /// </summary>
        public void UpdateFixtures(List<NodeView> iFixtureRoots)
        {
            for (int i = 0; i < iFixtureRoots.Count; i++)
            {
                if (!Fixtures.ContainsKey(iFixtureRoots[i].CustomID))
                {
                    eFixtureType type = GetFixtureTypeByName(iFixtureRoots[i].CustomName);
                    FixtureBase newFix = new FixtureBase(aCMD);
                    switch (type)
                    {
                        case eFixtureType.ViseFixJaw:
                            newFix = new ViseFixJaw(aCMD);
                            break;
                        case eFixtureType.ViseSelfCentering:
                            newFix = new ViseSelfCentering(aCMD);
                            break;
                        case eFixtureType.Chuck3Jaws:
                            newFix = new Chuck3Jaws(aCMD);
                            break;
                        case eFixtureType.Chuck4Jaws:
                            newFix = new Chuck4Jaws(aCMD);
                            break;
                        case eFixtureType.Unknown:
                        default:
                            continue;
                    }

                    newFix.Init(eM);
                    Fixtures.Add(iFixtureRoots[i].CustomID, newFix);
                }
            }

        }

        /// <summary>
        /// Uses exact, case-sensitive comparison with each class's static Name. For example,
        /// "ViseFixedJaw" maps to ViseFixJaw, and any other text maps to Unknown.
        /// </summary>
        public static eFixtureType GetFixtureTypeByName(string iName)
        {
            if (iName == ViseFixJaw.Name)
                return eFixtureType.ViseFixJaw;
            else if (iName == ViseSelfCentering.Name)
                return eFixtureType.ViseSelfCentering;
            else if (iName == Chuck3Jaws.Name)
                return eFixtureType.Chuck3Jaws;
            else if (iName == Chuck4Jaws.Name)
                return eFixtureType.Chuck4Jaws;
            else
                return eFixtureType.Unknown;
        }
    }
}
