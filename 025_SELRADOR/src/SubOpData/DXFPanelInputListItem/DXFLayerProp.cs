namespace SELRADOR.SubOpData.DXFPanelInputListItem
{
    /// <summary>
    /// This class holds Dfx layer data such as name, visibility and cutting feed.
    /// </summary>
    public class DXFLayerProp
    {
        /// <summary>
        /// The name of the layer.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The visibility of the layer, 1 if visible and 0 if not visible.
        /// </summary>
        public int IsVisible { get; set; }
      
        /// <summary>
        /// The cutting feed for the layer. 
        /// </summary>
        public double CuttingFeed { get; set; }

        /// <summary>
        /// Name is the key of the SortedList built by DXFLayerVals, so it is fixed once set.
        /// IsVisible is written to the file as the integer itself.
        /// </summary>
        public DXFLayerProp(string iName, int iIsVisible, double iCuttingFeed)
        {
            Name = iName;
            IsVisible = iIsVisible;
            CuttingFeed = iCuttingFeed;
        }


    }
}
