using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;



using TelmeDor;

using SELRADOR.SubOpData.Patterns;


namespace SELRADOR.MainCtrls
{
    /// <summary>
    /// user control hosts buttons  coding operations
    /// where all necessary codings for a workpieceside is stored in one file
    /// operationcontainer and history datacontainer are created here
    /// </summary>
    public class OperationList : UserControl
    {
        private OperationListData OpListData;
        private System.ComponentModel.IContainer components;
        //------------------------
        //members
        int GapBetweenControls = 3;

        public OperationList(OperationListData iOpListData)
        {
            InitializeComponent();
            OpListData = iOpListData;
            OpListData.OpAddRemoveValue += new OperationListData.OperationAddedRemove(OpListData_OpAddRemoveValue);
            OpListData.cloneSelectEventVal +=
                new Clone.CloneSelectEvent(OpListData_cloneSelectEventVal);

        }

        /// <summary>
        /// a clone entry has been selected,
        /// to the operations corresponding to the selected clone entry
        /// the clone is added.
        /// </summary>
        private void OpListData_cloneSelectEventVal(object sender, EventArgs e)
        {
            
            if (sender is Clone)
            {
                Clone oClone = sender as Clone;
                List<GenerateButtonData> pdataList = OpListData.GetGenerationControlList();
                SortedList<string,string> pList = new SortedList<string, string>();
                
                
                   // add all pattern operations to the patternliist
                  for(int i = 0; i < pdataList.Count; i++)
                  {
                      if (pdataList[i].myOperation.GetPatternPanelId() > -1)
                      {
                          // The loop index is appended to the internal id, so two operations with
                          // the same id still get distinct keys; Add throws on a repeated key.
                          pList.Add(pdataList[i].myOperation.InternalID + i, pdataList[i].myOperation.CustomName); 
                      }
                  }

                  // use the internal id of the pattern to remove it from the patternlist
                  int iInd = -1;
                  for (int i = 0; i < pdataList.Count; i++)
                  {
                      if ((pdataList[i] != null) && (pdataList[i].myOperation.IsThisPatternClone(oClone)))
                      {
                          iInd = i;
                          break;
                      }
                  }

                  // When no operation owns this clone, the clone's pattern list is left unchanged.
                  if (iInd > -1)
                  {
                      // The key must be rebuilt with the same index used when it was added, or
                      // nothing is removed.
                      pList.Remove(pdataList[iInd].myOperation.InternalID + iInd);
                      oClone.SetPatternList(pList, this);
                  }
            }
        }


        /// <summary>
        /// an operation has been added or removed into operationBoxdata: operationlistdata
        /// </summary>
        private void OpListData_OpAddRemoveValue(object sender, EventArgs e,
            bool AddOrRemove, GenerateButtonData btnData, int btnIndex)
        {
          
            
          
            ConvertOperationDataToBtn convert = new ConvertOperationDataToBtn();
            if (AddOrRemove)
            {
                GenerateButton btnCtrl = convert.GetGenerateBtn(btnData);
                AddNewBtn(btnCtrl, btnIndex, btnData);
            }
            else
            {
                try
                {
                    // The button is found by btnIndex as a child index, which holds only while
                    // child order matches the data order.
                    GenerateButton btnCtrl = this.Controls[btnIndex] as GenerateButton;
                    convert.DisposeGenerateBtnEvents(btnData, btnCtrl);
                    DisPoseBtn(btnCtrl);
                }
                catch(Exception)
                {
                    myMessage.SetMSGANDShowMessageBox(this, this.Name,
                       "DeleteBtnError", "DeleteBtnError");
                }
              
            }
        }

        /// <summary>
        /// add a new generate button to operationlist
        /// </summary>
        /// <param name="btnCtrl"></param>
        /// <param name="btnIndex"></param>
        /// <param name="btnData"></param>

