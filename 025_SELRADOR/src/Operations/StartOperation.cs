using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;

using SELRADOR.MachinePostProc;
using SELRADOR.InputData;
using SELRADOR.SubOpData;
using SELRADOR.SubOpData.StartPanelInputListItem;

namespace SELRADOR.Operations
{
    /// <summary>
    /// Start/settings operation. It holds the stock, rapid position, stop and program-end settings
    /// and the optional DXF feature import, and hands them to code generation.
    /// </summary>
    class StartOperation : OperationBase
    {
        /// <summary>
        /// Backing delegate for FeatureFinderValue. It relays hole diameters found by the DXF panel
        /// to this operation's subscribers.
        /// </summary>
        private SubOpData.DXFPanelInputListItem.DXFPanelInput.FeatureFinderEvent _FeatureFinderEvent;

        public override string InternalID
        {
            get
            {
                return "SETTINGS";
            }
        }


        public override string DefaultUserName
        {
            get
            {
                return lorleToLang.Start_Stock;
            }
        }


        /// <summary>
        /// Adds no panels; they are added when SetPanels runs.
        /// </summary>
        public StartOperation(OperationsCtor iOpData)
            : base(iOpData)
        {
            MyIcon = "solid_inverz2";
        }

        /// <summary>
        /// Adds the panels straight away. When onlyDefeaultWindow is true, only the workpiece
        /// defaults panel is added.
        /// </summary>
        public StartOperation(OperationsCtor iOpData, bool onlyDefeaultWindow)
            : base(iOpData)
        {
            AddStartItems(iOpData, onlyDefeaultWindow);
        }


        public override void SetPanels(OperationsCtor iOpData)
        {
            // The start panels are added before base.SetPanels runs.
            AddStartItems(this.OpData, false);
            base.SetPanels(iOpData);
        }


        /// <summary>
        /// Panel order is DXF, workpiece defaults, settings. The DXF panel needs the full window,
        /// no assisted manufacturing and DXF features enabled. The settings panel needs the full
        /// window and no assisted manufacturing. The defaults panel is always added.
        /// </summary>
        private void AddStartItems(OperationsCtor iOpData, bool onlyDefeaultWindow)
        {
            if (!onlyDefeaultWindow && !MachinePostProc.myParams.AssistedManufacturing && MachinePostProc.myParams.DXFFeatures)
            {
                SubOpData.DXFPanelInputListItem.DXFPanelInput panel3 = new SubOpData.DXFPanelInputListItem.DXFPanelInput(new SubPanelCtor(SubOpData.DXFPanelInputListItem.DXFPanelInput.dxfHelpIMG,
                    SubOpData.DXFPanelInputListItem.DXFPanelInput.dxfHelpIMG,
                    SubOpData.DXFPanelInputListItem.DXFPanelInput.dxfHelpIMG,
                    true, false, iOpData), false);
                panel3.MyIcon = "DXF";

                // Routes the DXF panel's found hole diameters through this operation's event.
                panel3.FeatureFinderValue += new SubOpData.DXFPanelInputListItem.DXFPanelInput.FeatureFinderEvent(Panel3_FeatureFinderValue);

                AddInputPanel(panel3);
            }

            StartDefaults panel1 = new StartDefaults(new SubPanelCtor("WorkPiecePanel",
                lorleToLang.Start_WorkpieceSettingsPanelHelpText,
                lorleToLang.Start_WorkpieceSettingsPanelName,
                false, false, iOpData));
            panel1.MyIcon = "solid_inverz";
            AddInputPanel(panel1);

            if (!onlyDefeaultWindow && !MachinePostProc.myParams.AssistedManufacturing)
            {
                string iconName = "corrpos";
                // Turning controls use a different help image for the settings panel.
                if (MachinePostProc.MachineData.GetControlisTurn()) { iconName = "corrpos_turn2"; }

                StartSettings panel2 = new StartSettings(new SubPanelCtor(iconName,
                    lorleToLang.Start_ParametersPanelHelpText,
                    lorleToLang.Start_ParametersPanelName,
                    false, false, iOpData));
                panel2.MyIcon = "settings";
                AddInputPanel(panel2);
            }
        }


        public event SubOpData.DXFPanelInputListItem.DXFPanelInput.FeatureFinderEvent FeatureFinderValue
        {
            add { _FeatureFinderEvent += value; }
            remove { _FeatureFinderEvent -= value; }
        }
        /// <summary>
        /// Raises the event only when there are subscribers.
        /// </summary>
        void Panel3_FeatureFinderValue(object sender, EventArgs e, SortedList<double, string> holeDiams)
        {
            if (_FeatureFinderEvent != null)
                _FeatureFinderEvent(sender, e, holeDiams);
        }



        public override string GenerateNCCode(GenerateNCData GenData)
        {
            return GenerateNCCodePanelByPanel(GenData);
        }


