using GarviNia.ModelTree.DataHandling;
using System.Collections.Generic;

namespace GarviNia.ModelTree.Command
{
    /// <summary>
    /// Ezen osztály segítségével lehet valahonnan (távolról) egyszerűbben műveleteket indítani a fán, úgy, hogy
    /// nem szabad emiatt belépni tree-view specifikus kódba. Parancsokat belsőleg FIFO-val hajt végre.
    /// </summary>
    public class EditorCMD
    {
        #region Delegates

        public delegate bool tAddEditorCMD(IEditorCMD iCMD);
        public delegate string tGetEditorCMDMessage();
        public delegate object tGetEditorCMDResult();
        public delegate bool tIsEditorCMDFinished();

        #endregion Delegates

        #region Fields

        public tAddEditorCMD pAddEditorCMD = null;
        public tIsEditorCMDFinished pIsEditorCMDFinished = null;
        public tGetEditorCMDResult pGetEditorCMDResult = null;
        public tGetEditorCMDMessage pGetEditorCMDMessage = null;

        private EditorHandlers _editorHndl;

        #endregion Fields

        #region Properties

        private IEditorCMD CMD { get; set; }
        public bool CMDIsEmpty { get { return CMD == null; } }
        private Queue<IEditorCMD> CMDQueue { get; set; } = new Queue<IEditorCMD>();

        #endregion Properties

        #region Constructors

        public EditorCMD()
        {
            pAddEditorCMD = new tAddEditorCMD(AddCMD);
            pIsEditorCMDFinished = new tIsEditorCMDFinished(IsCMDFinished);
            pGetEditorCMDResult = new tGetEditorCMDResult(GetCMDResult);
            pGetEditorCMDMessage = new tGetEditorCMDMessage(GetCMDMessage);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Mivel a model tree adatkezelő osztály inicializálása hosszabb lehet, ezért először példányosítható az EditorCMD, majd inicializálható ezzel a függvénnyel
        /// </summary>
        public void Init(EditorHandlers iEdHndl)
        {
            _editorHndl = iEdHndl;
        }

        /// <summary>
        /// Hozzáadunk egy parancsot a feldolgozási sorhoz
        /// </summary>
        public bool AddCMD(IEditorCMD iCMD)
        {
            if (IsCMDFinished())
            {
                // The queue holds at most this one command, since IsCMDFinished only lets a new
                // one in once the earlier one is done.
                CMDQueue.Enqueue(iCMD);
                // CMD is set before Execute so IsCMDFinished sees an unfinished command while it
                // runs.
                CMD = CMDQueue.Peek();
                // Runs synchronously on the caller's thread; the result list from Execute is
                // dropped.
                Execute();

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Lekérdezi az utolsó művelet eredményét; ha nincs parancs, vagy még nem készült el, null lesz.
        /// </summary>
        public object GetCMDResult()
        {
            if (CMD != null && CMD.IsFinished)
                return CMD.GetResult();
            else
                return null;
        }

        /// <summary>
        /// Lekérdezi az utolsó művelet eredményének hibaüzenetét, ha nincs eredmény akkor üres lesz, amennyiben még
        /// dolgozunk eleve.
        /// </summary>
        public string GetCMDMessage()
        {
            if (CMD != null && CMD.IsFinished)
                return CMD.MSG;
            else
                return "";
        }

        /// <summary>
        /// Ha üres, tehát nem dolgozunk, vagy készen vagyunk akkor true, máshként false
        /// </summary>
        public bool IsCMDFinished()
        {
            // True before the first command ever runs (CMD null) and after the last one finished;
            // a command that has been reset counts as running again.
            return CMDIsEmpty || (CMD != null && CMD.IsFinished);
        }

        /// <summary>
        /// Végrehajtjuk a bennlevő parancsokat FIFO elvén
        /// </summary>
        public List<bool> Execute()
        {
            List<bool> Results = new List<bool>();
            // Count is captured first, so the loop covers exactly the commands queued when it
            // starts.
            int count = CMDQueue.Count;
            for (int i = 0; i < count; i++)
            {
                // CMD keeps the last dequeued command, so its result and message stay readable
                // after the queue empties.
                CMD = CMDQueue.Dequeue();
                // Fails with a null handler set if Init has not been called before the first
                // command.
                Results.Add(CMD.Execute(_editorHndl));
            }
            return Results;
        }

        #endregion Methods
    }
}
