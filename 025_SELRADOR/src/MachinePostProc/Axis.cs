/*
 * Describes one machine axis: its name, index, rotary and diameter flags and maximum feed. All of
 * these have private setters and are assigned only in the constructor.
 */
namespace SELRADOR.MachinePostProc
{
    public class Axis {
        public string Name { get; private set; }
        public int Ind { get; private set; }
        public bool IsRotary { get; private set; }
        public bool IsDiam { get; private set; }
        public int MaxFeed { get; private set; }

        public Axis(string iName, int iInd, bool iIsRotary, bool iIsDiam, int iMaxFeed) {
            this.Name = iName;
            this.Ind = iInd;
            this.IsRotary = iIsRotary;
            this.IsDiam = iIsDiam;
            this.MaxFeed = iMaxFeed;
        }
    }
}
