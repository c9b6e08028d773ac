namespace GarviNia.ModelTree.Command
{
    /// <summary>
    /// Osztály az EditorCMD parancsok meghívásához, ez az osztály hívja meg a végrehajtó utasításokat a tree vizualizációs irány felé
    /// </summary>
    public class CMDInvoke
    {
        #region Fields

        private EditorCMD.tAddEditorCMD pAddEditorCMD = null;
        private EditorCMD.tGetEditorCMDMessage pGetEditorCMDMessage = null;
        private EditorCMD.tGetEditorCMDResult pGetEditorCMDResult = null;
        private EditorCMD.tIsEditorCMDFinished pIsEditorCMDFinished = null;

        #endregion Fields

        #region Properties

        public string MSG { get; private set; } = "";

        #endregion Properties

        #region Constructors

        public CMDInvoke(EditorFunc iFunc)
        {
            pAddEditorCMD = iFunc.pAddEditorCMD;
            pGetEditorCMDMessage = iFunc.pGetEditorCMDMessage;
            pGetEditorCMDResult = iFunc.pGetEditorCMDResult;
            pIsEditorCMDFinished = iFunc.pIsEditorCMDFinished;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Új parancs FIFO-emulációját végző sorba tétele és feldolgozása a modell fa vizualizációs irányba.
        /// </summary>
        protected T CallEditorCMD<T>(EditorCMDBase<T> iFunc)
        {
            // Cleared on every call so MSG never carries a message over from an earlier command;
            // each exit path below sets it again.
            MSG = "";
            // Hibaleíró függvények meglétének a vizsgálata, ha nem sikerül akkor a MSG-ben jelezzük.
            if (pAddEditorCMD == null || pIsEditorCMDFinished == null || pGetEditorCMDResult == null)
            {
                MSG = "Command registration failed due to initialization error!";
                return default(T);
            }

            // Ellenőrzés, hogy tudunk-e CMD-t hozzáadni a sorba
            if (pIsEditorCMDFinished())
            {
                // Ha nincs CMD error, akkor próbáljuk meg hozzáadni
                if (iFunc != null)
                {
                    // Enqueueing runs the command synchronously inside AddCMD, so by the time this
                    // returns the command has usually finished already.
                    bool result = pAddEditorCMD(iFunc);

                    // Hozzáadott parancs feldolgozatlan
                    if (!result)
                    {
                        MSG = "Command registration failed!";
                        return default(T);
                    }
                }
                else
                {
                    MSG = "Command is not recognized!";
                    return default(T);
                }
            }
            else
            {
                MSG = "Other command is being processed!";
                return default(T);
            }

            // Várunk, amíg elkészül a feldolgozás
            while (!pIsEditorCMDFinished())
            {
                System.Threading.Thread.Sleep(10);
            }

            // Lekérdezzük az eredményt, és kiírjuk a validációs üzenetet, amit a végrehajtó függvény hozzá tesz
            object o = pGetEditorCMDResult();
            // pGetEditorCMDMessage is not in the null check above, so a missing message delegate
            // throws here.
            string msg = pGetEditorCMDMessage();
            // A null result marks failure; with a value type T the boxed default (0 or false)
            // still counts as a result.
            if (o != null)
            {
                MSG = msg;
                // Unboxing cast: the command's result type must be exactly T, or this throws
                // InvalidCastException.
                return (T)o;
            }
            else
            {
                MSG = "Command execution failed: " + msg;
            }


            return default(T);
        }

        /// <summary>
        /// Készenlévő IEditorCMD objektum feldolgozatlan sorba tételéhez. Csak belsőleg használható!
        /// </summary>
        private bool RegisterEditorCMD(IEditorCMD iFunc)
        {
            MSG = "";

            // Ellenőrzés, hogy tudunk-e CMD-t hozzáadni a sorba
            if (pAddEditorCMD != null && pIsEditorCMDFinished != null && pGetEditorCMDResult != null)
            {
                // Returns false without setting MSG when another command is still running.
                if (pIsEditorCMDFinished())
                {
                    bool result = pAddEditorCMD(iFunc);
                    // Hozzáadott parancs feldolgozatlan
                    if (result == false)
                    {
                        MSG = "Command registration failed!";
                        return false;
                    }
                    else
                    {
                        MSG = "Command registration successful!";
                        return true;
                    }

                }
            }

            return false;
        }

        #endregion Methods
    }
}