        /// <summary>
        /// Like the other getters below, this reads the first matching panel and returns null when
        /// that panel is absent. For example, without the settings panel the rapid positions, stop
        /// and program end are null.
        /// </summary>
        public SortedList<string, double> GetStockData()
        {
            foreach (SubOpDataBase subPanel in InputPanelList)
            {
                if (subPanel is StartDefaults)
                {
                    return (subPanel as StartDefaults).GetStockInputValues();
                }
            }
            return null;
        }

        public List<CNCWord> GetRapidPos()
        {
            foreach (SubOpDataBase subPanel in InputPanelList)
            {
                if (subPanel is StartSettings)
                {
                    return (subPanel as StartSettings).GetRapidPositionInputValue();
                }
            }
            return null;
        }

        public string GetProgramEndCode()
        {
            foreach (SubOpDataBase subPanel in InputPanelList)
            {
                if (subPanel is StartSettings)
                {
                    return (subPanel as StartSettings).GetProgramEndCode();
                }
            }
            return null;
        }


        public List<string> GetWorkPieces()
        {
            foreach (SubOpDataBase subPanel in InputPanelList)
            {
                if (subPanel is StartDefaults)
                {
                    return (subPanel as StartDefaults).GetWorkPiecesInputValue();
                }
            }
            return null;
        }

        public string SetAsWorkOffsetZCode()
        {
            foreach (SubOpDataBase subPanel in InputPanelList)
            {
                if (subPanel is StartDefaults)
                {
                    return (subPanel as StartDefaults).SetAsWorkOffsetZCode();
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike the getters above, this scans every panel, so the last settings panel wins. It
        /// returns false when there is none.
        /// </summary>
        bool OptimizedRapidPos()
        {
            bool ret = false;
            foreach (SubOpDataBase subPanel in InputPanelList)
            {
                if (subPanel is StartSettings)
                {
                    ret = (subPanel as StartSettings).OptimizedRapidPos();
                }
            }
            return ret;
        }



        /// <summary>
        /// Passes the file name to every panel and always returns true.
        /// </summary>
        public override bool SetEditedFileName(string editedFile)
        {
            foreach (SubOpDataBase subPanel in InputPanelList)
            {
                subPanel.editedFile = editedFile;
            }
            return true;
        }






        /// <summary>
        /// Returns true when there is no DXF panel, so a missing import counts as ready. DXFExist
        /// does the same.
        /// </summary>
        public bool DXFReady()
        {
            foreach (SubOpDataBase subPanel in InputPanelList)
            {
                if (subPanel is SubOpData.DXFPanelInputListItem.DXFPanelInput)
                {
                    return (subPanel as SubOpData.DXFPanelInputListItem.DXFPanelInput).DXFREady;
                }
            }
            return true;
        }

        public bool DXFExist()
        {
            foreach (SubOpDataBase subPanel in InputPanelList)
            {
                if (subPanel is SubOpData.DXFPanelInputListItem.DXFPanelInput)
                {
                    return (subPanel as SubOpData.DXFPanelInputListItem.DXFPanelInput).DXFExist;
                }
            }
            return true;
        }


        /// <summary>
        /// Returns an empty string when there is no DXF panel.
        /// </summary>
        public string DXFLoadErrors()
        {
            foreach (SubOpDataBase subPanel in InputPanelList)
            {
                if (subPanel is SubOpData.DXFPanelInputListItem.DXFPanelInput)
                {
                    return (subPanel as SubOpData.DXFPanelInputListItem.DXFPanelInput).DXFLoadErrors;
                }
            }
            return "";
        }


        public CNCWord GetStop()
        {
            foreach (SubOpDataBase subPanel in InputPanelList)
            {
                if (subPanel is StartSettings)
                {
                    return (subPanel as StartSettings).GetStopValue();
                }
            }
            return null;
        }


        public bool WorkWithW()
        {
            bool ret = false;
            foreach (SubOpDataBase subPanel in InputPanelList)
            {
                if (subPanel is StartSettings)
                {
                    ret = (subPanel as StartSettings).WorkWithW();
                }
            }
            return ret;
        }


        /// <summary>
        /// Fills each ref from the panels. Any reference value may come back null when its panel is
        /// absent, while workWithW and optimizedRapidPos fall back to false.
        /// </summary>
        public void GetStartOpDatas(
            ref SortedList<string, double> stockData,
            ref List<CNCWord> rapidPos,
            ref CNCWord stop,
            ref List<string> workPieces,
            MainCtrls.GenerateButtonData ActOpr,
            ref bool workWithW,
            ref string workPieceZHeight,
            ref bool optimizedRapidPos)
        {
            stockData = GetStockData();
            rapidPos = GetRapidPos();
            stop = GetStop();
            workWithW = WorkWithW();
            workPieces = GetWorkPieces();
            workPieceZHeight = SetAsWorkOffsetZCode();
            optimizedRapidPos = OptimizedRapidPos();
        }
    }
}