        private void AddNewBtn(GenerateButton btnCtrl, int btnIndex, GenerateButtonData btnData)
        {
            btnCtrl.Parent = this;


            //---------------------------------
            //subscribe to btnclick anodnyumous 
            //---------------------------------
            btnCtrl.Click += new EventHandler(this.Btn_Click);
            btnCtrl.SelectedChangedValue += new GenerateButton.SelectedChangedEvent(BtnCtrl_SelectedChangedValue);
            btnCtrl.KeyDown += new KeyEventHandler(Btn_KeyDown);

            // set the icon of the operation
            System.Resources.ResourceManager rm = global::SELRADOR.Resources.ResourceManager;
            btnCtrl.Image = (Bitmap)rm.GetObject(btnData.myOperation.MyIcon);
            btnCtrl.ImageAlign = ContentAlignment.MiddleLeft;
            this.Controls.Add(btnCtrl);
            // Child order in Controls is the drawing order and the index used to look up data in
            // Btn_ClickReally and on removal, so it has to stay in step with the list data.
            this.Controls.SetChildIndex(btnCtrl, btnIndex + 1);
            lorletoCommons.ActivateControl(btnCtrl);
            RefreshDrawingPoint(this.Controls);
        }

        private void BtnCtrl_SelectedChangedValue(object sender, EventArgs e, bool isSelected)
        {
            if (sender is GenerateButton)
            {
                GenerateButton oGenBtn = sender as GenerateButton;
                oGenBtn.Invalidate();

                // Only a selection, not a deselection, updates the buttons of the box and raises
                // the click.
                if (_SelectedItemChanged != null & isSelected)
                {
                    _SelectedItemChanged(sender, e, !oGenBtn.LockedBtn);

                    Btn_ClickReally(oGenBtn, e, true);
                }

            }
        }
        

        private void DisPoseBtn(GenerateButton btnCtrl)
        {
            //-----------------------
            //unsubscribe button click event
            //--------------------------
            btnCtrl.SelectedChangedValue -= new GenerateButton.SelectedChangedEvent(BtnCtrl_SelectedChangedValue);

            // Handlers are removed before Dispose so the list holds no reference to the disposed
            // button.
            btnCtrl.Click -= new System.EventHandler(this.Btn_Click);


        

            btnCtrl.Dispose();
            RefreshDrawingPoint(this.Controls);
        }
  

