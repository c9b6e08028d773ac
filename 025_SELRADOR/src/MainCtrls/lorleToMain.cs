/*
 * A WinForms control that lays out three areas side by side: the operation list on the left, the
 * help box in the middle and the input panel (panel3 holding inputBox1) on the right. The
 * constructor subscribes to six requests raised by lorleToMainData (file dialog, message box,
 * progress bar, rename form and two kinds of save question) and answers each by showing UI here.
 * Where a result goes back to the caller, the WinForms or VELRETOR result is mapped through its
 * name string. OnHandleDestroyed removes the same six handlers. LoadStartItems lays out the areas,
 * adds the start items and selects the first operation, and later button clicks switch the input
 * panel between default and wide layout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SELRADOR.Forms;
using SELRADOR.InputData;
using CalraDor;
using SELRADOR.MachinePostProc;
using TelmeDor;


namespace SELRADOR.MainCtrls
{
    public class lorleToMain : UserControl
    {
        /// <summary>
        /// Width and location of panel3 saved by the last ResizePanelsAtStart;
        /// SwitchInputBigSize(false) restores them.
        /// </summary>
        private int defaultInputPanelWidth;
        private Point defaultInputPanelLocation;
        private lorleToMainData mainData;

        public delegate void SetMainSizeBtnClick(object sender, EventArgs e,bool IsBigsize);
        /// <summary>
        /// Backing delegate for SetMainSizeBtnClickValue; operationBox1_BtnClick calls it directly,
        /// so a handler must be attached before the first operation button click.
        /// </summary>
        private SetMainSizeBtnClick _SetMainSizeBtnClick;

        private IContainer components;
        private Panel panel3;
        private OperationBox operationBox1;
        private InputBox inputBox1;
        private HelpBox helpBox1;


        public lorleToMain(lorleToMainData iMainData)
        {
            mainData = iMainData;
            // Sets the culture for lorleToLang strings before any of them are read in the layout
            // below.
            lorleToLang.Culture = TelmeDor.Language.Culture;
            // operationBox1 is built here because it needs boxData; InitializeComponent only sets
            // its properties and wires its events, so it must already exist when that runs.
            operationBox1 = new OperationBox(mainData.boxData);
            mainData.boxData.Handled = false;
            InitializeComponent();

            // Each subscription here is undone in OnHandleDestroyed.
            mainData.CallWantToSaveEventValue += MainData_CallWantToSaveEventValue;
            mainData.CallWantToSaveEventBtnsValue += MainData_CallWantToSaveEventBtnsValue;
            mainData.CallRenameFormEventValue += MainData_CallRenameFormEventValue;
            mainData.ProgressBarEventValue += MainData_ProgressBarEventValue;
            mainData.ShowMessageBoxEventValue += MainData_ShowMessageBoxEventValue;
            mainData.CallOpenFileDialogEventValue += MainData_CallOpenFileDialogEventValue;
        }

        /// <summary>
        /// The WinForms DialogResult is passed on through its name string, so its names must match
        /// what GetVELRETORDialogValue accepts.
        /// </summary>
        private void MainData_CallOpenFileDialogEventValue(object sender, EventArgs e, ref DialogresultData.VELRETORDialogResultData digResData, string initDir,ref string ofdFileName)
        {
            DialogResult dr = OpenFileDialog(initDir, ref ofdFileName);
            DialogresultData dd = new DialogresultData();
            digResData = dd.GetVELRETORDialogValue(dr.ToString());

        }

        /// <summary>
        /// Shows the dialog filtered by CommonText.TextFilesFilterNct. The file name is copied out
        /// whatever the result, so the caller decides from the returned DialogResult whether to use
        /// it, and the dialog is disposed before returning.
        /// </summary>
        private DialogResult OpenFileDialog(string initDir, ref string ofdFileName)
        {
            FileDialogOpenNew fod = new FileDialogOpenNew();
            fod.Filter = CommonText.TextFilesFilterNct;
            fod.InitialDirectory = initDir;
            DialogResult dr = fod.ShowDialog();
            ofdFileName = fod.FileName;
            fod.Dispose();
            return dr;
        }

        private void MainData_ShowMessageBoxEventValue(object sender, EventArgs e,string iSenderName, string iMSGBOXmsg)
        {
            // A non-empty sender name is passed on as the box caption; otherwise the overload
            // without a caption is used.
            if (CheckMsg(iSenderName))
                myMessage.ShowMessageBox(this, iMSGBOXmsg, iSenderName);
            else
                myMessage.ShowMessageBox(this, iMSGBOXmsg);

           

        }

        /// <summary>
        /// False for null or a zero-length string, true otherwise.
        /// </summary>
        private bool CheckMsg(string text)
        {
            bool check = true;
            if ((text == null) || (text.Length == 0))
                check = false;
            return check;
        }

        /// <summary>
        /// When openOrClose is true, a new progress bar is made and progBarData is replaced through
        /// ref. When false, the bar is closed only if the data is still connected to a
        /// lorleToProgressBar; otherwise nothing happens.
        /// </summary>
        private void MainData_ProgressBarEventValue(object sender, EventArgs e, ref lorleToProgressBarData progBarData, bool openOrClose)
        {
            if (openOrClose)
            {
                NewProgressBar(ref progBarData);                
            }
            else
            {
                if (progBarData.ProgressBarConnected())
                {
                    object progboj = progBarData.ConnectedObject();
                    if (progboj is lorleToProgressBar)
                    {
                        lorleToProgressBar progBar = progboj as lorleToProgressBar;
                        DisposeProgressBar(progBarData, progBar);
                    }
                }

            }
        }

        /// <summary>
        /// The caller's reference is replaced by a fresh lorleToProgressBarData, which
        /// GetProgBarCtrl receives together with this control.
        /// </summary>
        private void NewProgressBar(ref lorleToProgressBarData progBarData)
        {
            lorleToProgressBar progBar = new lorleToProgressBar(this);
            ConvertmyProgressbarDataToCtrl convProgData = new ConvertmyProgressbarDataToCtrl();
            progBarData = new lorleToProgressBarData();
            convProgData.GetProgBarCtrl(progBarData, this);
          
        }

        private void DisposeProgressBar(lorleToProgressBarData progBarData, lorleToProgressBar progBar)
        {
            ConvertmyProgressbarDataToCtrl convProgData = new ConvertmyProgressbarDataToCtrl();
            // The button events of the data are detached before the bar window is closed.
            convProgData.DisposeGenerateBtnEvents(progBarData, progBar);
            progBar.Close();
        }

        /// <summary>
        /// Shows the rename form with labelText, returns the entered name through btnName, and maps
        /// the result by its name as with the file dialog.
        /// </summary>
        private void MainData_CallRenameFormEventValue(object sender, EventArgs e, ref DialogresultData.VELRETORDialogResultData digResData, ref string btnName, string labelText)
        {
            DialogResult dr = CallRenameForm(labelText, ref btnName);
            DialogresultData dd = new DialogresultData();
            digResData = dd.GetVELRETORDialogValue(dr.ToString());

        }

        private void MainData_CallWantToSaveEventValue(object sender, EventArgs e, ref DialogresultData.VELRETORDialogResultData digResData, string filePath, string headermsg, VELRETORMessageBoxButtons btnType)
        {
            VELRETORDialogResult dr = WantToSave(filePath, headermsg, btnType);
            DialogresultData dd = new DialogresultData();
            digResData = dd.GetVELRETORDialogValue(dr.ToString());

        }

        /// <summary>
        /// Same as the single-message save question, but with three caller-given button texts.
        /// </summary>
        public void MainData_CallWantToSaveEventBtnsValue(object sender, EventArgs e,ref DialogresultData.VELRETORDialogResultData digResData, string filePath,string headermsg,VELRETORMessageBoxButtons btnType, string btn1Text, string btn2Text, string btn3Text)
        {
            VELRETORDialogResult dr = WantToSaveBtns(filePath, headermsg, btnType, btn1Text, btn2Text, btn3Text);
            DialogresultData dd = new DialogresultData();
            digResData = dd.GetVELRETORDialogValue(dr.ToString());

        }






        public void StartOperationOnly()
        {
            // Shrinks the operation list to one pixel so the help box starts almost at the left
            // edge; Parent must be set before this is called.
            operationBox1.Width = 1;
            ResizePanelsAtStart(this.Parent.Width, this.Parent.Height);

        }

        /// <summary>
        /// Example with width 850, height 610, panel3 width 356 and operation box width 193: Height
        /// 608, panel height 598, panel3 left edge 850-356-10 = 484, help box start 5+193+5 = 203,
        /// help box width 484-203 = 281. With the operation list hidden the help box starts at X 5
        /// and is 484-10 = 474 wide.
        /// </summary>
        public void ResizePanelsAtStart(int width, int height)
        {
            this.Width = width;
            this.Height = height-2;
            int LeftPanelMargin = 5;
            int panelBottomMargin = LeftPanelMargin * 2;

            int panelHight = this.Height - panelBottomMargin;
            var inputdamargin = (width - panel3.Width - (LeftPanelMargin * 2));
            int startposition = LeftPanelMargin;
            var temp = new Point(startposition, operationBox1.Location.Y);
            operationBox1.Location = temp;
            int helpstart = operationBox1.Location.X + operationBox1.Width + LeftPanelMargin;
            // In water-jet mode the operation list is hidden on every layout pass, even after DXF
            // full screen is turned off again.
            if (myParams.WaterJetMode)
            {
                operationBox1.Visible = false;

            }
            if (operationBox1.Visible)
                helpBox1.Location = new Point(helpstart, helpBox1.Location.Y);
            else
            {
                helpBox1.Location = new Point(LeftPanelMargin, helpBox1.Location.Y);
                helpstart = operationBox1.Location.X + LeftPanelMargin;
            }

            // The help box fills the gap between its start and panel3's left edge.
            int helpBoxWidth = inputdamargin - helpstart;
            helpBox1.ResizePanel(panelHight, helpBoxWidth);
            operationBox1.ResizePanel(panelHight, LeftPanelMargin);           
            panel3.Height = panelHight;
            var tmp = new Point(inputdamargin, panel3.Location.Y);
            panel3.Location = tmp;
            int neededHeigth = panel3.Height;
            inputBox1.ResizePanel(neededHeigth, panel3.Width);
            Refresh();
            // Saved after layout so a later restore from wide mode goes back to this size; a wide
            // switch before the first layout would restore the default values of these fields.
            defaultInputPanelWidth = panel3.Width;
            defaultInputPanelLocation = panel3.Location;
        }

        /// <summary>
        /// Hides the operation list in full screen and redoes the layout from the main panel's
        /// size, so the help box takes the freed width; without a main panel nothing is resized.
        /// </summary>
        private void HelpBox1_DXFFullScreenEventValue(object sender, EventArgs e, bool fullScreen)
        {
            operationBox1.Visible = !fullScreen;
            VELRETORFormPanelBase mainCtrl= lorletoCommons.GetmySELRADOR(this);
            if (mainCtrl != null)
            {
                ResizePanelsAtStart(mainCtrl.Width, mainCtrl.Height);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);


        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }





        public void  InitPostProcParams()
        {
            mainData.boxData.opListData.LoadPostProcessor();

            myParams.Init();
        }


        /// <summary>
        /// Lays out once to the parent's size so the DXF control and start items are placed,
        /// selects operation 0, then lays out again to the main panel's size. Parent must be set.
        /// </summary>
        public void LoadStartItems()
        {

            WelvoNia.FDXFcontrol dxfCtrl = mainData.boxData.GetmyDxfCtrl();
            helpBox1.AddDXFControl(ref  dxfCtrl);
            ResizePanelsAtStart(this.Parent.Width, this.Parent.Height);
            mainData.boxData.opListData.AddStartItems();
           


            mainData.boxData.ClickOperationButton(0, true);
            VELRETORFormPanelBase mainCtrl = lorletoCommons.GetmySELRADOR(this);
            if (mainCtrl != null)
            {
                ResizePanelsAtStart(mainCtrl.Width, mainCtrl.Height);
            }
        }

        /// <summary>
        /// Asks the subscriber for the big main size first, then switches the input panel only when
        /// the sender is a GenerateButtonData.
        /// </summary>
        private void operationBox1_BtnClick(object sender, EventArgs e)
        {
            _SetMainSizeBtnClick(sender, e, true);

            if (sender is GenerateButtonData)
            {
                GenerateButtonData genbtn = (GenerateButtonData)sender;
                SwitchInputBigSizeByType(genbtn);
            }
        }

        public void SetControlsVisible()
        {
            GenerateButtonData selected = null;
            int selectindex = -1;
            // CheckSelectBtn fills both refs; nothing changes unless an index of 0 or more and a
            // button come back.
            mainData.boxData.CheckSelectBtn(ref selected, ref selectindex);
            if ((selectindex > -1) && (selected != null))
                SwitchInputBigSizeByType(selected);
        }

        /// <summary>
        /// panel3 is shown again because SmallSize may have hidden it; user operations get the wide
        /// panel, all others the default one, before the input list is filled.
        /// </summary>
        private void SwitchInputBigSizeByType(GenerateButtonData selected)
        {
            if (panel3.Visible == false)
                panel3.Visible = true;
            if (selected.myOperation is Operations.UserOperation)
                SwitchInputBigSize(true);
            else
                SwitchInputBigSize(false);

            inputBox1.SetInputList(selected.myOperation);
        }

        /// <summary>
        /// Wide mode hides the help box and stretches panel3 from 3 px right of the operation list
        /// to 8 px short of the right edge; e.g. list at X 5, width 193, control width 850 gives X
        /// 201 and width 641.
        /// </summary>
        private void SwitchInputBigSize(bool isInputBigSize)
        {
            // Restore
            if (!isInputBigSize)
            {
                panel3.Location = defaultInputPanelLocation;
                panel3.Width = defaultInputPanelWidth;                
                helpBox1.Visible = true;
                inputBox1.BigSize(false);
            }
            // switch to big size
            else
            {
                helpBox1.Visible = false;
                int start = operationBox1.Location.X + operationBox1.Width + 3;
               
                panel3.Location = new Point(start, 4);
                panel3.Width = this.Width - panel3.Location.X - 8;
               
                inputBox1.BigSize(true);
            }
        }



        /// <summary>
        /// The focused input's help text and image are shown in the help box.
        /// </summary>
        private void InputBox1_InputFocusValue(object sender, EventArgs e,string iHelpText,string iHelpImg,string iPanelName)
        {


            helpBox1.MyImage = iHelpImg;
            helpBox1.MyDescriptionText = iHelpText;
        }

        /// <summary>
        /// Hides input and help areas; SwitchInputBigSizeByType shows panel3 again, and its default
        /// branch shows the help box.
        /// </summary>
        public void SmallSize()
        {
            panel3.Visible = false;
            helpBox1.Visible = false;
        }

        /// <summary>
        /// The name is limited to 64 characters and the form is activated before the modal call;
        /// the entered name is read back even when the form is cancelled.
        /// </summary>
        private DialogResult CallRenameForm(string labelText, ref string btnName)
        {    
            ReNameForm rename = new ReNameForm(this);
            rename.Text=  lorleToLang.File_New;
            rename.MaxLength = 64;
            rename.LabelText = labelText;
            lorletoCommons.ActivateControl(rename);           
            DialogResult dr = rename.ShowDialog();
            btnName = rename.BtnName;
            rename.Dispose();
            rename = null;
            return dr;
        }

        public void AddOperation(object sender, EventArgs e)
        {
            operationBox1.Addbtn_Click(sender, e);
        }



        /// <summary>
        /// The message is filePath when given, else the localized save text; the caption is
        /// headermsg. When no filePath is given and the edited file exists, the caption becomes its
        /// bare file name, e.g. "C:\jobs\part.nct" gives "part.nct", replacing headermsg.
        /// </summary>
        public VELRETORDialogResult WantToSave(string filePath, string headermsg, VELRETORMessageBoxButtons btnType)
        {
            string headerText = "";
            string filepathText = lorleToLang.Message_FileSave;
            if ((headermsg != null) && (headermsg.Length > 0))
                headerText = headermsg;
            if ((filePath != null) && (filePath.Length > 0))
                filepathText = filePath;
            else if ((mainData.EditedFile != "") && (File.Exists(mainData.EditedFile)))
            {
                headerText = mainData.EditedFile;
                string dir = Path.GetDirectoryName(mainData.EditedFile);
                headerText = headerText.Replace(dir + "\\", "");
            }
            VELRETORDialogResult drslt = myMessage.ShowMessageBox(this, filepathText, headerText, btnType, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1);
            return drslt;
        }

        /// <summary>
        /// Same caption and message rules as WantToSave, with three caller-given button texts.
        /// </summary>
        public VELRETORDialogResult WantToSaveBtns(string filePath, string headermsg, VELRETORMessageBoxButtons btnType, string btn1Text, string btn2Text, string btn3Text)
        {
            string headerText = "";
            string filepathText = lorleToLang.Message_FileSave;
            if ((headermsg != null) && (headermsg.Length > 0))
                headerText = headermsg;
            if ((filePath != null) && (filePath.Length > 0))
                filepathText = filePath;
            else if ((mainData.EditedFile != "") && (File.Exists(mainData.EditedFile)))
            {
                headerText = mainData.EditedFile;
                string dir = Path.GetDirectoryName(mainData.EditedFile);
                headerText = headerText.Replace(dir + "\\", "");
            }
            VELRETORDialogResult drslt = myMessage.ShowMessageBox(this, filepathText, headerText, btnType, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1, btn1Text, btn2Text, btn3Text);
            return drslt;
        }

        public event SetMainSizeBtnClick SetMainSizeBtnClickValue
        {
            add
            {
                _SetMainSizeBtnClick += value;
            }
            remove
            {
                _SetMainSizeBtnClick -= value;
            }
        }



        /// <summary>
        /// Removes the six handlers added in the constructor so mainData no longer calls into a
        /// control whose window is gone.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {

            mainData.CallOpenFileDialogEventValue -= MainData_CallOpenFileDialogEventValue;
            mainData.ShowMessageBoxEventValue -= MainData_ShowMessageBoxEventValue;
            mainData.ProgressBarEventValue -= MainData_ProgressBarEventValue;
            mainData.CallRenameFormEventValue -= MainData_CallRenameFormEventValue;
            mainData.CallWantToSaveEventBtnsValue -= MainData_CallWantToSaveEventBtnsValue;
            mainData.CallWantToSaveEventValue -= MainData_CallWantToSaveEventValue;
           
            base.OnHandleDestroyed(e);
        }


        /// <summary>
        /// The help form is shown modally and disposed once it closes.
        /// </summary>
        public void ShowHelpForm()
        {
            HelpForm HF = new HelpForm("lorleTo Smart Dialog: v 3.3.6", this);

            HF.ShowDialog();
            HF.Dispose();
        }

        /// <summary>
        /// Passes the label index clicked in the help box on to the input box.
        /// </summary>
        private void HelpBox1_LabelMouseDownVal(int index)
        {
            inputBox1.Helpbox_LBLVal(index);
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
        /// Designer positions here are overwritten by ResizePanelsAtStart; the event wiring reads
        /// mainData, so the constructor must set it before this runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel3 = new Panel();
            this.inputBox1 = new InputBox();
            this.helpBox1 = new HelpBox();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.BackColor = Color.White;
            this.panel3.Controls.Add(this.inputBox1);
            this.panel3.Location = new Point(464, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(356, 598);
            this.panel3.TabIndex = 2;
            // 
            // inputBox1
            // 
            this.inputBox1.BackColor = Color.Transparent;
            this.inputBox1.Location = new Point(3, 3);
            this.inputBox1.Name = "inputBox1";
            this.inputBox1.Size = new Size(350, 592);
            this.inputBox1.TabIndex = 15;
            this.inputBox1.InputFocusValue += new InputDataBase.FocusEvent(this.InputBox1_InputFocusValue);
            this.inputBox1.InputSaveFileValue += new InputDataBase.SaveFileEvent(this.mainData.InputBox1_InputSaveFileValue);
            // 
            // operationBox1
            // 
            this.operationBox1.BackColor = SystemColors.Control;
            this.operationBox1.Location = new Point(73, 5);
            this.operationBox1.Name = "operationBox1";
            this.operationBox1.Size = new Size(193, 598);
            this.operationBox1.TabIndex = 6;
            this.operationBox1.BtnClick += new OperationList.BtnClickEvent(this.operationBox1_BtnClick);
            this.operationBox1.NewmyNCTFileValue += new lorleToMainData.NewmyNCTFileEvent(this.mainData.operationBox1_OpenmyNCTFile);
            // 
            // helpBox1
            // 
            this.helpBox1.BackColor = Color.White;
            this.helpBox1.Location = new Point(270, 4);
            this.helpBox1.Margin = new Padding(0);
            this.helpBox1.Name = "helpBox1";
            this.helpBox1.Size = new Size(191, 598);
            this.helpBox1.TabIndex = 4;
            this.helpBox1.DXFFullScreenEventValue += new HelpBox.DXFFullScreenEvent(this.HelpBox1_DXFFullScreenEventValue);
            this.helpBox1.LabelMouseDownVal += new HelpBox.LabelMouseDown(this.HelpBox1_LabelMouseDownVal);
            // 
            // lorleToMain
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.Controls.Add(this.operationBox1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.helpBox1);
            this.DoubleBuffered = true;
            this.Name = "lorleToMain";
            this.Size = new Size(850, 608);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
