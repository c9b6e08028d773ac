using SELRADOR.MainCtrls;
using static SELRADOR.MainCtrls.DialogresultData;
using AlnoTo;
using TelmeDor;
using System.Collections.Generic;
using System.Linq;

namespace SELRADOR.SubOpData.DXFPanelInputListItem
{
    /// <summary>
    /// This class is used for saving and intialization of layer data.
    /// </summary>
    internal class DXFLayerVals
    {
     
        /// <summary>
        /// The character used to split the differnt properties such as name,visibilitys and cutting feed.
        /// For example: Name1;1;0.03, Name2;0;1.3.
        /// </summary>
        private char splitChar = ';';
        /// <summary>
        /// The name of the file holding the layer values.
        /// </summary>
        private string fileName = "DXFLayersDefaultVals.txt";

        /// <summary>
        /// This value tells where the directory is located.
        /// </summary>
        private string dirpath = AlnoTo.Common.Path.ProgramPrimaryName + "lorleTo";

        /// <summary>
        /// Returns the full path for the file.
        /// </summary>
        private string Fullpath
        {
            get { return dirpath + "\\" + fileName; }
        }

        /// <summary>
        /// Used for parsing strings.
        /// </summary>
        private MachinePostProc.NCCodeRader reader = new MachinePostProc.NCCodeRader();

       /// <summary>
       /// Takes in the template type and orients the filename for writing and reading layer values.
       /// </summary>
       /// <param name="firstTemplate">
       /// The predefined dxf template, such as Takaroprofil.
       /// </param>
        public DXFLayerVals(DralariaDXFTemplates.TemplateDXF firstTemplate)
        {
            // Replaces the default file name so each template reads and writes its own file, e.g.
            // Takaroprofil gives DXFTemplate_Takaroprofil.txt in dirpath.
            fileName = "DXFTemplate_" + firstTemplate.ToString() + ".txt";
        }

        /// <summary>
        /// Writes the layer values to a file.
        /// </summary>
        /// <param name="selected">
        /// A list of selected layers.
        /// </param>
        public void WriteLayersValsFromFile(List<DXFLayerProp> selected)
        {
            string DataToFile = "";
            for (int i = 0; i < selected.Count; i++)
            {
                // One line per layer as Name;IsVisible;CuttingFeed, e.g. Layer1;1;0.03. ToString
                // follows the current culture and may give a decimal comma, so the value goes
                // through CommaToDot before it is written.
                DataToFile += selected[i].Name + splitChar + selected[i].IsVisible + splitChar
                + reader.CommaToDot(selected[i].CuttingFeed.ToString()) + "\r\n";
            }

            MainCtrls.FileHandler fileHandler = new MainCtrls.FileHandler();
            if (!fileHandler.FileExist(Fullpath))
            {
                fileHandler.CreateFile(dirpath, fileName, false);
            }

            fileHandler.WriteNCCodeToFile(Fullpath,DataToFile);
        }

        /// <summary>
        /// Reads the layer properties from the file.
        /// </summary>
        public SortedList<string, DXFLayerProp> ReadLayersValsFromFile()
        {
            FileHandler fileHandler = new FileHandler();
            string errorMsg = "";
            List<string> readVals = null;

            // A missing file yields an empty list, never null.
            if (fileHandler.FileExist(Fullpath))
            {
                readVals = fileHandler.ReadNCCodeFromFile(Fullpath, 0, ref errorMsg);
            }
            SortedList<string, DXFLayerProp> layerProps = new SortedList<string, DXFLayerProp>();
            
            if(readVals != null)
            {
                for (int i = 0; i < readVals.Count; i++)
                {
                    List<string> itemVal = reader.SplitbyChar(readVals[i], splitChar);
                    // Lines that do not give exactly three fields are skipped without notice.
                    if (itemVal != null && itemVal.Count == 3)
                    {
                        int isVisible = reader.ToIntFromString(itemVal[1])  ;
                        double cuttingFeed = reader.ToDoubleFromString(itemVal[2]);
                        DXFLayerProp lprop = new DXFLayerProp(itemVal[0], isVisible, cuttingFeed);
                        // SortedList.Add throws on a duplicate key, so a layer name must appear
                        // only once in the file. Results come back ordered by name.
                        layerProps.Add(lprop.Name, lprop);
                    }
                   
                }
            }
            return layerProps;
        }

    }
}
