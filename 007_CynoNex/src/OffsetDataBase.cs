namespace CynoNex
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using CalraDor;
    using AlnoTo;
    using TelmeDor;
    using static TelmeDor.DataListView;
    using MiriRel;
    using GalveNia;

    /// <summary>Base class for offset tables.</summary>
    public class OffsetDataBase
    {
        /// <summary>Description of one displayed column.</summary>
        public class tDisplayData
        {
            /// <summary>The type of the display data UI element.</summary>
            public enum eCellType
            {
                /// <summary>Only Label will be showed.</summary>
                Label,

                /// <summary>Text editbox</summary>
                TextBox,

                /// <summary>Checkbox</summary>
                CheckBox,

                /// <summary>Combo box</summary>
                ComboBox,

                /// <summary>Label and checkbox</summary>
                CheckLabel
            }

            /// <summary>This enum shows how ExportIDPrefix selected</summary>
            public enum eIDPrefixType
            {
                /// <summary>ID Prefix not exist</summary>
                None,

                /// <summary>Use fixed value</summary>
                Fixed,

                /// <summary>ID Prefix from name</summary>
                NameBased
            }
            
            /// <summary>Minimum import file version for this column</summary>
            private Version fversion;

            /// <summary>Name of the display data.</summary>
            private string fName;

            /// <summary>Initializes a new instance of the <see cref="tDisplayData"/> class.</summary>
            /// <param name="iName">Name of the display data.</param>
            /// <param name="iMinVer">Minimum Import Version of this connumn.</param>
            /// <param name="iExportName">Name of the export parameter.</param>
            /// <param name="iType">Type of the display data UI element.</param>
            /// <param name="iFreeTextEnabled">If the display datatable is a basic string which can not be converted to double.</param>
            /// <param name="iDefaultWidth">Default width of the column.</param>
            public tDisplayData(string iName, Version iMinVer, string iExportName, eCellType iType, bool iFreeTextEnabled, int iDefaultWidth)
                : this(iName, iMinVer, new string[] { iExportName }, iType, iFreeTextEnabled, iDefaultWidth, eIDPrefixType.None, null)
            {
            }

            /// <summary>Initializes a new instance of the <see cref="tDisplayData"/> class.</summary>
            /// <param name="iName">Name of the display data.</param>
            /// <param name="iMinVer">Minimum Import Version of this connumn.</param>
            /// <param name="iExportName">Name of the export parameter.</param>
            /// <param name="iType">Type of the display data UI element.</param>
            /// <param name="iFreeTextEnabled">If the display datatable is a basic string which can not be converted to double.</param>
            /// <param name="iDefaultWidth">Default width of the column.</param>
            /// <param name="iIDPrefixType">IDPrefix type.</param>
            /// <param name="iExportIDPrefix">Export IDPrefix.</param>
            public tDisplayData(string iName, Version iMinVer, string iExportName, eCellType iType, bool iFreeTextEnabled, int iDefaultWidth, eIDPrefixType iIDPrefixType, string iExportIDPrefix)
                : this(iName, iMinVer, new string[] { iExportName }, iType, iFreeTextEnabled, iDefaultWidth, iIDPrefixType, iExportIDPrefix)
            {
            }

            /// <summary>Initializes a new instance of the <see cref="tDisplayData"/> class.</summary>
            /// <param name="iName">Name of the display data.</param>
            /// <param name="iMinVer">Minimum Import Version of this connumn.</param>
            /// <param name="iExportName">Name of the export parameters.</param>
            /// <param name="iType">Type of the display data UI element.</param>
            /// <param name="iFreeTextEnabled">If the display datatable is a basic string which can not be converted to double.</param>
            /// <param name="iDefaultWidth">Default width of the column.</param>
            public tDisplayData(string iName, Version iMinVer, string[] iExportName, eCellType iType, bool iFreeTextEnabled, int iDefaultWidth)
                : this(iName, iMinVer, iExportName, iType, iFreeTextEnabled, iDefaultWidth, eIDPrefixType.None, null)
            {
            }

            /// <summary>Initializes a new instance of the <see cref="tDisplayData"/> class.</summary>
            /// <param name="iName">Name of the display data.</param>
            /// <param name="iMinVer">Minimum Import Version of this connumn.</param>
            /// <param name="iExportName">Name of the export parameters.</param>
            /// <param name="iType">Type of the display data UI element.</param>
            /// <param name="iFreeTextEnabled">If the display datatable is a basic string which can not be converted to double.</param>
            /// <param name="iDefaultWidth">Default width of the column.</param>
            /// <param name="iExportIDPrefixType">IDPrefix type.</param>
            /// <param name="iExportIDPrefix">Export IDPrefix.</param>
            public tDisplayData(string iName, Version iMinVer, string[] iExportName, eCellType iType, bool iFreeTextEnabled, int iDefaultWidth, eIDPrefixType iExportIDPrefixType, string iExportIDPrefix)
            {
                this.fName = iName;
                this.fversion = iMinVer;
                this.ExportName = iExportName;
                this.UIType = iType;
                this.DiamName = null;
                this.FreeTextEnabled = iFreeTextEnabled;
                this.InchMetricAllowed = false;
                this.DefaultWidth = iDefaultWidth;
                this.DiameterAllowed = eDiamType.None; // Is diameter allowed?
                this.DiameterAxisIndex = -1;
                this.ComboItems = null;
                this.IsWear = false;
                this.Visible = true;
                this.ExportIDPrefix = iExportIDPrefix;
                this.ExportIDPrefixType = iExportIDPrefixType;
            }

            /// <summary>Initializes a new instance of the <see cref="tDisplayData"/> class.</summary>
            /// <param name="iName">Name of the display data.</param>
            /// <param name="iMinVer">Minimum Import Version of this connumn.</param>
            /// <param name="iExportName">Name of the export parameter.</param>
            /// <param name="iType">Type of the display data UI element.</param>
            /// <param name="iFreeTextEnabled">If the display datatable is a basic string which can not be converted to double.</param>
            /// <param name="iInchMetricAllowed">If displaying inch/metric is allowd.</param>
            /// <param name="iWear">If the display data is a wearing correction.</param>
            /// <param name="iDefaultWidth">Default width of the column.</param>
            public tDisplayData(string iName, Version iMinVer, string iExportName, eCellType iType, bool iFreeTextEnabled, bool iInchMetricAllowed, bool iWear, int iDefaultWidth)
                : this(iName, iMinVer, new string[] { iExportName }, iType, iFreeTextEnabled, iInchMetricAllowed, iWear, iDefaultWidth)
            {
            }

            /// <summary>Initializes a new instance of the <see cref="tDisplayData"/> class.</summary>
            /// <param name="iName">Name of the display data.</param>
            /// <param name="iMinVer">Minimum Import Version of this connumn.</param>
            /// <param name="iExportName">Name of the export parameters.</param>
            /// <param name="iType">Type of the display data UI element.</param>
            /// <param name="iFreeTextEnabled">If the display datatable is a basic string which can not be converted to double.</param>
            /// <param name="iInchMetricAllowed">If displaying inch/metric is allowd.</param>
            /// <param name="iWear">If the display data is a wearing correction.</param>
            /// <param name="iDefaultWidth">Default width of the column.</param>
            public tDisplayData(string iName, Version iMinVer, string[] iExportName, eCellType iType, bool iFreeTextEnabled, bool iInchMetricAllowed, bool iWear, int iDefaultWidth)
            {
                this.fName = iName;
                this.fversion = iMinVer;
                this.ExportName = iExportName;
                this.UIType = iType;
                this.DiamName = null;
                this.FreeTextEnabled = iFreeTextEnabled;
                this.InchMetricAllowed = iInchMetricAllowed;
                this.DefaultWidth = iDefaultWidth;
                this.DiameterAllowed = eDiamType.None; // Is diameter allowed?
                this.DiameterAxisIndex = -1;
                this.ComboItems = null;
                this.IsWear = iWear;
                this.Visible = true;
            }

            /// <summary>Initializes a new instance of the <see cref="tDisplayData"/> class.</summary>
            /// <param name="iName">Name of the display data.</param>
            /// <param name="iMinVer">Minimum Import Version of this connumn.</param>
            /// <param name="iExportName">Name of the export parameter.</param>
            /// <param name="iDiamName">Diameter name of the display data.</param>
            /// <param name="iDiamType">Is diameter allowed.</param>
            /// <param name="iDiamAxisIndex">Required for diameter, because each axis can have differend dia state.</param>
            /// <param name="iType">Type of the display data UI element.</param>
            /// <param name="iFreeTextEnabled">If the display datatable is a basic string which can not be converted to double.</param>
            /// <param name="iInchMetricAllowed">If displaying inch/metric is allowd.</param>
            /// <param name="iWear">If the display data is a wearing correction.</param>
            /// <param name="iDefaultWidth">Default width of the column.</param>
            public tDisplayData(string iName, Version iMinVer, string iExportName, string iDiamName, eDiamType iDiamType, int iDiamAxisIndex, eCellType iType, bool iFreeTextEnabled, bool iInchMetricAllowed, bool iWear, int iDefaultWidth) :
                this(iName, iMinVer, new string[] { iExportName }, iDiamName, iDiamType, iDiamAxisIndex, iType, iFreeTextEnabled, iInchMetricAllowed, iWear, iDefaultWidth)
            {
            }

            /// <summary>Initializes a new instance of the <see cref="tDisplayData"/> class.</summary>
            /// <param name="iName">Name of the display data.</param>
            /// <param name="iMinVer">Minimum Import Version of this connumn.</param>
            /// <param name="iExportName">Name of the export parameters.</param>
            /// <param name="iDiamName">Diameter name of the display data.</param>
            /// <param name="iDiamType">Is diameter allowed.</param>
            /// <param name="iDiamAxisIndex">Required for diameter, because each axis can have differend dia state.</param>
            /// <param name="iType">Type of the display data UI element.</param>
            /// <param name="iFreeTextEnabled">If the display datatable is a basic string which can not be converted to double.</param>
            /// <param name="iInchMetricAllowed">If displaying inch/metric is allowd.</param>
            /// <param name="iWear">If the display data is a wearing correction.</param>
            /// <param name="iDefaultWidth">Default width of the column.</param>
            public tDisplayData(string iName, Version iMinVer, string[] iExportName, string iDiamName, eDiamType iDiamType, int iDiamAxisIndex, eCellType iType, bool iFreeTextEnabled, bool iInchMetricAllowed, bool iWear, int iDefaultWidth)
            {
                this.fName = iName;
                this.fversion = iMinVer;
                this.ExportName = iExportName;
                this.DiamName = iDiamName;
                this.UIType = iType;
                this.FreeTextEnabled = iFreeTextEnabled;
                this.InchMetricAllowed = iInchMetricAllowed;
                this.DefaultWidth = iDefaultWidth;
                this.DiameterAllowed = iDiamType;
                this.DiameterAxisIndex = iDiamAxisIndex;
                this.ComboItems = null;
                this.IsWear = iWear;
                this.Visible = true;
            }

            /// <summary>Initializes a new instance of the <see cref="tDisplayData" /> class.</summary>
            /// <param name="iName">Name of the display data.</param>
            /// <param name="iMinVer">Minimum Import Version of this connumn.</param>
            /// <param name="iExportName">Name of the export parameter.</param>
            /// <param name="iComboItems">Data of the combo box.</param>
            /// <param name="iDefaultWidth">Default width of the column.</param>
            public tDisplayData(string iName, Version iMinVer, string iExportName, DataComboList iComboItems, int iDefaultWidth)
                : this(iName, iMinVer, new string[] { iExportName }, iComboItems, iDefaultWidth)
            {
            }

            /// <summary>Initializes a new instance of the <see cref="tDisplayData" /> class.</summary>
            /// <param name="iName">Name of the display data.</param>
            /// <param name="iMinVer">Minimum Import Version of this connumn.</param>
            /// <param name="iExportName">Name of the export parameters.</param>
            /// <param name="iComboItems">Data of the combo box.</param>
            /// <param name="iDefaultWidth">Default width of the column.</param>
            public tDisplayData(string iName, Version iMinVer, string[] iExportName, DataComboList iComboItems, int iDefaultWidth)
            {
                this.fName = iName;
                this.fversion = iMinVer;
                this.ExportName = iExportName;
                this.DiamName = null;
                this.UIType = eCellType.ComboBox;
                this.FreeTextEnabled = false;
                this.InchMetricAllowed = false;
                this.DefaultWidth = iDefaultWidth;
                this.DiameterAllowed = eDiamType.None; // Is diameter allowed?
                this.DiameterAxisIndex = -1;
                this.ComboItems = iComboItems;
                this.IsWear = false;
                this.Visible = true;
            }
            
            /// <summary>Gets the minimum version for import/export file.</summary>
            public Version MinimumImportVer
            {
                get { return this.fversion; }
            }

            /// <summary>Gets the name of the display data.</summary>
            public string Name
            {
                get
                {
                    return this.Diameter ? this.DiamName : this.fName;
                }
            }

            /// <summary>Gets Name of the diameter display data.</summary>
            protected string DiamName { get; private set; }

            /// <summary>Gets Name of the export data.</summary>
            public string[] ExportName { get; private set; }

            /// <summary>Gets IDPrefix for export.</summary>
            /// <remarks>Example for prefix used at measure point response.<para/>Group Multiplier is 20 and IDPrefix is "PRW", the orginal ID Is 3:<para/>
            ///          PRW = 3 * 20 = PRW60.</remarks>
            public string ExportIDPrefix { get; private set; }

            /// <summary>Gets IDPrefixType for export.</summary>
            public eIDPrefixType ExportIDPrefixType { get; private set; }

            /// <summary>Gets type of the ExportName data.
            /// Possible values are:
            /// <para><see cref="System.Int32"/></para>
            /// <para><see cref="System.Double"/></para>
            /// <para><see cref="AlnoTo.NCdouble"/></para>
            /// <para><see cref="System.Single"/></para>
            /// <para><see cref="AlnoTo.NCfloat"/></para>
            /// <para><see cref="System.Byte"/></para>
            /// </summary>
            public Type ValueType { get; private set; }

            /// <summary>Gets how the PDIGITAL should be displayed.</summary>
            public eCellType UIType { get; private set; }

            /// <summary>Gets the combo items, only if eUIType is ComboBox else it is null.</summary>
            public DataComboList ComboItems { get; private set; }

            /// <summary>Gets a value indicating whether if the display datatable is a basic string which can not be converted to double.</summary>
            public bool FreeTextEnabled { get; private set; }

            /// <summary>Gets a value indicating whether if displaying inch/metric is allowd.</summary>
            public bool InchMetricAllowed { get; private set; }

            /// <summary>Gets a value indicating whether if the display data is a wearing correction.</summary>
            public bool IsWear { get; private set; }
            
            /// <summary>Gets which kind of diameter view is allowed for the display data.</summary>
            public eDiamType DiameterAllowed { get; private set; }
            
            /// <summary>Gets the Axs index for diamenter calculation. Requiered if DiameterAllowed is PhysAxisBased.</summary>
            public int DiameterAxisIndex { get; private set; }

            /// <summary>Gets or sets a value indicating whether the display data is Diameter display data.</summary>
            public bool Diameter { get; protected set; }

            /// <summary>Gets the value which is used to convert radial view to diameter.</summary>
            public NCdouble DiameterMul 
            { 
                get 
                {
                    return this.Diameter ? 2 : 1;
                } 
            }

            /// <summary>Gets the default width of the column of the display data.</summary>
            public int DefaultWidth { get; private set; }

            /// <summary>Gets or sets a value indicating whether the column is visible.</summary>
            public bool Visible{ get; set; }

            /// <summary>This will be call eveny time before using DiameterMul and Diameter.</summary>
            /// <param name="iChannelIndex">The channel index.</param>
            public void RefreshDiameter(int iChannelIndex)
            {
                this.Diameter = this.DiamCalculator(iChannelIndex);
            }

            /// <summary>Converts the parameter data to dia/rad view.</summary>
            /// <param name="iChannelIndex">The channel index.</param>
            /// <returns>True of the view is Diameter else False.</returns>
            private bool DiamCalculator(int iChannelIndex)
            {
                eDiamType odt = this.DiameterAllowed;
                switch (odt)
                {
                    case eDiamType.ChannelBased:
                        if (COffsetInterface.ToolOffsetDIAMOfChannels[iChannelIndex])
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }

                    case eDiamType.PhysAxisBased:
                        Int32 axidx = this.DiameterAxisIndex;
                        if (axidx >= 0)
                        {
                            if (AlnoTo.Measure.Axes.AxData[axidx].Diam)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {   // do not calculate diameter
                            return false;
                        }
                }

                return false;
            }
        }

        /// <summary>This enum tells which result is returned from the get operations</summary>
        public enum eOffsetResult
        {
            /// <summary>Success</summary>
            Success = 0,

            /// <summary>Write failed</summary>
            InvalidParameter = -1,

            /// <summary>Write protected</summary>
            DataWriteProtected = -3,

            /// <summary>Problem while saving the modification</summary>
            SaveError = -4,

            /// <summary>Internal structure is changed by other peronce.</summary>
            InternalSaveError = -5,

            /// <summary>Some of the data is changed to small to be exported or modified</summary>
            ValueChangeIsTooSmall = -6,

            /// <summary>The PLC is access the data, and modifying is disabled.</summary>
            ModifyDisallowedByPLC = -95,

            /// <summary>Modification is too high for wear.</summary>
            NewValueIsTooHigh = -96,

            /// <summary>Offset Index is out of range.</summary>
            OffsetIndexOutOfRange = -97,

            /// <summary>Field Index is out of range.</summary>
            FieldIndexOutOfRange = -98,
            
            /// <summary>Method is not implemented.</summary>
            NotImplemented = -99,

            /// <summary>No get/set operations called before get the result.</summary>
            NoResult = -9999
        }

        /// <summary>This enum tells which who called the fild modification</summary>
        public enum eSetFiledCaller
        {
            /// <summary>Normality called by an other user function.</summary>
            Normal,

            /// <summary>Called by UNDO command</summary>
            Undo,

            /// <summary>Called by import</summary>
            Import,

            /// <summary>Genearte log only</summary>
            LogOnly = 10
        }


        /// <summary>This enum tells which kind of diameter is allowed right now</summary>
        public enum eDiamType
        {
            /// <summary>Additional diameter is not allowed</summary>
            None,

            /// <summary>Additional diameter is allowed</summary>
            ChannelBased,

            /// <summary>Additional is allowed, but depends on the disit mod settings</summary>
            PhysAxisBased
        }

        /// <summary>Store the relevant parameter points.</summary>
        public class tImpExParam
        {
            /// <summary>Initializes a new instance of the <see cref="tImpExParam"/> class.</summary>
            /// <param name="iID">Export ID.</param>
            /// <param name="iIsComment">The data is in comment.</param>
            /// <param name="iIsParamGlobal">The parameter data is Global or Lokal.</param>
            /// <param name="iSysParNum">NCK parameter point.</param>
            public tImpExParam(string iID, bool iIsComment, bool iIsParamGlobal, int iSysParNum)
                : this(iID, iIsComment, iIsParamGlobal, true, iSysParNum, -1)
            {
            }

            /// <summary>Initializes a new instance of the <see cref="tImpExParam"/> class.</summary>
            /// <param name="iID">Export ID.</param>
            /// <param name="iIsComment">The data is in comment.</param>
            /// <param name="iIsParamGlobal">The parameter data is Global or Lokal.</param>
            /// <param name="iNeedExactValue">The Data needs exact value for importing.</param>
            /// <param name="iSysParNum">NCK parameter point.</param>
            public tImpExParam(string iID, bool iIsComment, bool iIsParamGlobal, bool iNeedExactValue, int iSysParNum)
                : this(iID, iIsComment, iIsParamGlobal, iNeedExactValue, iSysParNum, -1)
            {
            }

            /// <summary>Initializes a new instance of the <see cref="tImpExParam"/> class.</summary>
            /// <param name="iID">Export ID.</param>
            /// <param name="iIsComment">The data is in comment.</param>
            /// <param name="iIsParamGlobal">The parameter data is Global or Lokal.</param>
            /// <param name="iNeedExactValue">The Data needs exact value for importing.</param>
            /// <param name="iSysParNum">NCK parameter point.</param>
            /// <param name="iSysParBit">Parameter bit index</param>
            public tImpExParam(string iID, bool iIsComment, bool iIsParamGlobal, bool iNeedExactValue, int iSysParNum, sbyte iSysParBit)
            {
                this.ImpExID = iID;
                this.IsComment = iIsComment;
                this.IsParamGlobal = iIsParamGlobal;
                this.SysParNum = iSysParNum;
                this.SysParBit = iSysParBit;
                this.NeedExactValue = iNeedExactValue;
            }

            /// <summary>Gets a value indicating whether the export value is in comment.</summary>
            public bool IsComment { get; private set; } = true;

            /// <summary>Gets System variable ID.</summary>
            public string ImpExID { get; private set; }

            /// <summary>Gets a value indicating whether the data is Global or Local.</summary>
            public bool IsParamGlobal { get; private set; }

            /// <summary>Gets a value indicating whether the data needs exact value for importing.</summary>
            public bool NeedExactValue { get; private set; }

            /// <summary>Gets NCK parameter point.</summary>
            public int SysParNum { get; private set; } = -1;

            /// <summary>Gets bit indx in the parameter value.</summary>
            public sbyte SysParBit { get; private set; } = -1;

            /// <summary>Gets value of the parameter.</summary>
            /// <param name="iIndex">Index of the parameter (axis or spindle).</param>
            /// <returns>null if the value is not exist</returns>
            public object GetValue(int iIndex)
            {
                object oval = null;
                if (0 <= this.SysParNum)
                {
                    Int64 iVal = 0;
                    TypeCode code = TypeCode.Empty;
                    UInt32 UIindex = 0;
                    if (!this.IsParamGlobal) 
                    { 
                        UIindex = (UInt32)iIndex; 
                    }

                    Int32 retval = AlnoTo.Direct.Parameters.Params.GetInt64((UInt32)this.SysParNum, UIindex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref iVal, ref code);
                    if (retval == -2)
                    {
                        // probably is double
                        Double dVal = 0;
                        retval = AlnoTo.Direct.Parameters.Params.GetDouble((UInt32)this.SysParNum, UIindex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref dVal);
                        if (retval == 0)
                        {
                            // Successful
                            oval = dVal;
                            return oval;
                        }
                    }
                    else if (retval == 0)
                    {
                        // Successful
                        if (this.SysParBit >= 0)
                        {
                            if ((iVal & 1 << this.SysParBit) != 0)
                            {
                                oval = 1;
                            }
                            else
                            {
                                oval = 0;
                            }
                        }
                        else
                        {
                            oval = iVal;
                        }

                        return oval;
                    }
                }

                return null;
            }

            /// <summary>Get the ExportID=Value string.</summary>
            /// <param name="iIndex">Index of the parameter (axis or spindle).</param>
            /// <returns>Null if the value is not correct.</returns>
            public string GetStrValue(int iIndex)
            {
                string retStr = "";
                object oRet = this.GetValue(iIndex);
                if (oRet != null)
                {
                    retStr = this.ImpExID + "=" + oRet.ToString().Replace(',', '.');
                    if (this.IsComment)
                    {
                        return "(" + retStr + ")";
                    }
                    else
                    {
                        return retStr;
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>Cyclic refresh of a range of rows of a table.</summary>
        public class tTableRefreshItem
        {
            /// <summary>Requested number of rows.</summary>
            private int fRequestedNumbOfItems;

            /// <summary>The refreshed table.</summary>
            private OffsetDataBase pTable;

            /// <summary>Counter of the refresh cycles.</summary>
            private int RefreshCnt;

            /// <summary>Refresh is enabled.</summary>
            private bool fEnabled;

            /// <summary>Data is refreshed.</summary>
            private bool fRefreshed;

            /// <summary>Lock of the refreshed data.</summary>
            private object Lock = new object();

            /// <summary>Initializes a new instance of the <see cref="tTableRefreshItem"/> class.</summary>
            /// <param name="iTable">The refreshed table.</param>
            public tTableRefreshItem(OffsetDataBase iTable)
            {
                this.pTable = iTable;
            }

            /// <summary>Gets the first requested offset index.</summary>
            public int RequestedStartIndex { get; private set; }

            /// <summary>Gets or sets the requested number of rows.</summary>
            public int RequestedNumbOfItems
            {
                get
                {
                    return this.fRequestedNumbOfItems;
                }

                set
                {
                    if (value != this.fRequestedNumbOfItems)
                    {
                        try
                        {
                            lock (this.Lock)
                            {
                                this.NewData(value);
                            }

                            this.fRequestedNumbOfItems = value;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            /// <summary>Gets or sets a value indicating whether the cyclic refresh is enabled.</summary>
            public bool Enabled
            {
                get
                {
                    return this.fEnabled;
                }

                set
                {
                    if (this.fEnabled != value)
                    {
                        if (value)
                        {
                            AutoRefresh.DataRefreshed += this.AutoRefresh_DataRefreshed;
                        }
                        else
                        {
                            AutoRefresh.DataRefreshed -= this.AutoRefresh_DataRefreshed;
                        }

                        this.fEnabled = value;
                    }
                }
            }

            /// <summary>Gets or sets a value indicating whether the data is refreshed.</summary>
            public bool Refreshed
            {
                get
                {
                    return this.fRefreshed;
                }

                set
                {
                    lock (this.Lock)
                    {
                        this.fRefreshed = value;
                    }
                }
            }

            /// <summary>Gets the refreshed rows.</summary>
            public List<sItem> Data { get; private set; }

            /// <summary>Makes the data of the given number of empty rows; called under the lock.</summary>
            /// <param name="iNumbOfItems">Number of rows.</param>
            private void NewData(int iNumbOfItems)
            {
                this.Data = new List<sItem>(iNumbOfItems);
                for (int i = 0; i < iNumbOfItems; i++)
                {
                    sItem item;
                    item.Offsetindex = -1;
                    item.Data = new object[this.pTable.DisplayData.Count];
                    item.LastResult = eOffsetResult.NoResult;
                    this.Data.Add(item);
                }
            }

            /// <summary>Sets the range of the refreshed rows.</summary>
            /// <param name="iStartIdx">First offset index.</param>
            /// <param name="iNumbOfItems">Number of rows.</param>
            /// <returns>True if successfull.</returns>
            public bool SetRange(int iStartIdx, int iNumbOfItems)
            {
                if (iStartIdx == this.RequestedStartIndex && iNumbOfItems == this.RequestedNumbOfItems)
                {
                    return true;
                }

                try
                {
                    lock (this.Lock)
                    {
                        this.NewData(iNumbOfItems);

                        this.RequestedStartIndex = iStartIdx;
                        this.fRequestedNumbOfItems = iNumbOfItems;
                    }

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            /// <summary>Reads the requested rows, every second refresh cycle.</summary>
            private void AutoRefresh_DataRefreshed()
            {
                try
                {
                    if (this.RefreshCnt != 0)
                    {
                        if (this.RefreshCnt > 0)
                        {
                            this.RefreshCnt = 0;
                        }

                        return;
                    }

                    int startIdx;
                    int numbOfItems;
                    lock (this.Lock)
                    {
                        this.fRefreshed = false;
                        startIdx = this.RequestedStartIndex;
                        numbOfItems = this.RequestedNumbOfItems;
                    }

                    for (int i = 0; i < numbOfItems; i++)
                    {
                        int offsetIndex = startIdx + i;
                        sItem item = this.Data[i];
                        item.LastResult = this.pTable.GetFieldsValue(offsetIndex, ref item.Data);
                        item.Offsetindex = offsetIndex;
                        this.Data[i] = item;
                    }

                    this.Refreshed = true;
                    this.RefreshCnt++;
                }
                catch (Exception)
                {
                }
            }

            /// <summary>One refreshed row.</summary>
            public struct sItem
            {
                /// <summary>Offset index of the row.</summary>
                public int Offsetindex;

                /// <summary>Result of the last read.</summary>
                public eOffsetResult LastResult;

                /// <summary>Field values of the row.</summary>
                public object[] Data;
            }
        }

        #region Global data

        /// <summary>All field description of the displayed data.</summary>
        private List<tDisplayData> fDispalyData = null;

        /// <summary> NCK paramater point for the import/export parameter. </summary>
        private List<tImpExParam> fImpExParam = null;

        /// <summary>Store the secondary table for this table.</summary>
        private OffsetDataBase fSecondaryOffsetData;

        /// <summary>Store the primary table for this table.</summary>
        private OffsetDataBase fPrimaryOffsetData;

        /// <summary>Display data index of the image column.</summary>
        private int fDisplayImageColumnIndex = -1;

        /// <summary>Channel index of this table.</summary>
        private int fChannelIndex = -1;

        /// <summary>First correction index.</summary>
        private int fFirstCorrectionIndex;

        /// <summary>Number of corrections.</summary>
        private int fNumbOfCorrections;

        /// <summary>Number of fix/fine/hight correction.</summary>
        private int fNoOfCommonOffsets;

        /// <summary>Group start index.</summary>
        private int fGroupStartIndex = -1;

        /// <summary>Group multiplier.</summary>
        private int fGroupMultiplier;

        /// <summary>The message code for the offsetmanagent messages</summary>
        protected int MsgNr;

        /// <summary>The message category code for the offsetmanagent messages</summary>
        protected int MsgIdx;
        
        /// <summary>For the PC operator the unit can be inch, this field tells which one,
        /// only metric or inch is allowed.</summary>
        private bool fInchMode;

        /// <summary>Lower limit for wearing.</summary>
        public double fLimitWearMin;

        /// <summary>Upper limit for wearing.</summary>
        public double fLimitWearMax;

        /// <summary>Table name (title)</summary>
        private string fTableName;

        /// <summary>The name of the Offset this instance manges eg. Wear, Geo</summary>
        private string fMenuName;

        /// <summary>The description of the last text edit for undo operations.</summary>
        private string fUndoTextEdit;

        #endregion

        #region Properties of the General Data

        /// <summary>Gets or sets the field description of the displayed data.</summary>
        public List<tDisplayData> DisplayData
        {
            get
            {
                return this.fDispalyData;
            }

            protected set
            {
                this.fDispalyData = value;
            }
        }

        /// <summary>Gets or sets the NCK/Sinumerik parameter for import/export.</summary>
        public List<tImpExParam> ImpExParam
        {
            get
            {
                return this.fImpExParam;
            }

            protected set
            {
                this.fImpExParam = value;
            }
        }

        /// <summary>Gets or sets the Dispaly data display index for the image.</summary>
        public virtual int DisplayImageColumnIndex
        {
            get
            {
                return this.fDisplayImageColumnIndex;
            }

            protected set
            {
                this.fDisplayImageColumnIndex = value;
            }
        }

        /// <summary>Gets the Secondary table for this table.</summary>
        public OffsetDataBase SecondaryOffsetData
        {
            get
            {
                return this.fSecondaryOffsetData;
            }

            protected set
            {
                this.fSecondaryOffsetData = value;
            }
        }

        /// <summary>Gets the Primary table for this table.</summary>
        public OffsetDataBase PrimaryOffsetData
        {
            get
            {
                return this.fPrimaryOffsetData;
            }

            protected set
            {
                this.fPrimaryOffsetData = value;
            }
        }

        /// <summary>Gets a value indicating whether if before importint this table the secondary table will be import.</summary>
        public bool ImportSecondaryFirst { get; protected set; }

        /// <summary>Gets the secondary table delimiter (if secondary table is part of the same file.</summary>
        protected string SecondaryTableDelimiter { get; set; }

        /// <summary>Gets the channel index of this table.</summary>
        public int ChannelIndex
        {
            get { return this.fChannelIndex; }
        }

        /// <summary>Gets or sets the first correction index.</summary>
        public int FirstCorrectionIndex
        {
            get
            {
                return this.fFirstCorrectionIndex;
            }

            protected set
            {
                this.fFirstCorrectionIndex = value;
            }
        }

        /// <summary>Gets or sets the number of corrections.</summary>
        public int NumbOfCorrections
        {
            get
            {
                return this.fNumbOfCorrections;
            }

            protected set
            {
                this.fNumbOfCorrections = value;
            }
        }

        /// <summary>Gets or sets the number of fix/fine/hight correction.</summary>
        public int NoOfCommonOffsets
        {
            get
            {
                return this.fNoOfCommonOffsets;
            }

            protected set
            {
                this.fNoOfCommonOffsets = value;
            }
        }

        /// <summary>Gets or sets the group start index.</summary>
        public int GroupStartIndex
        {
            get
            {
                return this.fGroupStartIndex;
            }

            protected set
            {
                this.fGroupStartIndex = value;
            }
        }

        /// <summary>Gets or sets the group multiplier.</summary>
        public int GroupMultiplier
        {
            get
            {
                return this.fGroupMultiplier;
            }

            protected set
            {
                this.fGroupMultiplier = value;
            }
        }

        /// <summary>Gets how much the offset indexes have to be devided to get the Index of the offset
        /// by example if the value is 20 and the center index is 1 than the indexes of the offset start from 1. 20, 40.</summary>
        public int[] OffsetIndexName { get; protected set; }

        /// <summary>Gets or Sets the Table name.</summary>
        public string TableName
        {
            get
            {
                return this.fTableName;
            }

            protected set
            {
                this.fTableName = value;
            }
        }

        /// <summary>Gets or Sets the Menu name.</summary>
        public string MenuName
        {
            get
            {
                return this.fMenuName;
            }

            protected set
            {
                this.fMenuName = value;
            }
        }

        /// <summary>Gets the column order of the offset display database.</summary>
        public int[] ColOrderForExport { get; protected set; }

        /// <summary>Gets the description of the last text edit for undo operations.</summary>
        public string UndoTextEdit
        {
            get
            {
                return this.fUndoTextEdit;
            }

            protected set
            {
                this.fUndoTextEdit = value;
            }
        }

        /// <summary>Gets a value indicating how message limit unit for wearing. Return true if in inch or false for metric.</summary>
        public bool IsInchMode
        {
            get
            {
                return this.fInchMode;
            }

            protected set
            {
                this.fInchMode = value;
            }
        }

        /// <summary>Gets lower limit for wearing in metric or inch mode.</summary>
        public double LimitWearMin
        {
            get
            {
                return this.fLimitWearMin;
            }

            private set
            {
                this.fLimitWearMin = value;
            }
        }

        /// <summary>Gets upper limit for wearing in metric or inch mode.</summary>
        public double LimitWearMax
        {
            get
            {
                return this.fLimitWearMax;
            }

            private set
            {
                this.fLimitWearMax = value;
            }
        }

        /// <summary>Gets the version number of the offset file. /// <para>Major version number is increased if the new file is not compatibel with old ones.</para> /// <para>Minor version number is increased if the new file format is compatibel with old files also.</para></summary>
        public virtual string TableVersion { get; }
        #endregion

        /// <summary>Initializes a new instance of the <see cref="OffsetDataBase"/> class.</summary>
        /// <param name="iChannelIndex">Channel index of this table.</param>
        public OffsetDataBase(int iChannelIndex)
            : base()
        {
            this.fDisplayImageColumnIndex = -1;
            this.fChannelIndex = -1;
            this.fGroupStartIndex = -1;
            this.fTableName = "";
            this.fMenuName = "";
            this.fUndoTextEdit = "";

            this.DisplayData = new List<tDisplayData>();
            this.ImpExParam = new List<tImpExParam>();

            // Set the channel
            this.fChannelIndex = iChannelIndex;

            Int64 iNumbOfToolOffsetData = 0;
            TypeCode code = TypeCode.Empty;
            if (AlnoTo.Direct.Parameters.Params.GetInt64(1400u, (UInt32)iChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref iNumbOfToolOffsetData, ref code) >= 0)
            {
                this.NumbOfCorrections = (Int32)iNumbOfToolOffsetData;
            }

            this.RefreshWearLimit();
        }
        
        #region Get methodes to get offset information

        /// <summary>Returns several field of an offset from the offset search index.</summary>
        /// <param name="iRelOffsetIndex">The offset index.</param>
        /// <param name="iFieldIndex">Index of the required field</param>
        /// <param name="oData">The required field.</param>
        /// <returns>Success, from the error code</returns>
        public virtual eOffsetResult GetFieldValue(int iRelOffsetIndex, int iFieldIndex, out object oData)
        {
            oData = null;
            return eOffsetResult.NotImplemented;
        }

        /// <summary>Converts the 0 based z index to the controll offset index.</summary>
        /// <remarks><para>If by example in the controll offset indexes starts with i=xDH[10], than the z index</para>
        /// <para> become i=xDH[0], so throu the data base i=xDH[0] is equal to i=xDH[10] in the controll.</para></remarks>
        /// <param name="iIndex">The z index.</param>
        /// <returns>The controll offset index</returns>
        public virtual int GetOffsetIDFromRowIndex(int iIndex)
        {
            if (this.OffsetIndexName == null)
            {
                if (this.GroupStartIndex >= 0 && this.GroupStartIndex <= iIndex && this.GroupMultiplier > 0)
                {
                    return ((iIndex - this.GroupStartIndex) + 1) * this.GroupMultiplier;
                }
                else
                {
                    return this.FirstCorrectionIndex + iIndex + 1;
                }
            }
            else
            {
                return this.OffsetIndexName[iIndex];
            }
        }

        /// <summary>Converts the 0 based z index to the controll offset index.</summary>
        /// <remarks><para>If by example in the controll offset indexes starts with i=xDH[10], than the z index</para>
        /// <para> become i=xDH[0], so throu the data base i=xDH[0] is equal to i=xDH[10] in the controll.</para></remarks>
        /// <param name="iRowID">The Row ID.</param>
        /// <returns>The controll offset index</returns>
        public virtual int GetOffsetIndexFromRowID(int iRowID)
        {
            Int32 oidx = iRowID;
            if (this.GroupMultiplier == 0 || oidx < this.GroupMultiplier)
            {
                if (this.OffsetIndexName == null)
                {
                    oidx -= 1;
                }
            }

            return oidx;
        }

        /// <summary>Return an offset from the offset search index.</summary>
        /// <param name="iRelOffsetIndex">The offset index.</param>
        /// <param name="oData">Object-type array with the DataRow columns.</param>
        /// <returns>Success, from the error code</returns>
        public virtual eOffsetResult GetFieldsValue(int iRelOffsetIndex, ref object[] oData)
        {
            return eOffsetResult.NotImplemented;
        }

        /// <summary>Return an offset from the offset search index.</summary>
        /// <param name="iRelOffsetIndex">The offset index.</param>
        /// <param name="oData">Object-type array with the DataRow columns.</param>
        /// <param name="iNoFormat">Dont format the cells</param>
        /// <returns>Success, from the error code</returns>
        protected virtual eOffsetResult GetFieldsValue(int iRelOffsetIndex, ref object[] oData, bool iNoFormat)
        {
            if (!iNoFormat)
            {
                oData = this.InchDetCalculatorIn(oData);
                oData = this.DiamCalculatorIn(oData);
            }

            return eOffsetResult.NotImplemented;
        }

        #endregion

        #region Data write Metdoes

        /// <summary>Set an offset from the offset search index.</summary>
        /// <param name="iRelOffsetIndex">The offset index.</param>
        /// <param name="iFiledIndex">A field index.</param>
        /// <param name="iNewValue">Data of the DataRow.</param>
        /// <param name="iCallerUndo">Calling type of this method.</param>
        /// <param name="iUndoDetails">The undo details which will be undone if the Undo method called.</param>
        /// <returns>Success, from the error code</returns>
        public virtual eOffsetResult SetFieldValue(int iRelOffsetIndex, int iFiledIndex, object iNewValue, eSetFiledCaller iCallerUndo = eSetFiledCaller.Normal, string iUndoDetails = null)
        {
            return eOffsetResult.NotImplemented;
        }

        /// <summary>Set an offset from the offset search index.</summary>
        /// <param name="iRelOffsetIndex">The offset index.</param>
        /// <param name="iNewValue">Object-type array with the DataRow columns.</param>
        /// <param name="iCallerUndo">Calling type of this method.</param>
        /// <param name="iUndoDetails">The undo details which will be undone if the Undo method called.</param>
        /// <returns>Success, from the error code</returns>
        public virtual eOffsetResult SetFieldValue(int iRelOffsetIndex, object[] iNewValue, eSetFiledCaller iCallerUndo = eSetFiledCaller.Normal, string iUndoDetails = null)
        {
            return eOffsetResult.NotImplemented;
        }
        #endregion

        #region Hellper methods

        /// <summary>Gets the format string to dispaly a double.</summary>
        public string DoubleFormatString
        {
            get
            {
                if (AlnoTo.Channel.ModalInfo.Ggroup[this.ChannelIndex, 6] == 20 || AlnoTo.Channel.ModalInfo.Ggroup[this.ChannelIndex, 6] == 70)
                {
                    this.IsInchMode = true;
                    return "F" + (AlnoTo.Parameters.Params.ChIncrement[this.ChannelIndex] + 1).ToString();
                }
                else
                {
                    this.IsInchMode = false;
                    return "F" + AlnoTo.Parameters.Params.ChIncrement[this.ChannelIndex].ToString();
                }
            }
        }

        /// <summary>Converts the input (from Control) value depends on inch mode.<para/>
        /// if Channel.ModalInfo.Ggroup[this.ChannelIndex, 6] = 21 <b>F</b> = d</para></summary>
        /// <param name="dVal">The data.</param>
        /// <param name="iFieldIndex">Index of the Display data col.</param>
        /// <returns>Device depends formated data.</returns>
        /// <remarks><para>!!! Conversion is only executed if Display data col is visible.</para></remarks>
        protected object InchDetCalculatorIn(object dVal, int iFieldIndex)
        {
            if (this.DisplayData[iFieldIndex].InchMetricAllowed && this.DisplayData[iFieldIndex].Visible)
            {
                dVal = (NCdouble)AlnoTo.Channel.Positions.InchDetCalculatorIn((double)(NCdouble)dVal, this.ChannelIndex, this.DisplayData[iFieldIndex].InchMetricAllowed);
            }

            return dVal;
        }

        /// <summary>Converts the input (from Control) values depends on inch mode.
        /// if Channel.ModalInfo.Ggroup[this.ChannelIndex, 6] = 21 <b>F</b> = d.</summary>
        /// <param name="iValues">The values.</param>
        /// <returns>Device depends formated data.</returns>
        protected object[] InchDetCalculatorIn(object[] iValues)
        {
            for (int i = 0; i < this.DisplayData.Count; i++)
            {
                iValues[i] = this.InchDetCalculatorIn(iValues[i], i);
            }

            return iValues;
        }

        /// <summary>Converts the data for Diameter/Radial view.</summary>
        /// <param name="dVal">The data.</param>
        /// <param name="iFieldIndex">Index of the Display data col.</param>
        /// <returns>Diameter viewedconverted data.</returns>
        /// <remarks><para>!!! Conversion is only executed if Display data col is visible and supports Diameter view.</para></remarks>
        protected object DiamCalculatorIn(object dVal, int iFieldIndex)
        {
            this.DisplayData[iFieldIndex].RefreshDiameter(this.ChannelIndex);

            if (this.DisplayData[iFieldIndex].Visible && this.DisplayData[iFieldIndex].DiameterAllowed != eDiamType.None)
            {
                NCdouble mul = this.DisplayData[iFieldIndex].DiameterMul; 
                dVal = NCdouble.FromObject(dVal) * mul;
            }

            return dVal;
        }

        /// <summary>Converts the data for Diameter/Radial view.</summary>
        /// <param name="iValues">The data.</param>
        /// <returns>Diameter viewedconverted data.</returns>
        protected object[] DiamCalculatorIn(object[] iValues)
        {
            for (int i = 0; i < this.DisplayData.Count; i++)
            {
                iValues[i] = this.DiamCalculatorIn(iValues[i], i);
            }

            return iValues;
        }
        
        /// <summary>Converts the data for Diameter/Radial view.</summary>
        /// <param name="dVal">The data.</param>
        /// <param name="iFieldIndex">Index of the Display data col.</param>
        /// <returns>Diameter viewedconverted data.</returns>
        /// <remarks><para>!!! Conversion is only executed if Display data col is visible and supports Diameter view.</para></remarks>
        protected object DiamCalculatorOut(object dVal, int iFieldIndex)
        {
            this.DisplayData[iFieldIndex].RefreshDiameter(this.ChannelIndex);

            if (this.DisplayData[iFieldIndex].Visible && this.DisplayData[iFieldIndex].DiameterAllowed != eDiamType.None)
            {
                NCdouble mul = this.DisplayData[iFieldIndex].DiameterMul; 
                dVal = NCdouble.FromObject(dVal) / mul;
            }

            return dVal;
        }

        /// <summary>Calculate the new value based on old value and in/out value.</summary>
        /// <param name="iFieldIndex">Index of the Display data col.</param>
        /// <param name="iOldValue">Old offset value.</param>
        /// <param name="iNewValue">New display data value.</param>
        /// <param name="odVal">UC depends calculated new value.</param>
        /// <returns>Operation result.</returns>
        protected eOffsetResult CalcNewValue(int iFieldIndex, object iOldValue, ref string iNewValue, out double odVal)
        {
            double dVal = 0.0d;
            double dOldVal = (double)NCdouble.FromObject(iOldValue);

            if (this.DisplayData[iFieldIndex].UIType != tDisplayData.eCellType.ComboBox)
            {
                if (iNewValue.ToUpper()[0] == 'I')
                {
                    dVal = (double)(NCdouble)iNewValue.Remove(0, 1);

                    dVal = AlnoTo.Channel.Positions.InchDetCalculatorOut(dVal, this.ChannelIndex, this.DisplayData[iFieldIndex].InchMetricAllowed);

                    // Need to convert the radial data back to diameter data.
                    dVal = (double)NCdouble.FromObject(this.DiamCalculatorOut(dVal, iFieldIndex));
                    dVal = (double)(dVal + NCdouble.FromObject(iOldValue));
                }
                else
                {
                    dVal = (double)(NCdouble)iNewValue;
                    
                    // Let's convert the value to double, to avoid some funny comparisons
                    dVal = AlnoTo.Channel.Positions.InchDetCalculatorOut(dVal, this.ChannelIndex, this.DisplayData[iFieldIndex].InchMetricAllowed);

                    // Need to convert the radial data back to diameter data.
                    dVal = (double)NCdouble.FromObject(this.DiamCalculatorOut(dVal, iFieldIndex));

                    iNewValue = null;   // Recalculate on save
                }

                odVal = dVal;
                if (this.DisplayData[iFieldIndex].IsWear)
                {
                    if (dVal > this.LimitWearMax || dVal < this.LimitWearMin)
                    {
                        return eOffsetResult.NewValueIsTooHigh;
                    }
                }
            }

            odVal = dVal;
            return eOffsetResult.Success;
        }

        /// <summary>Calculate the wearlimit.</summary>
        protected void RefreshWearLimit()
        {
            if (COffsetInterface.LimitOfWearChannels[this.ChannelIndex] > 0.0)
            {
                this.LimitWearMax = COffsetInterface.LimitOfWearChannels[this.ChannelIndex];
                this.LimitWearMin = -1.0 * this.LimitWearMax;
                return;
            }

            this.LimitWearMax = Config.LimitWearValueMax;
            if (AlnoTo.Parameters.Params.Channel[this.ChannelIndex].Inch)
            {
                this.LimitWearMax = Config.LimitWearValueMax / 25.4;
            }

            this.LimitWearMin = -1.0 * this.LimitWearMax;
        }

        /// <summary>Checks if the Edit criteria is meet.</summary>
        /// <param name="iFieldIndex">Index of the Display data col.</param>
        /// <returns>True if is meet else false.</returns>
        protected bool CheckAccessPLC(int iFieldIndex)
        {
            bool allowgeo = iFieldIndex < 0;
            bool allowwear = iFieldIndex < 0;
            if (!allowgeo)
            {
                allowgeo = !this.DisplayData[iFieldIndex].IsWear;
            }

            if (!allowwear)
            {
                allowwear = this.DisplayData[iFieldIndex].IsWear;
            }

            if (allowgeo && AlnoTo.Common.State.NCAccessProtect[3])
            {
                    // Edit denied, if Program is running on this channel.
                    VELRETORMessageBox.Show(null, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc03_COMPG);
                    return false;
            }
            else if (allowwear && AlnoTo.Common.State.NCAccessProtect[4])
            {
                    // Edit denied, if Program is running on this channel.
                    VELRETORMessageBox.Show(null, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc04_COMPW);
                    return false;
            }
         
            return true;
        }

        /// <summary>Adds offset modification to the UNDO table.</summary>
        /// <param name="iUndoType">The undo Type.</param>
        /// <param name="iOffsetNumber">The offset number.</param>
        /// <param name="iOldValue">The Old Value.</param>
        /// <param name="iNewValue">The New Value.</param>
        /// <param name="iColName">The column name.</param>
        protected void GenerateUndoData(COffset.UndoType iUndoType, int iOffsetNumber, double iOldValue, double iNewValue, string iColName)
        {
            this.GenerateUndoData(iUndoType, -1, iOffsetNumber, iOldValue, iNewValue, iColName, null, null);
        }

        /// <summary>Adds offset modification to the UNDO table.</summary>
        /// <param name="iUndoType">The undo Type.</param>
        /// <param name="iOffsetNumber">The offset number.</param>
        /// <param name="iOldValue">The Old Value.</param>
        /// <param name="iNewValue">The New Value.</param>
        /// <param name="iColName">The column name.</param>
        /// <param name="iRemarkInfo">Additional remark.</param>
        protected void GenerateUndoData(COffset.UndoType iUndoType, int iOffsetNumber, double iOldValue, double iNewValue, string iColName, string iRemarkInfo)
        {
            this.GenerateUndoData(iUndoType, -1, iOffsetNumber, iOldValue, iNewValue, iColName, iRemarkInfo, null);
        }

        /// <summary>Adds offset modification to the UNDO table.</summary>
        /// <param name="iCallerUndo">Calling type of this method.</param>
        /// <param name="iUndoType">The undo Type.</param>
        /// <param name="iOffsetNumber">The offset number.</param>
        /// <param name="iOldValue">The Old Value.</param>
        /// <param name="iNewValue">The New Value.</param>
        /// <param name="iColName">The column name.</param>
        /// <param name="iRemarkInfo">Additional remark.</param>
        /// <param name="iUndoDetails">The undo details which will be undone if the Undo method called.</param>
        protected void GenerateUndoData(eSetFiledCaller iCallerUndo, COffset.UndoType iUndoType, int iOffsetNumber, double iOldValue, double iNewValue, string iColName, string iRemarkInfo, string iUndoDetails)
        {
            switch (iCallerUndo)
            {
                case eSetFiledCaller.Normal:
                    this.GenerateUndoData(iUndoType, -1, iOffsetNumber, iOldValue, iNewValue, iColName, iRemarkInfo, null);
                    break;
                case eSetFiledCaller.Import:
                    this.GenerateUndoData(iUndoType, -1, iOffsetNumber, iOldValue, iNewValue, iColName, iRemarkInfo, iUndoDetails);
                    break;
                default:
                    break;
            }
        }

        /// <summary>Adds offset modification to the UNDO table.</summary>
        /// <param name="iCallerUndo">Calling type of this method.</param>
        /// <param name="iUndoType">The undo Type.</param>
        /// <param name="iAxisIndex">The physical axis index.</param>
        /// <param name="iOffsetNumber">The offset number.</param>
        /// <param name="iOldValue">The Old Value.</param>
        /// <param name="iNewValue">The New Value.</param>
        /// <param name="iColName">The column name.</param>
        /// <param name="iRemarkInfo">Additional remark.</param>
        /// <param name="iUndoDetails">The undo details which will be undone if the Undo method called.</param>
        protected void GenerateUndoData(eSetFiledCaller iCallerUndo, COffset.UndoType iUndoType, int iAxisIndex, int iOffsetNumber, double iOldValue, double iNewValue, string iColName, string iRemarkInfo, string iUndoDetails)
        {
            switch (iCallerUndo)
            {
                case eSetFiledCaller.Normal:
                    this.GenerateUndoData(iUndoType, iAxisIndex, iOffsetNumber, iOldValue, iNewValue, iColName, iRemarkInfo, null);
                    break;
                case eSetFiledCaller.Import:
                    this.GenerateUndoData(iUndoType, iAxisIndex, iOffsetNumber, iOldValue, iNewValue, iColName, iRemarkInfo, iUndoDetails);
                    break;
                default:
                    break;
            }
        }

        /// <summary>Adds offset modification to the UNDO table.</summary>
        /// <param name="iCallerUndo">Calling type of this method.</param>
        /// <param name="iOffsetNumber">The offset number.</param>
        /// <param name="iOldValue">The Old Value.</param>
        /// <param name="iNewValue">The New Value.</param>
        /// <param name="iUndoDetails">The undo details which will be undone if the Undo method called.</param>
        protected void GenerateUndoData(eSetFiledCaller iCallerUndo, int iOffsetNumber, string iOldValue, string iNewValue, string iUndoDetails)
        {
            switch (iCallerUndo)
            {
                case eSetFiledCaller.Normal:
                    this.GenerateUndoData(iOffsetNumber, iOldValue, iNewValue, null);
                    break;
                case eSetFiledCaller.Import:
                    this.GenerateUndoData(iOffsetNumber, iOldValue, iNewValue, iUndoDetails);
                    break;
                case eSetFiledCaller.LogOnly:
                    this.GenerateUndoData(iOffsetNumber, iOldValue, iNewValue, null);
                    break;
                default:
                    break;
            }
        }

        /// <summary>Adds offset modification to the UNDO table.</summary>
        /// <param name="iUndoType">The undo Type.</param>
        /// <param name="iAxisIndex">The physical axis index or -1 if not physical axis.</param>
        /// <param name="iOffsetNumber">The offset number.</param>
        /// <param name="iOldValue">The Old Value.</param>
        /// <param name="iNewValue">The New Value.</param>
        /// <param name="iColName">The column name.</param>
        /// <param name="iRemarkInfo">Additional remark.</param>
        /// <param name="iUndoDetails">The undo details which will be undone if the Undo method called.</param>
        protected void GenerateUndoData(COffset.UndoType iUndoType, int iAxisIndex, int iOffsetNumber, double iOldValue, double iNewValue, string iColName, string iRemarkInfo, string iUndoDetails)
        {
            COffset.WoffUndoVal WoffUndo = default(COffset.WoffUndoVal);
            WoffUndo.ChannelIndex = this.ChannelIndex;
            WoffUndo.OffsetNumber = iOffsetNumber;
            WoffUndo.LocalAxisNumber = iAxisIndex;
            WoffUndo.Type = iUndoType;
            WoffUndo.OldOffsetValue = iOldValue;
            WoffUndo.NewOffsetValue = iNewValue;
            if (iUndoDetails == null)
            {
                // no details, let's generate old mode command
                WoffUndo.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + this.UndoTextEdit;
            }
            else
            {
                // new comment with command paramters needed
                WoffUndo.Comment = iUndoDetails;
            }

            if (WoffUndo.OldOffsetValue != WoffUndo.NewOffsetValue)
            {
                COffset.WoffToUndoList(WoffUndo);
            }

            if (iUndoDetails == null)
            {
                this.GenerateLog(iOffsetNumber, WoffUndo.OldOffsetValue, WoffUndo.NewOffsetValue, iColName, iRemarkInfo);
            }
        }

        /// <summary>Gererate Log message for any value change, undo or modify.</summary>
        /// <param name="iOffsetNumber">The offset number.</param>
        /// <param name="iOldValue">The Old Value.</param>
        /// <param name="iNewValue">The New Value.</param>
        /// <param name="iColName">The column name.</param>
        /// <param name="iRemarkInfo">Additional remark.</param>
        protected void GenerateLog(int iOffsetNumber, double iOldValue, double iNewValue, string iColName, string iRemarkInfo)
        {
            // --- write in messages ---
            string tstr = "N" + this.GetOffsetIDFromRowIndex(iOffsetNumber).ToString().PadLeft(3, '0') + " " + iColName + " =" + iOldValue.ToString().Replace(",", ".") + " -> " + iNewValue.ToString().Replace(",", ".");
            if (iRemarkInfo != null)
            {
                tstr = tstr + " (" + iRemarkInfo + ")";
            }

            CMessages.SetMsgFromCSharp(0, 9, this.MsgNr, this.MsgIdx, 1 + this.ChannelIndex, 0, 0.0, tstr);
        }

        /// <summary>Adds comment modification to the UNDO table.</summary>
        /// <param name="iOffsetNumber">The offset number.</param>
        /// <param name="iOldValue">The Old Value.</param>
        /// <param name="iNewValue">The New Value.</param>
        /// <param name="iUndoDetails">The undo details which will be undone if the Undo method called.</param>
        protected void GenerateUndoData(int iOffsetNumber, string iOldValue, string iNewValue, string iUndoDetails)
        {
            COffset.WoffUndoVal WoffUndo = default(COffset.WoffUndoVal);
            WoffUndo.ChannelIndex = this.ChannelIndex;
            WoffUndo.OffsetNumber = iOffsetNumber;
            WoffUndo.Type = COffset.UndoType.MillComment;
            WoffUndo.OldCommentValue = iOldValue;
            WoffUndo.NewCommentValue = iNewValue;
            if (iUndoDetails == null)
            {
                // no details, let's generate old mode command
                WoffUndo.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + this.UndoTextEdit;
            }
            else
            {
                // new comment with command paramters needed
                WoffUndo.Comment = iUndoDetails;
            }

            if (WoffUndo.OldCommentValue != WoffUndo.NewCommentValue)
            {
                COffset.WoffToUndoList(WoffUndo);
            }

            if (iUndoDetails == null)
            {
                this.GenerateLog(iOffsetNumber, WoffUndo.OldCommentValue, WoffUndo.NewCommentValue);
            }
        }

        /// <summary>Gererate Log message for any value change, undo or modify.</summary>
        /// <param name="iOffsetNumber">The offset number.</param>
        /// <param name="iOldValue">The Old Value.</param>
        /// <param name="iNewValue">The New Value.</param>
        protected void GenerateLog(int iOffsetNumber, string iOldValue, string iNewValue)
        {
            // --- write in messages ---
            string tstr = "N" + this.GetOffsetIDFromRowIndex(iOffsetNumber).ToString().PadLeft(3, '0') + " " + COffset_Language.Comment + " =" + iOldValue + " -> " + iNewValue;
            CMessages.SetMsgFromCSharp(0, 9, this.MsgNr, this.MsgIdx, 1 + this.ChannelIndex, 0, 0.0, tstr);
        }
        #endregion

        #region Import/Export methods

        /// <summary>Convert a string to remark.</summary>
        /// <param name="iLine">String to convert.</param>
        /// <returns>Remark string/can be null.</returns>
        private string ConvertToRemark(string iLine)
        {
            return "(" + iLine + ")";
        }

        /// <summary>Import Data from file.</summary>
        /// <param name="iSR">File.</param>
        /// <param name="oData">Load data.</param>
        /// <returns>Load data.</returns>
        protected int Import(StreamReader iSR, ref SortedList<int, object[]> oData)
        {
            return this.Import(iSR, ref oData, -1, null);
        }
        
        /// <summary>Import Data from file.</summary>
        /// <param name="iSR">File.</param>
        /// <param name="oData">Data readed form file.</param>
        /// <param name="iNumbofMaxEntries">Max numb of rows which will be importing.</param>
        /// <param name="iTableDelimiter">The delimiter string is used if more than one table per file. (Is null, only one table in file.)</param>
        /// <returns>Number of read entries.</returns>
        protected int Import(StreamReader iSR, ref SortedList<int, object[]> oData, int iNumbofMaxEntries, string iTableDelimiter)
        {
            int numofread = 0;
            string iLine = null;
            while (!iSR.EndOfStream)
            {
                iLine = iSR.ReadLine();
                if (iTableDelimiter != null && iLine.ToLower() == iTableDelimiter.ToLower())
                {
                    // stop the import
                    return numofread;
                }

                this.ImportOneLine(iLine, ref oData, ref numofread);
            }

            return numofread;
        }

        /// <summary>Import one line from file.</summary>
        /// <param name="iLine">Line string.</param>
        /// <param name="oData">Loaded data.</param>
        /// <param name="ioNumOfReadEntries">Number of entries.</param>
        /// <returns>True if successfull.</returns>
        private bool ImportOneLine(string iLine, ref SortedList<int, object[]> oData, ref int ioNumOfReadEntries)
        {
            string lineContent = null;
            string tstr = null;
            string stpNum = null;
            int idx = -2;
            int iColindex = -1;
            int itolnr = -1;
            if (iLine.IndexOf("(") == 0)
            {
                iLine = iLine.Substring(1);
                if (iLine.LastIndexOf(")") == iLine.Length - 1)
                {
                    iLine = iLine.Substring(0, iLine.Length - 1);
                }
            }

            idx = iLine.IndexOf("=");
            if (idx != -1)
            {
                lineContent = iLine.Substring(0, idx);
                iLine = iLine.Substring(idx + 1);
                lineContent = lineContent.Replace(" ", string.Empty);
                idx = lineContent.IndexOf("[");
                if (idx != -1)
                {
                    stpNum = lineContent.Substring(0, idx);

                    // find the col index
                    for (int i = 0; i < this.DisplayData.Count; i++)
                    {
                        string[] names = this.DisplayData[i].ExportName;
                        if (names != null)
                        {
                            foreach (var n in names)
                            {
                                if (n == stpNum)
                                {
                                    iColindex = i;
                                    break;
                                }
                            }

                            if (iColindex >= 0)
                            {
                                break;
                            }
                        }
                    }

                    if (iColindex >= 0)
                    {
                        tstr = lineContent.Substring(idx + 1);
                        tstr = tstr.Replace("]", string.Empty);
                        try
                        {
                            string IDPrefix = string.Empty;
                            switch (this.DisplayData[iColindex].ExportIDPrefixType)
                            {
                                case tDisplayData.eIDPrefixType.NameBased:
                                    break;
                                case tDisplayData.eIDPrefixType.Fixed:
                                    if (this.DisplayData[iColindex].ExportIDPrefix != null)
                                    {
                                        IDPrefix = this.DisplayData[iColindex].ExportIDPrefix;
                                    }

                                    break;
                                case tDisplayData.eIDPrefixType.None:
                                default:
                                    break;
                            }

                            if (IDPrefix.Length > 0 && tstr.StartsWith(IDPrefix))
                            {
                                tstr = tstr.Substring(IDPrefix.Length);
                            }

                            itolnr = Convert.ToInt32(tstr);
                        }
                        catch
                        {
                            itolnr = -1;
                        }

                        if (!oData.Keys.Contains(itolnr))
                        {
                            oData.Add(itolnr, new object[this.DisplayData.Count]);
                            ioNumOfReadEntries = ioNumOfReadEntries + 1;
                        }

                        if (this.DisplayData[iColindex].FreeTextEnabled)
                        {
                            // Free text, no check parsing is required
                            oData[itolnr][iColindex] = iLine;
                            return true;
                        }
                        else
                        {
                            object newval = null;
                            try
                            {
                                if (iLine.IndexOf("(") != -1)
                                {
                                    iLine = iLine.Substring(0, iLine.IndexOf("("));
                                }

                                if (iLine.IndexOf("*") != -1)
                                {
                                    iLine = iLine.Substring(0, iLine.IndexOf("*"));
                                }

                                iLine = iLine.Replace(" ", string.Empty);
                                iLine = iLine.Replace(")", string.Empty);
                                newval = this.TryPasre(iColindex, iLine);
                                oData[itolnr][iColindex] = newval;
                                return true;
                            }
                            catch
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>Check data before entering import mode.</summary>
        /// <param name="iData">All loaded data</param>
        /// <param name="iVerImportFile">Import file version</param>
        /// <returns>True if successfull.</returns>
        private bool CheckImport(SortedList<int, object[]> iData, Version iVerImportFile)
        {
            int numOfField = this.DisplayData.Count;
            for (int iidx = 0; iidx < iData.Count; iidx++)
            {
                for (int iIdxField = 0; iIdxField < numOfField; iIdxField++)
                {
                    if (iData.Values[iidx][iIdxField] == null)
                    {
                        if (this.DisplayData[iIdxField].MinimumImportVer <= iVerImportFile)
                        {
                            continue;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>Set all data from the loaded data set.</summary>
        /// <param name="iData">All loaded data.</param>
        /// <returns>True if successfull.</returns>
        private bool DoImport(SortedList<int, object[]> iData)
        {
            this.EnterImportMode();
            try
            {
                int numOfField = this.DisplayData.Count;
                for (int iidx = 0; iidx < iData.Count; iidx++)
                {
                    for (int iIdxField = 0; iIdxField < numOfField; iIdxField++)
                    {
                        if (iData.Values[iidx][iIdxField] != null)
                        {
                            int offsidx = this.GetOffsetIndexFromRowID(iData.Keys[iidx]);
                            this.SetFieldValue(offsidx, iIdxField, iData.Values[iidx][iIdxField], eSetFiledCaller.Import);
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                string msgstr = Config.GetMemoryException(ex);
                CMessages.SetMsgFromCSharp(0, 9, 902, 11, 1 + this.ChannelIndex, 0, 0.0, msgstr);
                VELRETORMessageBox.Show(null, msgstr);
            }
            finally
            {
                this.ExitImportMode();
            }

            return false;
        }

        /// <summary>Import table.</summary>
        private void ImportDataOld()
        {
        }
        #endregion

        #region Enter/Exit Import mode

        /// <summary>Enter Data modification mode after import.</summary>
        /// <returns>True if successfull.</returns>
        protected virtual bool EnterImportMode()
        {
            return false;
        }

        /// <summary>Exit Data modification mode after import.</summary>
        /// <returns>True if successfull.</returns>
        protected virtual bool ExitImportMode()
        {
            return false;
        }
        #endregion

        #region Tools methodes
        /// <summary>If the data grid from Control can not wrote the value correctly, make it here.</summary>
        /// <param name="iFieldIndex">Field Index.</param>
        /// <param name="iString">String value.</param>
        /// <returns>Correct value or null if any error.</returns>
        public virtual object TryPasre(int iFieldIndex, string iString)
        {
            return null;
        }

        /// <summary>Export Offset Table.</summary>
        /// <param name="velretorSaveFileDialog">Request filename.</param>
        /// <returns>True if successfull.</returns>
        public bool Export(ref FileDialogSaveNew velretorSaveFileDialog)
        {
            if (this.PrimaryOffsetData != null && this.PrimaryOffsetData.ImportSecondaryFirst)
            {
                // if usefull do export with the primary table and secondary together.
                return this.PrimaryOffsetData.Export(ref velretorSaveFileDialog);
            }

            velretorSaveFileDialog.Filter = ResourceDirectory.FilesFilterVelretor;
            string strDate = string.Empty;
            string strfleName = string.Empty;
            strDate = DateTime.Now.ToString(TelmeDor.Language.GetDateFormat);
            // delete "." if on last position of date and repace "." with "_"
            if (strDate[strDate.Length - 1] == '.') strDate = strDate.Remove(strDate.Length - 1, 1);
            strDate = strDate.Replace('.', '_');
            strDate = strDate.Replace('/', '_');

            strfleName = "Ch" + (this.ChannelIndex + 1).ToString() + "_";
            strfleName = strfleName + this.TableName + "_" + strDate;
            strfleName = strfleName.Replace('.', '_');
            strfleName = strfleName.Replace(' ', '_');
            velretorSaveFileDialog.FileName = strfleName + ".velretor";
            if (velretorSaveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FileInfo fle = new FileInfo(velretorSaveFileDialog.FileName);
                bool isExist = fle.Exists;
                if (isExist && AlnoTo.Common.State.NCAccessProtect[0])
                {
                    VELRETORMessageBox.Show(null, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                    return false;
                }

                bool ret = this.Export(velretorSaveFileDialog.FileName, strDate);
                VELRETOREventClass.EventFileModifiedFire(velretorSaveFileDialog.FileName, isExist);
                return ret;
            }

            return false;
        }

        /// <summary>Export Offset Table.</summary>
        /// <param name="iFileName">File name.</param>
        /// <param name="istrDate">Date for header.</param>
        /// <returns>True if successfull.</returns>
        public bool Export(string iFileName, string istrDate)
        {
            try
            {
                using (TextWriter tw = new StreamWriter(iFileName, false, Config.EncodingDefault, 512))
                {
                    string tstr = string.Empty;

                    // --- write header ---
                    tstr = "(Ch" + (this.ChannelIndex + 1).ToString() + " ";
                    tstr = tstr + this.TableName + "  " + istrDate + ")";
                    tw.WriteLine(tstr);
                    tw.WriteLine("(Version " + this.TableVersion + ")");

                    foreach (var p in this.ImpExParam)
                    {
                        if (p != null)
                        {
                            string tval = p.GetStrValue(this.ChannelIndex);
                            if (tval != null)
                            {
                                tw.WriteLine(tval);
                            }
                        }
                    }

                    // Export inch in/out mode
                    tstr = "G21";
                    if (AlnoTo.Parameters.Params.Channel[this.ChannelIndex].Inch)
                    {
                        tstr = "G20";
                    }

                    tw.WriteLine(tstr);

                    if (this.SecondaryOffsetData != null && this.ImportSecondaryFirst)
                    {
                        // If enanbled, the secondary table need to be first
                        this.SecondaryOffsetData.Export(tw);

                        // add table delimiter
                        tw.WriteLine(this.SecondaryTableDelimiter);
                    }

                    this.Export(tw);
                    return true;
                }
            }
            catch (Exception ex)
            {
                string msgstr = Config.GetMemoryException(ex);
                CMessages.SetMsgFromCSharp(0, 9, 902, 11, 1 + this.ChannelIndex, 0, 0.0, "Offs10: " + msgstr);
                VELRETORMessageBox.Show(null, msgstr);
            }

            return false;
        }

        /// <summary>Export Offset Table.</summary>
        /// <param name="iTW">Write pointer.</param>
        /// <returns>True if successfull.</returns>
        protected bool Export(TextWriter iTW)
        {
            int numOfItem = this.NumbOfCorrections + this.FirstCorrectionIndex;
            int numAfterDigitMM = 0;
            if (AlnoTo.Channel.ModalInfo.Ggroup[this.ChannelIndex, 6] == 20 || AlnoTo.Channel.ModalInfo.Ggroup[this.ChannelIndex, 6] == 70)
            {
                numAfterDigitMM = AlnoTo.Parameters.Params.ChIncrement[this.ChannelIndex] + 2;
            }
            else
            {
                numAfterDigitMM = AlnoTo.Parameters.Params.ChIncrement[this.ChannelIndex] + 1;
            }

            string ffm = "{0:F" + numAfterDigitMM.ToString() + "}";
            for (int i = this.FirstCorrectionIndex; i < numOfItem; i++)
            {
                bool startFromZero = false;
                int offsetIndex = i;
                if (this.GroupStartIndex > 0 && (this.GroupStartIndex + this.FirstCorrectionIndex) <= offsetIndex)
                {
                    offsetIndex = ((offsetIndex - (this.GroupStartIndex + this.FirstCorrectionIndex)) + 1) * this.GroupMultiplier;
                    startFromZero = true;
                }

                object[] properties = new object[this.DisplayData.Count];
                if (this.GetFieldsValue(offsetIndex, ref properties, true) == eOffsetResult.Success)
                {
                    if (!startFromZero)
                    {
                        offsetIndex = offsetIndex + 1;
                    }

                    for (int iexport = 0; iexport < properties.Length; iexport++)
                    {
                        int idx = iexport;
                        if (this.ColOrderForExport != null)
                        {
                            if (this.DisplayData.Count == this.ColOrderForExport.Length)
                            {
                                idx = this.ColOrderForExport[iexport];
                            }
                        }

                        if (this.DisplayData[idx].ExportName != null && this.DisplayData[idx].ExportName.Length > 0)
                        {
                            bool isComment = false;
                            string tstr = this.DisplayData[idx].ExportName[0];
                            if (this.DisplayData[idx].ExportName[0] == "(")
                            {
                                isComment = true;
                                if (this.DisplayData[idx].ExportName.Length <= 1)
                                {
                                    continue;
                                }
                                else
                                {
                                    tstr = this.DisplayData[idx].ExportName[1];
                                }
                            }

                            if (tstr != null && properties[idx] != null)
                            {
                                string tdmp = string.Empty;
                                object strProp = properties[idx];
                                if (this.DisplayData[idx].Diameter)
                                {
                                    if (this.DisplayData[idx].DiameterAllowed == eDiamType.PhysAxisBased)
                                    {
                                        tdmp = "(D)";
                                        strProp = this.DiamCalculatorIn(strProp, idx);
                                    }
                                }
                                
                                string IDPrefix = string.Empty;
                                switch (this.DisplayData[idx].ExportIDPrefixType)
                                {
                                    case tDisplayData.eIDPrefixType.NameBased:
                                        break;
                                    case tDisplayData.eIDPrefixType.Fixed:
                                        if (this.DisplayData[idx].ExportIDPrefix != null)
                                        {
                                            IDPrefix = this.DisplayData[idx].ExportIDPrefix;
                                        }

                                        break;
                                    case tDisplayData.eIDPrefixType.None:
                                    default:
                                        break;
                                }

                                tstr = tstr + "[" + IDPrefix + offsetIndex.ToString() + "] = ";

                                if (strProp is double)
                                {
                                    tstr = tstr + " " + string.Format(NumberFormatInfo.InvariantInfo, ffm, (double)(double)strProp) + tdmp;
                                }
                                else if (strProp is NCdouble)
                                {
                                    tstr = tstr + " " + string.Format(NumberFormatInfo.InvariantInfo, ffm, (double)(NCdouble)strProp) + tdmp;
                                }
                                else if (strProp is float)
                                {
                                    tstr = tstr + " " + string.Format(NumberFormatInfo.InvariantInfo, ffm, (float)strProp) + tdmp;
                                }
                                else if (strProp is NCfloat)
                                {
                                    tstr = tstr + " " + string.Format(NumberFormatInfo.InvariantInfo, ffm, (float)(NCfloat)strProp) + tdmp;
                                }
                                else if (strProp is string)
                                {
                                    tstr = tstr + " " + properties[idx];
                                }
                                else
                                {
                                    tstr = tstr + " " + ((int)properties[idx]).ToString();
                                }

                                if (isComment)
                                {
                                    tstr = ConvertToRemark(tstr);
                                }

                                iTW.WriteLine(tstr);
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>Import Offset Table.</summary>
        /// <param name="velretorOpenFileDialog">Input file dialog pointer.</param>
        /// <param name="iChIndex">channel index.</param>
        /// <param name="senderForm">Form, to measage box openning.</param>
        public void Import(ref FileDialogOpenNew velretorOpenFileDialog, int iChIndex, TouchForm senderForm)
        {
            try
            {
                velretorOpenFileDialog.Filter = ResourceDirectory.FilesFilterVelretor;
                velretorOpenFileDialog.FileName = string.Empty;
                if (velretorOpenFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.Import(velretorOpenFileDialog.FileName, iChIndex, senderForm);
                }
            }
            catch (Exception ex)
            {
                string msgstr = Config.GetMemoryException(ex);
                CMessages.SetMsgFromCSharp(0, 9, 902, 11, 1 + this.ChannelIndex, 0, 0.0, msgstr);
                VELRETORMessageBox.Show(senderForm, msgstr);
            }
        }

        /// <summary>Import Offset Table.</summary>
        /// <param name="filename">The file name.</param>
        /// <param name="chIndex">channel index.</param>
        /// <param name="senderForm">Form, to measage box openning.</param>
        public void Import(string filename, int chIndex, TouchForm senderForm)
        {
            if (this.PrimaryOffsetData != null && this.PrimaryOffsetData.ImportSecondaryFirst)
            {
                // Primary table will play role. It needs to be import first
                this.PrimaryOffsetData.Import(filename, chIndex, senderForm);
                return;
            }

            VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 192, "'" + filename + "'");
            
            StreamReader fileStreamReader = new StreamReader(filename, Config.EncodingDefault, true, 4096);
            string iLine = string.Empty;
            Version VerFile = new Version();
            string tstr = string.Empty;
            int ichidx = chIndex;
            int oldTOLM1 = COffsetInterface.ToolOffsetCommonM;

            int pos;            
            
            SortedList<int, object[]> loadedData = new SortedList<int, object[]>();
            SortedList<int, object[]> loadedSecData = new SortedList<int, object[]>();
            string[] impExParamVal = new string[this.ImpExParam.Count];
            int numofread = 0;
            try
            {
            while (!fileStreamReader.EndOfStream)
            {
                iLine = fileStreamReader.ReadLine();
                if (iLine.IndexOf("(") == 0)
                {
                    iLine = iLine.Substring(1);
                    if (iLine.LastIndexOf(")") == iLine.Length - 1)
                    {
                        iLine = iLine.Substring(0, iLine.Length - 1);
                    }

                    if (iLine.IndexOf("Ch") == 0)
                    {
                        // ---Check for the channel---
                        tstr = iLine.Substring(2);
                        if (tstr.Length > 2)
                        {
                            tstr = tstr.Substring(0, 2);
                        }

                        if (tstr.Length > 1 && (tstr[1] < '0' || tstr[1] > '9'))
                        {
                            tstr = tstr.Substring(0, 1);
                        }

                        try
                        {
                            ichidx = Convert.ToInt32(tstr);
                            if (ichidx > 0 && ichidx <= Config.NumberOfChannels)
                            {
                                ichidx = ichidx - 1;
                            }
                            else
                            {
                                fileStreamReader.Close();
                                VELRETORMessageBox.Show(senderForm, ResourceDirectory.SetValueNotCorrect + "\r\n" + ResourceDirectory.ChannelIndex + " CH" + ichidx + " <> (CH1 -> " + Config.NumberOfChannels + ")");
                                return;
                            }
                        }
                        catch
                        {
                            ichidx = chIndex;
                        }
                    }
                    
                    if (iLine.IndexOf("Version") == 0)
                    {
                        // Version of the file
                        tstr = iLine.Substring(7);
                        pos = tstr.IndexOf(")");
                        if (pos > -1)
                        {
                            tstr = tstr.Substring(0, pos);
                        }

                        VerFile = COffset.ParseFileVersion(tstr);
                        continue;
                    }
                    else
                    {
                        for (int iIdxParam = 0; iIdxParam < this.ImpExParam.Count; iIdxParam++)
                        {
                            int idLen = this.ImpExParam[iIdxParam].ImpExID.Length;
                            pos = iLine.ToLower().IndexOf(this.ImpExParam[iIdxParam].ImpExID.ToLower());
                            if (pos != -1)
                            {
                                tstr = iLine.Substring(pos + idLen);
                                pos = tstr.IndexOf("=");
                                if (pos == -1)
                                {
                                    // Error
                                    break;
                                }

                                tstr = tstr.Substring(pos + 1);
                                tstr = tstr.Replace(" ", string.Empty);
                                pos = tstr.IndexOf("(");
                                if (pos != -1)
                                {
                                    tstr = tstr.Substring(0, pos);
                                }

                                try
                                {
                                    impExParamVal[iIdxParam] = tstr;
                                    numofread++;
                                }
                                catch
                                {
                                }

                                break;
                            }
                        }
                    }
                }

                if (iLine.IndexOf("#_") >= 0)
                {
                    // End of the header reached. Stop reading.
                    break;
                }

                pos = iLine.IndexOf("G2");
                if (pos != -1)
                {
                    tstr = iLine.Substring(pos + 2);
                    if (tstr.Length > 2)
                    {
                        tstr = tstr.Substring(0, 2);
                    }

                    if (tstr.Length > 1)
                    {
                        if (tstr[1] < '0' && tstr[1] > '9' && tstr[1] != '.')
                        {
                            tstr = tstr.Substring(0, 1);
                        }
                        else
                        {
                            tstr = string.Empty;
                        }
                    }

                    if (tstr.Length > 0)
                    {
                        if (tstr[0] == '0')
                        {
                            // inch
                            if (!AlnoTo.Parameters.Params.Channel[chIndex].Inch)
                            {
                            }
                        }
                        else if (tstr[0] == '1')
                        {
                            // metric
                            if (AlnoTo.Parameters.Params.Channel[chIndex].Inch)
                            {
                            }
                        }
                    }
                }
            }

            bool isFirst = true;
            int numOfRealdSec = 0;
            if (this.SecondaryOffsetData != null && this.ImportSecondaryFirst)
            {
                if (isFirst)
                {
                    // fist line was readed already. Copy it is canged
                    this.SecondaryOffsetData.ImportOneLine(iLine, ref loadedSecData, ref numOfRealdSec);
                }

                isFirst = false;
                this.SecondaryOffsetData.Import(fileStreamReader, ref loadedSecData, -1, this.SecondaryTableDelimiter);
            }

            if (isFirst)
            {
                // fist line was readed already. Copy it is changed
                this.ImportOneLine(iLine, ref loadedData, ref numOfRealdSec);
            }

            this.Import(fileStreamReader, ref loadedData);
            }
            finally
            {
                fileStreamReader.Close();
            }

            // checke if all config is same as import file data
            int errorCnt = 0;
            string warnningString = null;
            bool isStopper = false;
            for (int i = 0; i < this.ImpExParam.Count; i++)
            {
                if (impExParamVal[i] != null)
                {
                    object tval = this.ImpExParam[i].GetValue(this.ChannelIndex);
                    if (tval != null)
                    {
                        if (tval.ToString() != impExParamVal[i])
                        {
                            // Conf data is differend
                            warnningString = warnningString + "N" + this.ImpExParam[i].SysParNum.ToString("D4") + " " + this.ImpExParam[i].ImpExID + " (" + tval.ToString() + " <> " + impExParamVal[i] + ")\r\n";
                            errorCnt = errorCnt + 1;
                            isStopper |= this.ImpExParam[i].NeedExactValue;
                        }
                    }
                }
            }

            if (errorCnt > 0)
            {
                string warningText = string.Empty;
                if (errorCnt == 1)
                {
                    warningText = "The following paramter value is different from the imfport file:";
                }
                else
                {
                    warningText = "The following paramter values are different from the imfport file:";
                }

                if (isStopper)
                {
                    string errorStr = warningText + "\r\n" + warnningString + "Az importálás nem folytatható!";
                    VELRETORMessageBox.Show(senderForm, errorStr, null, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                    return;
                }
                else
                {
                    string questionStr = warningText + "\r\n" + warnningString + ResourceDirectory.Continue;
                    if (VELRETORMessageBox.Show(senderForm, questionStr, null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
                    {
                        return;
                    }
                }
            }

            if (this.SecondaryOffsetData != null && this.ImportSecondaryFirst)
            {
                this.SecondaryOffsetData.CheckImport(loadedSecData, VerFile);
            }

            this.CheckImport(loadedData, VerFile);

            if (this.SecondaryOffsetData != null && this.ImportSecondaryFirst)
            {
                this.SecondaryOffsetData.DoImport(loadedSecData);
            }

            this.DoImport(loadedData);
            bool retVal = Config.NewSaveToFram;
        }
        #endregion

        #region Copy/Delete/Paste
        /// <summary>Delete group from table.</summary>
        /// <param name="iDelRowID">The Row ID.</param>
        /// <returns>Success, from the error code</returns>
        public bool DeleteGroup(int iDelRowID)
        {
            return true;
        }

        /// <summary>Copy group from iFrom to iTo.</summary>
        /// <param name="iFrom">Source row.</param>
        /// <param name="iTo">Destination row.</param>
        /// <param name="bReplace">If True the groups will be switched.</param>
        /// <returns>True if successfull, False if error.</returns>
        public bool CopyGroup(int iFrom, int iTo, bool bReplace)
        {
            try
            {
                eOffsetResult retVal = eOffsetResult.Success;
                if (iFrom == iTo || iFrom < 0 || iTo < 0)
                {
                    return false;
                }

                if (!this.CheckAccessPLC(-1))
                {
                    return true;
                }

                if (!CUser.GetPermissions(null, 2))
                {
                    return true;
                }

                object[] sourceData = new object[this.DisplayData.Count];
                retVal = this.GetFieldsValue(this.GetOffsetIndexFromRowID(iFrom), ref sourceData);
                if (retVal != eOffsetResult.Success)
                {
                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex All(obj) I:" + iFrom + " ch:" + this.ChannelIndex + " ret:" + retVal);
                    return false;
                }

                object[] destinationData = new object[this.DisplayData.Count];
                retVal = this.GetFieldsValue(this.GetOffsetIndexFromRowID(iTo), ref destinationData);
                if (retVal != eOffsetResult.Success)
                {
                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex All(obj) I:" + iTo + " ch:" + this.ChannelIndex + " ret:" + retVal);
                    return false;
                }

                string tstr = DateTime.Now.ToString("HH:mm:ss");
                string tstrName = tstr + " " + COffset_Language.WindowCommonImp + " <- N" + iTo;
                tstr = tstr + " " + COffset_Language.WindowCommonImp + " <- N" + iFrom;
                for (int i = 0; i < this.DisplayData.Count; i++)
                {
                    this.SetFieldValue(this.GetOffsetIndexFromRowID(iTo), i, sourceData[i], eSetFiledCaller.Import, tstrName);
                }

                if (bReplace)
                {
                    for (int i = 0; i < this.DisplayData.Count; i++)
                    {
                        this.SetFieldValue(this.GetOffsetIndexFromRowID(iFrom), i, destinationData[i], eSetFiledCaller.Import, tstr);
                    }
                }

                int imsgInd = 3;

                if (bReplace)
                {
                    CMessages.SetMsgFromCSharp(0, 9, 122, imsgInd, 1 + this.ChannelIndex, 0, 0.0, COffset_Language.WindowCommonCopygrp + " N" + (iFrom + 1) + " <-> N" + (iTo + 1));
                }
                else
                {
                    CMessages.SetMsgFromCSharp(0, 9, 122, imsgInd, 1 + this.ChannelIndex, 0, 0.0, COffset_Language.WindowCommonCopygrp + " N" + (iFrom + 1) + " -> N" + (iTo + 1));
                }
            }
            catch (Exception ex)
            {
                string msgstr = Config.GetMemoryException(ex);
                msgstr = msgstr + " - " + ex.StackTrace;
                CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0.0, msgstr);

                try
                {
                    VELRETORMessageBox.Show(null, msgstr);
                }
                catch
                {
                }
            }

            return true;
        }
        #endregion
    }
}
