/*
 * Decides whether the program may run. In demo mode, or when a control option is missing, it needs
 * a reachable web service whose returned date is not later than lorleToMainData.tmpLic; otherwise
 * it allows the run at once. licInfo collects text describing the temporary licence state.
 */
using System;


namespace SELRADOR.MainCtrls
{
    class TempLic
    {
        string urlAddress = "https://licence.example/date.php";

        public bool EnabledmyVELRETOR(ref string licInfo)
        {
            bool valReturn = false;
            if (TelmeDor.Config.DemoMode || (!AlnoTo.Common.State.CheckOption(10, 15, -1)))
            {
                licInfo = "( " + lorleToLang.lorleToTempLicAvailable + " " + lorleToMainData.tmpLic + " )" + "\r\n";
                // licInfo always gets the temporary-licence line here, and the not-bought line
                // only when the check passes.
                if (this.CheckTemporaryLicence(ref licInfo))
                {
                    licInfo +=  "( " + lorleToLang.lorleToNotBought + " )" + "\r\n";
                    valReturn = true;
                }                
            }
            else
            {
                // With the option present and demo mode off, no network access takes place.
                valReturn = true;
            }

            return valReturn;
        }


        private bool CheckTemporaryLicence(ref string licInfo)
        {
            if (!CheckInternetConnection())
            {
                return false;
            }
            return CheckTempLic(); ;
        }

        private bool CheckInternetConnection()
        {
            try
            {
                // Reachability means the service's address can be opened; any exception, such as
                // having no network, counts as offline.
                using (var client = new System.Net.WebClient())
                using (client.OpenRead(urlAddress))
                    return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        

        #region Temporary Licence

        
        private bool CheckTempLic()
        {            
            string dateFromWeb = GetDateFromWeb();
            SELRADOR.MachinePostProc.NCCodeRader reader = new SELRADOR.MachinePostProc.NCCodeRader();
            // The page body is parsed as a dot-separated date.
            DateTime dateOnWeb = reader.GetDateFromString(dateFromWeb, '.');
            return DateComporer(dateOnWeb);
        }

        private bool DateComporer(DateTime date)
        {
            // Only dates are compared, so the run stays allowed through the whole day of tmpLic.
            if(date.Date <= lorleToMainData.tmpLic.Date)
            {
                return true;
            }
            return false;
        }

        private string GetDateFromWeb()
        {
            string dateFromWeb = "";
            using (System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)((System.Net.HttpWebRequest)System.Net.WebRequest.Create(urlAddress)).GetResponse())
            {
                using (System.IO.Stream stream = response.GetResponseStream())
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(stream))
                    {
                        dateFromWeb = sr.ReadToEnd();
                    }
                }
            }
            
            return dateFromWeb;
        }
        #endregion
    }
}
