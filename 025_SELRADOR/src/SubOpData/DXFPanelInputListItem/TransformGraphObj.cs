/*
 * Rotates and scales a graph object by the angle and scaling factor parsed from an origin-point NC
 * word array, and hands the geometry to DxfConverter.
 */
using SELRADOR.MachinePostProc;
using TelmeDor;
using static TelmeDor.DxfConverter;

namespace SELRADOR.SubOpData.DXFPanelInputListItem
{
    public class TransformGraphObj
    {
        private CNCWord[] OrigoPoint;
        private NCCodeRader Reader = new NCCodeRader();

        public TransformGraphObj(CNCWord[] iOrigoPoint)
        {
            OrigoPoint = iOrigoPoint;
        }

        public GraphObject GetRotGrapObj(GraphObject graphObject)
        {
            double angleDegree = 0;
            double scalingFactor = 0;
            Reader.ToDoubleFromString(OrigoPoint[(int)NCStatement.ParameterOrigoPoint.Angle].Value, ref angleDegree);
            // If the scale text does not parse, 1 (no scaling) is used.
            if (!Reader.ToDoubleFromString(OrigoPoint[(int)NCStatement.ParameterOrigoPoint.Scalling].Value, ref scalingFactor))
            {
                scalingFactor = 1.0;
            }
            // With angle 0 and scale 1, the original object is returned as is and the converter is
            // skipped.
            if (angleDegree != 0 || scalingFactor != 1)
            {
                var converter = new TelmeDor.DxfConverter();
                return converter.GetTransformObject(angleDegree, graphObject, scalingFactor);
            }

            return graphObject;
        }
    }
}
