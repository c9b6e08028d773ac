/*
 * Hosts a list of operation buttons, a strip of copy, rename and delete buttons, and an add label,
 * and passes user actions on to the OperationBoxData passed in. The OperationList is built from
 * boxData.opListData. Its selection changes switch the three strip buttons on or off, and its
 * button-click and file-drop events are passed on to this control's own BtnClick and
 * NewmyNCTFileValue subscribers. Import requests raised by boxData open a selection dialog here.
 * The subscription behind them is made in the constructor and removed in OnHandleDestroyed.
 */
using TelmeDor;
using SELRADOR;


using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SELRADOR.Forms;





namespace SELRADOR.MainCtrls
{
    /// <summary>
    /// designates  the whole operation box as a control
    /// operationlist and operationctrl are btn containers
    /// </summary>

    class OperationBox : UserControl
    {

        private OperationBoxData boxData;
        private lorleToMainData.NewmyNCTFileEvent NewmyNCTFile;
        private System.ComponentModel.IContainer components;
        private OperationList operationList1;
        private System.Windows.Forms.Panel oprationCtrl1;
        private System.Windows.Forms.Button CopyBtn;
        private System.Windows.Forms.Button DeleteBtn;
        private System.Windows.Forms.Button RenameBtn;
        private TelmeDor.VELRETORLabel addlabel;
        SubOpGeneratedBitmaps btnBitMaps = new SubOpGeneratedBitmaps();
        public OperationBox(OperationBoxData iBoxData)
        {
            boxData = iBoxData;
            // The list must exist before InitializeComponent runs, because that method sets the
            // list's properties, attaches its handlers and adds it to Controls; a null field there
            // would throw.
            operationList1 = new OperationList(boxData.opListData);
            InitializeComponent();

            // This subscription is removed in OnHandleDestroyed, so boxData stops calling into a
            // control whose handle is gone.
            boxData.CallImportFormEventValue +=
                new OperationBoxData.CallDialogEvent(BoxData_CallImportForm);
              
                
            
        }

        /// <summary>
        /// Lists opNames in a multi-select dialog and, on OK, hands the chosen names, the import
        /// candidates and the file name to ImportSelectedOperations. Any non-empty text that call
        /// writes into oStr counts as an error.
        /// </summary>
        void BoxData_CallImportForm(object sender, EventArgs e, 
            SortedList<int, string> opNames, List<OperationImport> namesForImport, string ifileName)
        {
            DatalistFormBase selectForm = new DatalistFormBase(opNames, lorleToLang.Operation, this);
            selectForm.ItemsUnique = false;
            selectForm.Text = lorleToLang.OperationsToImport;
            if (selectForm.ShowDialog() == DialogResult.OK)
            {

                string oStr = "";
                boxData.ImportSelectedOperations(namesForImport,
                    ref oStr, selectForm.SelectedItems as List<string>, ifileName);
                // Both the logged message and the message-box event carry the fixed text below,
                // not the content of oStr.
                if (oStr != null && oStr.Length > 0)
                {
                    string oMsgDuring =  "Load Operations Error DURING IMPORT";
                    
                    myMessage.SetMessage(this.Name, oMsgDuring, 600);
                    boxData.opListData.ShowMessageBoxEventFire(this, new EventArgs(), this.Name, oMsgDuring);
                    
                }
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // on both the OK and the cancel path.
            selectForm.Dispose();
           
        }

        /// <summary>
        /// resizes this control
        /// </summary>
        /// <param name="panelsHeight"> heigth of parent panels</param>
        internal void ResizePanel(int panelsHeight, int padding)
        
        {   int iH =  panelsHeight - oprationCtrl1.Height - padding;
            this.Height = panelsHeight;
            // The list fills the space above the strip, less the add label and padding. For
            // example, panelsHeight 590, strip height 50 and padding 3 give iH = 537, a list
            // height of 537 - 49 - 6 - 1 = 481, and the strip's top at 537.
            operationList1.Height = iH - addlabel.Height - (2*padding) - 1;
            oprationCtrl1.Location = new Point(oprationCtrl1.Location.X, iH);
        }

        /// <summary>
        /// Handlers are stored in the list itself, which raises the event with the clicked
        /// operation's GenerateButtonData as sender.
        /// </summary>
        public event OperationList.BtnClickEvent BtnClick
        {
            add { operationList1.BtnClickValue += value; }
            remove { operationList1.BtnClickValue -= value; }
        }
        
        //-----------------------------------------
        // copy operation
        //-----------------------------------------

        private void CopyBtn_Click(object sender, EventArgs e)
        {
            string errMsg = "";
            string oErrDesc = "";
            // Copy reports failure by leaving errMsg non-empty. oErrDesc carries the detail, which
            // goes only into the fired message; the box shows the generic text.
            boxData.Copy(ref errMsg, ref oErrDesc);
            if (errMsg != "")
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(30, 9, 901,
                    lorleToLang.Message_CopyNotSuccessfull +
                   ": "+ oErrDesc);

                myMessage.ShowMessageBox(this,
                    lorleToLang.Message_CopyNotSuccessfull);

            }
        }


