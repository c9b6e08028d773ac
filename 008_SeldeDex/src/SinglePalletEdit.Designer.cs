namespace SeldeDex
{
    using CalraDor;
    using TelmeDor;
    using SeldeDex.SingleEditPanels;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class SinglePalletEdit : TouchRealForm
    {
        #region PrivateFields

        private Btn Cancel_Button;
        private Btn OK_Button;
        private VELRETORComboBox cbState;
        private IContainer components;
        private bool OverrideCartPotIdforNewTool;
        private DataListView dataListView1;
        private EditPanelPlace editPanelToolPot1;
        private Label labelPriority;
        private Label labelStatus;
        private Label lPalletName;
        private Label lToolType;

        private NumericTextBox PalletID;
        private NumericTextBox PalletName;
        private VELRETORPanel panel_main;
        private EditPanelProgram panel_program;

        private NumericTextBox tbPriority;

        #endregion PrivateFields

        #region Fields

        public enum eDataTypes
        {
            tId = 1,
            tInfo,
            tWidth,
            tLifeState,
            tLifeCount,
            tLifeMax,
            tLifeNotice,
            tH_index,
            tD_index,
            tG_index,
            tW_index,
            tSpindleSpeed,
            tFeedRate,
            tUserBit,
            tPatternDir
        }

        private int CartridgeId;
        private int PotId;
        private int ToolRow;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Construye el panel con los datos de la posicion solicitada
        /// existe una posibilidad de forzar una posicion de cargador pot determinada
        /// para forzar los datos a grabarse en la presición específica
        /// </summary>
        /// <param name="iToolRow">posicion en tabla de herramienta</param>
        public SinglePalletEdit(int iToolRow, VELRETORFormPanelBase parentForm)
            : this(iToolRow, -1, -1, parentForm)
        {
        }

        /// <summary>
        /// Construye el panel con los datos de la posicion solicitada
        /// existe una posibilidad de forzar una posicion de cargador pot determinada
        /// para forzar los datos a grabarse en la presición específica
        /// </summary>
        /// <param name="iToolRow">posicion en tabla de herramienta</param>
        /// <param name="iCartId">posicion en cargador</param>
        /// <param name="iPotId">posicion en pot</param>
        public SinglePalletEdit(int iToolRow, int iCartId, int iPotId, VELRETORFormPanelBase parentForm)
        {
            ToolRow = -1; // posición tool not valid
            if (iCartId > 0 && iPotId >= 0)
            {
                OverrideCartPotIdforNewTool = true;
                CartridgeId = iCartId;
                PotId = iPotId;
            }
            else
            {
                OverrideCartPotIdforNewTool = false;
            }
            if (parentForm != null)
            {
                softkeyForm = parentForm.softkeyForm;
            }

            // Defaults

            this.InitializeComponent();

            // To set values after InitializeComponent
            if (parentForm == null)
            {
                this.FatherForm = null;
                ParentPanel = null;
            }
            else
            {
                this.FatherForm = parentForm.GetThisForm;
                ParentPanel = parentForm.GetThisPanel;

                skeyAllMenu.ParentForm = parentForm.GetThisForm;
                skeyAllMenu.ParentPanel = parentForm.GetThisPanel;
            }

            this.AutoDrawCaption = true;
            this.captionBar.MoveBtnVisible = false;
            this.CloseReally = true;
            this.SendShowKeyboardVisible = true;

            SeldeDex_Language.Culture = Language.Culture;
            this.Caption = SeldeDex_Language.pallet_EditData_Caption;

            this.Location = CalraDor.Display.Center(this);

            this.SuspendLayout();

            ToolRow = iToolRow;
            PalletName.AllEnabled = true;

            panel_program.CartAndPotNum = editPanelToolPot1;

            lToolType.Text = SeldeDex_Language.pallet_ID;
            lPalletName.Text = SeldeDex_Language.pallet_name;
            labelStatus.Text = SeldeDex_Language.pallet_state;
            labelPriority.Text = SeldeDex_Language.pallet_Priority;

            int userUsed = AlnoTo.Direct.PalletManagement.PalletTable.getPalletUsedUserData();
            bool bHideUserData = true;
            dataListView1.Font = editPanelToolPot1.Font;

            cbState.Items.Add(SeldeDex_Language.pallet_state_NotDefined);
            cbState.Items.Add(SeldeDex_Language.pallet_state_Empty);
            cbState.Items.Add(SeldeDex_Language.pallet_state_HolderOnly);
            cbState.Items.Add(SeldeDex_Language.pallet_state_WaitingToReady);
            cbState.Items.Add(SeldeDex_Language.pallet_state_ReadyToMachining);
            cbState.Items.Add(SeldeDex_Language.pallet_state_Machining);
            cbState.Items.Add(SeldeDex_Language.pallet_state_MachEnd_Good);
            cbState.Items.Add(SeldeDex_Language.pallet_state_MachEnd_Waste);
            cbState.Items.Add(SeldeDex_Language.pallet_state_MachEnd_ReworkReq);

            if (0 < userUsed)
            {
                this.dataListView1.Columns.Add(new DataListView.DataColumnItem());
                this.dataListView1.Columns[0].Text = SeldeDex_Language.pallet_UserData_value;
                this.dataListView1.Columns[0].CellType = CellType.Number;
                this.dataListView1.Columns[0].TextAlign = TextAlignH.Center;
                this.dataListView1.Columns[0].Width = 85;

                this.dataListView1.RowHeadersTextMax = SeldeDex_Language.pallet_userdata + " " + 20.ToString(); // to resize row headers

                this.dataListView1.CaptionVisible = false; // not visible caption
            }

            for (int j = 0; j < userUsed; j++)
            {
                if (j == 0)
                {
                    dataListView1.Items.Add(SeldeDex_Language.pallet_userdata + " " + (j + 1).ToString());
                    this.dataListView1.Items[j].SubItems.Add(PalletGlobal.Bin_ToString((uint)AlnoTo.Direct.PalletManagement.PalletTable.getPallet_UserBit(iToolRow)));
                }
                else
                {
                    dataListView1.Items.Add(SeldeDex_Language.pallet_userdata + " " + (j + 1).ToString());
                    double userDataValue = 0;
                    AlnoTo.Direct.PalletManagement.PalletTable.getPallet_UserDouble(iToolRow, j - 1, ref userDataValue);
                    this.dataListView1.Items[j].SubItems.Add(userDataValue.ToString());
                }

                if (PalletGlobal.UserDataNames[j] != null && PalletGlobal.UserDataNames[j] != string.Empty)
                {
                    // si tiene nombre de la especificacion de la maquina
                    this.dataListView1.Items[j].Text = PalletGlobal.UserDataNames[j];
                }

                bHideUserData = false;
            }

            this.SetFormStyle();
            this.dataListView1.Invalidate();
            this.dataListView1.InvalidateScrollbar(true);
            this.dataListView1.Visible = !bHideUserData;

            this.dataListView1.Invalidate();
            this.dataListView1.InvalidateScrollbar(true);

            this.ResumeLayout(); // set layout - end suspended
            this.GetData(iCartId, iPotId);

            OK_Button.Focus();
            TopMost = true;
        }

        #endregion Constructors

        #region Properties

        public override Int32 ChannelIndex
        {
            get
            {
                return base.ChannelIndex;
            }

            set
            {
                base.ChannelIndex = value;
            }
        }

        #endregion Properties

        #region Methods

        public void GetData(int iCartID, int iPlaceID)
        {
            try
            {
                AlnoTo.Direct.PalletManagement.PalletTable.sPalletTransfer PalData;

                PalData = default(AlnoTo.Direct.PalletManagement.PalletTable.sPalletTransfer);

                int iPotRow = (int)AlnoTo.Direct.PalletManagement.PalletTable.getPallet_AllData(iCartID, iPlaceID, ref PalData);

                if (!OverrideCartPotIdforNewTool)
                {
                    // override position reference if is necesary
                    CartridgeId = PalData.CartridgeId;
                    PotId = PalData.PlaceId;

                    if (9 == CartridgeId)
                    {
                        // not valid cart
                        CartridgeId = 0;
                        PotId = iPotRow; // load cart and pot
                    }
                    else if (-1 == iCartID)
                    {
                        // no se especifico cartucho
                        CartridgeId = 0;
                        PotId = ToolRow;
                        iPotRow = (int)AlnoTo.Direct.PalletManagement.PalletTable.getPallet_AllData(CartridgeId, PotId, ref PalData);
                    }
                }

                PalletID.Text = PalData.Id.ToString();

                this.editPanelToolPot1.SetToolCartPot(iPotRow, PalData.Id, PalData.Name, this.CartridgeId, this.PotId);

                if (CartridgeId > 9)
                {
                    PalletID.ReadOnly = true;
                }

                this.panel_program.GetData(PalData, CartridgeId, PotId);

                this.PalletID.Text = PalData.Id.ToString();

                this.PalletName.Text = PalData.Name;
                this.tbPriority.Text = PalData.Priority.ToString();
                this.cbState.SelectedIndex = (int)PalData.State;

                int userUsed = AlnoTo.Direct.PalletManagement.PalletTable.getPalletUsedUserData();

                if (0 < userUsed && 0 < dataListView1.Items.Count)
                {
                    this.dataListView1.Items[0].SubItems[0].Text = PalletGlobal.Bin_ToString((uint)PalData.UserBit);

                    for (int j = 1; j < dataListView1.Items.Count && j < 20; j++)
                    {
                        this.dataListView1.Items[j].SubItems[0].Text = PalData.UserDouble[j - 1].ToString().Replace(",", ".");
                    }
                }
            }
            catch
            {
                VELRETORMessageBox.Show(null, "Overload Exception");
            }
        }

        private int GetDiamValueMes()
        {
            long bits = 0;
            TypeCode paramTC = TypeCode.Empty;
            if (AlnoTo.Direct.Parameters.Params.GetInt64(1402, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Set, ref bits, ref paramTC) >= 0)
            {
                if ((bits & 0x1) != 0)
                {
                    return 2; // radio
                }
                return 1; // diametro
            }
            return 0;
        }

        // no se usa
        private void Data_Validating(object sender, System.EventArgs e)
        {
            this.DataValidating_Event(sender);
        }

        private void Data_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // dio enter
            if (e.KeyCode == Keys.Return)
            {
                this.DataValidating_Event(sender);
            }
        }

        private bool DataValidating_Event(Object sender)
        {
            bool bHandled = false;
            try
            {
                int iRes = 0;
                string sName = "";
                string sText = "";

                if (sender is NumericTextBox)
                {
                    sName = ((NumericTextBox)sender).Name;
                    sText = ((NumericTextBox)sender).Text;
                }
                else if (sender is System.Windows.Forms.ComboBox)
                {
                    sName = ((System.Windows.Forms.ComboBox)sender).Name;
                    sText = ((System.Windows.Forms.ComboBox)sender).Text;
                }

                string[] auxTAB = sName.Split(' ');

                bool isDiffVal = false;

                bool forceError = false;

                switch (auxTAB[0])
                {
                    case "PalletID":
                        if (((NumericTextBox)sender).ReadOnly)
                        {
                            // es referencia de posicion en cambiador de piezas
                            break;
                        }

                        int value = System.Convert.ToInt32(sText);
                        if (AlnoTo.Direct.PalletManagement.PalletTable.getPallet_Id(this.ToolRow) != value)
                        {
                            isDiffVal = true;
                        }

                        if (0 == iRes && value <= 0)
                        {
                            iRes = -1; // no es valido numero en 0
                        }
                        break;

                    case "PalletName":
                        string refData = "";
                        AlnoTo.Direct.ToolManagement.ToolTable.getToolRow_NickName(this.ToolRow, ref refData);
                        if (refData != sText)
                        {
                            isDiffVal = true;
                            iRes = AlnoTo.Direct.ToolManagement.SingleEditTool.testToolRow_dataString(sText);
                        }
                        break;

                    case "UserBit":
                        uint userBinValue = PalletGlobal.BINString_ToBin(sText);
                        if (uint.MaxValue == userBinValue)
                        {
                            iRes = -1;
                        }
                        else
                        {
                            iRes = AlnoTo.Direct.ToolManagement.SingleEditTool.testToolRow_dataInt(AlnoTo.Direct.ToolManagement.SingleEditTool.eDataTypes.tUserBit, (int)userBinValue);
                        }
                        break;

                    case "UserData":

                        int iOptId = System.Convert.ToInt32(auxTAB[1]);
                        sText = sText.Replace('.', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                        sText = sText.Replace(',', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                        double userDataValue = System.Convert.ToDouble(sText);
                        iRes = AlnoTo.Direct.ToolManagement.SingleEditTool.testToolRow_dataDouble(iOptId - 2, userDataValue);
                        break;

                    default:
                        break;
                }

                bHandled = true;

                bool bDisable = true;
                if (sender is NumericTextBox)
                {
                    bDisable = ((NumericTextBox)sender).ReadOnly;
                }

                if (!bDisable)
                {
                    if (iRes != 0 || forceError)
                    {
                        // parametro no válido
                        ((System.Windows.Forms.Control)sender).BackColor = System.Drawing.Color.Tomato;
                    }
                    else if (isDiffVal)
                    {
                        // parametro válido pero no grabado
                        ((System.Windows.Forms.Control)sender).BackColor = System.Drawing.Color.SpringGreen;
                    }
                    else
                    {
                        // resetea color parametro estandar
                        ((System.Windows.Forms.Control)sender).BackColor = System.Drawing.Color.White;
                    }
                }
            }
            catch
            {
                ((System.Windows.Forms.Control)sender).BackColor = System.Drawing.Color.Tomato;
            }
            return bHandled;
        }

        private string CheckData()
        {
            return string.Empty;
        }

        private string SendData()
        {
            try
            {
                if (AlnoTo.Common.State.NCAccessProtect[13])
                {
                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc13_PTTAB);
                    return "nomsg";
                }

                int iRes = 0;

                int nextId = Convert.ToInt32(PalletID.Text);

                if (nextId < 0) // comprobar que no se use automatico
                {
                    return SeldeDex_Language.pallet_ID + " " + SeldeDex_Language.value_out_of_range + ".";
                }

                iRes = AlnoTo.Direct.PalletManagement.PalletTable.setPallet_Id(this.CartridgeId, this.PotId, nextId, true);
                if (-2 == iRes)
                {
                    TelmeDor.VELRETORMessageBox.Show(this, SeldeDex_Language.data_mutex_err);
                    return "nomsg";
                }
                else if (-3 == iRes)
                {
                    TelmeDor.VELRETORMessageBox.Show(this, SeldeDex_Language.data_writeprotect);
                    return "nomsg";
                }
                else if (0 != iRes)
                {
                    return SeldeDex_Language.pallet_ID + " " + SeldeDex_Language.value_out_of_range + ".";
                }

                string iProgRet = this.panel_program.SendData();
                if (iProgRet != "")
                {
                    return iProgRet;
                }

                iRes = AlnoTo.Direct.PalletManagement.PalletTable.setPallet_State(this.CartridgeId, this.PotId, nextId, this.cbState.SelectedIndex, true);
                if (0 != iRes)
                {
                    return SeldeDex_Language.pallet_state + " " + SeldeDex_Language.value_out_of_range + ".";
                }

                iRes = AlnoTo.Direct.PalletManagement.PalletTable.setPallet_Priority(this.CartridgeId, this.PotId, nextId, Convert.ToInt32(tbPriority.Text), true);
                if (0 != iRes)
                {
                    return SeldeDex_Language.pallet_Priority + " " + SeldeDex_Language.value_out_of_range + ".";
                }

                iRes = AlnoTo.Direct.PalletManagement.PalletTable.setPallet_Name(this.CartridgeId, this.PotId, nextId, this.PalletName.Text, true);
                if (0 != iRes)
                {
                    return SeldeDex_Language.pallet_name + " " + SeldeDex_Language.value_out_of_range + ".";
                }

                if (0 < dataListView1.Items.Count)
                {
                    uint userDataBorg = PalletGlobal.BINString_ToBin(dataListView1.Items[0].SubItems[0].Text);

                    if (uint.MaxValue == userDataBorg)
                    {
                        return SeldeDex_Language.pallet_userdata + "0 " + SeldeDex_Language.value_out_of_range + ".";
                    }

                    iRes = AlnoTo.Direct.PalletManagement.PalletTable.setPallet_UserBit(this.CartridgeId, this.PotId, nextId, (int)userDataBorg, true);
                    if (0 != iRes)
                    {
                        return SeldeDex_Language.pallet_userdata + "0 " + SeldeDex_Language.value_out_of_range + ".";
                    }

                    for (int j = 1; j < dataListView1.Items.Count; j++)
                    {
                        string userDataValueStr = dataListView1.Items[j].SubItems[0].Text;

                        userDataValueStr = userDataValueStr.Replace('.', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                        userDataValueStr = userDataValueStr.Replace(',', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);

                        iRes = AlnoTo.Direct.PalletManagement.PalletTable.setPallet_UserDouble(this.CartridgeId, this.PotId, nextId, j - 1, System.Convert.ToDouble(userDataValueStr), true);
                        if (0 != iRes)
                        {
                            return SeldeDex_Language.pallet_userdata + j.ToString() + " " + SeldeDex_Language.value_out_of_range + ".";
                        }
                    }
                }

                if (iRes == -1)
                {
                    TelmeDor.VELRETORMessageBox.Show(this, SeldeDex_Language.data_outofrange);
                }
                else if (iRes == -2)
                {
                    TelmeDor.VELRETORMessageBox.Show(this, SeldeDex_Language.data_mutex_err);
                }
                else if (iRes == -3)
                {
                    TelmeDor.VELRETORMessageBox.Show(this, SeldeDex_Language.data_writeprotect);
                }

                GetData(CartridgeId, PotId); // reset data
                if (iRes != 0)
                {
                    GetData(CartridgeId, PotId); // no refreshed
                    return "nomsg";
                }

                return "";
            }
            catch
            {
                GetData(CartridgeId, PotId); // reset data
                return SeldeDex_Language.data_sendingerror;
            }
        }

        private void Gindex_TextChanged(object sender, EventArgs e)
        {
        }

        private void Windex_TextChanged(object sender, EventArgs e)
        {
        }

        private void OK_Button_Click(object sender, EventArgs e)
        {
            string aux = "";

            // Send data
            aux = SendData();

            if (aux == "")
            {
                DialogResult = DialogResult.OK;
                if (!GetCallClosed)
                {
                    this.Close();
                }
            }
            else if (aux != "nomsg")
            {
                VELRETORMessageBox.Show(this, aux);
            }
        }

        private void Cancel_Button_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            if (!GetCallClosed)
            {
                this.Close();
            }
        }

        public override void SetFormStyle()
        {
            base.SetFormStyle();

            this.SetMyFormStyle();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.ChannelIndex = 0;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // salida sin guardar
                this.Cancel_Button_Click(null, null);
            }

            base.OnKeyDown(e);
        }

        private void Data_Validating(object sender, CancelEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void SetMyFormStyle()
        {
            this.SuspendLayout(); // Don't Call Layout until design completed

            this.dataListView1.SetColors(
                (Color)CalraDor.Display.ColorActiveCaptionText,
                (Color)CalraDor.Display.ColorActiveCaption,
                (Color)CalraDor.Display.ColorInactiveBack,
                (Color)CalraDor.Display.ColorActiveText,
                (Color)CalraDor.Display.ColorActiveBack,
                (Color)CalraDor.Display.ColorAlternateBack,
                (Color)CalraDor.Display.ColorActiveForm,
                (Color)CalraDor.Display.ColorActiveCaptionText,
                (Color)CalraDor.Display.ColorActiveCaption,
                (Color)CalraDor.Display.ColorActiveBorder,
                (Color)CalraDor.Display.ColorHeaderBorder,
                (Color)CalraDor.Display.ColorHeaderText,
                (Color)CalraDor.Display.ColorHeaderBack,
                (Color)CalraDor.Display.ColorAltHeaderBack);

            this.OK_Button.SetColors(
                (Color)CalraDor.Display.ColorSelectedText,
                (Color)CalraDor.Display.ColorSelectedBack,
                (Color)CalraDor.Display.ColorActiveText,
                (Color)CalraDor.Display.ColorActiveBack,
                (Color)CalraDor.Display.ColorActiveBorder,
                (Color)CalraDor.Display.ColorInactiveText,
                (Color)CalraDor.Display.ColorInactiveBack,
                (Color)CalraDor.Display.ColorInactiveBorder);
            this.Cancel_Button.SetColors(
                (Color)CalraDor.Display.ColorSelectedText,
                (Color)CalraDor.Display.ColorSelectedBack,
                (Color)CalraDor.Display.ColorActiveText,
                (Color)CalraDor.Display.ColorActiveBack,
                (Color)CalraDor.Display.ColorActiveBorder,
                (Color)CalraDor.Display.ColorInactiveText,
                (Color)CalraDor.Display.ColorInactiveBack,
                (Color)CalraDor.Display.ColorInactiveBorder);

            this.OK_Button.Text = string.Empty;
            this.Cancel_Button.Text = string.Empty;
            this.OK_Button.ButtonImage = CalraDor.Display.ButtonEnterBmp;
            this.Cancel_Button.ButtonImage = CalraDor.Display.ButtonEscBmp;

            Color backColor = this.panel_main.BackColor = this.panel_program.BackColor = this.ClientPanel.BackColor;
            this.editPanelToolPot1.BackColor = backColor;

            VELRETORPanel.tBorderStyle borderStyle = this.panel_main.BorderStyle = this.panel_program.BorderStyle = VELRETORPanel.tBorderStyle.FlatBorder;
            this.editPanelToolPot1.BorderStyle = borderStyle;
            Color borderColor = this.panel_main.BorderColor = this.panel_program.BorderColor = CalraDor.Display.ColorHeaderBorder;

            this.editPanelToolPot1.BorderColor = borderColor;

            this.panel_program.SetMyFormStyle();
            this.editPanelToolPot1.SetMyFormStyle();

            this.ResumeLayout(); // Redraw
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lToolType = new System.Windows.Forms.Label();
            this.lPalletName = new System.Windows.Forms.Label();
            this.PalletID = new TelmeDor.NumericTextBox();
            this.PalletName = new TelmeDor.NumericTextBox();
            this.dataListView1 = new DataListView();
            this.OK_Button = new CalraDor.Btn(this.components);
            this.Cancel_Button = new CalraDor.Btn(this.components);
            this.panel_main = new VELRETORPanel(this.components);
            this.labelPriority = new System.Windows.Forms.Label();
            this.tbPriority = new TelmeDor.NumericTextBox();
            this.cbState = new TelmeDor.VELRETORComboBox();
            this.labelStatus = new System.Windows.Forms.Label();
            this.panel_program = new EditPanelProgram();
            this.editPanelToolPot1 = new EditPanelPlace();
            this.ClientPanel.SuspendLayout();
            this.panel_main.SuspendLayout();
            this.SuspendLayout();
            //
            // captionBar
            //
            this.captionBar.Size = new System.Drawing.Size(633, 22);
            this.captionBar.Text = "SingleToolEdit";
            //
            // ClientPanel
            //
            this.ClientPanel.Controls.Add(this.panel_program);
            this.ClientPanel.Controls.Add(this.editPanelToolPot1);
            this.ClientPanel.Controls.Add(this.panel_main);
            this.ClientPanel.Controls.Add(this.Cancel_Button);
            this.ClientPanel.Controls.Add(this.OK_Button);
            this.ClientPanel.Controls.Add(this.dataListView1);
            this.ClientPanel.Size = new System.Drawing.Size(633, 363);
            //
            // lToolType
            //
            this.lToolType.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lToolType.Location = new System.Drawing.Point(6, 5);
            this.lToolType.Name = "lToolType";
            this.lToolType.Size = new System.Drawing.Size(110, 22);
            this.lToolType.TabIndex = 6;
            this.lToolType.Text = "Pallet ID";
            this.lToolType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lPalletName
            //
            this.lPalletName.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lPalletName.Location = new System.Drawing.Point(6, 35);
            this.lPalletName.Name = "lPalletName";
            this.lPalletName.Size = new System.Drawing.Size(110, 22);
            this.lPalletName.TabIndex = 8;
            this.lPalletName.Text = "Name";
            this.lPalletName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // PalletID
            //
            this.PalletID.AllEnabled = false;
            this.PalletID.AutoBackColor = false;
            this.PalletID.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.PalletID.HideSelection = false;
            this.PalletID.LimitValEnable = false;
            this.PalletID.Location = new System.Drawing.Point(118, 5);
            this.PalletID.MaxLength = 8;
            this.PalletID.MaxVal = 0D;
            this.PalletID.MinVal = 0D;
            this.PalletID.Name = "PalletID";
            this.PalletID.Size = new System.Drawing.Size(125, 21);
            this.PalletID.TabIndex = 2;
            this.PalletID.VisibleDecimal = true;
            this.PalletID.VisibleHashMark = false;
            this.PalletID.VisibleIncrement = false;
            this.PalletID.VisibleNegative = true;
            this.PalletID.WordWrap = false;
            this.PalletID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
            this.PalletID.Validating += new System.ComponentModel.CancelEventHandler(this.Data_Validating);
            //
            // PalletName
            //
            this.PalletName.AllEnabled = true;
            this.PalletName.AutoBackColor = false;
            this.PalletName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.PalletName.HideSelection = false;
            this.PalletName.LimitValEnable = false;
            this.PalletName.Location = new System.Drawing.Point(118, 35);
            this.PalletName.MaxLength = 31;
            this.PalletName.MaxVal = 0D;
            this.PalletName.MinVal = 0D;
            this.PalletName.Name = "PalletName";
            this.PalletName.Size = new System.Drawing.Size(125, 21);
            this.PalletName.TabIndex = 3;
            this.PalletName.VisibleDecimal = true;
            this.PalletName.VisibleHashMark = false;
            this.PalletName.VisibleIncrement = false;
            this.PalletName.VisibleNegative = true;
            this.PalletName.WordWrap = false;
            this.PalletName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
            this.PalletName.Validating += new System.ComponentModel.CancelEventHandler(this.Data_Validating);
            //
            // dataListView1
            //
            this.dataListView1.BackColor = System.Drawing.SystemColors.Window;
            this.dataListView1.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.dataListView1.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.dataListView1.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.dataListView1.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dataListView1.CaptionText = "User Data";
            this.dataListView1.CaptionTextUnit = "";
            this.dataListView1.CaptionVisible = true;
            this.dataListView1.CurrentRowIndex = -1;
            this.dataListView1.DataSource = null;
            this.dataListView1.DataSourceIDIndexToFixText = 0;
            this.dataListView1.EnableRowGoto = false;
            this.dataListView1.EnterToNext = true;
            this.dataListView1.Location = new System.Drawing.Point(6, 190);
            this.dataListView1.Name = "dataListView1";
            this.dataListView1.ReadOnly = false;
            this.dataListView1.RowGotoText = "";
            this.dataListView1.RowHeadersCommon = 0;
            this.dataListView1.RowHeadersImageVisible = false;
            this.dataListView1.RowHeadersText = "";
            this.dataListView1.RowHeadersTextMax = "";
            this.dataListView1.RowHeadersVisible = true;
            this.dataListView1.SearchNextNoLabel = false;
            this.dataListView1.SelectFullRow = false;
            this.dataListView1.Size = new System.Drawing.Size(248, 129);
            this.dataListView1.TabIndex = 28;
            //
            // OK_Button
            //
            this.OK_Button.BackColor = System.Drawing.SystemColors.ControlLight;
            this.OK_Button.BorderColor = System.Drawing.SystemColors.GrayText;
            this.OK_Button.BorderRounded = true;
            this.OK_Button.BorderStyle = CalraDor.Btn.tBorderStyle.FlatBorder;
            this.OK_Button.ButtonImage = null;
            this.OK_Button.ButtonImageFit = true;
            this.OK_Button.ButtonSecondImage = null;
            this.OK_Button.ForeColor = System.Drawing.SystemColors.WindowText;
            this.OK_Button.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.OK_Button.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.OK_Button.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.OK_Button.Location = new System.Drawing.Point(262, 313);
            this.OK_Button.Name = "OK_Button";
            this.OK_Button.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.OK_Button.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.OK_Button.Size = new System.Drawing.Size(66, 41);
            this.OK_Button.StayDown = false;
            this.OK_Button.TabIndex = 0;
            this.OK_Button.Text = "OK";
            this.OK_Button.TransparentImage = false;
            this.OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
            //
            // Cancel_Button
            //
            this.Cancel_Button.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Cancel_Button.BorderColor = System.Drawing.SystemColors.GrayText;
            this.Cancel_Button.BorderRounded = true;
            this.Cancel_Button.BorderStyle = CalraDor.Btn.tBorderStyle.FlatBorder;
            this.Cancel_Button.ButtonImage = null;
            this.Cancel_Button.ButtonImageFit = true;
            this.Cancel_Button.ButtonSecondImage = null;
            this.Cancel_Button.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Cancel_Button.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.Cancel_Button.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.Cancel_Button.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.Cancel_Button.Location = new System.Drawing.Point(368, 313);
            this.Cancel_Button.Name = "Cancel_Button";
            this.Cancel_Button.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.Cancel_Button.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.Cancel_Button.Size = new System.Drawing.Size(66, 41);
            this.Cancel_Button.StayDown = false;
            this.Cancel_Button.TabIndex = 1;
            this.Cancel_Button.Text = "Cancel";
            this.Cancel_Button.TransparentImage = false;
            this.Cancel_Button.Click += new System.EventHandler(this.Cancel_Button_Click);
            //
            // panel_main
            //
            this.panel_main.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panel_main.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.NoBorder;
            this.panel_main.Controls.Add(this.labelPriority);
            this.panel_main.Controls.Add(this.tbPriority);
            this.panel_main.Controls.Add(this.cbState);
            this.panel_main.Controls.Add(this.labelStatus);
            this.panel_main.Controls.Add(this.lToolType);
            this.panel_main.Controls.Add(this.lPalletName);
            this.panel_main.Controls.Add(this.PalletID);
            this.panel_main.Controls.Add(this.PalletName);
            this.panel_main.Location = new System.Drawing.Point(6, 60);
            this.panel_main.Name = "panel_main";
            this.panel_main.Size = new System.Drawing.Size(248, 126);
            this.panel_main.TabIndex = 3;
            //
            // labelPriority
            //
            this.labelPriority.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelPriority.Location = new System.Drawing.Point(6, 100);
            this.labelPriority.Name = "labelPriority";
            this.labelPriority.Size = new System.Drawing.Size(110, 22);
            this.labelPriority.TabIndex = 13;
            this.labelPriority.Text = "Priority";
            this.labelPriority.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbPriority
            //
            this.tbPriority.AllEnabled = true;
            this.tbPriority.AutoBackColor = false;
            this.tbPriority.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tbPriority.HideSelection = false;
            this.tbPriority.LimitValEnable = false;
            this.tbPriority.Location = new System.Drawing.Point(118, 100);
            this.tbPriority.MaxLength = 31;
            this.tbPriority.MaxVal = 0D;
            this.tbPriority.MinVal = 0D;
            this.tbPriority.Name = "tbPriority";
            this.tbPriority.Size = new System.Drawing.Size(125, 21);
            this.tbPriority.TabIndex = 12;
            this.tbPriority.VisibleDecimal = true;
            this.tbPriority.VisibleHashMark = false;
            this.tbPriority.VisibleIncrement = false;
            this.tbPriority.VisibleNegative = true;
            this.tbPriority.WordWrap = false;
            //
            // cbState
            //
            this.cbState.AllEnabled = true;
            this.cbState.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cbState.FormattingEnabled = true;
            this.cbState.IntegralHeight = false;
            this.cbState.ItemHeight = 23;
            this.cbState.Location = new System.Drawing.Point(118, 64);
            this.cbState.Margin = new System.Windows.Forms.Padding(2);
            this.cbState.MaxDropDownItems = 7;
            this.cbState.Name = "cbState";
            this.cbState.Size = new System.Drawing.Size(125, 29);
            this.cbState.TabIndex = 11;
            //
            // labelStatus
            //
            this.labelStatus.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelStatus.Location = new System.Drawing.Point(6, 67);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(110, 22);
            this.labelStatus.TabIndex = 10;
            this.labelStatus.Text = "State";
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // panel_program
            //
            this.panel_program.BorderColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.panel_program.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FlatBorder;
            this.panel_program.CartAndPotNum = null;
            this.panel_program.Location = new System.Drawing.Point(260, 6);
            this.panel_program.Name = "panel_program";
            this.panel_program.Size = new System.Drawing.Size(367, 271);
            this.panel_program.TabIndex = 0;
            //
            // editPanelToolPot1
            //
            this.editPanelToolPot1.BorderColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.editPanelToolPot1.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FlatBorder;
            this.editPanelToolPot1.CartAndPotNum = null;
            this.editPanelToolPot1.Location = new System.Drawing.Point(6, 6);
            this.editPanelToolPot1.Name = "editPanelToolPot1";
            this.editPanelToolPot1.Row = -1;
            this.editPanelToolPot1.ShowToolType = false;
            this.editPanelToolPot1.Size = new System.Drawing.Size(248, 49);
            this.editPanelToolPot1.TabIndex = 31;
            //
            // SinglePalletEdit
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(637, 389);
            this.ClientSizeMain = new System.Drawing.Size(633, 363);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "SinglePalletEdit";
            this.Text = "SingleToolEdit";
            this.ClientPanel.ResumeLayout(false);
            this.panel_main.ResumeLayout(false);
            this.panel_main.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion Methods
    }
}
