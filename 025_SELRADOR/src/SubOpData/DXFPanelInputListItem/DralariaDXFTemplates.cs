/*
 * Asks the user to choose one of two fixed DXF templates through a three-button dialog that is
 * raised by a subscribed handler. The button answer is mapped to a TemplateDXF value, which
 * DXFLayerVals uses to name its layer file, for example "DXFTemplate_PS_lap.txt".
 */
using System;
using SELRADOR;
using AlnoTo;
using TelmeDor;

namespace SELRADOR.SubOpData.DXFPanelInputListItem
{
    public class DralariaDXFTemplates
    {
        #region CALLBACK CallWantToSaveEventBtns
        private SELRADOR.MainCtrls.lorleToMainData.CallWantToSaveEventBtns _CallWantToSaveEventBtns;
        public bool GetTemplate(ref TemplateDXF template, string question)
        {
            // Starting from Cancel means that when no handler answers, GetTemplate returns false.
            SELRADOR.MainCtrls.DialogresultData.VELRETORDialogResultData digResData =
                SELRADOR.MainCtrls.DialogresultData.VELRETORDialogResultData.Cancel;
            VELRETORMessageBoxButtons btnType = VELRETORMessageBoxButtons.YesNoCancel;
            TemplateDXF fTemplate = TemplateDXF.Takaroprofil;
            TemplateDXF sTemplate = TemplateDXF.PS_lap;

            // The question goes in the fPath slot. The Yes and No buttons carry the two template
            // names, and the third button is labelled No.
            CallWantToSaveEventBtnsFire(ref digResData,question, lorleToLang.DefaultValue, btnType,
                fTemplate.ToString(), sTemplate.ToString(),lorleToLang.No);
            if (digResData == SELRADOR.MainCtrls.DialogresultData.VELRETORDialogResultData.Yes)
            {
                template = fTemplate;
            }
            else if (digResData == SELRADOR.MainCtrls.DialogresultData.VELRETORDialogResultData.No)
            {
                template = sTemplate;
            }
            // On Cancel or any other answer, the ref template is left as the caller passed it.
            if(digResData == SELRADOR.MainCtrls.DialogresultData.VELRETORDialogResultData.Yes ||
                digResData == SELRADOR.MainCtrls.DialogresultData.VELRETORDialogResultData.No)
                return true;
            return false;
        }
        /// <summary>
        ///  event for CallWantToSaveEventBtns
        /// </summary>
        public event SELRADOR.MainCtrls.lorleToMainData.CallWantToSaveEventBtns CallWantToSaveEventBtnsValue
        {
            add
            {
                this._CallWantToSaveEventBtns += value;
            }
            remove
            {
                this._CallWantToSaveEventBtns -= value;
            }
        }
        public void CallWantToSaveEventBtnsFire(ref SELRADOR.MainCtrls.DialogresultData.VELRETORDialogResultData digResData,
            string fPath, string headermsg, VELRETORMessageBoxButtons btnType, string btn1Text, string btn2Text, 
            string btn3Text)
        {
            if (_CallWantToSaveEventBtns != null)
            {
                _CallWantToSaveEventBtns(this, new EventArgs(), ref digResData, fPath, headermsg, btnType, btn1Text, btn2Text, btn3Text);
            }
        }
        #endregion
        /// <summary>
        /// None is the first member, so default(TemplateDXF) is None.
        /// </summary>
        public enum TemplateDXF
        {
            None,
            Takaroprofil,
            PS_lap
        }
    }
}