        //--------------------------------------------
        // Rename operation
        //--------------------------------------------

        private void RenameBtn_Click(object sender, EventArgs e)
        {
            GenerateButtonData btnData = null;
            int btnIndex = -1;
            // btnData stays null when nothing is selected, and then nothing happens.
            boxData.CheckSelectBtn(ref btnData, ref btnIndex);

            if (btnData != null)
            {
                RenameOperation(btnData);
            }
        }


        /// <summary>
        /// Prefills the dialog with the current CustomName and writes the edited name back only on
        /// OK. Cancel leaves the button unchanged.
        /// </summary>
        public void RenameOperation(GenerateButtonData iButton)
        {

            ReNameForm oChangeBtnForm = new SELRADOR.Forms.ReNameForm( null);
            oChangeBtnForm.Caption = lorleToLang.Rename;
            oChangeBtnForm.BtnName = iButton.CustomName;
            lorletoCommons.ActivateControl(oChangeBtnForm);
            if (oChangeBtnForm.ShowDialog() == DialogResult.OK)
            {
                iButton.CustomName = oChangeBtnForm.BtnName;
            }
            oChangeBtnForm.Dispose();

        }


        //--------------------------------------------
        // Delete operation
        //--------------------------------------------

        private void DeleteBtn_Click(object sender, EventArgs e)
        {
            // The list asks for confirmation and deletes only on Yes.
            operationList1.DeleteSelectedOperation(sender, e);
           
        }

        /// <summary>
        /// setting the copy, delete and rename buttons enabled and disabled dependent
        /// on the operation selected and is unlocked
        /// </summary>
        private void operationList1_SelectedItemChanged(object sender, EventArgs e, bool iBtnEnable)
        {
            
            // The list passes the negation of the selected button's LockedBtn, so selecting a
            // locked operation disables all three buttons. The image keys match the resources the
            // buttons start with.
            SetBtnEnable(CopyBtn,  "copy", iBtnEnable);
            SetBtnEnable(DeleteBtn, "delete", iBtnEnable);
            SetBtnEnable(RenameBtn, "edit", iBtnEnable);
           

        }

        /// <summary>
        /// set background image and enabled property of btn according the parameter iBtnEnable
        /// </summary>
        private void SetBtnEnable(Button iBtn, string btnImage, bool iBtnEnable)
        {
           
            // Images are fetched and swapped only when the state actually changes, so repeated
            // calls with the same value do nothing.
            if (iBtn.Enabled != iBtnEnable)
            {
                SubOpGeneratedBitmaps.GenBitmaps oBmState = btnBitMaps.GetIcons(btnImage);
                if (iBtnEnable == true)
                {
                    iBtn.BackgroundImage = oBmState.GetIcon();
                }
                else
                {
                    iBtn.BackgroundImage = oBmState.GetInactiveICon();
                }
               
  
                iBtn.Enabled = iBtnEnable;

            }
        }



        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }
        private void operationList1_NewmyNCTFile(object sender, EventArgs e, string iHelpText)
        {
            // Passes the dropped file name from the list on to this control's subscribers; with
            // none attached the drop is ignored.
            if (NewmyNCTFile != null)
            {
                NewmyNCTFile(sender, e, iHelpText);
            }
        }


