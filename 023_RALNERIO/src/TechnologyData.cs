/*
 * Holds one fixed set of machining parameters: tool size, step-over, helical entry, depth limits,
 * rounding, allowance, feeds and an extraction flag. The constructor copies each of its seventeen
 * arguments into the matching property, and the setters are private, so no value changes after
 * construction.
 */
using ClipperLib;

using System.Drawing.Drawing2D;

namespace RALNERIO {
  public class TechnologyData {
    public double Tooldiameter { get; private set; }
    public double Stepover { get; private set; }
    public double Helicalradius { get; private set; }
    public double Startingradius { get; private set; }
    public double Alfa { get; private set; }
    public double Zmin { get; private set; }
    public double Zmax { get; private set; }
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
    /// Almost all arguments are doubles passed by position, so swapping two compiles without error;
    /// the order must match the property list. No value is checked, so zero or negative inputs are
    /// stored as given.
    /// </summary>
    public TechnologyData(double itooldiameter, double istepover, double ihelicalradius, double istartingradius, double ialfa,
      double izmin, double izmax, double iz_bizt, double iz_helical, double iap, double irounding_radius, double iradius_limit,
      double iallowance,
      double ihelicalfeed, double icuttingfeed, double irapidfeed
      , bool iextraction) {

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
      // The three feeds are stored as passed, with no unit conversion.
      Helicalfeed = ihelicalfeed;
      Cuttingfeed = icuttingfeed;
      Rapidfeed = irapidfeed;
      Extraction = iextraction;
    }


  };
}
