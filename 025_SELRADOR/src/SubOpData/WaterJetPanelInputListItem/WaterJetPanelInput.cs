using System.Collections.Generic;
using SELRADOR.SubOpData.DXFPanelInputListItem;

namespace SELRADOR.SubOpData.WaterJetPanelInputListItem
{
    /// <summary>
    /// The DXF input of the water jet operation: the drawing, its cut layers and each layer's feed
    /// in percent
    /// </summary>
    public class WaterJetPanelInput : DXFPanelInput
    {
        public WaterJetPanelInput(SubPanelCtor iSpCtor, bool iTurnContour)
            : base(iSpCtor, iTurnContour)
        {
        }

        /// <summary>
        /// The selected layers with their feed percent; a layer without a feed value gets 100
        /// </summary>
        public SortedList<string, double> LayerAndFeedPercent()
        {
            SortedList<string, double> layerFeeds = new SortedList<string, double>();
            List<string> layers = GetSelectedLayerListFromWindowInput();
            List<double> feeds = GetSelectedLayerListFeedValFromWindowInput();
            if (layers != null)
            {
                for (int i = 0; i < layers.Count; i++)
                {
                    if (!layerFeeds.ContainsKey(layers[i]))
                        layerFeeds.Add(layers[i], feeds != null && feeds.Count > i ? feeds[i] : 100);
                }
            }
            return layerFeeds;
        }

        /// <summary>
        /// The DXF file of the operation as entered
        /// </summary>
        public string GetDXFFileName()
        {
            return GetNCValue(DXFPanelInputListItem.eAddresses.DXFFile.ToString());
        }
    }
}
