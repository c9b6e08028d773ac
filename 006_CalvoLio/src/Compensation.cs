/*
 * Keeps a fixed-size table of compensation values, sends each change to the runtime, and stores
 * the table in a binary .cmp file. Save writes only nonzero entries as index/value pairs, followed
 * by an Int32.MaxValue marker and the sum of the values. openfile reads that layout back, sends
 * each value on and checks the sum. Open reads from a copy in the config directory and falls back
 * to the .old file that Save leaves behind.
 */
using System;
using System.IO;
using TelmeDor;
using MiriRel;

namespace CalvoLio
{
	/// <summary>
	/// compensation
	/// </summary>
	public class Compensation
	{
		#region public

		public delegate void PBar(int val);
		public PBar _msBar;
		public event PBar MessagePBar
		{
			add { _msBar += new PBar(value); } // put before each function this methode name, which must fire this event
			remove { _msBar -= new PBar(value); }
		}

		#endregion


		#region private functions

		float[] comp = new float[Config.NumberOfCompenPoint];
		/// <summary>
		/// The indexer setter clears this flag, and Save writes nothing while it is true. Replacing
		/// the array through Values leaves it unchanged.
		/// </summary>
		private bool saved = true;
		private string name = "Compensation";

		#endregion

		#region plublic functions

		public Compensation()
		{
			for (int i = 0; i < Config.NumberOfCompenPoint; i++)
				comp[i] = 0f;
		}

		/// <summary>
		/// Save Compenstion in PartProgramm dir
		/// </summary>
		/// <param name="_path"></param>
		/// <returns></returns>
		public bool Save(string _path)
		{
			int prozBar = 0;
			try
			{
				if (!saved)
				{
					string filename = _path + name + ".cmp";
					string fileold = _path + name + ".old";

					//Save Old
					try
					{
						// The previous file is kept as .old so that Open has something to fall
						// back on. A missing file is expected on the first save.
						System.IO.File.Copy(filename, fileold, true);
					}
					catch (System.IO.FileNotFoundException) { /*es gibt noch nicht die Datei*/ }
					catch { CMessages.SetMsgFromCSharp(NCMessageType.Err, 9, 63, 0, 0, 0, 0, name); }

					float cRead = 0f;
					bool fileExist = new FileInfo(filename).Exists;
					using (BinaryWriter bwnew = new BinaryWriter(File.Open(filename, FileMode.Create)))
					{
						for (int i = 0; i < comp.Length; i++)
						{
							if (comp[i] != 0)
							{
								bwnew.Write(i);
								bwnew.Write(comp[i]);
								try
								{
									cRead += comp[i];
								}
								catch (System.OverflowException)
								{
									cRead = comp[i];
								}
							}
							int prozOld = prozBar;
							// This is the percent of entries written, and it is raised only when
							// it changes. With 1000 entries, i = 10 gives 1, and the last value
							// raised is 99.
							prozBar = (int)(((float)i / (float)comp.Length) * 100);
							if (prozOld != prozBar)
								if (_msBar != null) _msBar(prozBar);
						}
						// The marker cannot clash with a table index, and the sum written after it
						// lets openfile detect a damaged file.
						bwnew.Write(Int32.MaxValue);
						bwnew.Write(cRead);
					} // end using
					VELRETOREventClass.EventFileModifiedFire(filename, fileExist);
					saved = true;
				}
				return true;
			}
			catch
			{
				CMessages.SetMsgFromCSharp(NCMessageType.Err, 9, 64, 0, 0, 0, 0, name);
				return false;
			}
		}

		/// <summary>
		/// Open Compenstaion in PartProgramm dir
		/// </summary>
		/// <param name="_path"></param>
		/// <param name="currLoad"></param>
		/// <returns></returns>
		public int Open(string _path, int currLoad)
		{
			try
			{
				string filename = _path + name + ".cmp";
				string pathname = Config.PathNameMemConfig + name + ".cmp";
				System.IO.File.Copy(filename, pathname, true);
				currLoad = openfile(pathname, currLoad);
				saved = true;
				return currLoad;
			}
			catch (System.IO.FileNotFoundException)
			{
				// setze Compenstation auf null
				saved = false;
				// For a missing file, marking the table unsaved forces Save to create the file
				// from the current table.
				Save(_path);
				return currLoad;
			}
			catch
			{
				// On any other error, the load is retried from the .old file. If that also fails,
				// the table is reset to all zeros.
				try
				{
					// open old then
					currLoad = openfile(_path + name + ".old", currLoad);
					CMessages.SetMsgFromCSharp(NCMessageType.Err, 9, 65, 0, 0, 0, 0, name);
					return currLoad;
				}
				catch
				{
					comp = new float[Config.NumberOfCompenPoint];
					CMessages.SetMsgFromCSharp(NCMessageType.Err, 9, 66, 0, 0, 0, 0, name);
					return currLoad;
				}
			}
		}

		private int openfile(string _filename, int currLoad)
		{
			int index = 0;
			bool isSend = false;
			float cRead = 0f;
			// The table is rebuilt before reading, so entries that are absent from the file stay
			// zero.
			comp = new float[Config.NumberOfCompenPoint];
			using (BinaryReader brnew = new BinaryReader(File.OpenRead(_filename)))
			{
				while (brnew.BaseStream.Length > brnew.BaseStream.Position)
				{
					index = brnew.ReadInt32();
					// After the marker, the stored sum is compared with the sum of the values
					// read. A mismatch is reported, but the values stay loaded.
					if (index != Int32.MaxValue)
					{
						comp[index] = brnew.ReadSingle();
						try
						{
							cRead += comp[index];
						}
						catch (System.OverflowException)
						{
							cRead = comp[index];
						}
						if (SendCpp(index, comp[index]))
						{
							// Each index that is a multiple of 2000 and was sent successfully
							// reports progress and advances the load counter, which is returned to
							// the caller.
							if (index % 2000 == 0)
							{
								VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Param, currLoad, name);
								currLoad++;
							}
						}
						else
							if (!isSend)
						{
							// Only the first failed send in a file is reported.
							isSend = true;
							CMessages.SetMsgFromCSharp(NCMessageType.Err, 9, 67, 0, 0, 0, 0, name);
						}
					}
					else
						// this was write to protect from bad file an bad procces (it was endless)
						if (brnew.ReadSingle() != cRead)
						CMessages.SetMsgFromCSharp(NCMessageType.Err, 9, 68, 0, 0, 0, 0, name);
				}
			}// end using
			return currLoad;
		}

		public bool SendCpp(int index, float value)
		{
			try
			{
				if (Convert.ToBoolean(AlnoTo.Direct.Parameters.Compen.SetComp(index, value)))
					return true;
				return false;
			}
			catch
			{
				return false;
			}
		}

		public bool LoadAllFromRt()
		{
			// Fills the whole table from the runtime, and a negative return counts as failure. The
			// saved flag is not touched.
			if (AlnoTo.Direct.Parameters.Compen.GetComp(0, Config.NumberOfCompenPoint, ref comp) < 0)
				return false;
			else
				return true;
		}
		#endregion

		public int Length
		{
			get { return comp.Length; }
		}

		/// <summary>
		/// List of all Compenstaion Values
		/// </summary>
		public float[] Values
		{
			get { return comp; }
			set { comp = value; }
		}

		public float this[int index]
		{
			get { return comp[index]; }
			set
			{
				// Setting one value marks the table unsaved and sends it at once; a failed send is
				// ignored here.
				comp[index] = value;
				saved = false;
				SendCpp(index, value);
			}
		}
	}
}