        /// <summary>
        /// new lorleto file has been selected by drag and drop to this object
        /// </summary>
        public event lorleToMainData.NewmyNCTFileEvent NewmyNCTFileValue
        {
            add { NewmyNCTFile += value; }
            remove { NewmyNCTFile -= value; }
        }



        public void Addbtn_Click(object sender, EventArgs e)
        {
            
                try
                {
                    // While boxData reports Handled, the add label does nothing.
                    if (boxData.Handled == false)
                    {

                        OperationForms selectForm = new OperationForms(this, boxData.opListData.GetIs5Ax());
                        // The form is registered with the soft-key form only when both the main
                        // form and its softkeyForm are found; otherwise the dialog still opens.
                        CalraDor.TouchForm oForm = lorletoCommons.GetmySELRADOR(this);
                        if ((oForm != null) && (oForm.softkeyForm != null))
                        {
                            oForm.softkeyForm.AddNctForm(selectForm);

                        }
                        if (selectForm.ShowDialog() == DialogResult.OK)
                        {

                            OperationBtn newOperation = selectForm.SelectedOP;
                            if (newOperation != null)
                            {
                                List<string> generateParameters = null;

                                // The new item is created from the chosen button's operation type
                                // and NC code id, with -1 as index, an empty name, no parameters,
                                // and the file currently edited.
                                boxData.AddNewItem(newOperation.GenerateOprType, -1, "",
                                    generateParameters, true, true, newOperation.IdNCCode, boxData.EditedFile);
                            }
                        }
                    }
                }
                catch (Exception excep)
                {
                    // Any exception from building or adding the operation is both fired as a
                    // message and shown in a box, with its text appended.
                    VELRETOREventClass.EventSetMsgFromCSharpFire(30, 9, 901, "lorleTo: " +
                        lorleToLang.Message_CreateBtnError + "\r\n" + excep.Message);

                    myMessage.ShowMessageBox(this, 
                        lorleToLang.Message_CreateBtnError + "\r\n" + excep.Message);
                }
            
        }

        //----------------------------------------------
        // dispose
        //-----------------------------------------------

