using System;
using System.Collections.Generic;
using GLVisualizerNET;
using AlnoTo;
using AlnoTo.Direct;
using AlnoTo.Direct.Parameters;

using NPars = AlnoTo.Parameters.Params;

using TelmeDor;
using PlcRegs = AlnoTo.Direct.PLC.Registers;
using Config = AlnoTo.Direct.Config;
using AlnoTo.Direct.PLC;

namespace GarviNia.ModelHandling
{
	// ------------------------------------------------------------------------
	internal class AxisHandling
	{
		private Feedback fb;
		private SceneHandler vHandler = null;
		private SceneLoaderNET vLoader = null;
		private List<PlcAxisSim> plcAxisList = new List<PlcAxisSim>();
		private List<PlcPosTurr> plcPosTurr = new List<PlcPosTurr>();
		private int NumbOfUsedPhysAxes = 0;
		private int NumbOfUsedSpindles = 0;
		private int machType5D = 0;

		private int[] PhysAxisNodes { get; set; } = new int[Config.NumberOfAxes];
		private int[] PhysAxisModelIdx { get; set; } = new int[Config.NumberOfAxes];
		private int[] SpindleNodes { get; set; } = new int[Config.NumberOfSpindles];
		private int[] SpindleModelIdx { get; set; } = new int[Config.NumberOfSpindles];
		private SpindleStateStruct[] SpindlesStateList { get; set; } = new SpindleStateStruct[16];
		private bool BaseGraphics { get; set; } = false;

		public AxisHandling()
		{

		}

		public void Init(ModellingData iModelData) 
		{
			vHandler = iModelData.ScHandler;
			vLoader = iModelData.ScLoader;
			fb = iModelData.ModelFeedback;
		}

		public void InitVariables()
		{
			for (int i = 0; i < SpindlesStateList.Length; i++)
			{
				SpindlesStateList[i] = new SpindleStateStruct();
				// Default state: clockwise, last M-code 5, M-code range limit 19.
				SpindlesStateList[i].NodesDir = true;//Clockwise
				SpindlesStateList[i].McodeLast = 5;
				SpindlesStateList[i].MrangeMax = 19;
				SpindlesStateList[i].DisabledChanged = false;
				SpindlesStateList[i].IsRotated = false;
				SpindlesStateList[i].csPos = 0.0f;
			}
		}

