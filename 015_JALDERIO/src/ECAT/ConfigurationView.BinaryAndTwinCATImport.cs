/*
 * Reads parameter and start-up data for the EtherCAT configuration view from two kinds of file,
 * and starts a parameter export. BinaryFileOpen parses a versioned binary parameter file into a
 * parameter list and two IDN lists, and returns an error text that is empty on success.
 * TwinCAT_StartUp_Import_V2 deserializes a mailbox XML file, schema-validated when the schema
 * loads, into paired header and data lists, turning hex payloads into bytes with
 * hexBinaryToByteArr and reporting each failure in a message box. The export button checks the
 * slave, asks for a file and hands the work to a background thread, guarded by the SoE mailbox
 * busy flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using static AlnoTo.Direct.EtherCAT.MailBox;
using TelmeDor;
using AlnoTo.Direct.EtherCAT;
using AlnoTo;
using MiriRel;
using CalraDor;
using System.Linq;

namespace JALDERIO.ECAT
{
	public partial class ConfigurationView : UserControl
	{
		/// <summary>
		/// Returns "" on success, otherwise an error text; the ref lists are replaced only on
		/// success.
		/// </summary>
		public static string BinaryFileOpen(string fileName, ref List<tSoEParam> _listParam, ref List<ushort> _listPreOp, ref List<ushort> _listSafeOp)
		{
			// length is only passed by reference to SetAttr; dataLength holds the length prefix of
			// long values.
			int length = 0;
			ushort dataLength = 0;
			// Results are gathered in locals and copied out only at the end, so after any error
			// the caller's lists are left as they were.
			List<ushort> preOpList = new List<ushort>();
			List<ushort> safeOpList = new List<ushort>();
			List<tSoEParam> paramList = new List<tSoEParam>();
			try
			{
				using (NCTFileStream input = new NCTFileStream(fileName, FileMode.Open, FileAccess.Read))
				{
					using (BinaryReader binaryReader = new BinaryReader(input))
					{
						uint fileVersion = 0u;
						float versionValue;
						// The header is a float. The loop counts fileVersion up from 0 until it
						// lies within 0.01 of that float, stopping at 100. A stored 2.0 gives 2; a
						// stored 2.5 matches no whole number and leaves 100, which the check below
						// rejects.
						for (versionValue = binaryReader.ReadSingle(); System.Math.Abs(fileVersion - versionValue) > 0.01 && fileVersion < 100; fileVersion++)
						{
						}
						if (fileVersion != 1 && fileVersion != 2 && fileVersion != 3)
						{
							return ZentaDex_Resource.SOE_ERR_WRONGIMPORTFILEVERSION;
						}
						// Records are read while more than four bytes remain, because the last
						// four hold the checksum compared after the loop.
						while (input.Length - input.Position > 4)
						{
							// Each record starts with a 16-bit flag word, then the 16-bit IDN and
							// a 32-bit attribute.
							ushort paramFlags = binaryReader.ReadUInt16();
							tSoEParam param = new tSoEParam(binaryReader.ReadUInt16());
							param.SetAttr(BitConverter.GetBytes(binaryReader.ReadUInt32()), 0, ref length);
							// Bit 0 of the flag word says a value follows. Without it, no value
							// bytes are read and the parameter's value is null.
							if ((paramFlags & 1) != 0)
							{
								// Bits 3 and 4 choose the list: the masked values 0, 8 and 24 add
								// the IDN to preOpList, 16 adds it to safeOpList.
								switch (paramFlags & 0x18)
								{
									case 0:
									case 24:
									case 8:
										preOpList.Add(param.GetIDNNum());
										break;
									case 16:
										safeOpList.Add(param.GetIDNNum());
										break;
								}
								byte[] array;
								// When DataLen is 4 or more, the value carries its own 16-bit
								// length n, and array gets n+4 bytes: the two length bytes, then
								// n+2 bytes from the file. With n = 6, array is 10 bytes long,
								// bytes 0–1 hold 6 and bytes 2–9 hold the next 8 file bytes.
								if ((int)param.Attr.DataLen >= 4)
								{
									dataLength = binaryReader.ReadUInt16();
									array = new byte[dataLength + 4];
									Array.Copy(BitConverter.GetBytes(dataLength), array, 2);
									Array.Copy(binaryReader.ReadBytes(dataLength + 2), 0, array, 2, dataLength + 2);
									// Each failing SetData ends the read with its own code (0x0003
									// to 0x0006), so the message shows which step failed.
									if (!param.SetData(array, 64))
									{
										return ZentaDex_Resource.SOE_ERR_ERRORCODE + "0x0003";
									}
								}
								else
								{
									// Shorter values have a fixed size taken from the attribute's
									// DataObjectLen.
									array = binaryReader.ReadBytes(param.Attr.DataObjectLen);
									if (!param.SetData(array, 64))
									{
										return ZentaDex_Resource.SOE_ERR_ERRORCODE + "0x0004";
									}
								}
							}
							else
							{
								param.Value = null;
							}
							// Versions 1 and 2 also store a name and a unit after each record,
							// each as a length byte followed by that many bytes; version 3 stores
							// neither.
							if (fileVersion < 3)
							{
								int nameLength = binaryReader.ReadByte();
								// The text gets a 4-byte header with its length at bytes 0 and 2:
								// a 5-byte name becomes 9 bytes, [5,0,5,0] and then the name.
								// SetData takes 2 for the name and 8 for the unit.
								byte[] nameData = new byte[nameLength + 4];
								nameData[0] = (byte)nameLength;
								nameData[1] = 0;
								nameData[2] = (byte)nameLength;
								nameData[3] = 0;
								Array.Copy(binaryReader.ReadBytes(nameLength), 0, nameData, 4, nameLength);
								if (!param.SetData(nameData, 2))
								{
									return ZentaDex_Resource.SOE_ERR_ERRORCODE + "0x0005";
								}
								int unitLength = binaryReader.ReadByte();
								byte[] unitData = new byte[unitLength + 4];
								unitData[0] = (byte)unitLength;
								unitData[1] = 0;
								unitData[2] = (byte)unitLength;
								unitData[3] = 0;
								Array.Copy(binaryReader.ReadBytes(unitLength), 0, unitData, 4, unitLength);
								if (!param.SetData(unitData, 8))
								{
									return ZentaDex_Resource.SOE_ERR_ERRORCODE + "0x0006";
								}
							}
							paramList.Add(param);
						}
						// The stream's CRCforRead is taken before the trailing four bytes are read
						// and compared with them. On a mismatch, everything read is dropped.
						uint crc = input.CRCforRead;
						if (binaryReader.ReadUInt32() != crc)
						{
							return ZentaDex_Resource.SOE_ERR_CRC;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception, such as a missing file or a read past the end, becomes an error
				// text; an empty exception message is replaced by a fixed one.
				return "Error: " + ((ex.Message == "") ? "exception during file reading!" : ex.Message);
			}
			// Reached only when every step succeeded.
			_listParam = paramList;
			_listPreOp = preOpList;
			_listSafeOp = safeOpList;
			return "";
		}

		private void velretorButton_Upload_Click(object sender, EventArgs e)
		{
		}

		private void velretorButton_Export_Click(object sender, EventArgs e)
		{
			// Nothing happens while the slave's list is not ready or checkCurrentProgresses
			// returns true.
			if (!actualSlave.IsListRdy() || checkCurrentProgresses())
			{
				return;
			}
			// With the legacy text format flag set, the user must confirm a Yes/No warning first;
			// No cancels the export.
			if ((SettingFlag & SettingFlags.exportLegacyTextFormat) == SettingFlags.exportLegacyTextFormat && VELRETORMessageBox.Show(null, "Régi fájl formátum: 1.9.X vezérlőszoftverhez!\n" + CommonText.TextContinue, CommonText.TextWarning + "!", VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.No)
			{
				return;
			}
			// A start folder is chosen only while none is set: the ECAT drive folder if it exists,
			// else the system path.
			if (velretorSaveFileDialog1.InitialDirectory == "")
			{
				if (Directory.Exists(Config.PathECATDrv))
				{
					velretorSaveFileDialog1.InitialDirectory = Config.PathECATDrv;
				}
				else
				{
					velretorSaveFileDialog1.InitialDirectory = Config.PathNameSystem;
				}
			}
			velretorSaveFileDialog1.Filter = CommonText.TextFilesFilterPar;
			if (velretorSaveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				exportFileName = velretorSaveFileDialog1.FileName;
				if (exportFileName != "")
				{
					// exportFileName and exportSlave are the fields the export thread works from.
					exportSlave = actSlRef;
					// The thread starts only if setBusyFlag on the slave's SoE mailbox succeeds; a
					// false result is reported as an export already in progress.
					if (exportSlave.mailSoE.setBusyFlag())
					{
						configProgressBar1.Maximum = 100;
						exportThread = new Thread(exportStateMachine);
						exportThread.Name = "exportStateMachineThread";
						exportThread.Start();
					}
					else
					{
						VELRETORMessageBox.Show(null, "Export is already in progress!", CommonText.TextWarning + "!", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Exclamation);
					}
				}
			}
		}

		/// <summary>
		/// Returns true only when at least one init command was read and none was rejected. Headers
		/// and data are appended in pairs, so index i of one list matches index i of the other.
		/// Both lists are replaced with new ones at the start, so after a failure the caller holds
		/// whatever entries were added before it.
		/// </summary>
		public static bool TwinCAT_StartUp_Import_V2(string filePathName, string xsdPathName, ref List<MBDataHeader> oImportedListHeaders, ref List<byte[]> oImportedListDatas, bool forceValidation)
		{
			oImportedListHeaders = new List<MBDataHeader>();
			oImportedListDatas = new List<byte[]>();
			StreamReader textReader = null;
			XmlReader xmlReader = null;
			try
			{
				// A null or empty path fails without a message.
				if (filePathName == null || filePathName == "")
				{
					return false;
				}
				// FileShare.Read lets other readers keep the file open meanwhile; the text is
				// decoded with Config.EncodingDefault.
				textReader = new StreamReader(new FileStream(filePathName, FileMode.Open, FileAccess.Read, FileShare.Read), Config.EncodingDefault);
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(EtherCATMailbox));
				// Each unknown attribute, element or node, and each unreferenced object, only
				// shows a message through the handlers below; deserialization goes on.
				xmlSerializer.UnknownAttribute += xSerRead_UnknownAttribute;
				xmlSerializer.UnknownElement += xSerRead_UnknownElement;
				xmlSerializer.UnknownNode += xSerRead_UnknownNode;
				xmlSerializer.UnreferencedObject += xSerRead_UnreferencedObject;
				XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
				// With CheckCharacters off, characters that are invalid in XML do not stop the
				// read.
				xmlReaderSettings.CheckCharacters = false;
				xmlReaderSettings.IgnoreWhitespace = true;
				xmlReaderSettings.IgnoreComments = true;
				XmlSchemaSet xmlSchemaSet = new XmlSchemaSet();
				// The schema is an embedded resource. If loading it throws, forceValidation
				// decides: true stops with an error, false asks whether to read without
				// validation.
				try
				{
					Assembly executingAssembly = Assembly.GetExecutingAssembly();
					xmlSchemaSet.Add(XmlSchema.Read(executingAssembly.GetManifestResourceStream("JALDERIO.XSD.TwinCAT2StartupXML.xsd"), null));
					// With the schema set and no validation handler, a validation error throws out
					// of Deserialize and reaches the outer catch.
					xmlReaderSettings.ValidationType = ValidationType.Schema;
					xmlReaderSettings.Schemas = xmlSchemaSet;
				}
				catch (Exception ex)
				{
					if (forceValidation)
					{
						VELRETORMessageBox.Show(null, ex.Message + "\nFile validation is needed, but the schema is not available!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0BB", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Hand);
						return false;
					}
					if (VELRETORMessageBox.Show(null, "File validation is needed, but the schema is not available!\n" + CommonText.TextContinue, CommonText.TextWarning + "!", VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Exclamation) == VELRETORDialogResult.No)
					{
						return false;
					}
				}
				xmlReader = XmlReader.Create(textReader, xmlReaderSettings);
				// Skips to the first EtherCATMailbox element so the deserializer starts there.
				xmlReader.ReadToFollowing("EtherCATMailbox");
				EtherCATMailbox etherCATMailbox = (EtherCATMailbox)xmlSerializer.Deserialize(xmlReader);
				if (etherCATMailbox.SoE != null && etherCATMailbox.SoE.InitCmds != null)
				{
					EtherCATMailboxSoEInitCmd[] initCmds = etherCATMailbox.SoE.InitCmds;
					foreach (EtherCATMailboxSoEInitCmd etherCATMailboxSoEInitCmd in initCmds)
					{
						// Only OpCode 3 is accepted; any other SoE command shows an error and
						// fails the whole import.
						if (etherCATMailboxSoEInitCmd.OpCode == 3)
						{
							byte[] array;
							// Transition "PS" in any case gives ExtraFlag 12, "SO" gives 22, and
							// any other text gives 30; the CoE, AoE and EoE sections map it the
							// same way.
							MBDataHeader item = new MBDataHeader
							{
								Index = etherCATMailboxSoEInitCmd.IDN,
								SubIndex = etherCATMailboxSoEInitCmd.DriveNo,
								Service = 0,
								OpCode = 3,
								Flag = 64,
								MailType = 5,
								ExtraFlag = ((etherCATMailboxSoEInitCmd.Transition.ToUpper() == "PS") ? ((byte)12) : ((etherCATMailboxSoEInitCmd.Transition.ToUpper() == "SO") ? ((byte)22) : ((byte)30)))
							};
							// Missing data, or data that hexBinaryToByteArr rejects, stops the
							// import with the 0xC0DC error.
							if (etherCATMailboxSoEInitCmd.Data != null && (array = hexBinaryToByteArr(etherCATMailboxSoEInitCmd.Data)) != null)
							{
								oImportedListHeaders.Add(item);
								oImportedListDatas.Add(array);
								continue;
							}
							VELRETORMessageBox.Show(null, "Invalid data at IDN: 0x" + etherCATMailboxSoEInitCmd.IDN.ToString("X4") + "!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0DC", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Hand);
							return false;
						}
						VELRETORMessageBox.Show(null, "Invalid OpCode: 0x" + etherCATMailboxSoEInitCmd.OpCode.ToString("X2") + "! IDN: 0x" + etherCATMailboxSoEInitCmd.IDN.ToString("X4") + " (" + etherCATMailboxSoEInitCmd.IDN + ")\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0BC", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Hand);
						return false;
					}
				}
				if (etherCATMailbox.CoE != null && etherCATMailbox.CoE.InitCmds != null)
				{
					EtherCATMailboxCoEInitCmd[] coeInitCmds = etherCATMailbox.CoE.InitCmds;
					foreach (EtherCATMailboxCoEInitCmd etherCATMailboxCoEInitCmd in coeInitCmds)
					{
						// Only Ccs 1 is accepted. Flag becomes 1 when CompleteAccessSpecified is
						// true and 0 otherwise.
						if (etherCATMailboxCoEInitCmd.Ccs == 1)
						{
							byte[] array;
							MBDataHeader item = new MBDataHeader
							{
								Index = etherCATMailboxCoEInitCmd.Index,
								SubIndex = etherCATMailboxCoEInitCmd.SubIndex,
								Service = 2,
								OpCode = 1,
								Flag = (byte)(etherCATMailboxCoEInitCmd.CompleteAccessSpecified ? 1 : 0),
								MailType = 3,
								ExtraFlag = ((etherCATMailboxCoEInitCmd.Transition.ToUpper() == "PS") ? ((byte)12) : ((etherCATMailboxCoEInitCmd.Transition.ToUpper() == "SO") ? ((byte)22) : ((byte)30)))
							};
							if (etherCATMailboxCoEInitCmd.Data != null && (array = hexBinaryToByteArr(etherCATMailboxCoEInitCmd.Data)) != null)
							{
								oImportedListHeaders.Add(item);
								oImportedListDatas.Add(array);
								continue;
							}
							VELRETORMessageBox.Show(null, "Invalid data at Index: 0x" + etherCATMailboxCoEInitCmd.Index.ToString("X4") + ":" + etherCATMailboxCoEInitCmd.SubIndex.ToString("X2") + "!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0DC", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Hand);
							return false;
						}
						VELRETORMessageBox.Show(null, "Invalid Ccs: " + etherCATMailboxCoEInitCmd.Ccs + "! Index: " + etherCATMailboxCoEInitCmd.Index.ToString("X4") + ":" + etherCATMailboxCoEInitCmd.SubIndex.ToString("X2") + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0BC", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Hand);
						return false;
					}
				}
				if (etherCATMailbox.AoE != null)
				{
					if (etherCATMailbox.AoE.InitCmds != null)
					{
						EtherCATMailboxAoEInitCmd[] aoeInitCmds = etherCATMailbox.AoE.InitCmds;
						foreach (EtherCATMailboxAoEInitCmd etherCATMailboxAoEInitCmd in aoeInitCmds)
						{
							byte[] array;
							// AoE and EoE headers carry no index; only MailType (1 for AoE, 2 for
							// EoE) and the transition tell them apart.
							MBDataHeader item = new MBDataHeader
							{
								Index = 0,
								SubIndex = 0,
								Service = 0,
								OpCode = 0,
								Flag = 0,
								MailType = 1,
								ExtraFlag = ((etherCATMailboxAoEInitCmd.Transition.ToUpper() == "PS") ? ((byte)12) : ((etherCATMailboxAoEInitCmd.Transition.ToUpper() == "SO") ? ((byte)22) : ((byte)30)))
							};
							if (etherCATMailboxAoEInitCmd.Data != null && (array = hexBinaryToByteArr(etherCATMailboxAoEInitCmd.Data)) != null)
							{
								oImportedListHeaders.Add(item);
								oImportedListDatas.Add(array);
								continue;
							}
							VELRETORMessageBox.Show(null, "Invalid AoE InitCmd data tag!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0DD", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Hand);
							return false;
						}
					}
					VELRETORMessageBox.Show(null, "AoE InitCmds are not supported!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0DE", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Hand);
				}
				if (etherCATMailbox.EoE != null)
				{
					if (etherCATMailbox.EoE.InitCmds != null)
					{
						EtherCATMailboxEoEInitCmd[] eoeInitCmds = etherCATMailbox.EoE.InitCmds;
						foreach (EtherCATMailboxEoEInitCmd etherCATMailboxEoEInitCmd in eoeInitCmds)
						{
							byte[] array;
							MBDataHeader item = new MBDataHeader
							{
								Index = 0,
								SubIndex = 0,
								Service = 0,
								OpCode = 0,
								Flag = 0,
								MailType = 2,
								ExtraFlag = ((etherCATMailboxEoEInitCmd.Transition.ToUpper() == "PS") ? ((byte)12) : ((etherCATMailboxEoEInitCmd.Transition.ToUpper() == "SO") ? ((byte)22) : ((byte)30)))
							};
							if (etherCATMailboxEoEInitCmd.Data != null && (array = hexBinaryToByteArr(etherCATMailboxEoEInitCmd.Data)) != null)
							{
								oImportedListHeaders.Add(item);
								oImportedListDatas.Add(array);
								continue;
							}
							VELRETORMessageBox.Show(null, "Invalid EoE InitCmd data tag!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0DF", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Hand);
							return false;
						}
					}
					VELRETORMessageBox.Show(null, "EoE InitCmds are not supported!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0E0", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Hand);
				}
				// A file with no accepted command in any section fails here.
				if (oImportedListHeaders.Count == 0)
				{
					VELRETORMessageBox.Show(null, "The file does not contain valid InitCmds!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Hand);
					return false;
				}
				return true;
			}
			catch (Exception readEx)
			{
				// The inner exception's message is added because XmlSerializer wraps read and
				// validation errors, and the detail is in the inner one.
				VELRETORMessageBox.Show(null, readEx.Message + "\n" + ((readEx.InnerException != null) ? readEx.InnerException.Message : ""), CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Hand);
				return false;
			}
			finally
			{
				// The readers are disposed in finally; the null checks cover returns and failures
				// before they were created.
				xmlReader?.Dispose();
				textReader?.Dispose();
			}
		}

		/// <summary>
		/// These handlers only show a message; the serializer skips the item and keeps reading.
		/// </summary>
		private static void xSerRead_UnreferencedObject(object sender, UnreferencedObjectEventArgs e)
		{
			VELRETORMessageBox.Show("Unreferenced Object!");
		}

		private static void xSerRead_UnknownNode(object sender, XmlNodeEventArgs e)
		{
			VELRETORMessageBox.Show("Unknown name: " + e.Name);
		}

		private static void xSerRead_UnknownElement(object sender, XmlElementEventArgs e)
		{
			VELRETORMessageBox.Show("Unknown element: " + e.Element.Name);
		}

		private static void xSerRead_UnknownAttribute(object sender, XmlAttributeEventArgs e)
		{
			VELRETORMessageBox.Show("Unknown attribute: " + e.Attr.Name);
		}

		/// <summary>
		/// Parses hex text into bytes: " 0A 1f " is trimmed and stripped of spaces to "0A1f",
		/// giving {0x0A, 0x1F}. An odd digit count such as "0A1" returns null, and an empty string
		/// returns an empty array.
		/// </summary>
		private static byte[] hexBinaryToByteArr(string s)
		{
			try
			{
				s = s.Trim();
				s = s.Replace(" ", "");
				if (s.Length % 2 != 0)
				{
					return null;
				}
				byte[] array = new byte[s.Length / 2];
				for (int i=0; i<s.Length/2; i++)
				{
					// Each pair of characters is one byte in base 16; a non-hex character makes
					// Convert.ToByte throw, and the catch turns that into null.
					array[i] = Convert.ToByte(s[2 * i].ToString() + s[2 * i + 1], 16);
				}
				return array;
			}
			catch
			{
				return null;
			}
		}
	}
}
