/*
 * A user control for viewing and editing NVRAM data of one selected type through the Service.NVRAM
 * calls, one index range at a time. The constructor fills the type list, and each type change
 * resets the grid and the range limits. Read starts an asynchronous request, and timer1 polls its
 * state. When the state is ReadFinish, ReadDataToTable pulls the typed array and its per-element
 * CRC bytes and shows them through a matching FillDataList overload. Write takes the edited grid
 * back into the typed buffer left by the last read and sends it with SetData, so a read of the
 * same type must come first. NVRAMReqestID holds the pending request and is shared by the read,
 * write and polling paths.
 */
using System;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using AlnoTo.Direct;
using Service = AlnoTo.Direct.Service;
using Common = AlnoTo.Direct.Common;
using System.Reflection;



namespace ZentaDex
{
    public partial class NVRAMViewPanel : UserControl
    {
        /// <summary>
        /// Combo box entry that pairs a displayed name with the enum value passed to every
        /// Service.NVRAM call; the constructor builds one per accepted data type.
        /// </summary>
        public class NVRAMItem
        {
            string fFieldName = "";
            Service.NVRAM.eNVDataType fDataType;
            public NVRAMItem(string iFieldName, Service.NVRAM.eNVDataType iDataType)
            {
                fDataType = iDataType;
                fFieldName = iFieldName;
            }
            public string Text
            {
                get { return fFieldName; }
                set { fFieldName = value; }
            }
            public Service.NVRAM.eNVDataType DataType
            {
                get { return fDataType; }
                set { fDataType = value; }
            }

            /// <summary>
            /// Returning Text means the item turns into its field name wherever it is shown as
            /// text.
            /// </summary>
            public override string ToString()
            {
                return Text;
            }
        }

        const string strArrIdx = "Array index";
        const string strStartIdx = "Start index";
        const string strNumbOfDat = "Numb of data";

        /// <summary>
        /// Id of the most recent request: SetReadRequest fills it by ref on Read, and
        /// WriteDataFromTable overwrites it with SetData's id. timer1_Tick polls this id and
        /// ReadDataToTable fetches data with it, so a write followed by a read-finish poll refers
        /// to the newer request.
        /// </summary>
        private int NVRAMReqestID;
        /// <summary>
        /// One byte per element, reallocated to the element count before each GetData; a nonzero
        /// byte is shown as True in the grid's CRC column.
        /// </summary>
        private byte[] NVRAMCRC;
        /// <summary>
        /// Typed buffers, one per kind of data; a read fills the one that matches the selected
        /// type, and a write refills that same buffer from the grid and sends it, so its length
        /// sets how many elements are written.
        /// </summary>
        private Service.NVRAM.sMACROVAR[] NVMacroData;
        private Service.NVRAM.sCorrTurn[] NVTurnCorrData;
        private Service.NVRAM.sINTDdata[] NVINTDProgData;
        private Service.NVRAM.sRTAPdata[] NVRTAPData;
        private byte[] NVByteData;
        private Int16[] NVInt16Data;
        private Int32[] NVInt32Data;
        private Int64[] NVInt64Data;
        private float[] NVFloatData;
        private double[] NVDoubleData;
        private string[] NVStrData;


        /// <summary>
        /// NVRAMState starts as NoReq so the first tick sees an idle state until a request id
        /// exists.
        /// </summary>
        public NVRAMViewPanel()
        {
            NVRAMState = Service.NVRAM.eNVHMISt.NoReq;
            InitializeComponent();

            // The combo items are taken from the enum's own declared constants by reflection
            // instead of a hand-kept list.
            Type TRAM = typeof(Service.NVRAM.eNVDataType);

            System.Reflection.FieldInfo[] myArrayFieldInfo = TRAM.GetFields();
            if (myArrayFieldInfo != null)
            {
                try
                {
                    int i = 0, j = 0;
                    // GetFields on an enum also returns the instance value field, which is not
                    // literal; only the named constants pass the IsLiteral test.
                    for (i = 0; i < myArrayFieldInfo.Length; i++)
                    {
                        if (myArrayFieldInfo[i].IsLiteral)
                        {
                            Service.NVRAM.sNVHMIDataType det = new Service.NVRAM.sNVHMIDataType();
                            // The enum value is rebuilt from j, the count of literals seen so far,
                            // so this relies on the constants being numbered 0, 1, 2 in field
                            // order; for example the third constant is treated as value 2.
                            if (Service.NVRAM.GetDataDetails((Service.NVRAM.eNVDataType)(j), ref det) == 0)
                            {
                                // Types for which GetDataDetails returns nonzero get no entry in
                                // the list.
                                NVRAMItem x = new NVRAMItem(myArrayFieldInfo[i].Name, (Service.NVRAM.eNVDataType)(j));
                                this.cb_NVRAM.Items.Add(x);
                            }
                            // j advances for every literal, including rejected ones, so later
                            // items keep their correct enum values.
                            j++;
                        }
                    }
                    // Selecting the first item raises SelectedIndexChanged, which sets up the
                    // labels, limits and default range for that type; any exception in this block
                    // is swallowed by the empty catch, so construction still goes on to colour the
                    // grid.
                    cb_NVRAM.SelectedIndex = 0;
                }
                catch
                {
                }
            }
            dataListView1.SetColors(Display.ColorActiveCaptionText,
                            Display.ColorActiveCaption,
                            Display.ColorInactiveBack,
                            Display.ColorActiveText,
                            Display.ColorActiveBack,
                            Display.ColorAlternateBack,
                            Display.ColorActiveForm,
                            Display.ColorActiveCaptionText,
                            Display.ColorActiveCaption,
                            Display.ColorActiveBorder,
                            Display.ColorHeaderBorder,
                            Display.ColorHeaderText,
                            Display.ColorHeaderBack,
                            Display.ColorAltHeaderBack);
        }

