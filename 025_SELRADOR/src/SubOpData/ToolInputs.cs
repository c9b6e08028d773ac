/*
 * Builds the tool feed and spindle input boxes and picks their help image names depending on
 * whether the panel is for turning or milling. The flag passed to the constructor selects the
 * lathe or mill resource name in every getter. In water-jet mode the spindle box takes a maximum
 * from the machine data.
 */
using System.Windows.Forms;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;

namespace SELRADOR.SubOpData
{
    /// <summary>
    /// The turningCycle flag is set once at construction and selects the lathe or mill variant of
    /// each image name.
    /// </summary>
    class ToolInputs
    {
        bool turningCycle;
        public ToolInputs(bool iTurningCycle)
        {
            turningCycle = iTurningCycle;
        }

        /// <summary>
        /// Returns the G95 help image name, G95_Lathe for turning and G95_Mill otherwise.
        /// </summary>
        public string Getg95feedrateHelpIMG()
        {
            string imageName = null;
            if (turningCycle)
            {
                imageName = "G95_Lathe";
            }
            else
            {
                imageName = "G95_Mill";
            }
            return imageName;
        }
        public string GetSpindlePicture()
        {
            string resourceName = null;
            if (turningCycle)
            {
                resourceName = "Spindle_Turn_M3";
            }
            else
            {
                resourceName = "Spindle";
            }
            return resourceName;
        }
        public string GetSpindleRevPicture()
        {
            string imageName = null;
            if (turningCycle)
            {
                imageName = "Spindle_Turn_M4";
            }
            else
            {
                imageName = "Spindle_R";
            }
            return imageName;
        }
        public string GetFeedrateHelpIMG()
        {
            string imageName = null;
            if (turningCycle)
            {
                imageName = "G94_Lathe";
            }
            else
            {
                imageName = "G94_Mill";
            }
            return imageName;
        }
        /// <summary>
        /// The feed box is keyed by ToolAddresses.Feed, accepts only doubles greater than 0, and
        /// uses the G94 image for the current mode.
        /// </summary>
        public InputDataTextBox FeedTextBox()
        {
            return new InputDataTextBox(SubOpDataBase.ToolAddresses.Feed.ToString(),
                                                                            lorleToLang.Tool_Feed,
                                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                                           InputDataBase.eTagType.Tool,
                                                                           false,
                                                                            false,
                                                                             true,
                                                                           false,
                                                                       false,
                GetFeedrateHelpIMG(),
                                                                           lorleToLang.Tool_FeedHelpText, InputDataTextBox.eValueType.DoubleGT0);
        }
        /// <summary>
        /// The spindle box is keyed by ToolAddresses.Spindle, accepts only doubles greater than 0,
        /// and uses the M3 turning image or the milling spindle image.
        /// </summary>
        public InputDataTextBox SpindleTextBox()
        {
            InputDataTextBox SpindleTextBox;
            SpindleTextBox = new InputDataTextBox(SubOpDataBase.ToolAddresses.Spindle.ToString(),
             lorleToLang.Tool_Spindle,
                                                                           InputDataBase.eLinkType.NCDirectAddress,
                                                                           InputDataBase.eTagType.Tool, false, false, true, false,
                                                                           false, GetSpindlePicture(),
                                                                           lorleToLang.Tool_SpindleHelpText, InputDataTextBox.eValueType.DoubleGT0);

            // The machine maximum is applied only in water-jet mode and only when positive, so a
            // zero or negative value leaves MaxVal unset.
            if (MachinePostProc.myParams.WaterJetMode)
            {
                int sPValue = MachinePostProc.MachineData.GetMaxSpindleValue();
                if (sPValue > 0)
                    SpindleTextBox.MaxVal = sPValue;
            }
            return SpindleTextBox;
        }
    }
}
