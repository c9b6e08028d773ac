using System.Drawing;

namespace PelnoZo
{
    /// <summary>One point of the tool path graphic: coordinates, colour and the id of its kernel vector.</summary>
    public class GraphicTestVector
    {
        public double X;
        public double Y;
        public double Z;
        public Color Color;
        public uint id;

        public GraphicTestVector() { }

        public GraphicTestVector(double x, double y, double z) : this(x, y, z, Color.Empty) { }

        public GraphicTestVector(double x, double y, double z, Color color)
        {
            X = x;
            Y = y;
            Z = z;
            Color = color;
        }

        public GraphicTestVector(double x, double y, double z, Color color, uint id) : this(x, y, z, color)
        {
            this.id = id;
        }
    }
}