        /// <summary>
        /// Last request state seen by timer1_Tick.
        /// </summary>
        Service.NVRAM.eNVHMISt NVRAMState;
        /// <summary>
        /// Polls the state of NVRAMReqestID on every tick. The interval is not set in the designer,
        /// so the WinForms default of 100 ms applies. The result text is added only once the state
        /// is past ReqRun, which relies on finished states ordering after ReqRun in the enum.
        /// Polling stops only when the request is finished or absent and the result is not
        /// negative. A negative result leaves the timer running, so the state is shown again on
        /// each tick. The table is loaded only after ReadFinish, so a finished write just updates
        /// the status text.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            Common.State.eResultVal res = 0;
            NVRAMState = Service.NVRAM.GetRequestState(NVRAMReqestID, ref res);
            // The status is rebuilt from scratch each tick rather than appended, so the label
            // shows only the latest state.
            label_NVStatus2.Text = "ReqestState: " + NVRAMState.ToString() + "\r\n";
            if (NVRAMState > Service.NVRAM.eNVHMISt.ReqRun)
            {
                label_NVStatus2.Text += "Result: " + res.ToString();
            }
            if (NVRAMState > Service.NVRAM.eNVHMISt.ReqRun || NVRAMState == Service.NVRAM.eNVHMISt.NoReq)
            {
                if (res >= 0)
                {
                    timer1.Enabled = false;
                    if (NVRAMState == Service.NVRAM.eNVHMISt.ReadFinish)
                    {
                        // The finished state is copied to the upper label first because
                        // ReadDataToTable overwrites the lower one with the GetData result.
                        label_NVStatus1.Text = label_NVStatus2.Text;
                        ReadDataToTable();

                    }
                }


            }
        }

