/*
 * Builds a rectangular hole pattern from six NC input words. AddIds registers the input fields
 * under keys built from Address, and SetTypeHelpBox maps the same keys to help ids. Both
 * calculators read the values back by matching CNCWord.Address against those keys, so the key
 * strings must stay identical in all three places. CalculatePoints returns only the holes on the
 * outline, side by side, while CalculateSecondPoints returns every hole row by row in alternating
 * direction.
 */
using System;
using System.Collections.Generic;
using SELRADOR.MachinePostProc;


namespace SELRADOR.SubOpData.Patterns
{
	/// <summary>
	/// Square PatternBase
	/// </summary>
	internal class Square : PatternBase
	{
		/// <summary>
		/// Keys for the input words; SSP and SLength are each used twice with an X or Y suffix, so
		/// together with HHoles and VHoles they give six addresses.
		/// </summary>
		private enum Address
		{
			SSP,  // Start Square Position
			HHoles, // Number Of Holes On Length Axis
			VHoles, // Number Of Holes On Breadth Axis
			SLength // Square Length
		}

		public override string TypeId { get { return "Square"; } }
		public override string SubTypeId { get { return "Grid"; } }

		public Square()
			: base()
		{
		}
		/// <summary>
		/// Adds six fields in the order start X, start Y, count on firstAxis, count on secondAxis,
		/// length X, length Y; counts accept only integers above zero, lengths only doubles above
		/// zero, start coordinates any double.
		/// </summary>
		public override void AddIds(string firstAxis, string secondAxis, string firstRotaryAxis, string secondRotaryAxis)
		{
			InputDataList.Add(new SELRADOR.InputData.InputDataTextBox(
				Address.SSP + "X",
				firstAxis + " " + lorleToLang.Geometry_StartPoint,
				SELRADOR.InputData.InputDataBase.eLinkType.NCDirectAddress,
				SELRADOR.InputData.InputDataBase.eTagType.Pattern,
				false, false, true, false, false,
				"G404_XY",
				lorleToLang.Geometry_StartPointHelpText,
				SELRADOR.InputData.InputDataTextBox.eValueType.DoubleAny
				));
			InputDataList.Add(new SELRADOR.InputData.InputDataTextBox(
				Address.SSP + "Y",
				secondAxis + " " + lorleToLang.Geometry_StartPoint,
				SELRADOR.InputData.InputDataBase.eLinkType.NCDirectAddress,
				SELRADOR.InputData.InputDataBase.eTagType.Pattern,
				false, false, true, false, false,
				"G404_XY",
				lorleToLang.Geometry_StartPointHelpText,
				SELRADOR.InputData.InputDataTextBox.eValueType.DoubleAny
				));

			InputDataList.Add(new SELRADOR.InputData.InputDataTextBox(
				Address.HHoles.ToString(),
				firstAxis + " " + lorleToLang.Geomery_NumberOfGeometries,
				SELRADOR.InputData.InputDataBase.eLinkType.NCDirectAddress,
				SELRADOR.InputData.InputDataBase.eTagType.Pattern,
				false, false, true, false, false,
				"G404_I",
				lorleToLang.Geometry_NumberOfLinesHelpText,
				SELRADOR.InputData.InputDataTextBox.eValueType.IntGT0
				));
			InputDataList.Add(new SELRADOR.InputData.InputDataTextBox(
				Address.VHoles.ToString(),
				secondAxis + " " + lorleToLang.Geomery_NumberOfGeometries,
				SELRADOR.InputData.InputDataBase.eLinkType.NCDirectAddress,
				SELRADOR.InputData.InputDataBase.eTagType.Pattern,
				false, false, true, false, false,
				"G404_J",
				lorleToLang.Geometry_NumberOfLinesHelpText,
				SELRADOR.InputData.InputDataTextBox.eValueType.IntGT0
				));
			InputDataList.Add(new SELRADOR.InputData.InputDataTextBox(
				Address.SLength + "X",
				firstAxis + " " + lorleToLang.Geometry_Length,
				SELRADOR.InputData.InputDataBase.eLinkType.NCDirectAddress,
				SELRADOR.InputData.InputDataBase.eTagType.Pattern,
				false, false, true, false, false,
				"G404_U",
				lorleToLang.Geometry_LengthHelpText,
				SELRADOR.InputData.InputDataTextBox.eValueType.DoubleGT0
				));
			InputDataList.Add(new SELRADOR.InputData.InputDataTextBox(
				Address.SLength + "Y",
				secondAxis + " " + lorleToLang.Geometry_Length,
				SELRADOR.InputData.InputDataBase.eLinkType.NCDirectAddress,
				SELRADOR.InputData.InputDataBase.eTagType.Pattern,
				false, false, true, false, false,
				"G404_V",
				lorleToLang.Geometry_LengthHelpText,
				SELRADOR.InputData.InputDataTextBox.eValueType.DoubleGT0
				));
			SetTypeHelpBox(firstAxis, secondAxis);
		}