		/// <summary>
		/// Rebuilds all node mappings from scratch. Every index is reset to -1 ("unmapped") before
		/// decoding, so nodes that no longer match lose their old mapping.
		/// </summary>
		public void LookupPhyAxisNodes()
		{
			for (int i = 0; i < PhysAxisNodes.Length; i++)
			{
				PhysAxisNodes[i] = -1;
			}

			for (int i = 0; i < PhysAxisModelIdx.Length; i++)
			{
				PhysAxisModelIdx[i] = -1;
			}

			for (int i = 0; i < SpindleNodes.Length; i++)
			{
				this.SpindleNodes[i] = -1;
			}

			for (int i = 0; i < SpindleModelIdx.Length; i++)
			{
				this.SpindleModelIdx[i] = -1;
			}

			this.NumbOfUsedPhysAxes = 0;
			this.NumbOfUsedSpindles = 0;

			//Get machine type name
			TypeCode valType = TypeCode.Empty;
			long valLong = 0;
			string machTypeName = "";
			plcAxisList.Clear();
			plcPosTurr.Clear();
			try
			{
				// The parameter value is a 1-based axis number; 0 or below leaves machTypeName
				// empty. Errors from the parameter access are ignored.
				if(Params.GetInt64(1802u, 0, Params.ePrmSrc.Machine, ref valLong, ref valType) >= 0)
				{
					if(valLong > 0) machTypeName = NPars.Axis[valLong-1].DispName1;
				}
			}
			catch {}

			// In base graphics mode, no node is mapped, so all index arrays keep -1 and the PLC
			// lists stay empty.
			if(BaseGraphics)
			{
				return;
			}
			else//Model name decoding
			{
				//Get the names of all nodes
				System.Collections.Generic.List<string> nodeNames = vHandler.GetNodeNames();
				//Get all ax-node ids
				int[] axNodeIds = vHandler.AxesIDs;
				//Set machTypeCode
				long iType = 0;//ePrmType
				TypeCode iVtp = TypeCode.Empty;
				int chRot1 = -1, chRot2 = -1;
				int ch0 = 0;
				double chDecsXC = 0, chDecsYC = 0, chDecsZC = 0;
				double chDecsXB = 0, chDecsYB = 0, chDecsZB = 0;
				bool userKinBackTransformation = false;
				bool useHybridModeKin = false;
				int chDecsCSZero = 0;
				int modelCalculationType = 0;

				if(NPars.Channel!=null)
					if(NPars.Channel[0] != null)
					{
						chRot1 = NPars.Channel[ch0].AxRot1;
						chRot2 = NPars.Channel[ch0].AxRot2;
					}

				if(Params.GetInt64(3200u, (uint)ch0, Params.ePrmSrc.Machine, ref iType, ref iVtp) >= 0)
				{
					// The values in the comment: 1==AP, 2==AB, 3==DC. Each type reads its C/B
					// offsets from a different set of parameter numbers; any other value leaves
					// the offsets at 0.
					machType5D = (int)iType;//1==AP, 2==AB, 3==DC
					double vDouble = 0;

					if(machType5D == 1)
					{
						if(Params.GetDouble(3219u, (uint)ch0, Params.ePrmSrc.Machine, ref vDouble) >= 0)//ChDecsXC
							chDecsXC = vDouble;
						if(Params.GetDouble(3220u, (uint)ch0, Params.ePrmSrc.Machine, ref vDouble) >= 0)//ChDecsYC
							chDecsYC = vDouble;
						if(Params.GetDouble(3221u, (uint)ch0, Params.ePrmSrc.Machine, ref vDouble) >= 0)//ChDecsZC
							chDecsZC = vDouble;
						//set B rotation values
						if(Params.GetDouble(3222u, (uint)ch0, Params.ePrmSrc.Machine, ref vDouble) >= 0)//ChDecsXB
							chDecsXB = vDouble;
						if(Params.GetDouble(3223u, (uint)ch0, Params.ePrmSrc.Machine, ref vDouble) >= 0)//ChDecsYB
							chDecsYB = vDouble;
						if(Params.GetDouble(3224u, (uint)ch0, Params.ePrmSrc.Machine, ref vDouble) >= 0)//ChDecsZB
							chDecsZB = vDouble;
					}
					if(machType5D == 2)
					{
						if(Params.GetDouble(3213u, (uint)ch0, Params.ePrmSrc.Machine, ref vDouble) >= 0)//ChDecsXC
							chDecsXC = vDouble;
						if(Params.GetDouble(3214u, (uint)ch0, Params.ePrmSrc.Machine, ref vDouble) >= 0)//ChDecsYC
							chDecsYC = vDouble;
						if(Params.GetDouble(3215u, (uint)ch0, Params.ePrmSrc.Machine, ref vDouble) >= 0)//ChDecsZC
							chDecsZC = vDouble;
						//set B rotation values
						if(Params.GetDouble(3216u, (uint)ch0, Params.ePrmSrc.Machine, ref vDouble) >= 0)//ChDecsXB
							chDecsXB = vDouble;
						if(Params.GetDouble(3217u, (uint)ch0, Params.ePrmSrc.Machine, ref vDouble) >= 0)//ChDecsYB
							chDecsYB = vDouble;
						if(Params.GetDouble(3218u, (uint)ch0, Params.ePrmSrc.Machine, ref vDouble) >= 0)//ChDecsZB
							chDecsZB = vDouble;
					}
					//DC
					if(machType5D == 3)
					{
						if(Params.GetDouble(3213u, (uint)ch0, Params.ePrmSrc.Machine, ref vDouble) >= 0)//ChDecsXC
							chDecsXC = vDouble;
						if(Params.GetDouble(3214u, (uint)ch0, Params.ePrmSrc.Machine, ref vDouble) >= 0)//ChDecsYC
							chDecsYC = vDouble;
						if(Params.GetDouble(3215u, (uint)ch0, Params.ePrmSrc.Machine, ref vDouble) >= 0)//ChDecsZC
							chDecsZC = vDouble;
						//set B rotation values
						if(Params.GetDouble(3219u, (uint)ch0, Params.ePrmSrc.Machine, ref vDouble) >= 0)//ChDecsXB
							chDecsXB = vDouble;
						if(Params.GetDouble(3220u, (uint)ch0, Params.ePrmSrc.Machine, ref vDouble) >= 0)//ChDecsYB
							chDecsYB = vDouble;
						if(Params.GetDouble(3221u, (uint)ch0, Params.ePrmSrc.Machine, ref vDouble) >= 0)//ChDecsZB
							chDecsZB = vDouble;
					}
				}

				// Check If Backtransformation is active (2. User 5D Kinematics enabled)
				if(Params.GetInt64(3212u, (uint)ch0, Params.ePrmSrc.Machine, ref iType, ref iVtp) >= 0)
				{
					// Bit 2 (value 4) enables the user back transformation, and bit 3 (value 8)
					// enables hybrid mode.
					userKinBackTransformation = ((iType & 4) != 0);//!= 0 -> 1. User 5D Kinematics active =true
					useHybridModeKin = ((iType & 8) != 0);
				}

				// Get index of CS defintion (zero based) for BCS,PCS
				if(Params.GetInt64(3205u, (uint)ch0, Params.ePrmSrc.Machine, ref iType, ref iVtp) >= 0)
				{
					chDecsCSZero = (int)iType;//BCS/PCS, 6D-Repo
				}
				// Calculation type (ABC, ZXY, ZYX, ZXZ)
				if(Params.GetInt64(3209u, (uint)ch0, Params.ePrmSrc.Machine, ref iType, ref iVtp) >= 0)
				{
					modelCalculationType = (int)iType;
				}

				for(int i=0;i<vHandler.AxesLabels.Length;i++)
				{
					//Spindle, single axis, rot A, rot B/input rotation B axis (Master rotary)
					string SpName="";
					string ncFldName = "";
					// Reset for every node, because DecodeNodeName leaves extraData unchanged when
					// the label has only two parts.
					string extraData = "";//_Extra parts as in the _PLCA_1_out40b1[-][min:max] Prefix from min:max format
					int ncIdx = -1;
					string boneName = vHandler.AxesLabels[i];
					string fullName = vHandler.GetNodeName(vHandler.AxesIDs[i]);
					// Only the bone label is decoded; fullName is not used in the mapping.
					bool nameDecoded = DecodeNodeName(boneName, ref SpName, ref ncFldName, ref ncIdx, ref extraData);
					if(nameDecoded)
					{
						float maxPos,minPos;
						switch (ncFldName)
						{
							case "A"://Spindle single axis(Single or Master-rotary)
								//Math : single axix start with idx=1
								if(ncIdx >= 1 && ncIdx <= 32)//1-32
								{
									if(NPars.Axis[ncIdx-1].Ch > 0)
									{
										//Name is independent of the case.
										if(SpName.Length > 0 && SpName.Length <= 3 && NPars.Axis[ncIdx-1].DispName1 == SpName)
										{
											this.PhysAxisNodes[ncIdx-1] = vHandler.AxesIDs[i];
											this.PhysAxisModelIdx[ncIdx-1] = i;
											this.NumbOfUsedPhysAxes++;
										}
										else
										{
											//Name of single axis incorrect, logoff
										}
									}
									else
									{
										//Axis is not in use (not of this channel), logoff
									}
								}
								else
								{
									//Nr out of range.LogOff
								}
								break;
							case "PLCPOS"://Spindle pos from PLC register
								// Only four-digit register numbers 1000..9999 are accepted.
								if(ncIdx > 999 && ncIdx < 10000)
								{
									// Names starting with "Tur" read the register as an integer;
									// all others read it as a double.
									if(SpName.Length > 3 && SpName.Substring(0,3) == "Tur")
										plcPosTurr.Add(new PlcPosTurr(vHandler.AxesIDs[i], ncIdx));//Rad-Turret
									else
										plcPosTurr.Add(new PlcPosTurr(vHandler.AxesIDs[i], ncIdx, true));//Range: 0-10, Dbl

									// Stores the model index i, which is the slot written in
									// rJointVals/rCollVals when positions are read.
									plcPosTurr[plcPosTurr.Count-1].SetPhysNr(i);
								}
								else
								{
									//Nr out of range.LogOff
								}
								break;
							case "SC"://Spindle single axis
								// Spindle numbers 1..16 are 1-based. A duplicate number overwrites
								// the earlier node but still increments the count.
								if(ncIdx >= 1 && ncIdx <= 16)
								{
									SpindleNodes[ncIdx-1] = vHandler.AxesIDs[i];
									SpindleModelIdx[ncIdx-1] = i;

									//Get dir of mashine rotation from name. Exception-M4 : Names are independent of the case.
									if(extraData!=null && extraData == "M4")//Only exception is deviating
										SpindlesStateList[ncIdx-1].NodesDir = false;// Counter clockwise
									else
										SpindlesStateList[ncIdx-1].NodesDir = true;//Clockwise
									//Limit m-codes
									string[] extraParams = {""};
									for(int nrP=0; nrP < extraParams.Length; nrP++)
									{
										//Rng for m-code only > 10 -> Else default
										string rngTxt ="";
										int colPos = -1;
										if(extraParams[nrP].Length>0) colPos = extraParams[nrP].IndexOf(":");
										if(colPos > -1)
											rngTxt = extraParams[nrP].Remove(colPos);
										
										if(rngTxt.Length > 0 && rngTxt.ToLower() == "norng")
										{
											rngTxt = extraParams[nrP].Remove(0,colPos+1);//colPos = '-1' pos is ':'+1
											//Remove 'M'
											if(rngTxt.Length > 0 && rngTxt[0]=='M')
												rngTxt = rngTxt.Remove(0,1);
											//Min-Max range of code
											int range = 19;
											try
											{
												range = Convert.ToInt32(rngTxt);
											}
											catch
											{
												range = 19;
											}
												
											// Ranges of 10 or below are ignored and the current
											// maximum is kept.
											if(range > 10)
												SpindlesStateList[ncIdx-1].MrangeMax = range;
										}
									}

									this.NumbOfUsedSpindles++;
								}
								else
								{
									//Nr out of range.LogOff
								}
								break;
							case "PLCA"://Rot A
								maxPos = 0;
								minPos = 0;
								//======SIM
								if(vLoader.GetAxisJoint(vHandler.AxesIDs[i]).JOINT_TYPE == AXIS_JOINT_TYPE_NET.Rotational)//Rotation axis B (converted from input mRot)
								{
									minPos = (float)((AXIS_ROTATIONAL_NET)(vLoader.GetAxisJoint(vHandler.AxesIDs[i]))).JOINT_LIMITS[0];
									maxPos = (float)((AXIS_ROTATIONAL_NET)(vLoader.GetAxisJoint(vHandler.AxesIDs[i]))).JOINT_LIMITS[1];
								}
								else if(vLoader.GetAxisJoint(vHandler.AxesIDs[i]).JOINT_TYPE == AXIS_JOINT_TYPE_NET.Translational)
								{
									minPos = (float)((AXIS_TRANSLATIONAL_NET)(vLoader.GetAxisJoint(vHandler.AxesIDs[i]))).JOINT_LIMITS[0];
									maxPos = (float)((AXIS_TRANSLATIONAL_NET)(vLoader.GetAxisJoint(vHandler.AxesIDs[i]))).JOINT_LIMITS[1];
								}
								//=========
								float maxPosTmp = maxPos;
								float minPosTmp = minPos;
								bool PLCAnegativeDir = false;
								short plcAdr = -1;
								short plcBit = -1;
								if(extraData!=null && extraData.Length>0)
								{
									//Node options from ncFldName (example: A4, AN3, A430, A33_20, AN33_20, 
									//									AC4, ACN4 , AB4, ABN4)_ex: '_A_1_b[-]_min:max'	 
									string concPars = extraData;
									// A leading 'N' marks a negated bit axis: the max position is
									// used when the bit is 0 instead of 1. For "N12.3", this gives
									// PLCAnegativeDir=true and "12.3".
									if(extraData[0]=='N')//Direction or orientation
									{
										PLCAnegativeDir = true;
										concPars = concPars.Remove(0,1);
									}
									int ii = concPars.IndexOf("_");
									//PLC-Adr contains PLC-Bit: '_xx.bb'(xx=PLC-Adr, bb = PLC_Bit)
									if(ii > -1)//remove PLCbit pos limits
										concPars = concPars.Remove(ii, concPars.Length - ii);
									//N at end? (pos direction -)
									if(concPars.Length>0 && concPars[concPars.Length-1]=='N')
									{
										maxPos = minPosTmp;
										minPos = maxPosTmp;
										concPars = concPars.Remove(concPars.Length-1, 1);
									}
									ii = concPars.IndexOf(".");
									if(ii > -1)//'.'	has to be present
									{
										try
										{
											// "12.3" gives register 12 and bit 3. If parsing
											// fails, plcAdr=-1, and ReadPLCAxesPos then skips this
											// axis because of its address range check.
											plcAdr = Convert.ToInt16(concPars.Remove(ii));
											plcBit = Convert.ToInt16(concPars.Remove(0, ii+1));
										}
										catch
										{
											plcAdr = -1;
										}
									}
									else
									{
										// Without a '.', the entry is an analog register. As in
										// the bit branch, a parse failure gives plcAdr=-1. If the
										// joint limits are equal, they are widened to a span of 1.
										if(!short.TryParse(concPars, out plcAdr)) plcAdr = -1;
										if(minPos == maxPos)
											maxPos = minPos + 1;
									}
								}
								else
									plcAdr = (short)ncIdx;//'A12' 

								// The joint limits are read from the loader only to serve as the
								// values for bit off and bit on. For an analog axis they are
								// stored but not used when reading.
								plcAxisList.Add(new PlcAxisSim(vHandler.AxesIDs[i], plcAdr, plcBit, PLCAnegativeDir, minPos, maxPos));
								plcAxisList[plcAxisList.Count-1].SetPhysNr(i);
								break;
							default:
								//Axis is not in use, logoff
								break;
						}
					}
					else
					{
					}
				}/*for*/
			}
		}