        /// <summary>
        /// Collects the data of a finished read request and shows it in the grid. Start and count
        /// are parsed from the text boxes again at this moment, not taken from the request. Editing
        /// them while the request runs changes what GetData is asked for. The buffer type is chosen
        /// from the TypeCode returned by GetDataDetails. Struct types report Object and are told
        /// apart by the enum value. Returns GetData's result, where 0 means success; exceptions are
        /// shown in the lower status label.
        /// </summary>
        private Int32 ReadDataToTable()
        {
            Int32 res = 0;
            try
            {
                int iStartIndex = Convert.ToInt32(tbStartIndex.Text);
                int iNofData = Convert.ToInt32(tbNumbOfData.Text);

                Service.NVRAM.eNVDataType dType = ((NVRAMItem)cb_NVRAM.SelectedItem).DataType;
                Service.NVRAM.sNVHMIDataType det = new Service.NVRAM.sNVHMIDataType();
                if (Service.NVRAM.GetDataDetails(dType, ref det) == 0)
                {
                    // Sized to the requested count, so with a count of 5, GetData can return 5 CRC
                    // flags matching 5 elements.
                    NVRAMCRC = new byte[iNofData];
                    // Signed and unsigned types of the same width share the signed buffer, so for
                    // example UInt16 data is requested as GetData<Int16> into an Int16 array.
                    switch (det.DType)
                    {
                        case TypeCode.Object:
                            switch (dType)
                            {
                                case Service.NVRAM.eNVDataType.Macro500:
                                    {
                                        NVMacroData = new Service.NVRAM.sMACROVAR[iNofData];
                                        // Both arrays come back through ref; the grid is rebuilt
                                        // only on result 0, so after a failed fetch the previous
                                        // rows stay visible with only the status text changed.
                                        res = Service.NVRAM.GetData<Service.NVRAM.sMACROVAR>(NVRAMReqestID, iStartIndex, iNofData, ref NVMacroData, ref NVRAMCRC);
                                        label_NVStatus2.Text = "GetDataRes :" + res.ToString();
                                        if (res == 0)
                                        {
                                            // The grid must be emptied before FillDataList,
                                            // because FillDataList adds its columns and rows and
                                            // then addresses them from index 0.
                                            ClearDataList();
                                            FillDataList(NVMacroData, NVRAMCRC, iStartIndex);
                                        }
                                    }
                                    break;
                                case Service.NVRAM.eNVDataType.ChActTurnCorr:
                                    {
                                        NVTurnCorrData = new Service.NVRAM.sCorrTurn[iNofData];
                                        res = Service.NVRAM.GetData<Service.NVRAM.sCorrTurn>(NVRAMReqestID, iStartIndex, iNofData, ref NVTurnCorrData, ref NVRAMCRC);
                                        label_NVStatus2.Text = "GetDataRes :" + res.ToString();
                                        if (res == 0)
                                        {
                                            ClearDataList();
                                            FillDataList(NVTurnCorrData, NVRAMCRC, iStartIndex);
                                        }
                                    }
                                    break;
                                // Both program data types share the sINTDdata layout, so one
                                // buffer and one grid layout serve both.
                                case Service.NVRAM.eNVDataType.INTDProgDat:
                                case Service.NVRAM.eNVDataType.INTDProgToolDat:
                                    {
                                        NVINTDProgData = new Service.NVRAM.sINTDdata[iNofData];
                                        res = Service.NVRAM.GetData<Service.NVRAM.sINTDdata>(NVRAMReqestID, iStartIndex, iNofData, ref NVINTDProgData, ref NVRAMCRC);
                                        label_NVStatus2.Text = "GetDataRes :" + res.ToString();
                                        if (res == 0)
                                        {
                                            ClearDataList();
                                            FillDataList(NVINTDProgData, NVRAMCRC, iStartIndex);
                                        }
                                    }
                                    break;
                                case Service.NVRAM.eNVDataType.RTAPData:
                                    {
                                        NVRTAPData = new Service.NVRAM.sRTAPdata[iNofData];
                                        res = Service.NVRAM.GetData<Service.NVRAM.sRTAPdata>(NVRAMReqestID, iStartIndex, iNofData, ref NVRTAPData, ref NVRAMCRC);
                                        label_NVStatus2.Text = "GetDataRes :" + res.ToString();
                                        if (res == 0)
                                        {
                                            ClearDataList();
                                            FillDataList(NVRTAPData, NVRAMCRC, iStartIndex);
                                        }
                                    }
                                    break;
                            }
                            break;
                        case TypeCode.SByte:
                        case TypeCode.Byte:
                            {
                                NVByteData = new byte[iNofData];
                                res = Service.NVRAM.GetData<byte>(NVRAMReqestID, iStartIndex, iNofData, ref NVByteData, ref NVRAMCRC);
                                label_NVStatus2.Text = "GetDataRes :" + res.ToString();
                                if (res == 0)
                                {
                                    ClearDataList();
                                    FillDataList(NVByteData, NVRAMCRC, iStartIndex);
                                }
                            }
                            break;
                        case TypeCode.Int16:
                        case TypeCode.UInt16:
                            {
                                NVInt16Data = new Int16[iNofData];
                                res = Service.NVRAM.GetData<Int16>(NVRAMReqestID, iStartIndex, iNofData, ref NVInt16Data, ref NVRAMCRC);
                                label_NVStatus2.Text = "GetDataRes :" + res.ToString();
                                if (res == 0)
                                {
                                    ClearDataList();
                                    FillDataList(NVInt16Data, NVRAMCRC, iStartIndex);
                                }
                            }
                            break;
                        case TypeCode.Int32:
                        case TypeCode.UInt32:
                            {
                                NVInt32Data = new Int32[iNofData];
                                res = Service.NVRAM.GetData<Int32>(NVRAMReqestID, iStartIndex, iNofData, ref NVInt32Data, ref NVRAMCRC);
                                label_NVStatus2.Text = "GetDataRes :" + res.ToString();
                                if (res == 0)
                                {
                                    ClearDataList();
                                    FillDataList(NVInt32Data, NVRAMCRC, iStartIndex);
                                }
                            }
                            break;
                        case TypeCode.Int64:
                        case TypeCode.UInt64:
                            {
                                NVInt64Data = new Int64[iNofData];
                                res = Service.NVRAM.GetData<Int64>(NVRAMReqestID, iStartIndex, iNofData, ref NVInt64Data, ref NVRAMCRC);
                                label_NVStatus2.Text = "GetDataRes :" + res.ToString();
                                if (res == 0)
                                {
                                    ClearDataList();
                                    FillDataList(NVInt64Data, NVRAMCRC, iStartIndex);
                                }
                            }
                            break;
                        case TypeCode.Single:
                            {
                                NVFloatData = new float[iNofData];
                                res = Service.NVRAM.GetData<float>(NVRAMReqestID, iStartIndex, iNofData, ref NVFloatData, ref NVRAMCRC);
                                label_NVStatus2.Text = "GetDataRes :" + res.ToString();
                                if (res == 0)
                                {
                                    ClearDataList();
                                    FillDataList(NVFloatData, NVRAMCRC, iStartIndex);
                                }
                            }
                            break;
                        case TypeCode.Double:
                            {
                                NVDoubleData = new double[iNofData];
                                res = Service.NVRAM.GetData<double>(NVRAMReqestID, iStartIndex, iNofData, ref NVDoubleData, ref NVRAMCRC);
                                label_NVStatus2.Text = "GetDataRes :" + res.ToString();
                                if (res == 0)
                                {
                                    ClearDataList();
                                    FillDataList(NVDoubleData, NVRAMCRC, iStartIndex);
                                }
                            }
                            break;
                        case TypeCode.String:
                            {
                                NVStrData = new string[iNofData];
                                // Strings use the non-generic overload, which also takes
                                // det.OneDataLen, the length of one element as reported by
                                // GetDataDetails.
                                res = Service.NVRAM.GetData(NVRAMReqestID, iStartIndex, iNofData, det.OneDataLen, ref NVStrData, ref NVRAMCRC);
                                label_NVStatus2.Text = "GetDataRes :" + res.ToString();
                                if (res == 0)
                                {
                                    ClearDataList();
                                    FillDataList(NVStrData, NVRAMCRC, iStartIndex);
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                label_NVStatus2.Text = "GetDataErr :" + ex.Message;
            }
            return res;
        }
        /// <summary>
        /// Sends the edited grid values as a write request. Empty boxes are first set to "0" so
        /// parsing cannot fail on them. The values go into the typed buffer filled by the last
        /// read, and SetData gets that buffer with the selected type, start index and array index.
        /// The id returned through reqq becomes NVRAMReqestID, and timer1 then polls the write's
        /// state. Returns SetData's result, or -2 if anything threw, including a parse failure in
        /// ReadDataList.
        /// </summary>
        private Int32 WriteDataFromTable()
        {
            try
            {
                if (tbStartIndex.Text == "")
                {
                    tbStartIndex.Text = "0";
                }

                if (tbNumbOfData.Text == "")
                {
                    tbNumbOfData.Text = "0";
                }
                if (tbArrayIndex.Text == "")
                {
                    tbArrayIndex.Text = "0";
                }
                Int32 res = 0;
                Int32 reqq = 0;
                Int32 iArrIndex = Convert.ToInt32(tbArrayIndex.Text);
                Int32 iStartIndex = Convert.ToInt32(tbStartIndex.Text);
                // The count is parsed but the number of elements sent is the buffer's length from
                // the last read, not this value.
                Int32 iNofData = Convert.ToInt32(tbNumbOfData.Text);


                Service.NVRAM.eNVDataType dType = ((NVRAMItem)cb_NVRAM.SelectedItem).DataType;
                Service.NVRAM.sNVHMIDataType det = new Service.NVRAM.sNVHMIDataType();
                if (Service.NVRAM.GetDataDetails(dType, ref det) == 0)
                {
                    NVRAMCRC = new byte[iNofData];
                    switch (det.DType)
                    {
                        case TypeCode.Object:
                            switch (dType)
                            {
                                case Service.NVRAM.eNVDataType.Macro500:
                                    {
                                        // The buffer is a sMACROVAR array, so C# picks the
                                        // dedicated non-generic overload, which handles that
                                        // struct's columns, over the generic ReadDataList<T>.
                                        ReadDataList(ref NVMacroData, iStartIndex);
                                        res = Service.NVRAM.SetData<Service.NVRAM.sMACROVAR>(ref reqq, ((NVRAMItem)cb_NVRAM.SelectedItem).DataType, iStartIndex, iArrIndex, NVMacroData);
                                        label_NVStatus2.Text = "SetDataRes :" + res.ToString();
                                    }
                                    break;
                                case Service.NVRAM.eNVDataType.ChActTurnCorr:
                                    {
                                        // Resolves to the sCorrTurn overload, which reads the tool
                                        // number and correction index columns in the order
                                        // FillDataList wrote them.
                                        ReadDataList(ref NVTurnCorrData, iStartIndex);
                                        res = Service.NVRAM.SetData<Service.NVRAM.sCorrTurn>(ref reqq, ((NVRAMItem)cb_NVRAM.SelectedItem).DataType, iStartIndex, iArrIndex, NVTurnCorrData);
                                        label_NVStatus2.Text = "SetDataRes :" + res.ToString();
                                    }
                                    break;
                                case Service.NVRAM.eNVDataType.INTDProgDat:
                                case Service.NVRAM.eNVDataType.INTDProgToolDat:
                                    {
                                        // There is no sINTDdata overload, so the generic
                                        // ReadDataList<T> is chosen here.
                                        ReadDataList(ref NVINTDProgData, iStartIndex);
                                        res = Service.NVRAM.SetData<Service.NVRAM.sINTDdata>(ref reqq, ((NVRAMItem)cb_NVRAM.SelectedItem).DataType, iStartIndex, iArrIndex, NVINTDProgData);
                                        label_NVStatus2.Text = "SetDataRes :" + res.ToString();
                                    }
                                    break;
                            }
                            break;
                        case TypeCode.SByte:
                        case TypeCode.Byte:
                            {
                                ReadDataList(ref NVByteData, iStartIndex);
                                res = Service.NVRAM.SetData<byte>(ref reqq, ((NVRAMItem)cb_NVRAM.SelectedItem).DataType, iStartIndex, iArrIndex, NVByteData);
                                label_NVStatus2.Text = "SetDataRes :" + res.ToString();
                            }
                            break;
                        case TypeCode.Int16:
                        case TypeCode.UInt16:
                            {
                                ReadDataList(ref NVInt16Data, iStartIndex);
                                res = Service.NVRAM.SetData<Int16>(ref reqq, ((NVRAMItem)cb_NVRAM.SelectedItem).DataType, iStartIndex, iArrIndex, NVInt16Data);
                                label_NVStatus2.Text = "SetDataRes :" + res.ToString();
                            }
                            break;
                        case TypeCode.Int32:
                        case TypeCode.UInt32:
                            {
                                ReadDataList(ref NVInt32Data, iStartIndex);
                                res = Service.NVRAM.SetData<Int32>(ref reqq, ((NVRAMItem)cb_NVRAM.SelectedItem).DataType, iStartIndex, iArrIndex, NVInt32Data);
                                label_NVStatus2.Text = "SetDataRes :" + res.ToString();
                            }
                            break;
                        case TypeCode.Int64:
                        case TypeCode.UInt64:
                            {
                                ReadDataList(ref NVInt64Data, iStartIndex);
                                res = Service.NVRAM.SetData<Int64>(ref reqq, ((NVRAMItem)cb_NVRAM.SelectedItem).DataType, iStartIndex, iArrIndex, NVInt64Data);
                                label_NVStatus2.Text = "SetDataRes :" + res.ToString();
                            }
                            break;
                        case TypeCode.Single:
                            {
                                ReadDataList(ref NVFloatData, iStartIndex);
                                res = Service.NVRAM.SetData<float>(ref reqq, ((NVRAMItem)cb_NVRAM.SelectedItem).DataType, iStartIndex, iArrIndex, NVFloatData);
                                label_NVStatus2.Text = "SetDataRes :" + res.ToString();
                            }
                            break;
                        case TypeCode.Double:
                            {
                                ReadDataList(ref NVDoubleData, iStartIndex);
                                res = Service.NVRAM.SetData<double>(ref reqq, ((NVRAMItem)cb_NVRAM.SelectedItem).DataType, iStartIndex, iArrIndex, NVDoubleData);
                                label_NVStatus2.Text = "SetDataRes :" + res.ToString();
                            }
                            break;
                        case TypeCode.String:
                            {
                                ReadDataList(ref NVStrData, iStartIndex);
                                res = Service.NVRAM.SetData<string>(ref reqq, ((NVRAMItem)cb_NVRAM.SelectedItem).DataType, iStartIndex, iArrIndex, NVStrData);
                                label_NVStatus2.Text = "SetDataRes :" + res.ToString();
                            }
                            break;
                    }
                    // From here on the timer and any later GetData use the write request's id.
                    NVRAMReqestID = reqq;
                    timer1.Enabled = true;

                }
                return res;
            }
            catch (Exception ex)
            {
                label_NVStatus2.Text = "SetDataErr :" + ex.Message;
                // -2 marks an exception; btn_NVWrite_Click ignores the return value, so the status
                // label is the only visible trace.
                return -2;
            }
        }

        /// <summary>
        /// Empties the grid completely so the next FillDataList can build a new layout with a
        /// different column count from index 0. Sub-items of every row are cleared once per column,
        /// and each column's combo list is emptied. Rows, columns and the header text are then
        /// removed. The grid is invalidated so the empty state and scrollbar are redrawn.
        /// </summary>
        private void ClearDataList()
        {
            foreach (DataListView.DataColumnItem b in dataListView1.Columns)
            {
                for (int i = 0; i < dataListView1.Items.Count; i++)
                {
                    dataListView1.Items[i].SubItems.Clear();
                }
                b.ComboList.Clear();
            }
            dataListView1.RowHeadersText = "";
            dataListView1.Items.Clear();
            dataListView1.Columns.Clear();
            dataListView1.InvalidateAll();
            dataListView1.InvalidateScrollbar(true);
        }
        /// <summary>
        /// Two-column layout for all plain element types: the value, then the CRC flag. Row headers
        /// hold the absolute element index, so with start 10 and three elements the rows are
        /// labelled 10, 11 and 12. Each row first gets one empty sub-item per column so SubItems[0]
        /// and SubItems[1] exist before they are set. iCRCOK must be at least as long as iData;
        /// both are sized to the same count in ReadDataToTable.
        /// </summary>
        private void FillDataList<T>(T[] iData,
                                    byte[] iCRCOK,
                                    int iStartAddr)
        {
            dataListView1.RowHeadersText = "Index";
            dataListView1.RowHeadersTextMax = "Index1";
            for (int i = 0; i < 2; i++)
            {
                dataListView1.Columns.Add(new DataListView.DataColumnItem());
            }
            dataListView1.Columns[0].Text = "Value";
            dataListView1.Columns[0].TextAlign = TextAlignH.Center;
            dataListView1.Columns[0].Width = 100;
            dataListView1.Columns[0].CellType = CellType.TextBox;
            // For string data the Value column also gets a combo list entry of "True";
            // ClearDataList empties these lists again.
            if (typeof(T).Name == "String")
            {
                dataListView1.Columns[0].ComboList.Add("True");
            }
            dataListView1.Columns[1].Text = "CRC OK";
            dataListView1.Columns[1].TextAlign = TextAlignH.Left;


            for (int j = 0; j < iData.Length; j++)
            {
                dataListView1.Items.Add((j + iStartAddr).ToString());
                foreach (DataListView.DataColumnItem c in dataListView1.Columns)
                {
                    dataListView1.Items[j].SubItems.Add("");
                }
                dataListView1.Items[j].SubItems[0].Text = iData[j].ToString();
                // Convert.ToBoolean on a byte yields True for any nonzero value, so a CRC byte of
                // 0 shows False and 1 or 255 shows True.
                dataListView1.Items[j].SubItems[1].Text = Convert.ToBoolean(iCRCOK[j]).ToString();
                if (typeof(T) == typeof(double) || typeof(T) == typeof(float))
                {
                    // Floating values always show a dot as the decimal separator whatever the
                    // culture; for example 1,5 in a comma culture appears as 1.5. ReadDataList
                    // swaps the dot back before parsing.
                    dataListView1.Items[j].SubItems[0].Text = dataListView1.Items[j].SubItems[0].Text.Replace(TelmeDor.Language.NumberDecimalSeparator, ".");
                }
            }
            dataListView1.InvalidateAll();
            dataListView1.InvalidateScrollbar(true);
        }
        /// <summary>
        /// Copies column 0 of the grid back into oData, stopping at the shorter of the row count
        /// and the array length. Rows past the array are ignored, and array elements past the last
        /// row keep their read values. The branch is chosen from each element's runtime type code,
        /// so a null element gives Empty and reaches the InvalidOperationException. Text out of
        /// range for the type, such as 40000 for Int16, throws OverflowException, and non-numeric
        /// text throws FormatException. WriteDataFromTable catches both.
        /// </summary>
        private void ReadDataList<T>(ref T[] oData, int iStartAddr)
        {
            for (int j = 0; j < dataListView1.Items.Count && j < oData.Length; j++)
            {
                switch (Convert.GetTypeCode(oData[j]))
                {
                    case TypeCode.SByte:
                    case TypeCode.Byte:
                        oData[j] = (T)Convert.ChangeType(Convert.ToByte(dataListView1.Items[j].SubItems[0].Text), typeof(T), null);
                        break;
                    case TypeCode.Int16:
                    case TypeCode.UInt16:
                        oData[j] = (T)Convert.ChangeType(Convert.ToInt16(dataListView1.Items[j].SubItems[0].Text), typeof(T), null);
                        break;
                    case TypeCode.Int32:
                    case TypeCode.UInt32:
                        oData[j] = (T)Convert.ChangeType(Convert.ToInt32(dataListView1.Items[j].SubItems[0].Text), typeof(T), null);
                        break;
                    case TypeCode.Int64:
                    case TypeCode.UInt64:
                        oData[j] = (T)Convert.ChangeType(Convert.ToInt64(dataListView1.Items[j].SubItems[0].Text), typeof(T), null);
                        break;
                    case TypeCode.Single:
                        // Reverses the dot shown by FillDataList: "2.25" becomes "2,25" in a comma
                        // culture before Convert.ToSingle, and stays unchanged in a dot culture.
                        oData[j] = (T)Convert.ChangeType(Convert.ToSingle(dataListView1.Items[j].SubItems[0].Text.Replace(".", TelmeDor.Language.NumberDecimalSeparator)), typeof(T), null);
                        break;
                    case TypeCode.Double:
                        oData[j] = (T)Convert.ChangeType(Convert.ToDouble(dataListView1.Items[j].SubItems[0].Text.Replace(".", TelmeDor.Language.NumberDecimalSeparator)), typeof(T), null);
                        break;
                    case TypeCode.String:
                        oData[j] = (T)Convert.ChangeType(Convert.ToString(dataListView1.Items[j].SubItems[0].Text), typeof(T), null);
                        break;
                    default: throw new InvalidOperationException();
                }
            }
        }

        /// <summary>
        /// Rebuilds sMACROVAR values from the four-column macro layout. Column 0 is the value, and
        /// columns 1 and 2 become bits 0 and 1 of bits. For example LOG 1 and INC 1 give bits 3,
        /// while LOG 0 and INC 1 give 2. Only the exact value 1 sets a bit; 0 or any other byte
        /// clears it. Text that is not a byte throws and aborts the whole write.
        /// </summary>
        private void ReadDataList(ref Service.NVRAM.sMACROVAR[] oData, int iStartAddr)
        {
            for (int j = 0; j < dataListView1.Items.Count && j < oData.Length; j++)
            {
                oData[j].Value = Convert.ToDouble(dataListView1.Items[j].SubItems[0].Text.Replace(".", TelmeDor.Language.NumberDecimalSeparator));
                oData[j].bits = 0;
                if (Convert.ToByte(dataListView1.Items[j].SubItems[1].Text) == 1)
                {
                    oData[j].bits = 1;
                }
                if (Convert.ToByte(dataListView1.Items[j].SubItems[2].Text) == 1)
                {
                    oData[j].bits |= 2;
                }
            }
        }
        /// <summary>
        /// Column order matches the sCorrTurn FillDataList: tool number in column 0, length
        /// correction index in column 1; the CRC column is not read back.
        /// </summary>
        private void ReadDataList(ref Service.NVRAM.sCorrTurn[] oData, int iStartAddr)
        {
            for (int j = 0; j < dataListView1.Items.Count && j < oData.Length; j++)
            {
                oData[j].LengthCorrIdx = Convert.ToInt16(dataListView1.Items[j].SubItems[1].Text);
                oData[j].ToolNumber = Convert.ToInt32(dataListView1.Items[j].SubItems[0].Text);
            }
        }
        /// <summary>
        /// Four columns for macro variables: the value, the two lowest bits of bits shown as
        /// separate 0/1 columns, and the CRC flag. For example bits 3 shows LOG 1 and INC 1, and
        /// bits 2 shows LOG 0 and INC 1. Other bits are not shown, and the macro ReadDataList sets
        /// bits from the two columns alone.
        /// </summary>
        private void FillDataList(Service.NVRAM.sMACROVAR[] iData,
                                    byte[] iCRCOK,
                                    int iStartAddr)
        {
            dataListView1.RowHeadersText = "Index";
            dataListView1.RowHeadersTextMax = "Index1";
            for (int i = 0; i < 4; i++)
            {
                dataListView1.Columns.Add(new DataListView.DataColumnItem());
            }


            dataListView1.Columns[0].Text = "Value";
            dataListView1.Columns[0].TextAlign = TextAlignH.Center;
            dataListView1.Columns[0].CellType = CellType.TextBox;

            dataListView1.Columns[1].Text = "LOG";
            dataListView1.Columns[1].CellType = CellType.TextBox;
            dataListView1.Columns[1].TextAlign = TextAlignH.Left;

            dataListView1.Columns[2].Text = "INC";
            dataListView1.Columns[2].CellType = CellType.TextBox;
            dataListView1.Columns[2].TextAlign = TextAlignH.Left;

            dataListView1.Columns[3].Text = "CRCOK";
            dataListView1.Columns[3].TextAlign = TextAlignH.Left;


            for (int j = 0; j < iData.Length; j++)
            {
                dataListView1.Items.Add((j + iStartAddr).ToString());
                foreach (DataListView.DataColumnItem c in dataListView1.Columns)
                {
                    dataListView1.Items[j].SubItems.Add("");
                }
                // Same dot normalisation as for plain doubles, so the macro ReadDataList can parse
                // the value back in any culture.
                dataListView1.Items[j].SubItems[0].Text = iData[j].Value.ToString().Replace(TelmeDor.Language.NumberDecimalSeparator, ".");
                dataListView1.Items[j].SubItems[1].Text = (iData[j].bits & 1).ToString();
                dataListView1.Items[j].SubItems[2].Text = ((iData[j].bits & 2) >> 1).ToString();
                dataListView1.Items[j].SubItems[3].Text = Convert.ToBoolean(iCRCOK[j]).ToString();
            }
            dataListView1.InvalidateAll();
            dataListView1.InvalidateScrollbar(true);
        }
        /// <summary>
        /// Three columns for turn correction data, in the order the matching ReadDataList reads
        /// them back, with the CRC flag last.
        /// </summary>
        private void FillDataList(Service.NVRAM.sCorrTurn[] iData,
                                   byte[] iCRCOK,
                                   int iStartAddr)
        {
            dataListView1.RowHeadersText = "Index";
            dataListView1.RowHeadersTextMax = "Index1";
            for (int i = 0; i < 3; i++)
            {
                dataListView1.Columns.Add(new DataListView.DataColumnItem());
            }

            dataListView1.Columns[0].Text = "ToolNumb";
            dataListView1.Columns[0].TextAlign = TextAlignH.Center;
            dataListView1.Columns[0].CellType = CellType.TextBox;

            dataListView1.Columns[1].Text = "CorrIdx";
            dataListView1.Columns[1].TextAlign = TextAlignH.Center;
            dataListView1.Columns[1].CellType = CellType.TextBox;


            dataListView1.Columns[2].Text = "CRCOK";
            dataListView1.Columns[2].TextAlign = TextAlignH.Left;


            for (int j = 0; j < iData.Length; j++)
            {
                dataListView1.Items.Add((j + iStartAddr).ToString());
                foreach (DataListView.DataColumnItem c in dataListView1.Columns)
                {
                    dataListView1.Items[j].SubItems.Add("");
                }
                dataListView1.Items[j].SubItems[0].Text = iData[j].ToolNumber.ToString();
                dataListView1.Items[j].SubItems[1].Text = iData[j].LengthCorrIdx.ToString();
                dataListView1.Items[j].SubItems[2].Text = Convert.ToBoolean(iCRCOK[j]).ToString();
            }
            dataListView1.InvalidateAll();
            dataListView1.InvalidateScrollbar(true);
        }

        /// <summary>
        /// Eight columns for program data: seven struct fields followed by the CRC flag. Some
        /// headers differ from the field names: ExBgPtr is shown as StartPtr, ExClPtr as EndPtr and
        /// ProgPathExt as PathExt. Values are shown with ToString only.
        /// </summary>
        private void FillDataList(Service.NVRAM.sINTDdata[] iData,
                                   byte[] iCRCOK,
                                   int iStartAddr)
        {
            dataListView1.RowHeadersText = "Index";
            dataListView1.RowHeadersTextMax = "Index1";
            for (int i = 0; i < 8; i++)
            {
                dataListView1.Columns.Add(new DataListView.DataColumnItem());
            }

            dataListView1.Columns[0].Text = "StartPtr";
            dataListView1.Columns[0].TextAlign = TextAlignH.Center;
            dataListView1.Columns[0].CellType = CellType.TextBox;

            dataListView1.Columns[1].Text = "EndPtr";
            dataListView1.Columns[1].TextAlign = TextAlignH.Center;
            dataListView1.Columns[1].CellType = CellType.TextBox;

            dataListView1.Columns[2].Text = "IterNum";
            dataListView1.Columns[2].TextAlign = TextAlignH.Center;
            dataListView1.Columns[2].CellType = CellType.TextBox;

            dataListView1.Columns[3].Text = "DrillRepNum";
            dataListView1.Columns[3].TextAlign = TextAlignH.Center;
            dataListView1.Columns[3].CellType = CellType.TextBox;

            dataListView1.Columns[4].Text = "Depth";
            dataListView1.Columns[4].TextAlign = TextAlignH.Center;
            dataListView1.Columns[4].CellType = CellType.TextBox;

            dataListView1.Columns[5].Text = "CallSt";
            dataListView1.Columns[5].TextAlign = TextAlignH.Center;
            dataListView1.Columns[5].CellType = CellType.TextBox;

            dataListView1.Columns[6].Text = "PathExt";
            dataListView1.Columns[6].TextAlign = TextAlignH.Center;
            dataListView1.Columns[6].CellType = CellType.TextBox;

            dataListView1.Columns[7].Text = "CRCOK";
            dataListView1.Columns[7].TextAlign = TextAlignH.Left;


            for (int j = 0; j < iData.Length; j++)
            {
                dataListView1.Items.Add((j + iStartAddr).ToString());
                foreach (DataListView.DataColumnItem c in dataListView1.Columns)
                {
                    dataListView1.Items[j].SubItems.Add("");
                }
                dataListView1.Items[j].SubItems[0].Text = iData[j].ExBgPtr.ToString();
                dataListView1.Items[j].SubItems[1].Text = iData[j].ExClPtr.ToString();
                dataListView1.Items[j].SubItems[2].Text = iData[j].IterNum.ToString();
                dataListView1.Items[j].SubItems[3].Text = iData[j].DrillRepNum.ToString();
                dataListView1.Items[j].SubItems[4].Text = iData[j].Depth.ToString();
                dataListView1.Items[j].SubItems[5].Text = iData[j].CallSt.ToString();
                dataListView1.Items[j].SubItems[6].Text = iData[j].ProgPathExt.ToString();
                dataListView1.Items[j].SubItems[7].Text = Convert.ToBoolean(iCRCOK[j]).ToString();
            }
            dataListView1.InvalidateAll();
            dataListView1.InvalidateScrollbar(true);
        }
        /// <summary>
        /// Eleven columns for RTAP data: ten struct fields followed by the CRC flag at index 10.
        /// The first six columns use CellType.Text, while the four flag columns from index 6 only
        /// get a header, alignment and a narrow 35-pixel width.
        /// </summary>
        private void FillDataList(Service.NVRAM.sRTAPdata[] iData,
                                    byte[] iCRCOK,
                                    int iStartAddr)
        {
            dataListView1.RowHeadersText = "Index";
            dataListView1.RowHeadersTextMax = "Index1";
            for (int i = 0; i < 11; i++)
            {
                dataListView1.Columns.Add(new DataListView.DataColumnItem());
            }

            dataListView1.Columns[0].Text = "SPRG";
            dataListView1.Columns[0].TextAlign = TextAlignH.Center;
            dataListView1.Columns[0].CellType = CellType.Text;

            dataListView1.Columns[1].Text = "FPRG";
            dataListView1.Columns[1].TextAlign = TextAlignH.Center;
            dataListView1.Columns[1].CellType = CellType.Text;

            dataListView1.Columns[2].Text = "Rpoint";
            dataListView1.Columns[2].TextAlign = TextAlignH.Center;
            dataListView1.Columns[2].CellType = CellType.Text;

            dataListView1.Columns[3].Text = "AX";
            dataListView1.Columns[3].TextAlign = TextAlignH.Center;
            dataListView1.Columns[3].CellType = CellType.Text;
            dataListView1.Columns[3].Width = 35;
            dataListView1.Columns[4].Text = "SP";
            dataListView1.Columns[4].TextAlign = TextAlignH.Center;
            dataListView1.Columns[4].CellType = CellType.Text;
            dataListView1.Columns[4].Width = 35;
            dataListView1.Columns[5].Text = "Rng";
            dataListView1.Columns[5].TextAlign = TextAlignH.Center;
            dataListView1.Columns[5].CellType = CellType.Text;
            dataListView1.Columns[5].Width = 35;

            dataListView1.Columns[6].Text = "5D";
            dataListView1.Columns[6].TextAlign = TextAlignH.Center;
            dataListView1.Columns[6].Width = 35;

            dataListView1.Columns[7].Text = "G95";
            dataListView1.Columns[7].TextAlign = TextAlignH.Center;
            dataListView1.Columns[7].Width = 35;

            dataListView1.Columns[8].Text = "Dir";
            dataListView1.Columns[8].TextAlign = TextAlignH.Center;
            dataListView1.Columns[8].Width = 35;

            dataListView1.Columns[9].Text = "Left";
            dataListView1.Columns[9].TextAlign = TextAlignH.Center;
            dataListView1.Columns[9].Width = 35;

            dataListView1.Columns[10].Text = "CRC";
            dataListView1.Columns[10].TextAlign = TextAlignH.Left;
            dataListView1.Columns[10].Width = 35;


            for (int j = 0; j < iData.Length; j++)
            {
                dataListView1.Items.Add((j + iStartAddr).ToString());
                foreach (DataListView.DataColumnItem c in dataListView1.Columns)
                {
                    dataListView1.Items[j].SubItems.Add("");
                }
                dataListView1.Items[j].SubItems[0].Text = iData[j].SpindlePrg.ToString();
                dataListView1.Items[j].SubItems[1].Text = iData[j].FeedPrg.ToString();
                dataListView1.Items[j].SubItems[2].Text = iData[j].RPoint.ToString();
                dataListView1.Items[j].SubItems[3].Text = iData[j].AxNum.ToString();
                dataListView1.Items[j].SubItems[4].Text = iData[j].SpNum.ToString();
                dataListView1.Items[j].SubItems[5].Text = iData[j].SpRng.ToString();
                dataListView1.Items[j].SubItems[6].Text = iData[j].Is5D.ToString();
                dataListView1.Items[j].SubItems[7].Text = iData[j].FeedG95.ToString();
                dataListView1.Items[j].SubItems[8].Text = iData[j].ExtrNegDir.ToString();
                dataListView1.Items[j].SubItems[9].Text = iData[j].ThreadDirLeft.ToString();
                dataListView1.Items[j].SubItems[10].Text = Convert.ToBoolean(iCRCOK[j]).ToString();
            }
            dataListView1.InvalidateAll();
            dataListView1.InvalidateScrollbar(true);
        }
        /// <summary>
        /// Starts an asynchronous read of the selected type. Empty boxes become "0" first, then
        /// array index, start index and count are parsed. SetReadRequest returns the new request id
        /// through ref into NVRAMReqestID. The timer is started only when the request was accepted
        /// with result 0. The data itself arrives later through timer1_Tick and ReadDataToTable. A
        /// parse error, such as a lone minus sign, is shown in the upper status label instead.
        /// </summary>
        private void btn_NVRead_Click(object sender, EventArgs e)
        {
            try
            {
                if (tbStartIndex.Text == "")
                {
                    tbStartIndex.Text = "0";
                }

                if (tbNumbOfData.Text == "")
                {
                    tbNumbOfData.Text = "0";
                }
                if (tbArrayIndex.Text == "")
                {
                    tbArrayIndex.Text = "0";
                }

                Int32 iArrIndex = Convert.ToInt32(tbArrayIndex.Text);
                Int32 iStartIndex = Convert.ToInt32(tbStartIndex.Text);
                Int32 iNofData = Convert.ToInt32(tbNumbOfData.Text);
                Service.NVRAM.eNVDataType dType = ((NVRAMItem)cb_NVRAM.SelectedItem).DataType;
                int res = Service.NVRAM.SetReadRequest(ref NVRAMReqestID, dType, iStartIndex, iArrIndex, iNofData);
                label_NVStatus1.Text = "ReadReq res: " + res;
                if (res == 0)
                {
                    timer1.Enabled = true;
                }

            }
            catch (Exception ex)
            {
                label_NVStatus1.Text = ex.Message;
            }
        }

        /// <summary>
        /// The write's result appears only in the status labels; the returned code is not used
        /// here.
        /// </summary>
        private void btn_NVWrite_Click(object sender, EventArgs e)
        {
            WriteDataFromTable();
        }

        /// <summary>
        /// Adapts the inputs to the newly selected type. The grid is cleared first so rows laid out
        /// for the previous type are not shown under the new one. With MaxArrLen 4 the label reads
        /// "Array index(0-3):"; a MaxArrLen of 1 or less forces index 0 and disables the box. With
        /// MaxLen 100 the labels read start 0-99 and count 1-100. The default range is start 0 and
        /// count MaxLen, so an unedited Read fetches every element. Read-only types lose Write and
        /// Import. Exceptions, such as a missing selection, are swallowed by the empty catch.
        /// </summary>
        private void cb_NVRAM_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ClearDataList();

                Service.NVRAM.eNVDataType dType = ((NVRAMItem)cb_NVRAM.SelectedItem).DataType;
                Service.NVRAM.sNVHMIDataType det = new Service.NVRAM.sNVHMIDataType();
                if (Service.NVRAM.GetDataDetails(dType, ref det) == 0)
                {
                    if (det.MaxArrLen <= 1)
                    {
                        tbArrayIndex.Text = "0";
                        tbArrayIndex.Enabled = false;
                        labelArrayIndex.Text = "Array index:";
                    }
                    else
                    {
                        labelArrayIndex.Text = "Array index(0-" + (det.MaxArrLen - 1).ToString() + "):";
                        tbArrayIndex.Enabled = true;
                    }
                    if (det.MaxLen <= 1)
                    {
                        labelStartIndex.Text = "Start index:";
                        labelNumbOfData.Text = "Numb of data:";
                        tbNumbOfData.Enabled = false;
                        tbStartIndex.Enabled = false;
                        
                    }
                    else
                    {
                        labelStartIndex.Text = "Start index(0-" + (det.MaxLen - 1).ToString() + "):";
                        labelNumbOfData.Text = "Numb of data(1-" + det.MaxLen.ToString() + "):";
                        tbNumbOfData.Enabled = true;
                        tbStartIndex.Enabled = true;
                        
                    }
                    btn_NVWrite.Enabled = !det.ReadOnly;
                    btnImportSelected.Enabled = !det.ReadOnly;
                    tbStartIndex.Text = 0.ToString();
                    tbNumbOfData.Text = det.MaxLen.ToString();

                }
            }
            catch
            {
            }



        }

        /// <summary>
        /// Asks for a CSV target file and passes its path to ExportAllData; cancelling the dialog
        /// does nothing.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            FileDialogSaveNew dialog = new FileDialogSaveNew();
            dialog.Filter = CommonText.TextFilesFilterCsv1;
            if( dialog.ShowDialog()==DialogResult.OK)
            {
                Service.NVRAM.ExportAllData(dialog.FileName);
            }
        }

        /// <summary>
        /// Imports a CSV file into the selected data type only, and does nothing when no type is
        /// selected. This handler does not touch the grid, so it keeps its old contents until the
        /// next read.
        /// </summary>
        private void btnImportSelected_Click(object sender, EventArgs e)
        {


            if (cb_NVRAM.SelectedItem != null)
            {
                FileDialogOpenNew dialog = new FileDialogOpenNew();
                dialog.Filter = CommonText.TextFilesFilterCsv1;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    Service.NVRAM.ImportSelected(dialog.FileName,
                                                 ((NVRAMItem)cb_NVRAM.SelectedItem).DataType);
                }

            }
        }
    }
}
