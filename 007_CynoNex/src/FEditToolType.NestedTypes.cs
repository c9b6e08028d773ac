/*
 * Holds helpers for the FEditToolType form: a static minimum height read once from
 * TelmeDor.DataListView, a wrapper object whose display text comes from its data, and an enum of
 * lathe cutting shapes.
 */
using System.Windows.Forms;

namespace CynoNex
{
    public partial class FEditToolType : CalraDor.TouchRealForm
    {
        private static int HeightMinValue = TelmeDor.DataListView.HeightMinValue;

        private class SeparatorItem 
        {
            private object data;

            public SeparatorItem(object data) 
            {
                this.data = data;
            }

            /// <summary>
            /// Returns the wrapped data's text, or the type name from object.ToString when data is
            /// null.
            /// </summary>
            public override string ToString() 
            {
              if (data != null)
              {
                return data.ToString();
              }
              return base.ToString();
            } 
        }


      
        public enum CuttingTypeLathe { None = 0, Triangle = 1, Diamond = 2, Polygon = 3, Groove = 4 };    
    }
}
