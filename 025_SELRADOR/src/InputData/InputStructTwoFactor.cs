using System.Collections.Generic;

namespace SELRADOR.InputData
{
    /// <summary>
    /// Structure for validation of input data
    /// </summary>
    public class InputStructTwoFactor
    {
        /// <summary>
        /// Groups InputStruct lists under a window key, to look up which structure belongs to an NC
        /// address.
        /// </summary>
        public string Address { get; set; } = "";
        public SortedList<string, List<InputStruct>> validationList = new SortedList<string, List<InputStruct>>();

        public InputStructTwoFactor() { }

        /// <summary>
        /// Adding input structure
        /// </summary>
        /// <param name="item">Text iS address - window i.e. WindowInputsIS136.IS136_DIST_TOO_SMALL.ToString()</param>
        /// <param name="inputsAddresses">Addresses that cannot be the same</param>
        /// <returns></returns>
        public string AddInputStruct(string item, List<InputStruct> inputsAddresses)
        {
            // Returns error text ending in "\r\n", or "" on success. A missing Address is reported
            // but the list is still stored. A duplicate key keeps the first list and reports
            // "Error".
            string err = "";
            if (Address == "")
            {
                err += "Address is missing!" + item;
            }
            if (!validationList.ContainsKey(item))
            {
                validationList.Add(item, inputsAddresses);
            }
            else
            {
                err += "Error";
            }
            if (err != "")
                err += "\r\n";
            return err;
        }

        /// <summary>
        /// Get window inputs for input of nc address (i.e. window IS136_DIST_TOO_SMALL for nc address 'E')
        /// </summary>
        /// <param name="address">NC address i.e. 'I'</param>
        /// <returns>List<str> with strings i.e. WindowInputsIS136.IS136_DIST_TOO_SMALL.ToString())</returns>
        public InputStruct GetWindowInputsFromAddress(string address)
        {
            // SortedList walks its keys in sorted order, so when several lists hold the same
            // address, the first key in that order wins.
            foreach (string key in validationList.Keys)
            {
                List<InputStruct> item = validationList[key];
                for (int i = 0; i < item.Count; i++)
                {
                    if (item[i].Address == address)
                    {
                        return (InputStruct)item[i];
                    }
                }
            }

            // Callers must handle null when no list contains the address.
            return null;
        }

    }

    /// <summary>
    /// Structure for validation of input data
    /// </summary>
    public class InputStruct
    {
        /// <summary>
        /// Maps a window key to the input addresses tied to it.
        /// </summary>
        public string Address { get; set; } = "";
        public SortedList<string, List<string>> validationList = new SortedList<string, List<string>>();

        public InputStruct()
        {
        }

        public InputStruct(string iAddress)
        {
            this.Address = iAddress;
        }

        /// <summary>
        /// Adding input structure
        /// </summary>
        /// <param name="item">Text iS address - window i.e. WindowInputsIS136.IS136_DIST_TOO_SMALL.ToString()</param>
        /// <param name="inputsAddresses">Addresses that cannot be the same</param>
        /// <returns></returns>
        public string AddInputStruct(string item, List<string> inputsAddresses)
        {
            // Same result rules as InputStructTwoFactor.AddInputStruct. A duplicate key keeps the
            // list added first.
            string err = "";
            if (Address == "")
            {
                err += "Address is missing!" + item;
            }
            if (!validationList.ContainsKey(item))
            {
                validationList.Add(item, inputsAddresses);
            }
            else
            {
                err += "Error";
            }
            if (err != "")
                err += "\r\n";
            return err;
        }

        /// <summary>
        /// Get window addresses for nc address (i.e. window IS136_DIST_TOO_SMALL for nc address 'E')
        /// </summary>
        /// <param name="address">NC address i.e. 'I'</param>
        /// <returns>List<str> with strings i.e. WindowInputsIS136.IS136_DIST_TOO_SMALL.ToString())</returns>
        public List<string> GetWindowInputsFromAddress(string address)
        {
            if (validationList.ContainsKey(address))
            {
                // Returns the stored list itself, so changing the result changes this structure. A
                // missing key gives a new empty list, never null.
                return (List<string>)validationList[address];
            }
            else
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Get window adresses for nc address (i.e. window IS136_DIST_TOO_SMALL for nc address 'E') which wasn´t selected
        /// </summary>
        /// <param name="iAddress">NC address i.e. 'I'</param>
        /// <param name="iSelectedList">NC address i.e. 'I'</param>
        /// <returns>List<str> with strings i.e. WindowInputsIS136.IS136_DIST_TOO_SMALL.ToString())</returns>
        public List<string> GetUnselectedWindowInputsFromAddress(string iAddress, List<string> iSelectedList)
        {
            // Collects addresses from every other key that are not already selected, without
            // duplicates and in the order first met. For A:[p,q], B:[q,r] with iAddress "A" and
            // selected [r], the result is [q].
            List<string> ret = new List<string>();
            foreach (KeyValuePair<string, List<string>> item in validationList)
            {
                //dont take those inputs into the account
                if (item.Key != iAddress)
                {
                    List<string> newWD = (List<string>)validationList[item.Key];
                    for (int i = 0; i < newWD.Count; i++)
                    {
                        //skip already selected
                        bool isSelected = false;
                        for (int j = 0; j < iSelectedList.Count; j++)
                        {
                            //selected adress found
                            if (newWD[i] == iSelectedList[j])
                            {
                                isSelected = true;
                                break;
                            }
                        }
                        if (!isSelected)
                        {
                            bool isInRet = false;
                            for (int j = 0; j < ret.Count; j++)
                            {
                                if (ret[j] == newWD[i])
                                {
                                    isInRet = true;
                                    break;
                                }
                            }
                            if (!isInRet)
                                ret.Add(newWD[i]);
                        }
                    }
                }
            }
            return ret;
        }
    }
}
