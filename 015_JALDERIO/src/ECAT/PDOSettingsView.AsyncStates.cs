/*
 * Holds the state lists for step-by-step PDO download and upload, plus the two routines that
 * report how an upload ended. subFinish empties both available-object lists, redraws the view for
 * slRef and shows a success box. subErrorshow shows the text held in stErrString.
 */
using System.Windows.Forms;
using AlnoTo;
using GalveNia;
using TelmeDor;
using CalraDor;
using MiriRel;

namespace JALDERIO.ECAT
{
    /// <summary>
    /// PDO settings view
    /// </summary>
    public partial class PDOSettingsView : UserControl
    {
        /// <summary>
        /// Async subroutine delegate
        /// </summary>
        private delegate void GeneralVoidDelegate();

        /// <summary>
        /// Async upload pdo
        /// </summary>
        private enum pdoDownloadStates { stIdle, stStart };
        /// <summary>
        /// The upload states list an assignment pass (error clear, info request/response, value
        /// request/response, PDO creation) and then a mapping pass (error clear, info, value,
        /// description request, entry creation), with stError as the final member.
        /// </summary>
        private enum pdoUploadStates
        {
            stIdle,
            stStart,
            stAssignErrClear,
            stAssignInfoReq,
            stAssingSdxInfoResp,
            stAssignValueReq,
            stAssignValueResp,
            stAssingPdoCreate,
            stMappingErrClear,
            stMappingInfoReq,
            stMappingPdoInfoResp,
            stMappingPdoValueReq,
            stMappingPdoValueResp,
            stMappingDescReq,
            stMappingEntryCreate,
            stError
        };

        /// <summary>
        /// Async subroutine
        /// </summary>
        private void subFinish()
        {
            objListAvailableInp.Clear();
            objListAvailableOut.Clear();
            refreshPdoSettingView(slRef);
            VELRETORMessageBox.Show(null, "PDO upload was successful!", "Info", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information, VELRETORMessageBoxDefaultButton.Button2);
        }

        /// <summary>
        /// Async subroutine
        /// </summary>
        private void subErrorshow()
        {
            // stErrString is read here, so it has to hold the error text before this routine runs.
            VELRETORMessageBox.Show(null, "Error occured during PDO upload operation:\n" + stErrString, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button2);
        }
  }
}
