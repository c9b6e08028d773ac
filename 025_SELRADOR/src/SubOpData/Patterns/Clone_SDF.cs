/*
 * Defines a pattern type whose positions are names of saved patterns rather than coordinates.
 * AddIds builds a single button input whose NC value holds a semicolon-separated list of pattern
 * keys, and clicking that button raises cloneSelectEventVal. SetPatternList opens a chooser over
 * the given patterns, with the current list pre-marked by GetSavedPatterns, and rewrites the
 * button value from the choice. CalculatePoints turns the first input word into PatternPositions,
 * one per entry. AddIds must run before SetPatternList or GetSavedPatterns, because both read the
 * button it creates.
 */
using TelmeDor;
using System.Collections.Generic;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.Forms;
using System.Windows.Forms;
using System;

namespace SELRADOR.SubOpData.Patterns
{
    public class Clone : PatternBase 
    {
        /// <summary>
        /// The only input address; its name is the id of the button created in AddIds.
        /// </summary>
        public enum Address
        {
            CloneName
        }

        /// <summary>
        /// Created in AddIds; its NCValue is the semicolon-separated list of selected pattern keys,
        /// which SetPatternList writes and GetSavedPatterns reads.
        /// </summary>
        private InputDataButton cloneName;
        /// <summary>
        /// Backing delegate for cloneSelectEventVal; it stays null until a handler is added.
        /// </summary>
        private CloneSelectEvent cloneSelectEvent;

        // NO OPERATIONS CODE IN DATALISTE
        public override string TypeId
        {
            get { return "Clone"; }
        }