		/// <summary>
		/// Pairs each of the six field keys with a help id, after AddTypeDataList has run.
		/// </summary>
		public override void SetTypeHelpBox(string firstAxis, string secondAxis)
		{
			AddTypeDataList();
			SubHelpDataList.Add(Address.SSP + "X", "G403_XY");
			SubHelpDataList.Add(Address.SSP + "Y", "G403_XY");
			SubHelpDataList.Add(Address.HHoles.ToString(), "G403_I");
			SubHelpDataList.Add(Address.VHoles.ToString(), "G403_J");
			SubHelpDataList.Add(Address.SLength + "X", "G403_U");
			SubHelpDataList.Add(Address.SLength + "Y", "G403_V");
		}

		public override List<PatternPositions> CalculatePoints(
		   List<CNCWord> inputwords,
		   string firstAxis, string secondAxis,
		   bool isRotating, SortedList<string, Axis> AxList, ref string errMsg)
		{
			List<PatternPositions> ret = new List<PatternPositions>();
			// Each value starts at the sentinel fakeNumber so a word missing from inputwords can
			// be detected below; a later duplicate word overwrites an earlier one.
			double xp = fakeNumber, yp = fakeNumber, xl = fakeNumber, yl = fakeNumber, N = fakeNumber, M = fakeNumber;
			foreach (CNCWord word in inputwords)
			{
				if (word.Address == Address.SSP + "X")
				{
					xp = Reader.ToDoubleFromString(word.Value);
				}
				if (word.Address == Address.SSP + "Y")
				{
					yp = Reader.ToDoubleFromString(word.Value);
				}
				if (word.Address == Address.SLength + "X")
				{
					xl = Reader.ToDoubleFromString(word.Value);
				}
				if (word.Address == Address.SLength + "Y")
				{
					yl = Reader.ToDoubleFromString(word.Value);
				}
				if (word.Address == Address.HHoles.ToString())
				{
					N = Reader.ToDoubleFromString(word.Value);
				}
				if (word.Address == Address.VHoles.ToString())
				{
					M = Reader.ToDoubleFromString(word.Value);
				}
			}
			// If any of the six words was absent, the result is an empty list.
			if (xp == fakeNumber || yp == fakeNumber || xl == fakeNumber || yl == fakeNumber || M == fakeNumber || N == fakeNumber) return ret;
			double cx = fakeNumber, cy = fakeNumber, stepx, stepy;
			double y;
			int von;
			int vondm = GetThisAxDiamVal(AxList, firstAxis);
			int vondsm = GetThisAxDiamVal(AxList, secondAxis);
			int fn = 1;
			stepx = 0;
			stepy = 0;
			cx = 0;
			cy = 0;
			// Dividing by the axis value here and multiplying back below gives the original start
			// coordinate again, apart from floating point rounding.
			xp = xp / vondm;
			yp = yp / vondsm;
			cx = xp * vondm;
			cy = yp * vondsm;
			ret.Add(new PatternPositions(firstAxis + Reader.CommaToDot(Reader.Rounder(cx)) + " " + secondAxis + Reader.CommaToDot(Reader.Rounder(cy)), 0));
			// Walks four sides: odd passes move along firstAxis over N holes, even passes along
			// secondAxis over M holes, and from pass 3 on fn is -1 so the walk comes back. For
			// N=3, M=2, lengths 10 and 5, start (0,0) and axis values of 1, the points are (0,0),
			// (5,0), (10,0), (10,5), (5,5), (0,5).
			for (von = 1; von <= 4; von++)
			{
				if (von >= 3)
				{
					fn = -1;
				}
				y = fakeNumber;
				if ((von % 2) != 0)
				{
					y = N;
					stepx = xl / (y - 1) * fn;
					stepy = 0;
				}
				else
				{
					y = M;
					stepx = 0;
					stepy = yl / (y - 1) * fn;
				}
				// A side with y holes takes y-1 steps, since its first hole is the last hole of
				// the previous side.
				for (int j = 0; j < y - 1; j++)
				{
					String axsc = "";
					cx = cx + (stepx * vondm);
					cy = cy + (stepy * vondsm);
					axsc = firstAxis + Reader.CommaToDot(Reader.Rounder(cx)) + " " + secondAxis + Reader.CommaToDot(Reader.Rounder(cy));
					// The final step of side four lands back on the start corner, which is already
					// in the list, so it is dropped; the outline thus holds 2*(N-1)+2*(M-1)
					// points.
					if (!(j == y - 2 && von == 4))
					{
						{
							ret.Add(new PatternPositions(axsc, 0));
						}
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// Returns all N*M holes as a serpentine: odd passes step one row along secondAxis, even
		/// passes take N-1 steps along firstAxis, and fn flips before each row so rows alternate
		/// direction.
		/// </summary>
		public override List<PatternPositions> CalculateSecondPoints(
		   List<CNCWord> inputwords,
		   string firstAxis, string secondAxis,
		   bool isRotating, SortedList<string, Axis> AxList, ref string errMsg)
		{

			List<PatternPositions> ret = new List<PatternPositions>();
			double xp = fakeNumber, yp = fakeNumber, xl = fakeNumber, yl = fakeNumber, N = fakeNumber, M = fakeNumber;
			foreach (CNCWord word in inputwords)
			{
				if (word.Address == Address.SSP + "X")
				{
					xp = Reader.ToDoubleFromString(word.Value);
				}
				if (word.Address == Address.SSP + "Y")
				{
					yp = Reader.ToDoubleFromString(word.Value);
				}
				if (word.Address == Address.SLength + "X")
				{
					xl = Reader.ToDoubleFromString(word.Value);
				}
				if (word.Address == Address.SLength + "Y")
				{
					yl = Reader.ToDoubleFromString(word.Value);
				}
				if (word.Address == Address.HHoles.ToString())
				{
					N = Reader.ToDoubleFromString(word.Value);
				}
				if (word.Address == Address.VHoles.ToString())
				{
					M = Reader.ToDoubleFromString(word.Value);
				}
			}
			if (xp == fakeNumber || yp == fakeNumber || xl == fakeNumber || yl == fakeNumber || M == fakeNumber || N == fakeNumber) return ret;
			double cx = fakeNumber, cy = fakeNumber, stepx, stepy;
			double y;
			int von;
			int vondm = GetThisAxDiamVal(AxList, firstAxis);
			int vondsm = GetThisAxDiamVal(AxList, secondAxis);
			int fn = -1;
			stepx = 0;
			stepy = 0;
			cx = 0;
			cy = 0;
			xp = xp / vondm;
			yp = yp / vondsm;
			// The start is moved one row pitch back so the first step of pass 1 lands exactly on
			// it; with M=1 the pitch is 0. For N=3, M=2, lengths 10 and 5, start (0,0) and axis
			// values of 1, the points are (0,0), (5,0), (10,0), (10,5), (5,5), (0,5).
			yp = yp - (M > 1 ? yl / (M - 1) : 0);
			cx = xp * vondm;
			cy = yp * vondsm;
			for (von = 1; von <= (M * 2); von++)
			{
				if ((von % 2) != 0)
				{
					fn = fn * -1;
				}
				y = fakeNumber;
				if ((von % 2) == 0)
				{
					y = N;
					stepx = xl / (y - 1) * fn;
					stepy = 0;
				}
				else
				{
					y = 2;
					stepx = 0;
					stepy = M > 1 ? yl / (M - 1) : 0;
				}
				for (int j = 0; j < y - 1; j++)
				{
					String axsc = "";
					cx = cx + (stepx * vondm);
					cy = cy + (stepy * vondsm);
					axsc = firstAxis + Reader.CommaToDot(Reader.Rounder(cx)) + " " + secondAxis + Reader.CommaToDot(Reader.Rounder(cy));
					{
						ret.Add(new PatternPositions(axsc, 0));
					}
				}
			}

			return ret;
		}
	}
}
