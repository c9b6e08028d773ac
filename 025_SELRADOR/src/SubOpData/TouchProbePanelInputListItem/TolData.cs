/*
 * Holds one tolerance entry as public fields: a tolerance class string, integer lower and upper
 * bounds, and upper and lower tolerance values.
 */
using System.Windows.Forms;
using TelmeDor;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;


namespace SELRADOR.SubOpData.TouchProbePanelInputListItem
{
  public class TolData
  {
    public string toleranceClass;
    public int lowerBound;
    public int upperBound;
    public double upperTolerance;
    public double lowerTolerance;

    /// <summary>
    /// Copies each argument into its matching field. The bounds are not checked against each other.
    /// </summary>
    public TolData(string itoleranceClass, int ilowerBound, int iupperBound, double iupperTolerance, double ilowerTolerance)
    {
      toleranceClass = itoleranceClass;
      lowerBound = ilowerBound;
      upperBound = iupperBound;
      upperTolerance = iupperTolerance;
      lowerTolerance = ilowerTolerance;
    }
  }
}