        // NO OPERATIONS CODE IN DATALISTE
        public override void AddIds(string firstAxis, string secondAxis, string firstRotaryAxis, string secondRotaryAxis)
        {
            // Clearing first means repeated AddIds calls leave exactly one button in the list.
            InputDataList.Clear();

            cloneName = new InputDataButton(Address.CloneName.ToString(), lorleToLang.Pattern, lorleToLang.Select, "lorleTo_LOGO", "");
            // Routes button clicks to CloneSelectEventFire, so subscribers of cloneSelectEventVal
            // are notified with this pattern as sender.
            cloneName.InputBtnClickValue += new InputDataBase.BtnClickEvent(SheetSelectBtn_InputBtnClickValue);

            InputDataList.Add(cloneName);

            SetTypeHelpBox(firstAxis, secondAxis);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SheetSelectBtn_InputBtnClickValue(object sender, EventArgs e)
        {
            CloneSelectEventFire();
        }

        public delegate void CloneSelectEvent(object sender, System.EventArgs e);
        /// <summary>
        /// Custom accessors forward add and remove to the private delegate, so only this class can
        /// raise the event.
        /// </summary>
        public event CloneSelectEvent cloneSelectEventVal
        {
            add
            {
                this.cloneSelectEvent += value;
            }
            remove
            {
                this.cloneSelectEvent -= value;
            }
        }

        private void CloneSelectEventFire()
        {
            // With no subscriber the click does nothing.
            if (cloneSelectEvent != null)
            {
                this.cloneSelectEvent(this, new System.EventArgs());
            }
        }

        // NO OPERATIONS CODE IN DATALISTE
        public override void SetTypeHelpBox(string firstAxis, string secondAxis)
        {
            AddTypeDataList();
        }

        // NO OPERATIONS CODE IN DATALISTE
        public override List<PatternPositions> CalculatePoints(List<CNCWord> inputwords, string firsAxis, string secondAxis, bool isRotating, SortedList<string, Axis> AxList, ref string errMsg)
        {
            // Builds the first word's address followed by each semicolon-separated part of its
            // value; e.g. Address "Clone" and Value "P1;P2" give three positions "Clone", "P1",
            // "P2". All positions have rotation 0, and an empty input list gives an empty result.
            List<PatternPositions> resultList = new List<PatternPositions>();

            if (inputwords.Count > 0)
            {
                CNCWord aWord = inputwords[0];

                resultList.Add(new PatternPositions(aWord.Address, 0d));

                string[] points = aWord.Value.Split(new char[] { ';' });
                foreach (string pos in points)
                {
                    resultList.Add(new PatternPositions(pos, 0d));
                }
            }
            return resultList;
        }

        /// <summary>
        /// This pattern supplies no second point set, so the result is always an empty list.
        /// </summary>
        public override List<PatternPositions> CalculateSecondPoints(List<CNCWord> inputwords, string firstAxis, string secondAxis, bool isRotating, SortedList<string, Axis> AxList,  ref string errMsg)
        {
            return new List<PatternPositions>();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="patterns"></param>
        public void SetPatternList(SortedList<string, string> patterns, Control c)
        {
            // The chooser is filled from GetSavedPatterns, so patterns already named in the button
            // value start as selected.
            DatalistFormBase myChooser = new DatalistFormBase(GetSavedPatterns(patterns), c, lorleToLang.Clone, lorleToLang.Operation);

            myChooser.ItemsUnique = false;

            if (myChooser.ShowDialog() == DialogResult.OK)
            {
                // The old value is discarded only on OK; a cancelled dialog keeps the previous
                // list.
                cloneName.NCValue = "";
                // The chooser reports selections as index strings. Each index i is matched against
                // them, so names follow the SortedList key order and not the click order; e.g.
                // keys A, B, C with selection "0" and "2" give "A;C".
                for (int i = 0; i < patterns.Keys.Count; i++)
                {
                    // SelectedItems must be a List<string>; otherwise the cast yields null and the
                    // Count access throws.
                    List<string> selectedPatterns = myChooser.SelectedItems as List<string>;
                    for (int j = 0; j < selectedPatterns.Count; j++)
                    {
                        if (selectedPatterns[j] == i.ToString())
                        {
                            string name = patterns.Keys[i];
                            // Adds a separator only between names, so the value has no leading or
                            // trailing semicolon.
                            if (cloneName.NCValue != "") cloneName.NCValue += ";";
                            cloneName.NCValue += name;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="patterns"></param>
        private List<CloneItem> GetSavedPatterns(SortedList<string, string> patterns)
        {
            // One row per pattern key, with the pattern's stored string as the shown user name,
            // unselected at first.
            List<CloneItem> PatternIds = new List<CloneItem>();

            foreach (string patternId in patterns.Keys)
            {
                PatternIds.Add(new CloneItem(patternId, patterns[patternId], false));
            }

            // Each entry of the current button value marks every row whose Id is equal to it.
            string[] id2s = cloneName.NCValue.Split(new char[] { ';' });

            foreach (string id2 in id2s)
            {
                foreach (var tempClone in PatternIds)
                {
                    if (tempClone.Id == id2)
                    {
                        tempClone.Selected = true;
                    }
                }
            }

            return PatternIds;
        }
    }

    /// <summary>
    /// One chooser row: the pattern key, its display name, and whether it starts selected.
    /// </summary>
    public class CloneItem
    {
        public string Id { get; private set; }
        public string UserName { get; private set; }
        public bool Selected { get; set; }

        public CloneItem(string iId, string iUserName,  bool iSelected)
        {
            this.Id = iId;
            this.UserName = iUserName;
            this.Selected = iSelected;
        }
    }

    /// <summary>
    /// One computed pattern position: a position string plus a rotation value. ToString returns the
    /// position string.
    /// </summary>
    public class PatternPositions
    {
        string posVal = "";
        double rotVal;

        /// <summary>
        /// the res values calculated if the coordinates are filled from the plane file
        /// </summary>
        /// <param name="iPosVal"></param>
        /// <param name="iRotval"></param>
        public PatternPositions(string iPosVal, double iRotval)
        {
            NCCodeRader myPointConvert = new NCCodeRader();
            // The position text is kept only in the form returned by CommaToDot, never as the raw
            // input.
            posVal = myPointConvert.CommaToDot(iPosVal);
            rotVal = iRotval;
        }

        public string GetPosVal()
        {
            return posVal;
        }

        public double GetRotVal()
        {
            return rotVal;
        }

        /// <summary>
        /// to use tostring instead of GetPosVal()
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return GetPosVal();
        }
    }
}
