/*
 * Tracks measuring-probe nodes in a scene and ties them to NC modal M-codes and PLC register bits.
 * Setup runs in a fixed order: StartLookup opens a list, RegisterNode collects nodes named
 * TransMeas_…, and SaveMeasNodes parses those names and their child nodes into item records,
 * queuing collision entries from the current M-group state. Afterwards ReadPLCValue polls ready
 * bits and switches subtrees through ShowHide when they change. The M-code event records the
 * latest code so that MeasStateChangeCmd can turn it into a collision entry.
 */
using System;
using System.Collections.Generic;
using AlnoTo.Direct;
using GLVisualizerNET;
using AlnoTo.Direct.Actions;
using AlnoTo.Direct.Channel;
using AlnoTo.Direct.Channel.Positions;
using AlnoTo.Direct.Misc;
using AlnoTo.Direct.PLC;
using TelmeDor;
using GarviNia.ModelOperations;

namespace GarviNia.ModelHandling.ModelItems
{
	public class ToolMeasProbe
	{
		private class MeasItemData
		{
			public short Mchannel;
			public short Mgroup;
			public int Mcode;
			public int ID;
			public int IDstorage;
			public int IDprobe;
			public short ReadyAddr;
			public short ReadyBit;
			public bool InvBit;

			public MeasItemData(int nodeId, int ch, int group, int val)
			{
				ID = nodeId;
				Mchannel = (short)ch;
				Mgroup = (short)group;
				Mcode = val;
				IDprobe = -1;
				IDstorage = -1;
				ReadyAddr = -1;
				ReadyBit = -1;
			}
			public MeasItemData(int nodeId, int ch, int group, int val, int probeId, int storage, short sAddr, short sBit)
			{
				ID = nodeId;
				Mchannel = (short)ch;
				Mgroup = (short)group;
				Mcode = val;
				IDstorage = storage;
				IDprobe = probeId;
				ReadyAddr = sAddr;
				ReadyBit = sBit;
			}
		}

		private SceneHandler vHandler;
		private SceneLoaderNET vLoader;
		private ShowHide _showHide;

		private int MeasChangeEventMGroup { get; set; } = -1;
		private int MeasChangeEventMCode { get; set; } = -1;
		private int MeasChangeEventChannel { get; set; } = -1;
		/// <summary>
		/// As a byte this wraps from 255 to 0, so only a change in value is meaningful.
		/// </summary>
		public byte MeasChangeEventCnt { get; private set; } = 0;
		private List<MeasItemData> _listNodeMeas = null;
		private List<int> luMeasIDs =null;

		public struct MeasCollisionItemData
		{
			public int ID;
			public int Ch;
			public bool SetCollision;

			public MeasCollisionItemData(int nodeId, int ch, bool setVal)
			{
				ID = nodeId;
				Ch = ch;
				SetCollision = setVal;
			}
		}

		/// <summary>
		/// Filled by MeasStateChangeCmd and read as a copy through GetMeasCollSafety. It keeps
		/// growing until ResetMeasCollSafety clears it.
		/// </summary>
		private List<MeasCollisionItemData> _listMeasCollSafety = new List<MeasCollisionItemData>();
		private bool[] _lastVisStateValue = null, _actVisStateValue = null;
		private bool _bFirstMeasCall = true;
		private bool _bNoMeasItem = false;

		public void Init(ModellingData iModelData, ShowHide iShowHide)
		{
			vHandler = iModelData.ScHandler;
			vLoader = iModelData.ScLoader;
			_showHide = iShowHide;
		}

		public List<MeasCollisionItemData> GetMeasCollSafety()
		{
			if (_listMeasCollSafety != null)
			{
				List<MeasCollisionItemData> vals = new List<MeasCollisionItemData>();
				for (int i = 0; i < _listMeasCollSafety.Count; i++) vals.Add(_listMeasCollSafety[i]);
				return vals;
			}
			return null;
		}

		public void ResetMeasCollSafety()
		{
			if (_listMeasCollSafety != null) _listMeasCollSafety.Clear();
			else _listMeasCollSafety = new List<MeasCollisionItemData>();
		}

		public void StartLookup()
		{
			luMeasIDs = new List<int>();
		}

		/// <summary>
		/// The match ignores case. StartLookup must run first so that the list exists.
		/// </summary>
		public bool RegisterNode(int iNodeID, string iNodeName, TrNodeTypeNet iNodeType)
		{
			if (iNodeName.ToLower().StartsWith("TransMeas_".ToLower())) luMeasIDs.Add(iNodeID);
			else return false;
			return true;
		}