        protected override void OnHandleDestroyed(System.EventArgs e)
        {
            // A new delegate over the same target and method compares equal, so this removes the
            // handler added in the constructor.
            boxData.CallImportFormEventValue -= new OperationBoxData.CallDialogEvent(BoxData_CallImportForm);
            base.OnHandleDestroyed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the add label at the top, the list below it and the button strip at the bottom,
        /// and wires the click handlers. ResizePanel later moves the strip and stretches the list.
        /// </summary>
        private void InitializeComponent()
        {
            this.oprationCtrl1 = new System.Windows.Forms.Panel();
            this.CopyBtn = new System.Windows.Forms.Button();
            this.RenameBtn = new System.Windows.Forms.Button();
            this.DeleteBtn = new System.Windows.Forms.Button();
            this.addlabel = new TelmeDor.VELRETORLabel();
            this.oprationCtrl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // oprationCtrl1
            // 
            this.oprationCtrl1.BackColor = System.Drawing.Color.Transparent;
            this.oprationCtrl1.Controls.Add(this.CopyBtn);
            this.oprationCtrl1.Controls.Add(this.RenameBtn);
            this.oprationCtrl1.Controls.Add(this.DeleteBtn);
            this.oprationCtrl1.Location = new System.Drawing.Point(4, 534);
            this.oprationCtrl1.Name = "oprationCtrl1";
            this.oprationCtrl1.Size = new System.Drawing.Size(185, 50);
            this.oprationCtrl1.TabIndex = 1;
            // 
            // CopyBtn
            // 
            this.CopyBtn.BackgroundImage = global::SELRADOR.Resources.copy;
            this.CopyBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.CopyBtn.Enabled = true;
            this.CopyBtn.FlatAppearance.BorderSize = 0;
            this.CopyBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CopyBtn.Location = new System.Drawing.Point(5, 0);
            this.CopyBtn.Margin = new System.Windows.Forms.Padding(0);
            this.CopyBtn.Name = "CopyBtn";
            this.CopyBtn.Size = new System.Drawing.Size(50, 50);
            this.CopyBtn.TabIndex = 0;
            this.CopyBtn.UseVisualStyleBackColor = true;
            this.CopyBtn.Click += new System.EventHandler(this.CopyBtn_Click);
            // 
            // RenameBtn
            // 
            this.RenameBtn.BackColor = System.Drawing.Color.Transparent;
            this.RenameBtn.BackgroundImage = global::SELRADOR.Resources.edit;
            this.RenameBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.RenameBtn.CausesValidation = false;
            this.RenameBtn.Enabled = true;
            this.RenameBtn.FlatAppearance.BorderSize = 0;
            this.RenameBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.RenameBtn.Location = new System.Drawing.Point(67, 0);
            this.RenameBtn.Margin = new System.Windows.Forms.Padding(0);
            this.RenameBtn.Name = "RenameBtn";
            this.RenameBtn.Size = new System.Drawing.Size(50, 50);
            this.RenameBtn.TabIndex = 1;
            this.RenameBtn.UseVisualStyleBackColor = false;
            this.RenameBtn.Click += new System.EventHandler(this.RenameBtn_Click);
            // 
            // DeleteBtn
            // 
            this.DeleteBtn.BackgroundImage = global::SELRADOR.Resources.delete;
            this.DeleteBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.DeleteBtn.Enabled = true;
            this.DeleteBtn.FlatAppearance.BorderSize = 0;
            this.DeleteBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.DeleteBtn.Location = new System.Drawing.Point(130, 0);
            this.DeleteBtn.Margin = new System.Windows.Forms.Padding(3, 3, 5, 3);
            this.DeleteBtn.Name = "DeleteBtn";
            this.DeleteBtn.Size = new System.Drawing.Size(50, 50);
            this.DeleteBtn.TabIndex = 2;
            this.DeleteBtn.UseVisualStyleBackColor = true;
            this.DeleteBtn.Click += new System.EventHandler(this.DeleteBtn_Click);
            // 
            // operationList1
            // 
            this.operationList1.AllowDrop = true;
            this.operationList1.AutoScroll = true;
            this.operationList1.BackColor = System.Drawing.Color.Transparent;
            this.operationList1.Location = new System.Drawing.Point(2, 56);
            this.operationList1.Margin = new System.Windows.Forms.Padding(0);
            this.operationList1.Name = "operationList1";
            this.operationList1.Size = new System.Drawing.Size(185, 477);
            this.operationList1.TabIndex = 0;
            this.operationList1.SelectedItemChangedValue += new SELRADOR.MainCtrls.OperationList.SelectedItemChangedDelegate(this.operationList1_SelectedItemChanged);
            this.operationList1.NewmyNCTFileValue += new SELRADOR.MainCtrls.lorleToMainData.NewmyNCTFileEvent(this.operationList1_NewmyNCTFile);
            // 
            // addbtn
            // 
            this.addlabel.BackColor = System.Drawing.Color.White;
            this.addlabel.BorderColor = System.Drawing.SystemColors.GrayText;
            this.addlabel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.addlabel.BackgroundImage = global::SELRADOR.Resources.addBtn_green;
            this.addlabel.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.FixedSingle;
            this.addlabel.Location = new System.Drawing.Point(9, 4);
            this.addlabel.Name = "addbtn";
            this.addlabel.Size = new System.Drawing.Size(175, 49);
            this.addlabel.TabIndex = 2;
            this.addlabel.Text = "";
            this.addlabel.Click += new System.EventHandler(this.Addbtn_Click);
     
            // 
            // OperationBox
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.addlabel);
            this.Controls.Add(this.oprationCtrl1);
            this.Controls.Add(this.operationList1);
            this.Name = "OperationBox";
            this.Size = new System.Drawing.Size(193, 590);
            this.oprationCtrl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
