/*
 * Wraps an ObservableCollection of InputDataFeature items and adds index-based get, replace, add,
 * remove and clear calls on top of it. Bindings to List see each change as it is made.
 */
using SELRADOR.InputData;
using System.Collections.ObjectModel;

namespace SELRADOR.SubOpData.DXFPanelInputListItem
{
    public class FeatureDataList
    {
        public ObservableCollection<InputDataFeature> List { get; }

        public int Count { get { return List.Count; } }

        public FeatureDataList()
        {
            List = new ObservableCollection<InputDataFeature>();
        }
        /// <summary>
        /// An index outside 0 to Count - 1 makes the collection indexer throw, here and in
        /// UpdateElement.
        /// </summary>
        public InputDataFeature GetElement(int i)
        {
            return List[i];
        }

        public void Clear()
        {
            List.Clear();
        }

        public void AddList(InputDataFeature iFeature)
        {
            (List as ObservableCollection<InputDataFeature>).Add(iFeature);
        }

        public void UpdateElement(InputDataFeature iFeature, int i)
        {
            List[i] = iFeature;
        }

        /// <summary>
        /// Returns -1 when the feature is absent. Contains and IndexOf both rely on the element's
        /// equality.
        /// </summary>
        public int GetIndex(InputDataFeature iFeature)
        {
            int Index = -1;
            if (List.Contains(iFeature))
            {
                Index = List.IndexOf(iFeature);
            }
            return Index;
        }

        public void Remove(InputDataFeature iFeature)
        {
            List.Remove(iFeature);
        }
    }
}