		public int GetModelAxID(int physAxID)
		{
			// Returns -1 for an unmapped axis; physAxID is zero-based and must be below
			// Config.NumberOfAxes.
			return this.PhysAxisModelIdx[physAxID];
		}

		public int[] GetAllModelAx()
		{
			// Returns a copy, so callers cannot change the internal mapping.
			return (int[])this.PhysAxisNodes.Clone();
		}

		public int GetModelSpindleID(int physSpID)
		{
			return SpindleModelIdx[physSpID];
		}
		
		/// <summary>
		/// Splits a node label such as "X_A1_extra" on '_': part 0 is the display name, part 1 is a
		/// field name followed by a number, part 2 (optional) is extra data. For "X_A12",
		/// oName="X", oNCTFieldName="A", oIdx=12. Returns false if there are fewer than two parts,
		/// the second part has no digit, or the number after the first digit does not parse.
		/// </summary>
		private bool DecodeNodeName(string iNodeName, ref string oName, ref string oNCTFieldName, ref int oIdx, ref string extraData)
		{
			string[] split = iNodeName.Split('_');
			if (split.Length < 2)
			{
				return false;
			}
			oName = split[0];
			string strID = split[1];
			
			// Only split[2] is kept; any parts after it are dropped, and extraData keeps its old
			// value when there are only two parts.
			if (split.Length > 2)//Extraparams as in _PLCA_1_out40[-][min:max]  -_xx is axis number yy = plc cell yy+ plc bit [-] is immaterial, min max are movement limits of axis in mm
			{
				extraData = split[2];
			}

			//Character at which number postfix begins
			int pos = strID.IndexOfAny(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });
			if (pos < 0)
			{
				return false;
			}
			// Everything before the first digit is the field name, so "PLCA7" gives "PLCA" and
			// "SC3" gives "SC". A digit followed by letters, such as "A1b", fails TryParse.
			oNCTFieldName = strID.Remove(pos);
			string strNr = strID.Remove(0, pos);
			if (Int32.TryParse(strNr, out oIdx))
			{
				return true;
			}
			return false;
		}

