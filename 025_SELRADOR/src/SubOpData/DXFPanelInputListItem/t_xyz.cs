/*
 * Holds a mutable three-component double vector and lets a scalar on the left scale it into a new
 * vector, leaving the operand unchanged.
 */
using CalraDor;
using MiriRel;
using WelvoNia;
using PelnoZo;
using System.Windows.Forms;

namespace SELRADOR.SubOpData.DXFPanelInputListItem {
    internal class t_xyz {
        public double x;
        public double y;
        public double z;

        public t_xyz(double ix, double iy, double iz) {
            x = ix;
            y = iy;
            z = iz;
        }

        /// <summary>
        /// Only scalar-first order is defined, so v * 2.0 won't compile; e.g. 2.0 * (1,2,3) gives
        /// (2,4,6).
        /// </summary>
        public static t_xyz operator *(double c, t_xyz iT_xyz) {
            return new t_xyz(iT_xyz.x * c, iT_xyz.y * c, iT_xyz.z * c);
        }
    }
}
