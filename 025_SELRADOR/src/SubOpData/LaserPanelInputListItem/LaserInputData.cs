/*
 * Sets checkPow to currentPeakPow times duty divided by 100, and laserOverlap to (1 -
 * cutSpeed/(spotDiam*freq))*100 rounded to three places, returning false if an exception occurs.
 */
using System;

namespace SELRADOR.SubOpData.LaserPanelInputListItem
{
	public class LaserInputData
	{
		public bool CalcLaserInputData(ref double checkPow, ref double laserOverlap, 
													double MachinePeakPow,double spotDiam, 
													double currentPeakPow, double freq,
													double cutSpeed, double duty)
		{
			try
			{	
				checkPow = (currentPeakPow * duty)/100;

				
				laserOverlap = Math.Round(((1 - (cutSpeed / (spotDiam * freq)))*100),3);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