		//------------------------------------------------------------------------
		public void ReadSpindlePos(ref List<float> rJointVals, ref List<float> rCollVals) 
		{
			for (int i = 0; i < Config.NumberOfSpindles; i++)
			{
				int modelAx = this.SpindleModelIdx[i];
				// Unmapped spindles (-1) and indices beyond the joint list are skipped.
				if(0 <= modelAx && modelAx < rJointVals.Count)
				{
					float csPos = (float)(AlnoTo.Measure.Spindles.SpDataMem[i].Angle);//250
					rJointVals[modelAx] = csPos;
					rCollVals[modelAx] = csPos;
				}
			}
		}

		//
		//------------------------------------------------------------------------
		// Read PLC Turret Positions 
		public bool ReadPLCTurretPos(ref List<float> rJointVals, ref List<float> rCollVals) 
		{
			double dVal = 0;
			int iVal = 0;
			int errC = 0;
			bool errs = false;
			for (int i = 0; i < this.plcPosTurr.Count; i++)
			{
				if (this.plcPosTurr[i].DoubleOrInt)
				{
					errC = PlcRegs.PlcGetDouble(this.plcPosTurr[i].PlcCell, ref dVal);
					// A return code of 1 means success. On failure the turret keeps its last Pos,
					// and that value is still written to the model.
					if(errC == 1)
						this.plcPosTurr[i].SetPos(dVal);
					else
						errs = true;
				}
				else
				{
					errC = PlcRegs.PlcGetReg(this.plcPosTurr[i].PlcCell, ref iVal);
					if(errC == 1)
						this.plcPosTurr[i].SetPos(iVal);
					else
						errs = true;
				}
				rJointVals[this.plcPosTurr[i].ModelIdx] = this.plcPosTurr[i].Pos;
				rCollVals[this.plcPosTurr[i].ModelIdx] = this.plcPosTurr[i].Pos;
			}
			return (errs == false);
		}
		// Read PLC Axis Positions 
		public bool ReadPLCAxesPos(ref List<float> rJointVals, ref List<float> rCollVals) {
			bool errs = false;
			if(this.plcAxisList != null && this.plcAxisList.Count > 0)
			{
				int iVal = 0;
				int regRes=0;
				double dVal = 0.0;
				TelmeDor.CMath.IntBits intVal;
				int plcReg = 0;
				int plcBit = 0;
				int lastPlcReg = -1;
				for(int a=0; a<this.plcAxisList.Count; a++)
				{
					//Read PLC cell only if idx changes to speed up
					plcReg = this.plcAxisList[a].PlcAddr;
					plcBit = this.plcAxisList[a].PlcBit;
					// Bits above 31 do not fit in the 32-bit register, so the axis is treated as
					// analog (-2), which reads a double instead.
					if(plcBit > 31)
						plcBit = -2;

					if(plcReg > 0 && plcReg < 9999)/*not off limits*/
					{
						// Consecutive entries with the same register reuse the last read. The
						// cached iVal/dVal only match if those entries are also of the same kind
						// (bit or analog), because each kind fills a different variable.
						if(lastPlcReg != plcReg)
						{
							if(plcBit >= 0)
								regRes = PlcRegs.PlcGetReg(plcReg, ref iVal);
							else
								regRes = PlcRegs.PlcGetDouble(plcReg, ref dVal);
						}

						// The first failed read stops the whole loop, so axes after it keep their
						// previous joint values.
						if(regRes != 1)
						{
							errs = true;
							break;
						}

						lastPlcReg = plcReg;

						intVal.IntNumber = iVal;//Create intBits
						// Only entries with a positive node id are written to the model.
						if(this.plcAxisList[a].ID > 0)
						{
							float newVal = 0;
							if(plcBit >= 0)
							{
								//Logical
								newVal = this.plcAxisList[a].minVal;
								if(this.plcAxisList[a].Negated)
								{
									// With Negated set, a cleared bit gives maxVal and a set bit
									// gives minVal.
									if(intVal[plcBit] == false)
									{
										newVal = this.plcAxisList[a].maxVal;
									}
									else
									{
										newVal = this.plcAxisList[a].minVal;
									}
								}
								else
								{
									if(intVal[plcBit] == true)
									{
										newVal = this.plcAxisList[a].maxVal;
									}
									else
									{
										newVal = this.plcAxisList[a].minVal;
									}
								}
							}
							else //analog
							{
								newVal = (float)dVal;
							}
							
							if(this.plcAxisList[a].ModelIdx > -1)
							{
								rJointVals[this.plcAxisList[a].ModelIdx] = newVal;
								rCollVals[this.plcAxisList[a].ModelIdx] = newVal;
							}
						}
					}
				}/*for*/
			}//if(this.plcAxisList != null && this.plcAxisList.Count > 0)
			return (errs == false);
		}

