/*
 * Holds one pocketing run's technology parameters as read-only values, each set once by the
 * constructor because every setter is private. GenerateToolpath accepts it as a plain object and
 * returns PathDataConversion when it is not this type; xGenerateToolpath copies the properties
 * into locals and range-checks them.
 */
namespace RALNERIO
{
    public class FCM_TechData
    {
        public double Tooldiameter { get; private set; }

        /// <summary>
        /// A fraction of the tool diameter, accepted only from 0.05 to 1: 0.4 with a 10 mm tool
        /// gives 4 mm between offset rings.
        /// </summary>
        public double Stepover { get; private set; }

        public double Helicalradius { get; private set; }

        public double Startingradius { get; private set; }

        public double Alfa { get; private set; }

        /// <summary>
        /// Must be below Zmax; every cutting move runs at this depth.
        /// </summary>
        public double Zmin { get; private set; }

        public double Zmax { get; private set; }

        /// <summary>
        /// Must lie strictly above Zmax; used as the rapid retract height.
        /// </summary>
        public double Z_bizt { get; private set; }

        public double Z_helical { get; private set; }

        public double Ap { get; private set; }

        public double Rounding_radius { get; private set; }

        public double Radius_limit { get; private set; }

        public double Allowance { get; private set; }

        public double Helicalfeed { get; private set; }

        public double Cuttingfeed { get; private set; }

        public double Rapidfeed { get; private set; }

        public bool Extraction { get; private set; }

        /// <summary>
        /// Stores each argument as given, without checking.
        /// </summary>
        public FCM_TechData(double itooldiameter, double istepover, double ihelicalradius,
                            double istartingradius, double ialfa, double izmin, double izmax,
                            double iz_bizt, double iz_helical, double iap, double irounding_radius, double iradius_limit,
                            double iallowance, double ihelicalfeed, double icuttingfeed, double irapidfeed, bool iextraction)
        {
            Tooldiameter = itooldiameter;
            Stepover = istepover;
            Helicalradius = ihelicalradius;
            Startingradius = istartingradius;
            Alfa = ialfa;
            Zmin = izmin;
            Zmax = izmax;
            Z_bizt = iz_bizt;
            Z_helical = iz_helical;
            Ap = iap;
            Rounding_radius = irounding_radius;
            Radius_limit = iradius_limit;
            Allowance = iallowance;
            Helicalfeed = ihelicalfeed;
            Cuttingfeed = icuttingfeed;
            Rapidfeed = irapidfeed;
            Extraction = iextraction;
        }
    }
}
