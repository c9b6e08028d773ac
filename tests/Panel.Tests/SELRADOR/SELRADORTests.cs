using System.Collections.Generic;
using SELRADOR.Macro;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using Xunit;

namespace Panel.Tests.SELRADORTests
{
    public class SELRADORTests
    {
        // The CAM settings come from the group "lorleToSmartDialog" of the panel's settings file:
        // a number above zero switches a flag on, zero switches it off, an absent key keeps it.
        [Fact]
        public void SettingsGroupSwitchesFlagsByNumber()
        {
            var group = new SortedList<string, object> { { "dxffeatures", "0" }, { "lasermode", "2" }, { "waterjetmode", "0" } };
            bool dxf = myParams.DXFFeatures, laser = myParams.LaserMode, water = myParams.WaterJetMode, marker = myParams.FeatureMarker;
            TelmeDor.Config.SettingsDat.EntryList["lorleToSmartDialog"] = group;
            myParams.DXFFeatures = true;
            myParams.LaserMode = false;
            myParams.WaterJetMode = true;
            myParams.FeatureMarker = true;
            try
            {
                myParams.Init();
                Assert.False(myParams.DXFFeatures);
                Assert.True(myParams.LaserMode);
                Assert.False(myParams.WaterJetMode);
                Assert.True(myParams.FeatureMarker);   // key absent: value kept
            }
            finally
            {
                TelmeDor.Config.SettingsDat.EntryList.Remove("lorleToSmartDialog");
                myParams.DXFFeatures = dxf; myParams.LaserMode = laser; myParams.WaterJetMode = water; myParams.FeatureMarker = marker;
            }
        }

        // A cycle macro installed on the control is called by its path under LORLETO:
        // the "Macro_" prefix goes, underscores become folder separators.
        [Fact]
        public void MacroResourceNameBecomesItsCallName()
        {
            var conv = new MacroNameConv("Macro_Pocket_Rect", "Macro_Pocket_Rect");
            Assert.Equal("Macro_Pocket_Rect", conv.OldName);
            Assert.Equal("LORLETO <Pocket\\Rect.NCT>", conv.NewName);
        }

        // The message box answer text maps to the CAM dialog result; an answer it does not know is OK.
        [Fact]
        public void DialogAnswerMapsToResultAndUnknownIsOk()
        {
            var d = new DialogresultData();
            Assert.Equal(DialogresultData.VELRETORDialogResultData.Cancel, d.GetVELRETORDialogValue("Cancel"));
            Assert.Equal(DialogresultData.VELRETORDialogResultData.No, d.GetVELRETORDialogValue("No"));
            Assert.Equal(DialogresultData.VELRETORDialogResultData.OK, d.GetVELRETORDialogValue("Abort"));
        }

        // The SET button of a DXF feature, as the CAM screen builds it (InputCTRLFeature's "Object"
        // InputCtrlButton): a click at the button's centre reaches the button, not the label beside it.
        [Fact]
        public void FeatureSetButtonIsNotCoveredByItsLabel()
        {
            using (var feature = new SELRADOR.InputCtrl.InputCTRLFeature("Feature1", "Feature", false, "Geom", "Mark1", "Mark2", false, false))
            {
                var ctrl = feature.Controls["inputCtrlButton1"];
                var button = ctrl.Controls["button1"];
                var centre = new System.Drawing.Point(button.Left + button.Width / 2, button.Top + button.Height / 2);
                Assert.Same(button, ctrl.GetChildAtPoint(centre));
            }
        }
    }
}
