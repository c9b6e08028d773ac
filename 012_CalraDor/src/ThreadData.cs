/*
 * Defines four plain data holders for rows of thread dimensions, each with a name and numeric
 * fields set once through its constructor. The classes share no state or behaviour. ThreadDataW
 * and ThreadDataBSPP have identical field layouts, while ThreadDataM and ThreadDataUNC each carry
 * their own set.
 */
namespace CalraDor
{
public class ThreadDataW
{
    public string name;
    public double dD;
    public double P;
    /// <summary>
    /// Held as a string, unlike the numeric dimensions, while ThreadDataUNC stores its TPI as a
    /// double.
    /// </summary>
    public string tPi;
    public double d2D2;
    public double d1;
    public double h;
    public double CoreD;


    /// <summary>
    /// Each argument is stored in the field of matching position without validation or conversion,
    /// so values keep whatever units the caller uses.
    /// </summary>
    public ThreadDataW(string iName, double idD, double iP, string itPi, double id2D2, double id1, double ih, double iCoreD)
    {
        name = iName;
        dD = idD;
        P = iP; 
        tPi = itPi; 
        d2D2 = id2D2; 
        d1 = id1; 
        h = ih;    
        CoreD = iCoreD; 
     }


}
public class ThreadDataM
{
    public string name;
    public double p;
    public double r;
    public double d2D2;
    public double d3;
    public double D1;
    public double t1;
    public double H1;
    public double CoreMD;


    public ThreadDataM(string iname, double ip, double ir, double id2D2, double id3, double iD1, double it1, double iH1, double iCoreMD)
    {
        name = iname;
        p = ip; 
        r = ir;            
        d2D2 = id2D2;
        d3 = id3;
        D1 = iD1;
        t1 = it1;
        H1 = iH1;
        CoreMD = iCoreMD;
     }


}



public class ThreadDataUNC
{
    public string name;
    public double d3;
    public double CoreMD;
    public double TPI;
    public double p;
    public double t1;
    public double t3;

    /// <summary>
    /// Arguments follow the parameter order shown, where p comes fifth, even though p is assigned
    /// first.
    /// </summary>
    public ThreadDataUNC(string iname, double id3, double iCoreMD, double iTPI, double ip, double it1, double it3)
    {
        name = iname;
        p = ip;
        d3 = id3;
        CoreMD = iCoreMD;
        TPI = iTPI;
        t1 = it1;
        t3 = it3;

    }


}


public class ThreadDataBSPP
{
    public string name;
    public double dD;
    public double P;
    public string tPi;
    public double d2D2;
    public double d1;
    public double h;
    public double CoreD;


    /// <summary>
    /// Same parameters and assignments as ThreadDataW.
    /// </summary>
    public ThreadDataBSPP(string iName, double idD, double iP, string itPi, double id2D2, double id1, double ih, double iCoreD)
    {
        name = iName;
        dD = idD;
        P = iP;
        tPi = itPi;
        d2D2 = id2D2;
        d1 = id1;
        h = ih;
        CoreD = iCoreD;
    }


}

}