		// ------------------------------------------------------------------------
		public class PlcAxisSim
		{
			public PlcAxisSim(int nodeId, short plcAddr, short plcbit, bool bnegated, float min, float max)
			{
				this.ID = nodeId;
				this.Negated = bnegated;
				this.minVal = min;
				this.maxVal = max;
				this.ModelIdx = -1;
				this.PlcAddr = plcAddr;
				this.PlcBit = plcbit;
			}
			//---
			public void SetPhysNr(int nr)//ID
			{
				this.ModelIdx = nr;
			}

			//Values
			public int ID;//AxIdx, can be -1

			public bool Negated;// Negative direction

			public float minVal;
			public float maxVal;

			public int PlcAddr;// Plc register cell
			public int PlcBit;//   if bit is specified lowLim, upLim are handled logical

			public int ModelIdx;
		}
		// ------------------------------------------------------------------------
		public class PlcPosTurr
		{
			public PlcPosTurr(int nodeId, int cell)
			{
				this.NodeId = nodeId;
				this.PlcCell = cell;
				this.Pos = 0.0f;
				this.ModelIdx = -1;
				this.DoubleOrInt = false;
			}
			public PlcPosTurr(int nodeId, int cell, bool doubleVal)
			{
				this.NodeId = nodeId;
				this.PlcCell = cell;
				this.Pos = 0.0f;
				this.ModelIdx = -1;
				this.DoubleOrInt = doubleVal;
			}
			//---
			public void SetPhysNr(int nr)//ID
			{
				this.ModelIdx = nr;
			}
			public void SetPos(int iPos)
			{
				this.Pos = iPos;
			}
			public void SetPos(long iPos)
			{
				this.Pos = iPos;
			}
			public void SetPos(uint iPos)
			{
				this.Pos = iPos;
			}
			public void SetPos(ulong iPos)
			{
				this.Pos = iPos;
			}
			public void SetPos(float iPos)
			{
				this.Pos = iPos;
			}
			public void SetPos(double iPos)
			{
				this.Pos = (float)iPos;
			}

			//Values
			public int PlcCell;//AxIdx, can be -1
			public int NodeId;

			public float Pos { get; private set; }
			public int ModelIdx;

			public bool DoubleOrInt;
		}

		public struct SpindleStateStruct
		{
			public bool NodesDir;//True-Clockwise(M3), False-CounterClockwise(M4)
			public int McodeLast;//Last spindle-start M-code
			public int MrangeMax;//Max range of M-code: 19, user defined
			public bool IsRotated;//SPD Start == Rotated
			public bool DisabledChanged;
			public float csPos;
		}

	}/*AxisHandling*/
	// ------------------------------------------------------------------------

	
}/*GarviNia.ModelHandling*/
// ------------------------------------------------------------------------