        //------------------------
        //various
        //------------------------
        /// <summary>
        /// delete an operation
        /// </summary>
        public void DeleteSelectedOperation(object sender, EventArgs e)
        {
            GenerateButtonData btnData = null;
            int btnIndex = -1;
            OpListData.CheckSelectBtn(ref btnData, ref btnIndex);
            
            if (btnData != null)
            {
                VELRETORDialogResult sel = myMessage.ShowMessageBox(this, lorleToLang.Message_ConfirmDelete,
                    lorleToLang.Message_ConfirmDeleteHead, VELRETORMessageBoxButtons.YesNo);


                if (sel == VELRETORDialogResult.Yes)
                {
                    OpListData.DeleteOperation(btnData);
                }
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


           //------------------------
           //drag and drop eventhandling
           //----------------------------

        private void OperationList_DragDrop(object sender, DragEventArgs e)
        {
            GenerateButton btnData = (GenerateButton)e.Data.GetData(typeof(GenerateButton));

            if (btnData != null)
            {
                // avoid swaping operations that are locked
                if (btnData.LockedBtn == false)
                {
               
                    GenerateBtnDragged(sender, e, btnData);
                }
            }
            else
            {
                // another operationfile has been droped to this list
                string[] fileStrings = (string[])e.Data.GetData(DataFormats.FileDrop);

                // Only a drop of exactly one file opens it; several files are ignored.
                if ((fileStrings != null) && (fileStrings.Length == 1))
                {
                    string fileName = fileStrings[0];
                    OpenNewmyNCTEventFire(sender, e, fileName);
                }
            }
   
        }

        /// <summary>
        /// a generatebutton that was dragand dropped to this operationlist gets a new
        /// position
        /// </summary>
        public void GenerateBtnDragged(object sender, DragEventArgs e, GenerateButton data)
        {
            OperationList operationlist = (OperationList)sender;
            //---------------------------------
            //get the dragdrop position
            //----------------------------------

            Point p = operationlist.PointToClient(new Point(e.X, e.Y));

            // The drop point can land between overlapping buttons or on the start button, so
            // GetDragDropItem corrects it.
            Control control = this.GetDragDropItem(p, data);

            // the new position index
            int oControlIndex = operationlist.Controls.GetChildIndex(control, false);

            // cannot leave last or first can happen because buttons arr allways  overlapping
            if ((oControlIndex != 0) && (oControlIndex != operationlist.Controls.Count - 1) &&
                oControlIndex != -1)
            {


                // past the new position  of the generatebtn to the operationbtndata in the OperationhistoryList
                int oldPosIndex = this.Controls.GetChildIndex(data);
                operationlist.Controls.SetChildIndex(data, oControlIndex);
                RefreshDrawingPoint(operationlist.Controls);
                operationlist.Invalidate();
                OpListData.MovetItem(oldPosIndex, oControlIndex);
            }

            // the outcome is the same control, set the enebled or disabled state

            if (control == data)
            {
                int oStart = data.MouseDragStartX;
                int oDropped = p.X;

                int diff = oDropped - oStart;

                // the threshold is a third of the with of control
                int oThreshold = data.Width / 3;

                // index of the active control
                int oContrIndex = this.Controls.GetChildIndex(data);


                // turned on
                if (diff > oThreshold)
                {
                    OpListData.SetThisOPEnabled(oContrIndex, true);
                }
                else
                {
                    if (diff < -oThreshold)
                    {

                        // turned off
                        OpListData.SetThisOPEnabled(oContrIndex, false);
                    }
                }
            }
        }

        /// <summary>
        /// order the lorleto form to open a new file with drag and drop of myn file 
        /// </summary>
        private void OpenNewmyNCTEventFire(object sender, DragEventArgs e, string newFileName)
        {
            if (NewmyNCTFile != null)
            {
                NewmyNCTFile(sender, e, newFileName);
            }
        }
       

        /// <summary>
        /// opens a new file with drag and drop of myn files
        /// </summary>
        public event lorleToMainData.NewmyNCTFileEvent NewmyNCTFileValue
        {
            add {NewmyNCTFile += value;}
            remove { NewmyNCTFile -= value;}
        }

        /// <summary>
        /// genreate control on the given point to have the correct  index
        /// </summary>
        private Control GetDragDropItem(Point p, GenerateButton data)
        {
            Control control = this.GetChildAtPoint(p);


            // because the buttons are overlapping the panel gest sometimes the focus
            //in the range of index 0() (startbutton) and (controls.count -1) (endbutton
            if (Controls.Count > 2)
            {
                if ((control == null) || (control == this.Controls[0]))
                {
                    int bottom = this.Controls.Count - 2;
                    int oFirstY = this.Controls[1].Location.Y;
                    int oLastIndex = this.Controls[bottom].Location.Y;

                    // if left at the bottom
                    if (p.Y > oLastIndex)
                    {
                        p = new Point(p.X, oLastIndex);
                        control = this.GetChildAtPoint(p);
                    }
                    else
                    // if left on the top
                        if (p.Y < oFirstY)
                        {
                            p = new Point(p.X, oFirstY);
                            control = this.GetChildAtPoint(p);
                        }
                        else
                        {

                            // Between rows, the point is moved half a dragged button toward the
                            // dragged button's position. Example: height 40 moves it 20 pixels.
                            int adder = data.Height / 2;

                            if (p.Y < data.Location.Y)
                            {
                                p = new Point(p.X, p.Y + adder);
                                control = this.GetChildAtPoint(p);
                            }
                            else
                            {

                                p = new Point(p.X, p.Y - adder);
                                control = this.GetChildAtPoint(p);
                            }
                        }
                }
            }

            return control;
        }

     

        /// <summary>
        /// sets the drag drop handling when the mouse enters the operationlist area
        /// but lets it pass if opetationhistoryList is handling a operation
        /// </summary>
        /// <param name="sender"></param>
        private void OperationList_DragEnter(object sender, DragEventArgs e)
        {
            // While an operation is being handled the effect is left as it arrived, so no move or
            // copy is offered.
            if (OpListData.Handled == false)
            {
                GenerateButton generateBtn = (GenerateButton)e.Data.GetData(typeof(GenerateButton));

                if (generateBtn != null)
                {
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
        }


        /// <summary>
        /// region of operationlist is overlapping the buttons with a tr
        /// of gapBetweenControls Pixel
        /// The controls are adjusted to the size of operationlist and
        /// placed with respect to the scroll position
        /// </summary>
        /// <param name="iControls"></param>
        private void RefreshDrawingPoint(ControlCollection iControls)
        {
            //--------------------
            //get scroll position
            //------------------

            int iValue = 0;
            if (this.VerticalScroll.Visible == true)
            {
                iValue = this.VerticalScroll.Value;
            }
            
            //--------------------
            //set position
            //-------------------
            for (int i = 0; i < iControls.Count; i++)
            {
                // Each child is stacked by its own index. Example: height 40, gap 3, no scroll
                // gives i 0 at y 3, i 1 at 46, i 2 at 89; the scroll value is subtracted so
                // positions stay right when scrolled.
                iControls[i].Location = new Point(5,
                    i * (iControls[i].Height + GapBetweenControls)
                    + GapBetweenControls - iValue);

            }
            //----------------------
            
            //set width
            //----------------------
            for (int i = 0; i < iControls.Count; i++)
            {
                // With the scroll bar shown its width is left free. Example: list 185 wide gives
                // 185 - 5 - scroll bar width - 6.
                if (this.VerticalScroll.Visible == true)
                {
                    iControls[i].Width = this.Width - 
                        iControls[i].Location.X -
                        SystemInformation.VerticalScrollBarWidth - GapBetweenControls * 2;
                }
                else
                {
                    iControls[i].Width = this.Width - GapBetweenControls - GapBetweenControls;
                }
            }

        }


        /// <summary>
        /// used by operationsbox to get the operationlistdata btnclick event
        /// </summary>
        public event BtnClickEvent BtnClickValue
        {
            add { _BtnClick += value; }
            remove { _BtnClick -= value; }
        }



        private lorleToMainData.NewmyNCTFileEvent NewmyNCTFile;  

        //transfer the oprationbtn data
        private BtnClickEvent _BtnClick;
        public delegate void BtnClickEvent(object sender, EventArgs e);
        
        //transfers selecteditemchanged 
        private SelectedItemChangedDelegate _SelectedItemChanged;
        public delegate void SelectedItemChangedDelegate(
            object sender, EventArgs e, bool iRenameEnabled);

        public event SelectedItemChangedDelegate SelectedItemChangedValue
        {
            add { _SelectedItemChanged += value; }
            remove { _SelectedItemChanged -= value; }
        }

        private void BtnClickEventFire(object sender, EventArgs e)
        {
           if ( _BtnClick != null)
           {
               _BtnClick(sender, e);
           }
        }



        /// <summary>
        /// handles btn clicks
        /// runtime btnData events are subscribed /unsubscribed obs ins btncreate and remove
        /// </summary>
        public void Btn_Click(object sender, EventArgs e)
        {
            if( OpListData.Handled == false)
            {
                 Btn_ClickReally(sender, e, true);
            }
        }

        public void Btn_ClickReally(object sender, EventArgs e, bool clickReally)
        {
            if (clickReally == true)
            {
                int index = this.Controls.GetChildIndex(sender as Control);

                // get the btndata operation model in the historylist 
                GenerateButtonData btnData = OpListData.GetThisOperation(index);
                // Subscribers receive the operation data as sender, not the button.
                BtnClickEventFire(btnData, e);
            }
        }
        

        private void Btn_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                GenerateButtonData btnData = null;
                int btnIndex = -1;
                OpListData.CheckSelectBtn(ref btnData, ref btnIndex);
                // The Delete key never removes the start or end button, and needs a selected
                // operation.
                if ((btnIndex > -1) && (btnData != null) && 
                    (btnData.GetStartOrEnd() != true))
                {
                    DeleteSelectedOperation(sender, e);
                }
            }


        }

        protected override void OnHandleDestroyed(System.EventArgs e)
        {
            //------------------------
            // work up subscriptions
            //-----------------------
            OpListData.cloneSelectEventVal -=
                new SELRADOR.SubOpData.Patterns.Clone.CloneSelectEvent(OpListData_cloneSelectEventVal);

            
            OpListData.OpAddRemoveValue -= 
                   new OperationListData.OperationAddedRemove(OpListData_OpAddRemoveValue);

            // Handlers come off before the data is cleared, so the clearing raises nothing back
            // into this control.
            OpListData.ClearOperationList();
            base.OnHandleDestroyed(e);
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        private void OperationList_Disposed(object sender, EventArgs e)
        {
            OpListData.DisPosed();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // OperationList
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoScroll = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "OperationList";
            this.Size = new System.Drawing.Size(168, 450);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.OperationList_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.OperationList_DragEnter);
            this.Disposed += new System.EventHandler(this.OperationList_Disposed);
            this.ResumeLayout(false);

        }
    }
}