		public void SaveMeasNodes()
		{
			if (luMeasIDs == null) return;

			string name = "";
			_bNoMeasItem = true;
			for (int i = 0; i < luMeasIDs.Count; i++)
			{
				name = vHandler.GetNodeName(luMeasIDs[i]);
				// Example traced through the parsing: TransMeas_CH1_M5_3 gives channel 0, group 4
				// and code 3. An optional fifth part, Vis, keeps the parent node as the storage
				// ID. Names with fewer than four parts are skipped.
				string[] s = name.Split('_');
				if (s.Length > 3)
				{
					int ch = Convert.ToInt32(s[1].Replace("CH", "")) - 1;
					int mg = Convert.ToInt32(s[2].Replace('M'.ToString(), "")) - 1;
					int mc = Convert.ToInt32(s[3]);
					bool toggleVis = false;
					if (s.Length > 4)
					{
						if (s[4] == "Vis")
						{
							toggleVis = true;
						}
					}

					List<int> subIds = new List<int>();
					int ptStorage = -1;
					int probeId = -1;
					int parentNodeID = vHandler.GetParentNodeID(luMeasIDs[i]);
					// Without Vis the storage ID is 0, and MeasStateVisibleChangeCmd acts only on
					// storage IDs above 0, so such items never switch their subtree.
					if (!toggleVis) parentNodeID = 0;

					int[] childrenIDs = vHandler.GetChildrenNodeIDs(luMeasIDs[i]);
					for (int cIdx = 0; cIdx < childrenIDs.Length; cIdx++)
					{
						subIds.Add(childrenIDs[cIdx]);
						SpecialOps.GetAllChildrenIDs(vHandler, childrenIDs[cIdx], ref subIds);
					}

					TrNodeTypeNet subType;
					string subId_Name = "";
					short scfgAddr = -1, scfgBit = -1;
					bool bInvBit = false;
					for (int j = 0; j < subIds.Count; j++)
					{
						subType = vHandler.GetTrNodeType(subIds[j]);

						if (subType == TrNodeTypeNet.NODE_POINT)
						{
							subId_Name = vHandler.GetNodeName(subIds[j]);
							string[] subNameArr = subId_Name.Split('_');
							if (subNameArr.Length > 0 && (subNameArr[0] == "ToolMeasProbe" || subNameArr[0] == "MeasProbe"))
							{
								bInvBit = false;
								int probeIdx = -1;
								if (subNameArr.Length > 1 && subNameArr[1].Length > 1 && subNameArr[1][0] == 'P') probeIdx =
									Convert.ToInt32(subNameArr[1].Remove(0, 1)) - 1;

								probeId = subIds[j];
								// A second part such as P3 gives probe index 2. A third part such
								// as 12.5 gives address 12 and bit 5, and a leading N, as in
								// N12.5, inverts the bit. A parse error resets the address to -1
								// so the fallback below can apply.
								if (subNameArr.Length > 2 && subNameArr[2].Length > 1)
								{
									int pointPos = subNameArr[2].IndexOf('.');
									if (pointPos > -1)
									{
										try
										{
											if (subNameArr[2][0] == 'N')
											{
												bInvBit = true;
												subNameArr[2] = subNameArr[2].Substring(1);
												pointPos = subNameArr[2].IndexOf('.');
											}
											scfgAddr = Convert.ToInt16(subNameArr[2].Remove(pointPos));
											scfgBit = Convert.ToInt16(subNameArr[2].Remove(0, pointPos + 1));
											_bNoMeasItem = false;
										}
										catch { scfgAddr = -1; }
									}
								}
								// Without an address, probes P1 to P8 map to register 300 with bit
								// 1 + 4·index: P1 gives bit 1, P3 gives 9 and P8 gives 29.
								if (scfgAddr == -1 && probeIdx >= 0 && probeIdx < 8)
								{
									int subAdr = 1 + probeIdx * 4;
									if (subAdr < 32)
									{
										scfgAddr = 300;
										scfgBit = (short)subAdr;
										_bNoMeasItem = false;
									}
								}
							}
						}
						else if (subType == TrNodeTypeNet.NODE_STOCK)
						{
							if (ptStorage < 0) ptStorage = subIds[j];
						}
					}
					if (_listNodeMeas == null) _listNodeMeas = new List<MeasItemData>();
					// When there is no probe point, a positive stock node ID is used as the probe
					// ID.
					if (probeId < 0 && ptStorage > 0) probeId = ptStorage;
					_listNodeMeas.Add(new MeasItemData(luMeasIDs[i], ch, mg, mc, probeId, parentNodeID, scfgAddr, scfgBit) { InvBit = bInvBit });
				}
			}
			if (_listNodeMeas != null)
			{
				// Each call records the first item that matches the channel and group, using that
				// group's current modal M-code, so a state exists before any M-code event arrives.
				foreach (MeasItemData nodeMeas in _listNodeMeas)
					MeasStateChangeCmd(nodeMeas.Mchannel, nodeMeas.Mgroup, AlnoTo.Channel.ModalInfo.Mgroup[nodeMeas.Mchannel, nodeMeas.Mgroup]);
			}

			luMeasIDs = null;
		}

		public bool ReadPLCValue(ref bool rError)
		{
			bool ret = false;
			rError = false;

			// Stays true only if no probe point produced an address, in which case polling is
			// skipped.
			if (_bNoMeasItem) return ret;

			if (_listNodeMeas != null && _listNodeMeas.Count > 0)
			{
				if (_lastVisStateValue == null)
				{
					_lastVisStateValue = new bool[_listNodeMeas.Count];
					_actVisStateValue = new bool[_listNodeMeas.Count];
				}

				Int32 regVal = 0;
				int rStatus = 0;
				CMath.IntBits bits;
				short addr = 0, bit = 0;
				short lastAddr = -1;

				for (int i = 0; i < _listNodeMeas.Count; i++)
				{
					addr = _listNodeMeas[i].ReadyAddr;
					bit = _listNodeMeas[i].ReadyBit;
					// Bits above 31 become -2, which counts as an error when this item's address
					// differs from the previous item's.
					if (bit > 31) bit = -2;
					if (addr > 0 && addr < 9999)
					{
						// Items on the same address as the previous item reuse its register value
						// instead of reading again.
						if (lastAddr != addr)
						{
							if (bit >= 0) rStatus = Registers.PlcGetReg(addr, ref regVal);
							else
							{
								rError = true;
								break;
							}
						}
						// A status other than 1 stops the loop with rError set. The comparison
						// below still runs on the values gathered so far.
						if (rStatus != 1)
						{
							rError = true;
							break;
						}
						lastAddr = addr;
						if (AlnoTo.Common.State.NcReady)
						{
							bits.IntNumber = regVal;
							// InvBit flips the reading: with it set, a bit value of 1 gives false.
							if (bit >= 0) _actVisStateValue[i] = bits[bit] != _listNodeMeas[i].InvBit;
						}
					}
				}
				for (int i = 0; i < _actVisStateValue.Length; i++)
				{
					// The arrays start false, so without the first-call clause an initial false
					// state would never be applied.
					if (_lastVisStateValue[i] != _actVisStateValue[i] || (_bFirstMeasCall && !_actVisStateValue[i]))
					{
						_lastVisStateValue[i] = _actVisStateValue[i];
						// The call sits left of || so it runs for every changed item, even once
						// ret is already true.
						ret = MeasStateVisibleChangeCmd(i, _actVisStateValue[i]) || ret;
					}
				}

				_bFirstMeasCall = false;
			}

			return ret;
		}

		public bool MeasStateChangeCmd()
		{
			return MeasStateChangeCmd(MeasChangeEventChannel, MeasChangeEventMGroup, MeasChangeEventMCode);
		}

		private bool MeasStateVisibleChangeCmd(int index, bool bSetValue)
		{
			bool ret = false;
			try
			{
				if (_listNodeMeas != null && index > -1 && index < _listNodeMeas.Count)
				{
					if (_listNodeMeas[index].IDstorage > 0)
					{
						ret = _showHide.EnableItems(_listNodeMeas[index].ID, bSetValue);
					}
				}

			}
			catch (Exception errm)
			{
				string s = errm.Message;
			}
			return ret;
		}
		private bool MeasStateChangeCmd(int chIndex, int iMGroup, int iMCode)
		{
			bool ret = false;
			if (_listNodeMeas != null)
			{
				for (int i = 0; i < _listNodeMeas.Count; i++)
				{
					MeasItemData nodeMeas = _listNodeMeas[i];
					if (nodeMeas.Mchannel == chIndex && nodeMeas.Mgroup == iMGroup)
					{
						// Pushing i past Count ends the loop after the first match, so each call
						// queues at most one entry.
						i = _listNodeMeas.Count + 1;
						// For example, item code 3 with event code 3 sets the collision, while
						// event code 4 clears it.
						bool bSetCollision = nodeMeas.Mcode == iMCode;
						_listMeasCollSafety.Add(new MeasCollisionItemData(nodeMeas.IDprobe, nodeMeas.Mchannel, bSetCollision));
						ret = true;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Records only events for a registered channel and group. MeasStateChangeCmd() must be
		/// called later to queue the entry, and the counter lets a poller notice that a new event
		/// arrived.
		/// </summary>
		public void ModalInfo_EventMCode(int chIndex, int Group, int Value, EventArgs e)
		{
			if (_listNodeMeas != null)
			{
				foreach (MeasItemData nodeMeas in _listNodeMeas)
				{
					if (nodeMeas.Mchannel == chIndex && nodeMeas.Mgroup == Group)
					{
						MeasChangeEventChannel = chIndex;
						MeasChangeEventMGroup = Group;
						MeasChangeEventMCode = Value;
						MeasChangeEventCnt++;
						break;
					}
				}
			}
		}
	}
}
