/*
 * Reads device description XML files one by one from the xmlFI file list and attaches each
 * matching device description to the slaves the caller passed in. One method drives an explicit
 * state machine over a forward-only XmlReader. Each xmlReaderStates value handles one element
 * level, stores what it reads in the class's xml-prefixed fields, and hands over to a child,
 * sibling or parent state, so those fields act as scratch state that Init states reset and List
 * states turn into objects. When a Device element ends, its vendor id, product code and revision
 * are matched against the slaves still waiting, and every match gets the collected data in the
 * Device_SlaveXmlConnect state: PDO and sync manager layout, mailbox init commands,
 * distributed-clock, slot, EEPROM and image settings. Reading stops early once no slave is left
 * waiting; a false result means processing was stopped, while readErrors reports files that failed
 * partway.
 */
using AlnoTo;
using CalraDor;
using static AlnoTo.Direct.EtherCAT.MailBox;
using TelmeDor;
using MiriRel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

#pragma warning disable CA1303 // Ne pas transmettre d'arguments de littéraux localisables
#pragma warning disable CA1307 // Spécifiez StringComparison
#pragma warning disable CA1305 // Spécifier IFormatProvider
#pragma warning disable CA1304
#pragma warning disable CA1310

namespace JALDERIO
{
	public partial class EcatXMLReader
	{
		// XML Reading...
		/*
		 * xmlRead
		 * 
		 * Reading XML files in XML_DIR folder.
		 * 
		 */
		public bool xmlRead(List<Vendor> vendors, List<Slave> slvList, ref bool readErrors, TouchForm _callForm)
		{
			// foundedSlaves counts the slaves that received an XML description during this call;
			// Device_Complete increments it once for each slave it removes from the waiting list,
			// so several slaves with the same identity each count.
			foundedSlaves = 0;
			// readErrors is raised only by the two catch blocks around file reading. A read that
			// stops because the user answered No leaves it false and reports through the false
			// return value instead, so callers must check both.
			readErrors = false;
			// Stays false unless schema validation is considered below; when XmlChanged reports a
			// change it forces slaves that are already XML-connected to have their FMMU, sync
			// manager and PDO layout rebuilt in the connect state.
			bool xmlFilesChanged = false;
			// Kept in a field so message-box delegates and helper methods can reach the form. With
			// a null or disposed form every dialog is skipped, and each Yes/No question then
			// behaves as if the answer were Yes, because the code returns false only on an
			// explicit No.
			callForm = _callForm;

			// Both result lists start as null and are created only when the first new vendor or
			// the first module is stored, so after this call they are null when nothing new was
			// found.
			xmlVendorList = null;
			xmlModuleList = null;
			// sList holds the slaves still waiting for a description. Matched slaves are removed
			// in Device_Complete, and the moment it becomes empty is what lets the reader stop
			// before the last file.
			List<Slave> sList = new List<Slave>();
			foreach (var slave in slvList)
			{
				// Null and deleted slaves are dropped here and take no part in matching or
				// counting.
				if (slave != null && !slave.Deleted)
				{
					// Slaves with this vendor id, product code and a revision below 48 are not
					// matched against XML at all: EsisSetData fills them directly and they are
					// flagged connected. Example: revNum 47 takes this path, while revNum 48 goes
					// into sList like any other slave.
					if (slave.vendId == 1326 && slave.prodCode == 256 && slave.revNum < 48)
					{
						EsisSetData(slave);
						slave.xmlConnected = true;
					}
					else
						sList.Add(slave);
				}
			}

			// numberOfSlaves keeps the count of slaves that need XML; with zero of them no file is
			// opened and the method ends with true at the bottom.
			int sCount = numberOfSlaves = sList.Count;
			if (sCount > 0)
			{
				XmlReader Reader;
				// sx is only a placeholder until Device_Complete assigns the matched slave; every
				// assignment in the connect state goes to whatever sx refers to at that moment.
				Slave sx = new Slave(String.Empty, 0, 0, 0, 0, 0, 0);
				// Product code and revision are locals that live across devices and files.
				// Device_Type overwrites them only when the attributes are present, and
				// Device_Check, Device_Profile_Init and Device_Complete compare them with the
				// waiting slaves.
				uint xmlProductCode = 0;
				uint xmlRevisionNum = 0;
				// dRead turns false only in the AllSlaveFound state; it stops the loop over files
				// after the current file has been closed.
				bool dRead = true;
				// allSlaveFound becomes true in Device_Complete when the last waiting slave has
				// been matched. From then on Device elements are skipped unread, and the end of
				// EtherCATInfo leads to AllSlaveFound instead of opening the next file.
				bool allSlaveFound = false;
				bool fileClosed = false;
				// Index into xmlFI. It advances after each file whether that file parsed fully,
				// was closed early by a state, or failed inside the parser; only an exception
				// outside the parser ends the loop without advancing.
				actFileNumber = 0;
				int ii = 0;
				// Read File loop.
				StreamReader objXMLFile;
				// One settings object is built here and reused for every file in this call, so the
				// schema choice made below applies to all of them.
				XmlReaderSettings obj_Settings = new XmlReaderSettings();
				if (XmlValidation != ValidationMode.NeverValidate)
				{
					XmlSchemaSet xmlSet = new XmlSchemaSet();

					// Validation is forced when XmlChanged reports a change in the file set, or
					// when any waiting slave is not yet configured (conf false). Only if neither
					// holds does the mode decide, and then only AlwaysValidate turns it on.
					// Example: unchanged files, every waiting slave configured and a mode other
					// than AlwaysValidate gives no validation.
					if (!(xmlFilesChanged = XmlChanged(xmlFI)) && sList.Find(delegate (Slave sl) { return !sl.conf; }) == null)
						xmlValidationFlag = XmlValidation == ValidationMode.AlwaysValidate;
					else
						xmlValidationFlag = true;

					if (xmlValidationFlag)
					{
						try
						{
							// The five schemas come either from resources embedded in this
							// assembly or from files in Config.PathECATXml, selected by
							// EtherCat.validationExternalXsd. GetManifestResourceStream returns
							// null for a name that does not match a resource exactly, and reading
							// that null stream throws into the catch below.
							if (EtherCat.validationExternalXsd)
							{
								xmlAssembly = Assembly.GetExecutingAssembly();

								xmlSet.Add(XmlSchema.Read(xmlAssembly.GetManifestResourceStream("JALDERIO.XSD.EtherCATInfo.xsd"), null));
								xmlSet.Add(XmlSchema.Read(xmlAssembly.GetManifestResourceStream("JALDERIO.XSD.EtherCATBase.xsd"), null));
								xmlSet.Add(XmlSchema.Read(xmlAssembly.GetManifestResourceStream("JALDERIO.XSD.EtherCATDiag.xsd"), null));
								xmlSet.Add(XmlSchema.Read(xmlAssembly.GetManifestResourceStream("JALDERIO.XSD.EtherCATDict.xsd"), null));
								xmlSet.Add(XmlSchema.Read(xmlAssembly.GetManifestResourceStream("JALDERIO.XSD.EtherCATModule.xsd"), null));
							}
							else
							{
								// External schemas are loaded from the configured XML folder; a
								// missing or unreadable file throws into the catch below, like a
								// missing embedded resource.
								xmlSet.Add(String.Empty, Config.PathECATXml + "EtherCATInfo.xsd");
								xmlSet.Add(String.Empty, Config.PathECATXml + "EtherCATBase.xsd");
								xmlSet.Add(String.Empty, Config.PathECATXml + "EtherCATDiag.xsd");
								xmlSet.Add(String.Empty, Config.PathECATXml + "EtherCATDict.xsd");
								xmlSet.Add(String.Empty, Config.PathECATXml + "EtherCATModule.xsd");
							}

							// Validation is switched on only after every schema has loaded. If any
							// Add throws first, obj_Settings keeps its default validation type, so
							// after a Yes answer below the files are read without validation.
							obj_Settings.ValidationType = ValidationType.Schema;
							obj_Settings.Schemas = xmlSet;
						}
						catch (Exception ex)
						{
							// Deleting xml.info is best effort; an error from the delete itself is
							// swallowed so it cannot hide the original schema problem.
							try
							{
								if (File.Exists(Config.PathECATXml + "xml.info"))
									File.Delete(Config.PathECATXml + "xml.info");
							}
							catch { }
							// The exception text is shown first, then a Yes/No question. No ends
							// the whole read with false; Yes, or a missing form, continues without
							// schema validation.
							if (callForm != null && !callForm.DisposedForm)
								callForm.Invoke(new MBoxDelegateResult(MessageBoxWarningOk), ex.Message);

							// The cast to VELRETORDialogResult reads the answer returned through
							// callForm.Invoke; only this answer decides whether the call returns
							// false here.
							if (callForm != null && !callForm.DisposedForm && (VELRETORDialogResult)callForm.Invoke(new MBoxDelegateResult(MessageBoxWarningYesNo), ZentaDex_Resource.XML_NOT_FOUND_XSDSCHEMA + " " + CommonText.TextContinue) == VELRETORDialogResult.No)
								return false;
						}
					}
				}

				// These settings apply to every file. CheckCharacters off lets characters outside
				// the XML character ranges through, whitespace nodes are dropped so MoveToContent
				// and NodeType tests land directly on elements, and comments are kept so the root
				// state can pick up a version comment.
				obj_Settings.CheckCharacters = false;
				obj_Settings.IgnoreWhitespace = true;
				obj_Settings.IgnoreComments = false;

				// Outer loop over the files; it ends after the last file or as soon as the
				// AllSlaveFound state clears dRead.
				while (dRead && actFileNumber < xmlFI.Length)
				{
					FileInfo _xmlFI = xmlFI[actFileNumber];
					try
					{
						// The StreamReader uses Config.EncodingDefault and is also stored in
						// objXMLFile so the close states inside the parser can reach it; the using
						// block disposes it again when the file's processing ends.
						using (StreamReader objXMLReader = objXMLFile = new StreamReader(xmlFI[actFileNumber].FullName, Config.EncodingDefault))
						{

							// A fresh XmlReader is created for each file over that stream, with
							// the shared settings prepared above.
							Reader = XmlReader.Create(objXMLReader, obj_Settings);
							// File name and directory are kept for messages and error codes and
							// are later stored on every slave matched from this file.
							xmlFileName = _xmlFI.Name;
							xmlFilePath = _xmlFI.Directory.FullName;
							// The version comment belongs to one file and is cleared here, so one
							// file's comment never carries over to the next.
							xmlFileVersionComment = null;

							// Reset VAR-s:
							fileClosed = false;
							// Each file starts in the root state, and fileClosed is reset so the
							// inner loop runs until a close state sets it again.
							xmlReaderState = xmlReaderStates.EtherCATInfo_Root;

							try
							{
								// Inner loop: each pass runs exactly one state. Some states
								// consume input and others only switch state, so every state that
								// does not read must hand over to one that does, or the loop would
								// spin; the loop also ends if the reader closes on its own.
								while (!fileClosed && Reader.ReadState != ReadState.Closed)
								{
									switch (xmlReaderState)
									{
										// The one and only ROOT element
										case xmlReaderStates.EtherCATInfo_Root:
											try
											{
												// The first element decides the file's fate:
												// EtherCATInfo continues, while any other root
												// element closes the file without an error message.
												if (Reader.NodeType == XmlNodeType.Element)
												{
													switch (Reader.Name)
													{
														case "EtherCATInfo":
															xmlReaderState = xmlReaderStates.EtherCATInfo_Init;
															break;
														default:
															xmlReaderState = xmlReaderStates.CloseThisFile;
															break;
													}
												}
												else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "EtherCATInfo")
													xmlReaderState = xmlReaderStates.EtherCATInfo_Completed;
												else
												{
													// Before the first element the reader sits on the
													// initial or declaration node, so one Read steps
													// forward. For files whose name starts with VELRETOR
													// the next node is also read and, if it is a
													// comment, its trimmed text becomes the version
													// comment. MoveToContent then skips ahead to the
													// root element.
													Reader.Read();
													if (xmlFileName.StartsWith("VELRETOR"))
													{
														Reader.Read();
														if (Reader.NodeType == XmlNodeType.Comment)
															xmlFileVersionComment = Reader.Value?.Trim();
													}
													Reader.MoveToContent();
												}
											}
											catch (Exception ex)
											{
												// Errors at root level are posted to the message
												// list with code 0xC0D9 and the file name, and the
												// file is closed; the remaining files are still
												// read.
												CMessages.SetMsgFromCSharp(0, (byte)MainWindowWatNr.ecat, 166, 0, 0, 0, 0, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0D9, " + ex.Message + " (" + xmlFileName + ")");
												xmlReaderState = xmlReaderStates.CloseThisFile;
											}
											break;
										case xmlReaderStates.EtherCATInfo_Completed:
											// Reached at the end of EtherCATInfo. The whole read
											// stops if no slave is still waiting, otherwise only
											// this file is closed and the next one is opened.
											if (allSlaveFound)
												xmlReaderState = xmlReaderStates.AllSlaveFound;
											else
												xmlReaderState = xmlReaderStates.CloseThisFile;
											break;

										case xmlReaderStates.EtherCATInfo_Init:
											// Init states share one pattern. After resetting their
											// fields they step over an empty element (written as a
											// self-closing tag) and return to the parent state, do
											// the same when a start tag is directly followed by
											// its end tag, and otherwise leave the reader on the
											// first child for the matching Children state. An
											// empty root ends the file.
											xmlVarToDefault_EtherCATInfo();
											int aCount = Reader.AttributeCount;
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.CloseThisFile;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.CloseThisFile;
												else
													xmlReaderState = xmlReaderStates.EtherCATInfo_Children;
											}
											break;

										case xmlReaderStates.EtherCATInfo_Children:
											// Children states also share one pattern. Known child
											// elements switch to their own state without consuming
											// anything, unknown ones are logged by
											// LogUnknownXmlNodeName and skipped whole, the
											// parent's end tag returns to the parent state, and
											// any other node is stepped over with Read plus
											// MoveToContent.
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "InfoReference":
														xmlReaderState = xmlReaderStates.InfoReference_Init;
														break;
													case "Vendor":
														xmlReaderState = xmlReaderStates.Vendor_Init;
														break;
													case "Descriptions":
														xmlReaderState = xmlReaderStates.Descriptions_Init;
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "EtherCATInfo")
											{
												xmlReaderState = xmlReaderStates.EtherCATInfo_Completed;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.InfoReference_Init:
											// Each InfoReference text is appended to one list,
											// which every matched slave receives as xmlModulFiles.
											// ReadElementContentAsString moves past the end tag,
											// so the Children state starts on the next sibling.
											if (xmlInfoReferenceList == null)
												xmlInfoReferenceList = new List<string>();

											xmlInfoReferenceList.Add(Reader.ReadElementContentAsString());
											xmlReaderState = xmlReaderStates.EtherCATInfo_Children;
											break;


										case xmlReaderStates.Vendor_Init:
											// Only FileVersion is taken from Vendor's attributes.
											// MoveToElement returns from the attribute to the
											// element, so the empty-element test and the Read
											// below act on Vendor itself.
											xmlVarToDefault_Vendor();
											if (Reader.AttributeCount > 0)
											{
												if (Reader.MoveToAttribute("FileVersion"))
													xmlFileVersion = Reader.Value;

												Reader.MoveToElement();
											}

											// MoveToContent leaves the reader on Vendor; it would
											// also return from an attribute node to the element
											// that owns it, which later Init states rely on after
											// reading attributes.
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												// An empty Vendor posts code 0xC169 and closes the
												// file, because devices cannot be matched without a
												// vendor id.
												CMessages.SetMsgFromCSharp(0, (byte)MainWindowWatNr.ecat, 166, 0, 0, 0, 0, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC169 (No xml vendor: " + xmlFileName + ")");
												xmlReaderState = xmlReaderStates.CloseThisFile;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
												{
													// not found the vendor data: no sense to continue
													CMessages.SetMsgFromCSharp(0, (byte)MainWindowWatNr.ecat, 166, 0, 0, 0, 0, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC169 (No xml vendor: " + xmlFileName + ")");
													// A Vendor with no child elements is treated like an
													// empty one: same code 0xC169, file closed.
													xmlReaderState = xmlReaderStates.CloseThisFile;
												}
												else
													xmlReaderState = xmlReaderStates.Vendor_Children;
											}
											break;

										case xmlReaderStates.Vendor_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Id":
														// The id text is converted by HexDecValueToUint; the
														// result is compared with slave vendIds in
														// Vendor_Check, Device_Check and Device_Complete.
														xmlVendorId = HexDecValueToUint(Reader.ReadElementContentAsString());
														break;
													case "Name":
														xmlReaderState = xmlReaderStates.Vendor_Name;
														break;
													case "ImageData16x14":
														// The vendor image text is kept as written. convBmap
														// turns it into a bitmap when the vendor is stored,
														// and it is also the last image fallback for devices
														// without their own image.
														xmlVendorImage = Reader.ReadElementContentAsString();
														break;

													// OBSOLETE-s:
													case "Comment":
													// These vendor children are consumed with Skip and
													// produce no log entry, unlike unknown elements.
													case "URL":
													case "DescriptionURL":
													case "Image16x14":
													case "ImageFile16x14":
													case "VendorSpecific":
														Reader.Skip();
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "Vendor")
												xmlReaderState = xmlReaderStates.Vendor_List;
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Vendor_Name:
											// Name states are entered on the Name start tag;
											// xmlRead_NameType reads the element into the given
											// name object, and control goes back to the parent's
											// Children state.
											xmlVarToDefault_NameType();
											xmlRead_NameType(Reader, ref xmlVendorNameType);
											xmlReaderState = xmlReaderStates.Vendor_Children;
											break;

										case xmlReaderStates.Vendor_List:
											{
												// A vendor is registered only once per id: if
												// vendors already holds the id nothing is added, so
												// a name or image from an earlier file or earlier
												// call wins. A new vendor goes both into the
												// caller's list and into xmlVendorList.
												if (vendors.Find(delegate (Vendor lVend) { return lVend.id == xmlVendorId; }) == null)
												{
													if (xmlVendorList == null)
														xmlVendorList = new List<Vendor>();

													// nameType receives a Clone of the shared name
													// object rather than the object itself, and bmp is
													// built from the image text at this moment.
													Vendor tmp = new Vendor(string.Empty, 0)
													{
														id = xmlVendorId,
														name = xmlVendorNameType.Text(),
														nameType = xmlVendorNameType.Clone(),
														bmpHexString = xmlVendorImage,
														bmp = convBmap(xmlVendorImage)
													};

													vendors.Add(tmp);
													xmlVendorList.Add(tmp);
												}
												// Registration always passes through Vendor_Check,
												// which decides whether the rest of the file is
												// worth reading.
												xmlReaderState = xmlReaderStates.Vendor_Check;
												break;
											}
										case xmlReaderStates.Vendor_Check:
											// The file is read further only if the vendor id is
											// nonzero and at least one slave in the caller's full
											// list, not only the waiting ones, has that vendor id.
											// Otherwise the file is closed, and code 0xC16B is
											// posted only for id zero. Example: a file for vendor
											// 2 with no slave of vendor 2 is closed silently.
											if (xmlVendorId != 0 && slvList.Find(delegate (Slave lSlave) { return lSlave.vendId == xmlVendorId; }) != null)
												xmlReaderState = xmlReaderStates.EtherCATInfo_Children;
											else
											{
												if (xmlVendorId == 0)
													CMessages.SetMsgFromCSharp(0, (byte)MainWindowWatNr.ecat, 166, 0, 0, 0, 0, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC16B (No xml vendor or vendor id zero: " + xmlFileName + ")");
												xmlReaderState = xmlReaderStates.CloseThisFile;
											}
											break;

										case xmlReaderStates.Descriptions_Init:
											// Descriptions are read only under a nonzero vendor
											// id; a non-empty Descriptions element without a valid
											// Vendor before it closes the file with code 0xC16B.
											aCount = Reader.AttributeCount;
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.EtherCATInfo_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.EtherCATInfo_Children;
												else
												{
													if (xmlVendorId != 0)
														xmlReaderState = xmlReaderStates.Descriptions_Children;
													else
													{
														CMessages.SetMsgFromCSharp(0, (byte)MainWindowWatNr.ecat, 166, 0, 0, 0, 0, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC16B (No xml vendor or vendor id zero: " + xmlFileName + ")");
														xmlReaderState = xmlReaderStates.CloseThisFile;
													}
												}
											}
											break;

										case xmlReaderStates.Descriptions_Children:
											// Groups, Devices and Modules are the only
											// Descriptions children handled; each returns here
											// after its end tag.
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Groups":
														xmlReaderState = xmlReaderStates.Groups_Init;
														break;
													case "Devices":
														xmlReaderState = xmlReaderStates.Devices_Init;
														break;
													case "Modules":
														xmlReaderState = xmlReaderStates.Modules_Init;
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "Descriptions")
											{
												xmlReaderState = xmlReaderStates.EtherCATInfo_Children;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Groups_Init:
											// Group list reading starts here; each Group element
											// then resets its own fields in Groups_Group_Init.
											xmlVarToDefault_Groups();
											aCount = Reader.AttributeCount;
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Descriptions_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Descriptions_Children;
												else
													xmlReaderState = xmlReaderStates.Groups_Children;
											}
											break;

										case xmlReaderStates.Groups_Children:
											// Only Group children are expected inside Groups;
											// anything else is logged and skipped.
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Group":
														xmlReaderState = xmlReaderStates.Groups_Group_Init;
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "Groups")
											{
												xmlReaderState = xmlReaderStates.Descriptions_Children;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Groups_Group_Init:
											// Resets the fields of one group so values from the
											// previous Group do not leak into the next.
											xmlVarToDefault_Group();
											aCount = Reader.AttributeCount;
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Groups_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Groups_Children;
												else
													xmlReaderState = xmlReaderStates.Groups_Group_Children;
											}
											break;

										case xmlReaderStates.Groups_Group_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Type":
														// The group Type text is the key that devices refer
														// to through their GroupType element.
														xmlGroupType = Reader.ReadElementContentAsString();
														break;
													case "Name":
														xmlReaderState = xmlReaderStates.Groups_Group_Name;
														break;

													// OBSOLETE-s:
													case "Comment":
														Reader.Skip();
														break;
													case "Image16x14":
														// Image16x14 text is kept for the group, while the
														// other obsolete image elements are skipped.
														xmlGroupImage16x14 = Reader.ReadElementContentAsString();
														break;
													case "ImageFile16x14":
														Reader.Skip();
														break;
													case "ImageData16x14":
														xmlGroupImageData = Reader.ReadElementContentAsString();
														break;
													case "VendorSpecific":
														Reader.Skip();
														break;

													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "Group")
												xmlReaderState = xmlReaderStates.OLD_Groups_Group_List;
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.OLD_Groups_Group_List:
											// The four group lists are parallel: index n in each
											// belongs to the n-th Group read, with null or empty
											// entries where an image was missing. The connect
											// state and the image fallback look up a device's
											// group type and then read the other lists at the same
											// index.
											if (xmlGroupTypeList == null)
												xmlGroupTypeList = new List<string>();

											if (xmlGroupLocalNameList == null)
												xmlGroupLocalNameList = new List<string>();

											if (xmlGroupImageDataList == null)
												xmlGroupImageDataList = new List<string>();

											if (xmlGroupImage1614List == null)
												xmlGroupImage1614List = new List<string>();


											xmlGroupLocalNameList.Add(xmlGroupNameType.Text());
											xmlGroupTypeList.Add(xmlGroupType);
											xmlGroupImageDataList.Add(xmlGroupImageData);
											xmlGroupImage1614List.Add(xmlGroupImage16x14);
											xmlReaderState = xmlReaderStates.Groups_Children;
											break;

										case xmlReaderStates.Groups_Group_Name:
											// The group's Name element is read into
											// xmlGroupNameType; only its text is stored in the
											// group lists.
											xmlVarToDefault_NameType();
											xmlRead_NameType(Reader, ref xmlGroupNameType);
											xmlReaderState = xmlReaderStates.Groups_Group_Children;
											break;

										case xmlReaderStates.Devices_Init:
											// Devices with no children return straight to the
											// Descriptions level.
											aCount = Reader.AttributeCount;
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Descriptions_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Descriptions_Children;
												else
													xmlReaderState = xmlReaderStates.Devices_Children;
											}
											break;

										case xmlReaderStates.Devices_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Device":
														// Once every slave has been matched, further Device
														// elements are skipped unread. Otherwise the start
														// tag's line and column are taken from the reader's
														// IXmlLineInfo, so matched slaves can point back to
														// their place in the file.
														if (allSlaveFound)
															Reader.Skip();
														else
														{
															IXmlLineInfo LineInfo = (IXmlLineInfo)Reader;
															xmlEsiLine = LineInfo.LineNumber;
															xmlEsiColumn = LineInfo.LinePosition;

															xmlReaderState = xmlReaderStates.Devices_Device_Init;
														}
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "Devices")
											{
												xmlReaderState = xmlReaderStates.Descriptions_Children;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Devices_Device_Init:
											// Per-device fields are reset before each Device,
											// whether or not it turns out to match a slave.
											xmlVarToDefault_Device(); // always

											if (Reader.AttributeCount > 0)
											{
												// The Physics text is kept raw here and decoded into
												// a DevPhys value in the connect state.
												if (Reader.MoveToAttribute("Physics"))
													xmlDevicePhysics = Reader.Value;

												if (Reader.MoveToAttribute("Invisible"))
													xmlDeviceInvisible = Reader.Value == "true" || Reader.Value == "1";
												Reader.MoveToElement();
											}


											// The reader is already on the Device element here,
											// because MoveToElement returned from any attribute
											// that was read.
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Devices_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Devices_Children;
												else
													xmlReaderState = xmlReaderStates.Devices_Device_Children;
											} // else
											break;

										case xmlReaderStates.Devices_Device_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													// Each structural child switches to its own state;
													// GroupType and ImageData16x14 are read inline
													// because they carry only text.
													case "Type":
														xmlReaderState = xmlReaderStates.Devices_Device_Type;
														break;
													case "HideType":
														xmlReaderState = xmlReaderStates.Devices_Device_HType;
														break;
													case "AlternativeType":
														xmlReaderState = xmlReaderStates.Devices_Device_AType;
														break;
													case "SubDevice":
														xmlReaderState = xmlReaderStates.Devices_Device_SubDiv;
														break;
													case "Name":
														xmlReaderState = xmlReaderStates.Devices_Device_Name;
														break;
													// OBSOLETE
													case "Comment":
														xmlReaderState = xmlReaderStates.OLD_Devices_Device_Comment;
														break;
													case "URL":
														xmlReaderState = xmlReaderStates.Devices_Device_URL;
														break;

													case "Info":
														xmlReaderState = xmlReaderStates.Device_Info_Init;
														break;
													case "GroupType":
														xmlDeviceGroupType = Reader.ReadElementString();
														break;

													case "Profile":
														xmlReaderState = xmlReaderStates.Device_Profile_Init;
														break;
													case "Fmmu":
														xmlReaderState = xmlReaderStates.Device_FMMU_Init;
														break;
													case "Sm":
														xmlReaderState = xmlReaderStates.Device_SM_Init;
														break;
													case "Su":
														xmlReaderState = xmlReaderStates.Device_SU_Init;
														break;
													case "RxPdo":
														xmlReaderState = xmlReaderStates.Device_RxPDO_Init;
														break;
													case "TxPdo":
														xmlReaderState = xmlReaderStates.Device_TxPDO_Init;
														break;
													case "Mailbox":
														xmlReaderState = xmlReaderStates.Mailbox_Init;
														break;
													case "Dc":
														xmlReaderState = xmlReaderStates.Device_DC_Init;
														break;
													case "Slots":
														xmlReaderState = xmlReaderStates.Device_Slots_Init;
														break;
													case "ESC":
														xmlReaderState = xmlReaderStates.Device_ESC_Init;
														break;
													case "Eeprom":
														xmlReaderState = xmlReaderStates.Device_Eeprom_Init;
														break;

													// OBSOLETE-s
													case "Image16x14":
														Reader.Skip();
														break;
													case "ImageFile16x14":
														Reader.Skip();
														break;
													case "ImageData16x14":
														// A device image read here takes priority over group
														// and vendor images when the slave's bitmap is
														// chosen.
														xmlImageDataBmp = Reader.ReadElementContentAsString();
														break;
													case "VendorSpecific":
														// TwinCat specific
														Reader.Skip();
														break;

													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "Device")
											{
												// The Device end tag triggers matching and, for each
												// matching slave, the connect state.
												xmlReaderState = xmlReaderStates.Device_Complete;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Devices_Device_Type:
											try
											{
												// ProductCode and RevisionNo decide the match, the
												// Check attributes are kept as raw strings for the
												// slave, and ModulePdoGroup must be a plain integer
												// because int.Parse is used.
												if (Reader.Name == "Type")
												{
													if (Reader.MoveToAttribute("ProductCode"))
														xmlProductCode = HexDecValueToUint(Reader.Value);

													if (Reader.MoveToAttribute("RevisionNo"))
														xmlRevisionNum = HexDecValueToUint(Reader.Value);

													if (Reader.MoveToAttribute("SerialNo"))
														HexDecValueToUint(Reader.Value);

													// The Check attributes are stored as text and copied
													// to the matched slave without interpretation.
													if (Reader.MoveToAttribute("CheckProductCode"))
														xmlCheckProductCode = Reader.Value;

													if (Reader.MoveToAttribute("CheckRevisionNo"))
														xmlCheckRevisionNo = Reader.Value;

													if (Reader.MoveToAttribute("CheckSerialNo"))
														xmlCheckSerialNo = Reader.Value;

													if (Reader.MoveToAttribute("UseLrdLwr"))
														xmlUseLrdLwr = Reader.Value == "true" || Reader.Value == "1";

													if (Reader.MoveToAttribute("ModulePdoGroup"))
														xmlDeviceModulePdoGroup = int.Parse(Reader.Value);
												}
											}
											catch
											{
												// Any failure while reading these attributes, such
												// as an unparsable number, sends the device to the
												// seek state, so the device is skipped rather than
												// ending the file.
												xmlReaderState = xmlReaderStates.Devices_Device_Seek;
												break;
											}
											// MoveToElement leaves the last visited attribute
											// before the element text is read;
											// ReadElementContentAsString then takes the type name
											// and moves past the Type end tag.
											Reader.MoveToElement();
											xmlDeviceType = Reader.ReadElementContentAsString();
											// Matching happens right after Type, so for a device
											// no waiting slave needs, the rest of the Device
											// element is never parsed.
											xmlReaderState = xmlReaderStates.Devices_Device_Check;
											break;

										case xmlReaderStates.Devices_Device_Seek:
											// ReadToNextSibling looks for another Type among the
											// remaining children of Device. When none exists it
											// stops on the Device end tag, and Read plus
											// MoveToContent step past it back to the Devices
											// level. When another Type is found, code 0xC16C is
											// posted and the whole read returns false.
											if (!Reader.ReadToNextSibling("Type"))
											{
												Reader.Read();
												Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Devices_Children;
											}
											else
											{
												CMessages.SetMsgFromCSharp(0, (byte)MainWindowWatNr.ecat, 167, 0, 0, 0, 0, "Device seek failed! " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC16C (" + xmlFileName + ")");
												return false;
											}
											break;

										case xmlReaderStates.Devices_Device_Check:
											// Compares vendor, product code and revision with
											// sList, the slaves still waiting. A device whose
											// slaves were all connected by an earlier Device
											// element is skipped the same way. Example: a slave
											// with product 0x1000 revision 3 is waiting and Type
											// says product 0x1000 revision 4, so the device is
											// skipped.
											if (sList.Find(delegate (Slave lSlave) { return lSlave.vendId == xmlVendorId && lSlave.prodCode == xmlProductCode && lSlave.revNum == xmlRevisionNum; }) != null)
												xmlReaderState = xmlReaderStates.Devices_Device_Children;
											else
												xmlReaderState = xmlReaderStates.Devices_Device_Seek;
											break;

										//	HideType
										case xmlReaderStates.Devices_Device_HType:
											// Each HideType becomes an hType whose product code
											// and revision stay strings; the list reaches the
											// slave only if the last hidden type text read is
											// non-empty.
											xmlVarToDefault_HideType();
											if (Reader.AttributeCount > 0)
											{
												if (Reader.MoveToAttribute("ProductCode"))
													xmlHiddenProductCode = Reader.Value;

												if (Reader.MoveToAttribute("RevisionNo"))
													xmlHiddenRevisionNum = Reader.Value;
											}
											Reader.MoveToElement();
											// ReadElementContentAsString takes the hidden type
											// name and moves past the end tag, so no separate Read
											// is needed before returning to the device children.
											xmlHiddenDeviceType = Reader.ReadElementContentAsString();
											if (xmlHiddenTypeList == null)
												xmlHiddenTypeList = new List<hType>();
											xmlHideType = new hType();
											xmlHideType.ProductCode = xmlHiddenProductCode;
											xmlHideType.RevisionNum = xmlHiddenRevisionNum;
											xmlHideType.DeviceType = xmlHiddenDeviceType;
											xmlHiddenTypeList.Add(xmlHideType);
											xmlReaderState = xmlReaderStates.Devices_Device_Children;
											break;

										case xmlReaderStates.Devices_Device_AType:
											// AlternativeType and SubDevice are consumed whole and
											// carry no data into the slave.
											Reader.Skip();
											xmlReaderState = xmlReaderStates.Devices_Device_Children;
											break;

										case xmlReaderStates.Devices_Device_SubDiv:
											Reader.Skip();
											xmlReaderState = xmlReaderStates.Devices_Device_Children;
											break;

										case xmlReaderStates.Devices_Device_Name:
											// The device's Name is read into xmlDeviceNameType,
											// which becomes the slave's primary name and appears
											// in every later message about this device.
											xmlVarToDefault_NameType();
											xmlRead_NameType(Reader, ref xmlDeviceNameType);
											xmlReaderState = xmlReaderStates.Devices_Device_Children;
											break;

										case xmlReaderStates.OLD_Devices_Device_Comment:
											// The Comment text is read and discarded; the name
											// test keeps this state from consuming a node that is
											// not Comment.
											if (Reader.Name == "Comment")
												Reader.ReadElementContentAsString();

											xmlReaderState = xmlReaderStates.Devices_Device_Children;
											break;

										case xmlReaderStates.Devices_Device_URL:
											// URL content is consumed whole and not stored.
											Reader.Skip();
											xmlReaderState = xmlReaderStates.Devices_Device_Children;
											break;

										case xmlReaderStates.Device_Info_Init:
											// xmlVarToDefault_Info runs before any Info child is
											// read, so values from an earlier device cannot
											// remain.
											xmlVarToDefault_Info();
											aCount = Reader.AttributeCount;
											Reader.MoveToContent();

											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Devices_Device_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Devices_Device_Children;
												else
													xmlReaderState = xmlReaderStates.Device_Info_Children;
											}
											break;

										case xmlReaderStates.Device_Info_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													// Electrical, StateMachine and the Info Mailbox are
													// parsed; the other Info children are skipped.
													// IdentificationAdo is converted by
													// HexDecValueToUint, and IdentificationReg134 must
													// be boolean text that ReadElementContentAsBoolean
													// accepts, such as true or 1.
													case "Electrical":
														xmlReaderState = xmlReaderStates.Device_Info_Electrical_Init;
														break;
													case "StateMachine":
														xmlReaderState = xmlReaderStates.Device_Info_State_Init;
														break;
													case "Mailbox":
														xmlReaderState = xmlReaderStates.Device_Info_MailBox_Init;
														break;
													case "EtherCATController":
														Reader.Skip();
														break;
													case "Port":
														Reader.Skip();
														break;
													case "ExecutionUnit":
														Reader.Skip();
														break;
													case "VendorSpecific":
														Reader.Skip();
														break;
													case "StationAliasSupported":
														Reader.Skip();
														break;

													case "IdentificationAdo":
														xmlIdentAdo = HexDecValueToUint(Reader.ReadElementContentAsString());
														break;
													case "IdentificationReg134":
														xmlIdentReg134 = Reader.ReadElementContentAsBoolean();
														break;
													case "DeviceFeature":
														Reader.Skip();
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "Info")
											{
												xmlReaderState = xmlReaderStates.Devices_Device_Children;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Device_Info_State_Init:
											// The StateMachine element leads to timeout and
											// behavior reading; when it has no children the reader
											// goes back to the Info children.
											aCount = Reader.AttributeCount;
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Device_Info_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Device_Info_Children;
												else
													xmlReaderState = xmlReaderStates.Device_Info_State;
											}
											break;

										case xmlReaderStates.Device_Info_State:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													// Timeout opens the state-machine timeout fields and
													// Behavior reads the start flag; other children are
													// logged.
													case "Timeout":
														xmlReaderState = xmlReaderStates.Device_Info_State_Timeout_Init;
														break;
													case "Behavior":
														xmlReaderState = xmlReaderStates.Device_Info_State_Behavior;
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;

												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "StateMachine")
											{
												xmlReaderState = xmlReaderStates.Device_Info_Children;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Device_Info_State_Behavior:
											// Only StartToSafeopNoSync is taken from Behavior;
											// MoveToContent then returns from that attribute to
											// the Behavior element before the empty test.
											if (Reader.AttributeCount > 0)
											{
												if (Reader.MoveToAttribute("StartToSafeopNoSync"))
													xmlStartToSafeopNoSync = Reader.Value == "true" || Reader.Value == "1";
											}
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Device_Info_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Device_Info_Children;
												else
													xmlReaderState = xmlReaderStates.Device_Info_Electrical;
											}
											break;

										case xmlReaderStates.Device_Info_Electrical_Init:
											// Electrical with no children returns to the Info
											// level without touching the current-consumption
											// field.
											aCount = Reader.AttributeCount;
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Device_Info_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Device_Info_Children;
												else
													xmlReaderState = xmlReaderStates.Device_Info_Electrical;
											}
											break;

										case xmlReaderStates.Device_Info_Electrical:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "EBusCurrent":
														// EBusCurrent must be plain integer text; anything
														// else throws and ends this file through the
														// per-file error handler.
														xmlEbusCurrent = Reader.ReadElementContentAsInt();
														break;
													case "EtherCATp":
														xmlReaderState = xmlReaderStates.Info_EtherCATp_Init;
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "Electrical")
											{
												xmlReaderState = xmlReaderStates.Device_Info_Children;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Info_EtherCATp_Init:
											// EtherCATp children are consumed without storing
											// data; this state only steps into the element so
											// those children can be skipped one by one.
											aCount = Reader.AttributeCount;
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Device_Info_Electrical;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Device_Info_Electrical;
												else
													xmlReaderState = xmlReaderStates.Info_EtherCATp_Children;
											}
											break;

										case xmlReaderStates.Info_EtherCATp_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Device":
														xmlReaderState = xmlReaderStates.Info_EtherCATp_Device_Init;
														break;
													case "PowerSupply":
														xmlReaderState = xmlReaderStates.Info_EtherCATp_PowerSupply_Init;
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "EtherCATp")
											{
												xmlReaderState = xmlReaderStates.Device_Info_Electrical;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Info_EtherCATp_Device_Init:
											// EtherCATp Device and PowerSupply contents are
											// skipped whole.
											Reader.Skip();
											xmlReaderState = xmlReaderStates.Info_EtherCATp_Children;
											break;

										case xmlReaderStates.Info_EtherCATp_PowerSupply_Init:
											Reader.Skip();
											xmlReaderState = xmlReaderStates.Info_EtherCATp_Children;
											break;

										case xmlReaderStates.Device_Info_State_Timeout_Init:
											// xmlVarToDefault_Timeouts runs first; the four
											// state-machine timeouts are then stored in
											// xmlTimeOuts as integers, and non-integer text throws
											// into the per-file error handler.
											xmlVarToDefault_Timeouts();
											aCount = Reader.AttributeCount;
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Device_Info_State;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Device_Info_State;
												else
													xmlReaderState = xmlReaderStates.Device_Info_State_Timeout;
											}
											break;
										case xmlReaderStates.Device_Info_State_Timeout:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "PreopTimeout":
														xmlTimeOuts.PreOp = Reader.ReadElementContentAsInt();
														break;
													case "SafeopOpTimeout":
														xmlTimeOuts.SafeOp = Reader.ReadElementContentAsInt();
														break;
													case "BackToInitTimeout":
														xmlTimeOuts.BackInit = Reader.ReadElementContentAsInt();
														break;
													case "BackToSafeopTimeout":
														xmlTimeOuts.BackSafeOp = Reader.ReadElementContentAsInt();
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "Timeout")
											{
												xmlReaderState = xmlReaderStates.Device_Info_State;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Device_Info_MailBox_Init:
											// The Info Mailbox element holds only mailbox
											// timeouts, separate from the protocol Mailbox under
											// Device.
											aCount = Reader.AttributeCount;
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Device_Info_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Device_Info_Children;
												else
													xmlReaderState = xmlReaderStates.Device_Info_MailBox;
											}
											break;
										case xmlReaderStates.Device_Info_MailBox:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Timeout":
														xmlReaderState = xmlReaderStates.Device_Info_MailBox_Timeouts_Init;
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "Mailbox")
											{
												xmlReaderState = xmlReaderStates.Device_Info_Children;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Device_Info_MailBox_Timeouts_Init:
											// Request and response timeouts go into the same
											// xmlTimeOuts object as the state-machine timeouts,
											// and all six are copied to the slave together.
											xmlVarToDefault_MBTimeouts();
											aCount = Reader.AttributeCount;
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Device_Info_MailBox;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Device_Info_MailBox;
												else
													xmlReaderState = xmlReaderStates.Device_Info_MailBox_Timeouts;
											}
											break;
										case xmlReaderStates.Device_Info_MailBox_Timeouts:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "RequestTimeout":
														xmlTimeOuts.Req = Reader.ReadElementContentAsInt();
														break;
													case "ResponseTimeout":
														xmlTimeOuts.Res = Reader.ReadElementContentAsInt();
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "Timeout")
											{
												xmlReaderState = xmlReaderStates.Device_Info_MailBox;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Device_Profile_Init:
											// The profile is parsed only when dictionaries are
											// requested through readDictionary, or when
											// isSoEDevice reports an SoE device for the current
											// identity among the waiting slaves; otherwise the
											// whole Profile subtree is skipped.
											if (!readDictionary && !isSoEDevice(xmlVendorId, xmlProductCode, xmlRevisionNum, sList))
											{
												Reader.Skip();
												xmlReaderState = xmlReaderStates.Devices_Device_Children;
											}
											else
											{
												xmlVarToDefault_Profile();

												if (Reader.AttributeCount > 0)
												{
													// Sm and Su must be plain integers because int.Parse
													// is used; a bad value throws into the per-file
													// error handler.
													if (Reader.MoveToAttribute("Sm"))
														xmlDeviceProfileSm = int.Parse(Reader.Value);

													if (Reader.MoveToAttribute("Su"))
														xmlDeviceProfileSu = int.Parse(Reader.Value);
												} // if ATTRIB

												Reader.MoveToContent();
												if (Reader.IsEmptyElement)
												{
													Reader.Read(); Reader.MoveToContent();
													xmlReaderState = xmlReaderStates.Devices_Device_Children;
												}
												else
												{
													Reader.Read(); Reader.MoveToContent();
													if (Reader.NodeType == XmlNodeType.EndElement)
														xmlReaderState = xmlReaderStates.Devices_Device_Children;
													else
														xmlReaderState = xmlReaderStates.Device_Profile_Children;
												} // else (!Reader.IsEmptyElement)
											} // else (isSoEDevice)
											break;

										case xmlReaderStates.Device_Profile_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "ProfileNo":
														// ProfileNo, AddInfo and ChannelCount are read as
														// integers, while ChannelInfo and the dictionary and
														// diagnostic elements get their own states.
														xmlProfileProfileNo = Reader.ReadElementContentAsInt();
														break;
													case "AddInfo":
														xmlProfileAddInfo = Reader.ReadElementContentAsInt();
														break;
													case "ChannelCount":
														xmlProfileChannelCount = Reader.ReadElementContentAsInt();
														break;
													case "ChannelInfo":
														xmlReaderState = xmlReaderStates.Device_Profile_Channel_Init;
														break;
													case "DictionaryFile":
														xmlReaderState = xmlReaderStates.OLD_Device_Profile_DictionaryFile;
														break;
													case "Dictionary":
														xmlReaderState = xmlReaderStates.OLD_Device_Profile_Dictionary;
														break;
													case "DiagFile":
														xmlReaderState = xmlReaderStates.OLD_Device_Profile_DiagnosticFile;
														break;
													case "DiagMessages":
														xmlReaderState = xmlReaderStates.OLD_Device_Profile_Diagnostic;
														break;
													case "VendorSpecific":
														Reader.Skip();
														break;

													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "Profile")
											{
												xmlReaderState = xmlReaderStates.Device_Profile_List;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Device_Profile_List:
											{
												// The Profile object stores the current channel
												// list, dictionary and diagnostic data by reference;
												// one Profile is added per Profile element, and the
												// list reaches each matched slave in the connect
												// state.
												if (xmlProfileList == null)
													xmlProfileList = new List<Profile>();

												// 'Safe' assign...
												xmlDeviceProfile = new Profile();
												xmlDeviceProfile.profileSm = xmlDeviceProfileSm;
												xmlDeviceProfile.profileSu = xmlDeviceProfileSu;
												xmlDeviceProfile.deviceProfileNo = xmlProfileProfileNo;
												xmlDeviceProfile.deviceAddInfo = xmlProfileAddInfo;
												xmlDeviceProfile.channelCount = xmlProfileChannelCount;
												xmlDeviceProfile.deviceChannelInfo = xmlChannelInfoList;

												xmlDeviceProfile.Dictionary = xmlDictionary;
												xmlDeviceProfile.DiagMessages = xmlDiagnosticMessages;
												xmlDeviceProfile.DiagFile = xmlDiagnosticFile;

												xmlProfileList.Add(xmlDeviceProfile);
												xmlReaderState = xmlReaderStates.Devices_Device_Children;
												break;
											}
										case xmlReaderStates.Device_Profile_Channel_Init:
											// One ChannelInfo element is read per pass;
											// OverwrittenByModule uses the true-or-1 rule.
											xmlVarToDefault_Channel();
											if (Reader.AttributeCount > 0)
											{
												if (Reader.MoveToAttribute("OverwrittenByModule"))
													xmlChannelInfoOverwByModul = Reader.Value == "true" || Reader.Value == "1";
											}
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Device_Profile_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Device_Profile_Children;
												else
													xmlReaderState = xmlReaderStates.Device_Profile_Channel_Children;
											}
											break;
										case xmlReaderStates.Device_Profile_Channel_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "ProfileNo":
														// ProfileNo and AddInfo must be integer text;
														// DisplayName is read as a name object in its own
														// state.
														xmlChannelInfoProfileNo = Reader.ReadElementContentAsInt();
														break;
													case "AddInfo":
														xmlChannelInfoAddInfo = Reader.ReadElementContentAsInt();
														break;
													case "DisplayName":
														xmlReaderState = xmlReaderStates.Device_Profile_Channel_Name;
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "ChannelInfo")
											{
												xmlReaderState = xmlReaderStates.Device_Profile_Channel_List;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;
										case xmlReaderStates.Device_Profile_Channel_Name:
											// The display name is read into
											// xmlChannelInfoNameType, and only its text is kept in
											// the ChannelInfo.
											xmlVarToDefault_NameType();
											xmlRead_NameType(Reader, ref xmlChannelInfoNameType);
											xmlReaderState = xmlReaderStates.Device_Profile_Channel_Children;
											break;
										case xmlReaderStates.Device_Profile_Channel_List:
											{
												// ChannelInfo keeps only the display text of the
												// name, not the name object.
												if (xmlChannelInfoList == null)
													xmlChannelInfoList = new List<ChannelInfo>();

												ChannelInfo tmp = new ChannelInfo();

												tmp.OverwByModul = xmlChannelInfoOverwByModul;
												tmp.ProfileNo = xmlChannelInfoProfileNo;
												tmp.AddInfo = xmlChannelInfoAddInfo;
												tmp.DisplayName = xmlChannelInfoNameType.Text();
												xmlChannelInfoList.Add(tmp);

												xmlReaderState = xmlReaderStates.Device_Profile_Children;
												break;
											}
										case xmlReaderStates.OLD_Device_Profile_DictionaryFile:
											// The dictionary file name is relative to
											// Config.PathECATXml. If the file exists it is
											// deserialized with XmlSerializer into
											// Dict.DictionaryType under a root named Dictionary; a
											// missing file posts code 0xC10B.
											xmlProfileDictFile = Reader.ReadElementContentAsString();
											try
											{
												if (File.Exists(Config.PathECATXml + xmlProfileDictFile))
												{
													using (FileStream xmlDictFS = new FileStream(Config.PathECATXml + xmlProfileDictFile, FileMode.Open, FileAccess.Read))
													{
														XmlReaderSettings settings = new XmlReaderSettings();
														XmlSchemaSet xmlSet = new XmlSchemaSet();

														// Schemas are attached only when validation is on
														// for this call, and a failure while adding them is
														// swallowed, which leaves the dictionary reader
														// unvalidated.
														if (xmlValidationFlag)
														{
															try
															{
																xmlSet.Add(string.Empty, Config.PathECATXml + "EtherCATBase.xsd");
																xmlSet.Add(string.Empty, Config.PathECATXml + "EtherCATDict.xsd");
																settings.ValidationType = ValidationType.Schema;
																settings.Schemas = xmlSet;
																settings.CheckCharacters = false;
																settings.IgnoreWhitespace = true;
															}
															catch { }
														}

														XmlSerializer serializerDict = new XmlSerializer(typeof(JALDERIO.Dict.DictionaryType), new XmlRootAttribute("Dictionary"));
														// Unknown attributes, elements, nodes and
														// unreferenced objects raise events handled by the
														// serializerDictFile_ handlers rather than stopping
														// deserialization.
														serializerDict.UnknownAttribute += new XmlAttributeEventHandler(serializerDictFile_UnknownAttribute);
														serializerDict.UnknownElement += new XmlElementEventHandler(serializerDictFile_UnknownElement);
														serializerDict.UnknownNode += new XmlNodeEventHandler(serializerDictFile_UnknownNode);
														serializerDict.UnreferencedObject += new UnreferencedObjectEventHandler(serializerDictFile_UnreferencedObject);
														XmlReader xmlReadDict = XmlReader.Create(xmlDictFS, settings);
														// ReadToFollowing positions the reader on the first
														// Dictionary element anywhere in the file, which may
														// sit below the file's root.
														xmlReadDict.ReadToFollowing("Dictionary");
														xmlDictionary = (JALDERIO.Dict.DictionaryType)serializerDict.Deserialize(xmlReadDict);
													}
												}
												else
													CMessages.SetMsgFromCSharp(0, (byte)MainWindowWatNr.ecat, 166, 0, 0, 0, 0, "Dictionary file not found!" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC10B (" + xmlFileName + ")");
											}
											catch (Exception ex)
											{
												// A failed dictionary read shows an error box with
												// the exception, any inner exception, the device
												// name or the unknown placeholder, and both file
												// names; profile parsing then continues.
												string message = ZentaDex_Resource.XML_ERR_DICTREADERROR + ": " + ex.Message + "\n ";
												if (ex.InnerException != null)
													message += ex.InnerException.Message;
												message += "\nDevice name: " + (xmlDeviceNameType == null || xmlDeviceNameType.TextCount == 0 ? CommonText.TextUnknown : xmlDeviceNameType.Text()) + "\nFile name: " + xmlFileName + " >> " + xmlProfileDictFile;
												if (callForm != null && !callForm.DisposedForm)
													callForm.Invoke(new MBoxDelegateResult(MessageBoxErrorOk), message);
											}
											xmlReaderState = xmlReaderStates.Device_Profile_Children;
											break;

										case xmlReaderStates.OLD_Device_Profile_Dictionary:
											// An inline Dictionary is deserialized from
											// ReadSubtree, which limits the serializer to this one
											// element of the main file.
											XmlSerializer serializer = new XmlSerializer(typeof(JALDERIO.Dict.DictionaryType), new XmlRootAttribute("Dictionary"));
											xmlDictionary = (JALDERIO.Dict.DictionaryType)serializer.Deserialize(Reader.ReadSubtree());
											xmlReaderState = xmlReaderStates.Device_Profile_Children;
											break;

										case xmlReaderStates.OLD_Device_Profile_Diagnostic:
											// DiagXMLReader reads the inline DiagMessages into
											// xmlDiagnosticMessages, and at most the first ten
											// warnings are posted. Example: with 25 warnings,
											// those at positions 0 to 9 are posted and the rest
											// are dropped.
											DiagXMLReader dReader = new DiagXMLReader();
											List<string> warnings;
											dReader.ReadXmlDiagnostic(Reader, out warnings, out xmlDiagnosticMessages);
											if (warnings != null && warnings.Count > 0)
											{
												int i = 0;
												while (i < warnings.Count && i < 10)
													CMessages.SetMsgFromCSharp(0, (byte)MainWindowWatNr.ecat, 167, 0, 0, 0, 0, warnings[i++]);
											}

											xmlReaderState = xmlReaderStates.Device_Profile_Children;
											break;

										case xmlReaderStates.OLD_Device_Profile_DiagnosticFile:
											try
											{
												// File-based diagnostics are read the same way from
												// a file under Config.PathECATXml, starting at the
												// first DiagMessages element. A missing file posts
												// 0xC15E and any failure posts 0xC15F; profile
												// parsing continues in both cases.
												xmlDiagnosticFile = Reader.ReadElementContentAsString();
												if (File.Exists(Config.PathECATXml + xmlDiagnosticFile))
												{
													using (FileStream xmlDictFS = new FileStream(Config.PathECATXml + xmlDiagnosticFile, FileMode.Open, FileAccess.Read))
													{
														XmlReaderSettings settings = new XmlReaderSettings();
														XmlSchemaSet xmlSet = new XmlSchemaSet();
														xmlSet.Add(string.Empty, Config.PathECATXml + "EtherCATBase.xsd");
														xmlSet.Add(string.Empty, Config.PathECATXml + "EtherCATDiag.xsd");
														settings.CheckCharacters = false;
														settings.IgnoreWhitespace = true;
														XmlReader xmlReadDiag = XmlReader.Create(xmlDictFS, settings);
														xmlReadDiag.ReadToFollowing("DiagMessages");
														DiagXMLReader dReader0 = new DiagXMLReader();
														List<string> warnings0;
														dReader0.ReadXmlDiagnostic(xmlReadDiag, out warnings0, out xmlDiagnosticMessages);
														if (warnings0 != null && warnings0.Count > 0)
														{
															int i = 0;
															while (i < warnings0.Count && i < 10)
																CMessages.SetMsgFromCSharp(0, (byte)MainWindowWatNr.ecat, 167, 0, 0, 0, 0, warnings0[i++]);
														}
														xmlReaderState = xmlReaderStates.Device_Profile_Children;
													}
												}
												else
													CMessages.SetMsgFromCSharp(0, (byte)MainWindowWatNr.ecat, 167, 0, 0, 0, 0, "Diagnostic file not found!" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC15E (" + xmlFileName + ")");
											}
											catch
											{
												CMessages.SetMsgFromCSharp(0, (byte)MainWindowWatNr.ecat, 167, 0, 0, 0, 0, "Diagnostic readig failed!" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC15F (" + xmlFileName + ")");
											}
											xmlReaderState = xmlReaderStates.Device_Profile_Children;
											break;

										case xmlReaderStates.Device_FMMU_Init:
											// The Sm and Su attributes assign the FMMU, and the
											// element text is the FMMU name later used to pair
											// FMMUs with sync managers of the same name.
											xmlVarToDefault_FMMU();
											if (Reader.AttributeCount > 0)
											{
												if (Reader.MoveToAttribute("Sm"))
													xmlFMMUSm = int.Parse(Reader.Value);

												if (Reader.MoveToAttribute("Su"))
													xmlFMMUSu = int.Parse(Reader.Value);
											}
											Reader.MoveToContent();
											xmlFMMUname = Reader.ReadElementContentAsString();
											xmlReaderState = xmlReaderStates.Device_FMMU_List;
											break;
										case xmlReaderStates.Device_FMMU_List:
											// FMMUs with an empty name are not stored; the state
											// returns to the device children either way.
											if (xmlFMMUname != String.Empty)
											{
												if (xmlFMMUList == null)
													xmlFMMUList = new List<FMMU>();

												xmlFMMU = new FMMU(xmlFMMUname);
												xmlFMMU.xmlName = xmlFMMUname;
												xmlFMMU.assignedSm = xmlFMMUSm;
												xmlFMMU.assignedSu = xmlFMMUSu;
												xmlFMMUList.Add(xmlFMMU);
											}

											xmlReaderState = xmlReaderStates.Devices_Device_Children;
											break;

										case xmlReaderStates.Device_SM_Init:
											xmlVarToDefault_SM();
											// Sizes, start address and control byte are converted
											// by HexDecValueToUint; Enable stays text and is
											// interpreted when the SM object is built.
											if (Reader.Name == "Sm")
											{
												if (Reader.MoveToAttribute("MinSize"))
													xmlSmMinSize = HexDecValueToUint(Reader.Value);

												if (Reader.MoveToAttribute("MaxSize"))
													xmlSmMaxSize = HexDecValueToUint(Reader.Value);

												if (Reader.MoveToAttribute("DefaultSize"))
													xmlSmDefSize = HexDecValueToUint(Reader.Value);

												if (Reader.MoveToAttribute("StartAddress"))
													xmlSmStartAddr = HexDecValueToUint(Reader.Value);

												if (Reader.MoveToAttribute("ControlByte"))
													xmlSmCtrlByte = HexDecValueToUint(Reader.Value);

												if (Reader.MoveToAttribute("Enable"))
													xmlSmEnable = Reader.Value;

												if (Reader.MoveToAttribute("Virtual"))
													xmlSmVirtual = Reader.Value == "true" || Reader.Value == "1";

												if (Reader.MoveToAttribute("OpOnly"))
													xmlSmOpOnly = Reader.Value == "true" || Reader.Value == "1";
											}
											Reader.MoveToElement();
											xmlSmName = Reader.ReadElementContentAsString();
											xmlReaderState = xmlReaderStates.Device_SM_List;
											break;
										case xmlReaderStates.Device_SM_List:
											// smid is the position in xmlSmList: the first Sm gets
											// 0, the second 1, and so on, and the Sm attribute of
											// RxPdo and TxPdo refers to these numbers. Start
											// address and control byte are narrowed by casts, so
											// in an unchecked context 0x11000 would become 0x1000.
											if (xmlSmName != String.Empty)
											{
												if (xmlSmList == null)
													xmlSmList = new List<SM>();

												xmlSyncMan = new SM(xmlSmName, (ushort)xmlSmStartAddr, 0);
												// chEnable becomes 1 only for the Enable texts 1 or
												// true, otherwise 0.
												xmlSyncMan.chEnable = xmlSmEnable == "1" || xmlSmEnable == "true" ? (byte)1 : (byte)0;
												xmlSyncMan.defSize = (ushort)xmlSmDefSize;
												xmlSyncMan.controlByte = (byte)xmlSmCtrlByte;
												xmlSyncMan.xmlName = xmlSmName;
												xmlSyncMan.virtualSm = xmlSmVirtual;
												xmlSyncMan.opOnly = xmlSmOpOnly;
												xmlSyncMan.smid = xmlSmList.Count;
												xmlSmList.Add(xmlSyncMan);
											}

											xmlReaderState = xmlReaderStates.Devices_Device_Children;
											break;

										case xmlReaderStates.Device_SU_Init:
											// Only the four SU flags are read from attributes; the
											// element text serves as the name.
											xmlVarToDefault_SU();
											if (Reader.Name == "Su")
											{
												if (Reader.MoveToAttribute("SeparateSu"))
													xmlSuSeparateSu = Reader.Value == "true" || Reader.Value == "1";

												if (Reader.MoveToAttribute("SeparateFrame"))
													xmlSuSeparateFrame = Reader.Value == "true" || Reader.Value == "1";

												if (Reader.MoveToAttribute("DependOnInputState"))
													xmlSuDependOnInputState = Reader.Value == "true" || Reader.Value == "1";

												if (Reader.MoveToAttribute("FrameRepeatSupport"))
													xmlSuFrameRepeatSupport = Reader.Value == "true" || Reader.Value == "1";
											}
											Reader.MoveToElement();
											xmlSuName = Reader.ReadElementContentAsString();
											xmlReaderState = xmlReaderStates.Device_SU_List;
											break;
										case xmlReaderStates.Device_SU_List:
											// An SU is added only for a non-empty name, and only
											// its four flags are stored in it.
											if (xmlSuName != String.Empty)
											{
												if (xmlSuList == null)
													xmlSuList = new List<SU>();

												SU tmp = new SU();

												tmp.SeparateSu = xmlSuSeparateSu;
												tmp.SeparateFrame = xmlSuSeparateFrame;
												tmp.DependOnInputState = xmlSuDependOnInputState;
												tmp.FrameRepeatSupport = xmlSuFrameRepeatSupport;

												xmlSuList.Add(tmp);
											}

											xmlReaderState = xmlReaderStates.Devices_Device_Children;
											break;

										case xmlReaderStates.Device_RxPDO_Init:
											// Sm must be a plain integer; it later selects the
											// sync manager, by smid, that receives this PDO.
											xmlVarToDefault_RxPDO();
											if (Reader.AttributeCount > 0)
											{
												if (Reader.MoveToAttribute("Fixed"))
													xmlRxPdoFixed = Reader.Value == "true" || Reader.Value == "1";

												if (Reader.MoveToAttribute("Mandatory"))
													xmlRxPdoMandatory = Reader.Value == "true" || Reader.Value == "1";

												if (Reader.MoveToAttribute("Sm"))
													xmlRxPdoDefaultSm = int.Parse(Reader.Value);

												if (Reader.MoveToAttribute("Virtual"))
													xmlRxPdoVirtual = Reader.Value == "true" || Reader.Value == "1";

												if (Reader.MoveToAttribute("OverwrittenByModule"))
													xmlRxPdoOverWrittenByModule = Reader.Value == "true" || Reader.Value == "1";
											}
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Devices_Device_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Devices_Device_Children;
												else
													xmlReaderState = xmlReaderStates.Device_RxPDO_Children;
											}
											break;

										case xmlReaderStates.Device_RxPDO_Children: // PDOMapping, Rx + Tx
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Index":
														// The PDO index is converted by HexDecValueToUint;
														// it identifies the PDO when merging with an already
														// configured layout.
														xmlRxPdoIndex = HexDecValueToUint(Reader.ReadElementContentAsString());
														break;
													case "Name":
														xmlReaderState = xmlReaderStates.Device_RxPDO_Name;
														break;
													case "Exclude":
														xmlReaderState = xmlReaderStates.Device_RxPDO_ExcludedPDO;
														break;
													case "Entry":
														xmlReaderState = xmlReaderStates.Device_RxPDO_Entry_Init;
														break;
													case "ExcludedSm":
														xmlReaderState = xmlReaderStates.Device_RxPDO_ExcludedSM;
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "RxPdo")
											{
												xmlReaderState = xmlReaderStates.Device_RxPDO_List;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Device_RxPDO_List:
											// Receive PDOs are created with the first constructor
											// argument false and transmit PDOs with true, and that
											// value travels as input into the clones. The PDO
											// takes the current entry and exclusion lists by
											// reference and a Clone of the name object.
											if (xmlPDOList == null)
												xmlPDOList = new List<PDO>();

											xmlPDO = new PDO(false, "", 0);
											xmlPDO.name = xmlRxPdoNameType.Text();
											xmlPDO.index = xmlRxPdoIndex;
											xmlPDO.nameType = xmlRxPdoNameType.Clone();
											xmlPDO.entries = xmlEntryList;
											xmlPDO.sm = xmlRxPdoDefaultSm;
											xmlPDO.fix = xmlRxPdoFixed;
											xmlPDO.mandatory = xmlRxPdoMandatory;
											xmlPDO.virtualPdo = xmlRxPdoVirtual;
											xmlPDO.overWrittenByModule = xmlRxPdoOverWrittenByModule;
											xmlPDO.excludedPDOs = xmlRxPdoExludedPDOList;
											xmlPDO.excludedSMs = xmlRxPdoExludedSMList;
											xmlPDOList.Add(xmlPDO);

											xmlReaderState = xmlReaderStates.Devices_Device_Children;
											break;

										case xmlReaderStates.Device_RxPDO_Name:
											xmlVarToDefault_NameType();
											xmlRead_NameType(Reader, ref xmlRxPdoNameType);

											xmlReaderState = xmlReaderStates.Device_RxPDO_Children;
											break;

										case xmlReaderStates.Device_RxPDO_ExcludedPDO:
											// Each Exclude element adds one converted PDO index to
											// the list this PDO will reference; the DependOnSlot
											// flags land in shared fields.
											xmlVarToDefault_ExcludedPDO();

											if (xmlRxPdoExludedPDOList == null)
												xmlRxPdoExludedPDOList = new List<uint>();

											if (Reader.AttributeCount > 0)
											{
												if (Reader.MoveToAttribute("DependOnSlot"))
													xmlPdoDependOnSlot = Reader.Value == "true" || Reader.Value == "1";

												if (Reader.MoveToAttribute("DependOnSlotGroup"))
													xmlPdoDependOnSlotGroup = Reader.Value == "true" || Reader.Value == "1";
											}
											Reader.MoveToContent();
											xmlRxPdoExludedPDOList.Add(HexDecValueToUint(Reader.ReadElementContentAsString()));

											xmlReaderState = xmlReaderStates.Device_RxPDO_Children;
											break;

										case xmlReaderStates.Device_RxPDO_ExcludedSM:
											// Each ExcludedSm element adds one converted
											// sync-manager number to the list this PDO will
											// reference.
											if (xmlRxPdoExludedSMList == null)
												xmlRxPdoExludedSMList = new List<uint>();

											Reader.MoveToContent();
											xmlRxPdoExludedSMList.Add(HexDecValueToUint(Reader.ReadElementContentAsString()));

											xmlReaderState = xmlReaderStates.Device_RxPDO_Children;
											break;

										//  Entry
										case xmlReaderStates.Device_RxPDO_Entry_Init:
											// xmlVarToDefault_Entry resets the entry fields; Fixed
											// is the only Entry attribute read.
											xmlVarToDefault_Entry();
											if (Reader.AttributeCount > 0)
												if (Reader.MoveToAttribute("Fixed"))
													xmlEntryFixed = Reader.Value == "true" || Reader.Value == "1";

											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Device_RxPDO_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Device_RxPDO_Children;
												else
													xmlReaderState = xmlReaderStates.Device_RxPDO_Entry_Children;
											}
											break;

										case xmlReaderStates.Device_RxPDO_Entry_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Index":
														// Index and SubIndex are converted by
														// HexDecValueToUint, and BitLen is read as an
														// integer and cast to uint.
														xmlEntryIndex = HexDecValueToUint(Reader.ReadElementContentAsString());
														break;
													case "SubIndex":
														xmlEntrySubIndex = HexDecValueToUint(Reader.ReadElementContentAsString());
														break;
													case "BitLen":
														xmlEntryBitlen = (uint)Reader.ReadElementContentAsInt();
														break;
													case "Name":
														xmlReaderState = xmlReaderStates.Device_RxPDO_Entry_Name;
														break;
													case "Comment":
														Reader.Skip();
														break;
													case "DataType":
														xmlEntryDataType = Reader.ReadElementContentAsString();
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "Entry")
											{
												xmlReaderState = xmlReaderStates.Device_RxPDO_Entry_List;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Device_RxPDO_Entry_List:
											{
												// One Entry is appended per Entry element, with a
												// Clone of its name object, into the list the
												// enclosing PDO references.
												if (xmlEntryList == null)
													xmlEntryList = new List<Entry>();

												xmlEntry = new Entry(string.Empty, 0, 0, 0, SlType.UNKNOWN);
												xmlEntry.name = xmlEntryNameType.Text();
												xmlEntry.nameType = xmlEntryNameType.Clone();
												xmlEntry.index = xmlEntryIndex;
												xmlEntry.subindex = xmlEntrySubIndex;
												xmlEntry.bitlen = xmlEntryBitlen;
												xmlEntry.fix = xmlEntryFixed;
												xmlEntry.dataType = xmlEntryDataType;
												xmlEntryList.Add(xmlEntry);

												xmlReaderState = xmlReaderStates.Device_RxPDO_Children;
												break;
											}
										case xmlReaderStates.Device_RxPDO_Entry_Name:
											// The entry name is read into xmlEntryNameType and
											// copied into the Entry when the Entry element ends.
											xmlVarToDefault_NameType();
											xmlRead_NameType(Reader, ref xmlEntryNameType);
											xmlReaderState = xmlReaderStates.Device_RxPDO_Entry_Children;
											break;

										case xmlReaderStates.Device_TxPDO_Init:
											// Transmit PDOs are parsed like receive PDOs, but into
											// the Tx fields so a receive PDO's values cannot mix
											// in.
											xmlVarToDefault_TxPDO();
											if (Reader.AttributeCount > 0)
											{
												if (Reader.MoveToAttribute("Fixed"))
													xmlTxPdoFixed = Reader.Value == "true" || Reader.Value == "1";

												if (Reader.MoveToAttribute("Mandatory"))
													xmlTxPdoMandatory = Reader.Value == "true" || Reader.Value == "1";

												if (Reader.MoveToAttribute("Sm"))
													xmlTxPdoDefaultSm = int.Parse(Reader.Value);

												if (Reader.MoveToAttribute("Virtual"))
													xmlTxPdoVirtual = Reader.Value == "true" || Reader.Value == "1";

												if (Reader.MoveToAttribute("OverwrittenByModule"))
													xmlTxPdoOverWrittenByModule = Reader.Value == "true" || Reader.Value == "1";
											}
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Devices_Device_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Devices_Device_Children;
												else
													xmlReaderState = xmlReaderStates.Device_TxPDO_Children;
											}
											break;
										case xmlReaderStates.Device_TxPDO_Children: // PDOMapping, Rx + Tx
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Index":
														xmlTxPdoIndex = HexDecValueToUint(Reader.ReadElementContentAsString());
														break;
													case "Name":
														xmlReaderState = xmlReaderStates.Device_TxPDO_Name;
														break;
													case "Exclude":
														xmlReaderState = xmlReaderStates.Device_TxPDO_ExcludedPDO;
														break;
													case "Entry":
														xmlReaderState = xmlReaderStates.Device_TxPDO_Entry_Init;
														break;
													case "ExcludedSm":
														xmlReaderState = xmlReaderStates.Device_TxPDO_ExcludedSM;
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "TxPdo")
											{
												xmlReaderState = xmlReaderStates.Device_TxPDO_List;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;
										case xmlReaderStates.Device_TxPDO_List:
											if (xmlPDOList == null)
												xmlPDOList = new List<PDO>();

											// Same construction as for receive PDOs, with true as
											// the direction flag; both kinds share xmlPDOList.
											xmlPDO = new PDO(true, "", 0);
											xmlPDO.name = xmlTxPdoNameType.Text();
											xmlPDO.index = xmlTxPdoIndex;
											xmlPDO.nameType = xmlTxPdoNameType.Clone();
											xmlPDO.entries = xmlEntryList;
											xmlPDO.sm = xmlTxPdoDefaultSm;
											xmlPDO.fix = xmlTxPdoFixed;
											xmlPDO.mandatory = xmlTxPdoMandatory;
											xmlPDO.virtualPdo = xmlTxPdoVirtual;
											xmlPDO.overWrittenByModule = xmlTxPdoOverWrittenByModule;
											xmlPDO.excludedPDOs = xmlTxPdoExludedPDOList;
											xmlPDO.excludedSMs = xmlTxPdoExludedSMList;
											xmlPDOList.Add(xmlPDO);

											xmlReaderState = xmlReaderStates.Devices_Device_Children;
											break;
										case xmlReaderStates.Device_TxPDO_Name:
											xmlVarToDefault_NameType();
											xmlRead_NameType(Reader, ref xmlTxPdoNameType);

											xmlReaderState = xmlReaderStates.Device_TxPDO_Children;
											break;
										case xmlReaderStates.Device_TxPDO_ExcludedPDO:
											xmlVarToDefault_ExcludedPDO();

											if (xmlTxPdoExludedPDOList == null)
												xmlTxPdoExludedPDOList = new List<uint>();

											if (Reader.AttributeCount > 0)
											{
												if (Reader.MoveToAttribute("DependOnSlot"))
													xmlPdoDependOnSlot = Reader.Value == "true" || Reader.Value == "1";

												if (Reader.MoveToAttribute("DependOnSlotGroup"))
													xmlPdoDependOnSlotGroup = Reader.Value == "true" || Reader.Value == "1";
											}
											Reader.MoveToContent();
											xmlTxPdoExludedPDOList.Add(HexDecValueToUint(Reader.ReadElementContentAsString()));

											xmlReaderState = xmlReaderStates.Device_TxPDO_Children;
											break;
										case xmlReaderStates.Device_TxPDO_ExcludedSM:
											if (xmlTxPdoExludedSMList == null)
												xmlTxPdoExludedSMList = new List<uint>();

											Reader.MoveToContent();
											xmlTxPdoExludedSMList.Add(HexDecValueToUint(Reader.ReadElementContentAsString()));

											xmlReaderState = xmlReaderStates.Device_TxPDO_Children;
											break;

										//  Entry
										case xmlReaderStates.Device_TxPDO_Entry_Init:
											xmlVarToDefault_Entry();
											if (Reader.AttributeCount > 0)
												if (Reader.MoveToAttribute("Fixed"))
													xmlEntryFixed = Reader.Value == "true" || Reader.Value == "1";

											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Device_TxPDO_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Device_TxPDO_Children;
												else
													xmlReaderState = xmlReaderStates.Device_TxPDO_Entry_Children;
											}
											break;

										case xmlReaderStates.Device_TxPDO_Entry_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Index":
														xmlEntryIndex = HexDecValueToUint(Reader.ReadElementContentAsString());
														break;
													case "SubIndex":
														xmlEntrySubIndex = HexDecValueToUint(Reader.ReadElementContentAsString());
														break;
													case "BitLen":
														xmlEntryBitlen = (uint)Reader.ReadElementContentAsInt();
														break;
													case "Name":
														xmlReaderState = xmlReaderStates.Device_TxPDO_Entry_Name;
														break;
													case "Comment":
														Reader.Skip();
														break;
													case "DataType":
														xmlEntryDataType = Reader.ReadElementContentAsString();
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "Entry")
											{
												xmlReaderState = xmlReaderStates.Device_TxPDO_Entry_List;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Device_TxPDO_Entry_List:
											{
												if (xmlEntryList == null)
													xmlEntryList = new List<Entry>();

												xmlEntry = new Entry(string.Empty, 0, 0, 0, SlType.UNKNOWN);
												xmlEntry.name = xmlEntryNameType.Text();
												xmlEntry.nameType = xmlEntryNameType.Clone();

												xmlEntry.index = xmlEntryIndex;
												xmlEntry.subindex = xmlEntrySubIndex;
												xmlEntry.bitlen = xmlEntryBitlen;
												xmlEntry.fix = xmlEntryFixed;
												xmlEntry.dataType = xmlEntryDataType;
												xmlEntryList.Add(xmlEntry);

												xmlReaderState = xmlReaderStates.Device_TxPDO_Children;
												break;
											}
										case xmlReaderStates.Device_TxPDO_Entry_Name:
											xmlVarToDefault_NameType();
											xmlRead_NameType(Reader, ref xmlEntryNameType);

											xmlReaderState = xmlReaderStates.Device_TxPDO_Entry_Children;
											break;

										// Mailbox subtree
										case xmlReaderStates.Mailbox_Init:
											// The protocols found below are OR-ed into
											// xmlMbxProtocols; the connect state uses these bits
											// to decide which settings, checks and init commands
											// apply.
											xmlVarToDefault_Mbx();

											if (Reader.AttributeCount > 0)
											{
												if (Reader.MoveToAttribute("DataLinkLayer"))
													xmlMailBoxDLL = Reader.Value == "1" || Reader.Value == "true";
											}

											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Devices_Device_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Devices_Device_Children;
												else
													xmlReaderState = xmlReaderStates.Mailbox_Children;
											} // else
											break;

										case xmlReaderStates.Mailbox_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "AoE":
														xmlReaderState = xmlReaderStates.Mailbox_AOE_Init;
														break;
													case "EoE":
														xmlReaderState = xmlReaderStates.Mailbox_EOE_Init;
														break;
													case "CoE":
														xmlReaderState = xmlReaderStates.Mailbox_COE_Init;
														break;
													case "FoE":
														xmlReaderState = xmlReaderStates.Mailbox_FOE_Init;
														break;
													case "SoE":
														xmlReaderState = xmlReaderStates.Mailbox_SOE_Init;
														break;
													case "VoE":
														xmlReaderState = xmlReaderStates.Mailbox_VOE_Init;
														break;
													case "VendorSpecific":
														Reader.Skip();
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "Mailbox")
											{
												xmlReaderState = xmlReaderStates.Devices_Device_Children;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Mailbox_AOE_Init:
											xmlVarToDefault_AOE();
											if (Reader.AttributeCount > 0)
											{
												if (Reader.MoveToAttribute("AdsRouter"))
													xmlAoEAdsRouter = Reader.Value == "true" || Reader.Value == "1";

												if (Reader.MoveToAttribute("GenerateOwnNetId"))
													xmlAoEGenerateOwnNetId = Reader.Value == "true" || Reader.Value == "1";

												if (Reader.MoveToAttribute("InitializeOwnNetId"))
													xmlAoEInitializeOwnNetId = Reader.Value == "true" || Reader.Value == "1";
											}

											Reader.MoveToContent();
											// The AoE bit is set whether or not the AoE element
											// has children.
											xmlMbxProtocols |= MailProt.AOE;

											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Mailbox_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Mailbox_Children;
												else
													xmlReaderState = xmlReaderStates.Mailbox_AOE_Children;
											} // else
											break;

										case xmlReaderStates.Mailbox_EOE_Init:
											xmlVarToDefault_EOE();
											if (Reader.AttributeCount > 0)
											{
												if (Reader.MoveToAttribute("IP"))
													xmlEoEIP = Reader.Value == "true" || Reader.Value == "1";

												if (Reader.MoveToAttribute("MAC"))
													xmlEoEMAC = Reader.Value == "true" || Reader.Value == "1";

												if (Reader.MoveToAttribute("TimeStamp"))
													xmlEoETimeStamp = Reader.Value == "true" || Reader.Value == "1";
											}

											Reader.MoveToContent();
											xmlMbxProtocols |= MailProt.EOE;

											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Mailbox_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Mailbox_Children;
												else
													xmlReaderState = xmlReaderStates.Mailbox_EOE_Children;
											} // else
											break;

										case xmlReaderStates.Mailbox_FOE_Init:
											// FoE and VoE are only recorded as supported; their
											// content is skipped.
											xmlMbxProtocols |= MailProt.FOE;
											Reader.Skip();
											xmlReaderState = xmlReaderStates.Mailbox_Children;
											break;

										case xmlReaderStates.Mailbox_VOE_Init:
											xmlMbxProtocols |= MailProt.VOE;
											Reader.Skip();
											xmlReaderState = xmlReaderStates.Mailbox_Children;
											break;

										case xmlReaderStates.Mailbox_SOE_Init:
											// ChannelCount must be a plain integer; it drives the
											// multichannel subindex rewrite and the PDO-count
											// check in the connect state.
											xmlVarToDefault_SOE();
											if (Reader.AttributeCount > 0)
											{
												if (Reader.MoveToAttribute("ChannelCount"))
													xmlSoEChannelCount = int.Parse(Reader.Value);

												if (Reader.MoveToAttribute("DriveFollowsBit3Support"))
													xmlSoEBit3Support = Reader.Value == "true" || Reader.Value == "1";
											}

											Reader.MoveToContent();
											xmlMbxProtocols |= MailProt.SOE;

											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Mailbox_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Mailbox_Children;
												else
													xmlReaderState = xmlReaderStates.Mailbox_SOE_Children;
											} // else
											break;

										case xmlReaderStates.Mailbox_SOE_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "InitCmd":
														// Only InitCmd children of SoE are kept; obsolete
														// diagnostic children are skipped.
														xmlReaderState = xmlReaderStates.Mailbox_SOE_InitCmds_Init;
														break;

													// OBSOLETE-s
													case "DiagFile":
														Reader.Skip();
														break;
													case "DiagMessages":
														Reader.Skip();
														break;

													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "SoE")
											{
												xmlReaderState = xmlReaderStates.Mailbox_Children;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;
										case xmlReaderStates.Mailbox_SOE_InitCmds_Init:
											// Chn must be a plain integer; it becomes the header
											// SubIndex of this init command.
											xmlVarToDefault_InitCmd();
											if (Reader.AttributeCount > 0)
												if (Reader.MoveToAttribute("Chn"))
													xmlInitCmdSoEChannel = int.Parse(Reader.Value);

											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Mailbox_SOE_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Mailbox_SOE_Children;
												else
													xmlReaderState = xmlReaderStates.Mailbox_SOE_InitCmds_Children;
											}
											break;
										case xmlReaderStates.Mailbox_SOE_InitCmds_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Transition":
														xmlInitCmdTransation = Reader.ReadElementContentAsString();
														break;
													case "IDN":
														// IDN is read as an integer, not through the
														// hex-or-decimal converter.
														xmlInitCmdIDN = Reader.ReadElementContentAsInt();
														break;
													case "Data":
														xmlInitCmdHexBinary = Reader.ReadElementContentAsString();
														break;
													case "Comment":
														xmlInitCmdComment = Reader.ReadElementContentAsString();
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "InitCmd")
											{
												xmlReaderState = xmlReaderStates.Mailbox_SOE_InitCmds_List;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;
										case xmlReaderStates.Mailbox_SOE_InitCmds_List:
											// Init commands of all protocols go into parallel
											// lists that hold protocol, comment, header and data
											// at the same index. For SoE the IDN goes into Index
											// and the channel into SubIndex, narrowed to ushort
											// and byte, and the Data text is converted by
											// hexBinConv.
											if (xmlInitCmdProtocolList == null)
												xmlInitCmdProtocolList = new List<MailProt>();
											if (xmlInitCmdCommentList == null)
												xmlInitCmdCommentList = new List<string>();
											if (xmlInitCmdHeaderList == null)
												xmlInitCmdHeaderList = new List<MBDataHeader>();
											if (xmlInitCmdDataList == null)
												xmlInitCmdDataList = new List<byte[]>();

											xmlInitCmdHeader = new MBDataHeader();
											// strToEcatTr converts the Transition text into the
											// header's ExtraFlag.
											xmlInitCmdHeader.ExtraFlag = strToEcatTr(xmlInitCmdTransation);
											xmlInitCmdHeader.Index = (ushort)xmlInitCmdIDN;
											xmlInitCmdHeader.SubIndex = (byte)xmlInitCmdSoEChannel;

											xmlInitCmdProtocolList.Add(MailProt.SOE);
											xmlInitCmdCommentList.Add(xmlInitCmdComment);
											xmlInitCmdHeaderList.Add(xmlInitCmdHeader);
											xmlInitCmdDataList.Add(hexBinConv(xmlInitCmdHexBinary));

											xmlReaderState = xmlReaderStates.Mailbox_SOE_Children;
											break;

										case xmlReaderStates.Mailbox_COE_Init:
											xmlVarToDefault_COE();

											if (Reader.AttributeCount > 0)
											{
												// CoE capability flags use the true-or-1 rule and
												// are copied to the slave and its CoE mailbox in the
												// connect state.
												if (Reader.MoveToAttribute("SdoInfo"))
													xmlCoESdoInfo = Reader.Value == "true" || Reader.Value == "1";
												if (Reader.MoveToAttribute("PdoAssign"))
													xmlCoEPdoAssign = Reader.Value == "true" || Reader.Value == "1";
												if (Reader.MoveToAttribute("PdoConfig"))
													xmlCoEPdoConfig = Reader.Value == "true" || Reader.Value == "1";
												if (Reader.MoveToAttribute("PdoUpload"))
													xmlCoEPdoUpload = Reader.Value == "true" || Reader.Value == "1";
												if (Reader.MoveToAttribute("CompleteAccess"))
													xmlCoECompleteAccess = Reader.Value == "true" || Reader.Value == "1";

												if (Reader.MoveToAttribute("EdsFile"))
													xmlCoEEdsFile = Reader.ReadContentAsString();

												if (Reader.MoveToAttribute("SegmentedSdo"))
													xmlCoESegmentedSdo = Reader.Value == "true" || Reader.Value == "1";
												if (Reader.MoveToAttribute("DiagHistory"))
													xmlCoEDiagHistory = Reader.Value == "true" || Reader.Value == "1";
											}

											Reader.MoveToContent();
											xmlMbxProtocols |= MailProt.COE;

											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Mailbox_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Mailbox_Children;
												else
													xmlReaderState = xmlReaderStates.Mailbox_COE_Children;
											} // else
											break;

										case xmlReaderStates.Mailbox_COE_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Object":
														// Object elements under CoE are skipped and not
														// stored.
														Reader.Skip();
														break;
													case "InitCmd":
														xmlReaderState = xmlReaderStates.Mailbox_COE_InitCmds_Init;
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "CoE")
											{
												xmlReaderState = xmlReaderStates.Mailbox_Children;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;
										case xmlReaderStates.Mailbox_COE_InitCmds_Init:
											// CompleteAccess on a CoE InitCmd later becomes header
											// Flag 1.
											xmlVarToDefault_InitCmd();
											if (Reader.AttributeCount > 0)
											{
												if (Reader.MoveToAttribute("CompleteAccess"))
													xmlInitCmdCoECompleteAccess = Reader.Value == "true" || Reader.Value == "1";

												if (Reader.MoveToAttribute("OverwrittenByModule"))
													xmlInitCmdCoEOverwByModule = Reader.Value == "true" || Reader.Value == "1";
											}

											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Mailbox_COE_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Mailbox_COE_Children;
												else
													xmlReaderState = xmlReaderStates.Mailbox_COE_InitCmds_Children;
											}
											break;
										case xmlReaderStates.Mailbox_COE_InitCmds_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Transition":
														xmlInitCmdTransation = Reader.ReadElementContentAsString();
														break;
													case "Index":
														// Index and SubIndex are converted by
														// HexDecValueToUint and narrowed when the header is
														// built.
														xmlInitCmdIndex = HexDecValueToUint(Reader.ReadElementContentAsString());
														break;
													case "SubIndex":
														xmlInitCmdSubIndex = HexDecValueToUint(Reader.ReadElementContentAsString());
														break;
													case "Data":
														xmlInitCmdHexBinary = Reader.ReadElementContentAsString();
														break;
													case "Comment":
														xmlInitCmdComment = Reader.ReadElementContentAsString();
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "InitCmd")
											{
												xmlReaderState = xmlReaderStates.Mailbox_COE_InitCmds_List;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;
										case xmlReaderStates.Mailbox_COE_InitCmds_List:
											if (xmlInitCmdProtocolList == null)
												xmlInitCmdProtocolList = new List<MailProt>();
											if (xmlInitCmdCommentList == null)
												xmlInitCmdCommentList = new List<string>();
											if (xmlInitCmdHeaderList == null)
												xmlInitCmdHeaderList = new List<MBDataHeader>();
											if (xmlInitCmdDataList == null)
												xmlInitCmdDataList = new List<byte[]>();

											xmlInitCmdHeader = new MBDataHeader();
											xmlInitCmdHeader.ExtraFlag = strToEcatTr(xmlInitCmdTransation);
											// Narrowing keeps only the low bits: a SubIndex of
											// 0x101 would be stored as 0x01.
											xmlInitCmdHeader.Index = (ushort)xmlInitCmdIndex;
											xmlInitCmdHeader.SubIndex = (byte)xmlInitCmdSubIndex;
											// Flag is 1 for complete access and 0 otherwise; the
											// connect state leaves Flag untouched for CoE.
											xmlInitCmdHeader.Flag = (byte)(xmlInitCmdCoECompleteAccess ? 1 : 0);

											xmlInitCmdProtocolList.Add(MailProt.COE);
											xmlInitCmdCommentList.Add(xmlInitCmdComment);
											xmlInitCmdHeaderList.Add(xmlInitCmdHeader);
											xmlInitCmdDataList.Add(hexBinConv(xmlInitCmdHexBinary));

											xmlReaderState = xmlReaderStates.Mailbox_COE_Children;
											break;

										case xmlReaderStates.Mailbox_EOE_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "InitCmd":
														xmlReaderState = xmlReaderStates.Mailbox_EOE_InitCmds_Init;
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "EoE")
											{
												xmlReaderState = xmlReaderStates.Mailbox_Children;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;
										case xmlReaderStates.Mailbox_EOE_InitCmds_Init:
											// EoE init commands reset the shared init-command
											// fields like the other protocols.
											xmlVarToDefault_InitCmd();
											aCount = Reader.AttributeCount;
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Mailbox_EOE_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Mailbox_EOE_Children;
												else
													xmlReaderState = xmlReaderStates.Mailbox_EOE_InitCmds_Children;
											}
											break;
										case xmlReaderStates.Mailbox_EOE_InitCmds_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Transition":
														xmlInitCmdTransation = Reader.ReadElementContentAsString();
														break;
													case "Type":
														// Type is read as an integer frame type and stored
														// both in the header's Service byte and in its own
														// list.
														xmlInitCmdEoEFrameType = Reader.ReadElementContentAsInt();
														break;
													case "Data":
														xmlInitCmdHexBinary = Reader.ReadElementContentAsString();
														break;
													case "Comment":
														xmlInitCmdComment = Reader.ReadElementContentAsString();
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "InitCmd")
											{
												xmlReaderState = xmlReaderStates.Mailbox_EOE_InitCmds_List;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;
										case xmlReaderStates.Mailbox_EOE_InitCmds_List:
											if (xmlInitCmdProtocolList == null)
												xmlInitCmdProtocolList = new List<MailProt>();
											if (xmlInitCmdCommentList == null)
												xmlInitCmdCommentList = new List<string>();
											if (xmlInitCmdHeaderList == null)
												xmlInitCmdHeaderList = new List<MBDataHeader>();
											if (xmlInitCmdDataList == null)
												xmlInitCmdDataList = new List<byte[]>();
											// Only EoE commands add to xmlInitCmdFrameTypeList, so
											// when protocols are mixed its indexes do not line up
											// with the other init-command lists.
											if (xmlInitCmdFrameTypeList == null)
												xmlInitCmdFrameTypeList = new List<int>();

											xmlInitCmdHeader = new MBDataHeader();
											xmlInitCmdHeader.ExtraFlag = strToEcatTr(xmlInitCmdTransation);
											xmlInitCmdHeader.Service = (byte)xmlInitCmdEoEFrameType;

											xmlInitCmdProtocolList.Add(MailProt.EOE);
											xmlInitCmdCommentList.Add(xmlInitCmdComment);
											xmlInitCmdFrameTypeList.Add(xmlInitCmdEoEFrameType);
											xmlInitCmdHeaderList.Add(xmlInitCmdHeader);
											xmlInitCmdDataList.Add(hexBinConv(xmlInitCmdHexBinary));

											xmlReaderState = xmlReaderStates.Mailbox_EOE_Children;
											break;

										case xmlReaderStates.Mailbox_AOE_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "InitCmd":
														xmlReaderState = xmlReaderStates.Mailbox_AOE_InitCmds_Init;
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "AoE")
											{
												xmlReaderState = xmlReaderStates.Mailbox_Children;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;
										case xmlReaderStates.Mailbox_AOE_InitCmds_Init:
											// AoE init commands carry only transition, data and
											// comment.
											xmlVarToDefault_InitCmd();
											aCount = Reader.AttributeCount;
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Mailbox_AOE_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Mailbox_AOE_Children;
												else
													xmlReaderState = xmlReaderStates.Mailbox_AOE_InitCmds_Children;
											}
											break;
										case xmlReaderStates.Mailbox_AOE_InitCmds_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Transition":
														xmlInitCmdTransation = Reader.ReadElementContentAsString();
														break;
													case "Data":
														xmlInitCmdHexBinary = Reader.ReadElementContentAsString();
														break;
													case "Comment":
														xmlInitCmdComment = Reader.ReadElementContentAsString();
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "InitCmd")
											{
												xmlReaderState = xmlReaderStates.Mailbox_AOE_InitCmds_List;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;
										case xmlReaderStates.Mailbox_AOE_InitCmds_List:
											if (xmlInitCmdProtocolList == null)
												xmlInitCmdProtocolList = new List<MailProt>();
											if (xmlInitCmdCommentList == null)
												xmlInitCmdCommentList = new List<string>();
											if (xmlInitCmdHeaderList == null)
												xmlInitCmdHeaderList = new List<MBDataHeader>();
											if (xmlInitCmdDataList == null)
												xmlInitCmdDataList = new List<byte[]>();

											xmlInitCmdHeader = new MBDataHeader();
											// An AoE header gets only the transition flag here;
											// its remaining fields are set in the connect state.
											xmlInitCmdHeader.ExtraFlag = strToEcatTr(xmlInitCmdTransation);

											xmlInitCmdProtocolList.Add(MailProt.AOE);
											xmlInitCmdCommentList.Add(xmlInitCmdComment);
											xmlInitCmdHeaderList.Add(xmlInitCmdHeader);
											xmlInitCmdDataList.Add(hexBinConv(xmlInitCmdHexBinary));

											xmlReaderState = xmlReaderStates.Mailbox_AOE_Children;
											break;

										case xmlReaderStates.Device_DC_Init:
											// Each DC flag is stored as 1 for true or 1 and as -1
											// otherwise; the connect state turns only positive
											// values into true, so a flag absent from the file
											// keeps whatever xmlVarToDefault_DC set.
											xmlVarToDefault_DC();
											if (Reader.AttributeCount > 0)
											{
												if (Reader.MoveToAttribute("UnknownFRMW"))
													xmlDCUnknownFRMW = Reader.Value == "true" || Reader.Value == "1" ? 1 : -1;

												if (Reader.MoveToAttribute("Unknown64Bit"))
													xmlDCUnknown64 = Reader.Value == "true" || Reader.Value == "1" ? 1 : -1;

												if (Reader.MoveToAttribute("ExternalRefClock"))
													xmlDCExtRefClock = Reader.Value == "true" || Reader.Value == "1" ? 1 : -1;

												if (Reader.MoveToAttribute("PotentialReferenceClock"))
													xmlDCPotRefClock = Reader.Value == "true" || Reader.Value == "1" ? 1 : -1;

												if (Reader.MoveToAttribute("TimeLoopControlOnly"))
													xmlDCTimeLoopOnly = Reader.Value == "true" || Reader.Value == "1" ? 1 : -1;
											}
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Devices_Device_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Devices_Device_Children;
												else
													xmlReaderState = xmlReaderStates.Device_DC_Children;
											}
											break;

										case xmlReaderStates.Device_DC_Children: // Device Distributed Clock
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "OpMode":
														xmlReaderState = xmlReaderStates.Device_DC_OpMode_Init;
														break;
													case "VendorSpecific":
														Reader.Skip();
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "Dc")
											{
												xmlReaderState = xmlReaderStates.Devices_Device_Children;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;
										case xmlReaderStates.Device_DC_OpMode_Init:
											// Each OpMode resets its fields before its children
											// are read.
											xmlVarToDefault_DCOpMode();
											aCount = Reader.AttributeCount;
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Device_DC_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Device_DC_Children;
												else
													xmlReaderState = xmlReaderStates.Device_DC_OpMode_Children;
											}
											break;
										case xmlReaderStates.Device_DC_OpMode_Children: // Device Distributed Clock OpMode
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Name":
														// Name and description are kept as text;
														// AssignActivate is converted by HexDecValueToUint.
														xmlDcOpModeName = Reader.ReadElementContentAsString();
														break;
													case "Desc":
														xmlDcOpModeDescription = Reader.ReadElementContentAsString();
														break;
													case "AssignActivate":
														xmlDcOpModeAssignAct = HexDecValueToUint(Reader.ReadElementContentAsString());
														break;

													case "CycleTimeSync0":
														xmlReaderState = xmlReaderStates.Device_DC_OpMode_CycTime0;
														break;
													case "ShiftTimeSync0":
														xmlReaderState = xmlReaderStates.Device_DC_OpMode_ShiftTime0;
														break;
													case "CycleTimeSync1":
														xmlReaderState = xmlReaderStates.Device_DC_OpMode_CycTime1;
														break;
													case "ShiftTimeSync1":
														xmlReaderState = xmlReaderStates.Device_DC_OpMode_ShiftTime1;
														break;

													// Obsolete
													case "Sm":
														Reader.Skip();
														break;
													case "VendorSpecific":
														// TwinCat specific
														Reader.Skip();
														break;

													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "OpMode")
											{
												xmlReaderState = xmlReaderStates.Device_DC_OpMode_List;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Device_DC_OpMode_CycTime0:
											// Factor is parsed as a decimal integer by
											// Convert.ToInt32, and the Spec flag records that it
											// was present.
											if (Reader.AttributeCount > 0 && Reader.MoveToAttribute("Factor"))
											{
												xmlDcOpModeCycle0Factor = Convert.ToInt32(Reader.Value);
												xmlDcCycle0FactorSpec = true;
											}
											Reader.MoveToElement();
											// Cycle and shift times are converted by
											// HexDecValueToSint after MoveToElement has left the
											// attribute.
											xmlDcOpModeCycle0 = HexDecValueToSint(Reader.ReadElementContentAsString());
											xmlReaderState = xmlReaderStates.Device_DC_OpMode_Children;
											break;
										case xmlReaderStates.Device_DC_OpMode_ShiftTime0:
											// Shift times may also carry Input and delay
											// attributes; the delays are parsed as decimal
											// integers.
											if (Reader.AttributeCount > 0)
											{
												if (Reader.MoveToAttribute("Factor"))
												{
													xmlDcOpModeShift0Factor = Convert.ToInt32(Reader.Value);
													xmlDcShift0FactorSpec = true;
												}
												if (Reader.MoveToAttribute("Input"))
													xmlDcOpModeShift0Input = Reader.Value == "true" || Reader.Value == "1";

												if (Reader.MoveToAttribute("OutputDelayTime"))
													xmlDcOpModeShift0OutputDelay = Convert.ToInt32(Reader.Value);

												if (Reader.MoveToAttribute("InputDelayTime"))
													xmlDcOpModeShift0InputDelay = Convert.ToInt32(Reader.Value);
											}
											Reader.MoveToElement();
											xmlDcOpModeShift0 = HexDecValueToSint(Reader.ReadElementContentAsString());
											xmlReaderState = xmlReaderStates.Device_DC_OpMode_Children;
											break;
										case xmlReaderStates.Device_DC_OpMode_CycTime1:
											if (Reader.AttributeCount > 0 && Reader.MoveToAttribute("Factor"))
											{
												xmlDcOpModeCycle1Factor = Convert.ToInt32(Reader.Value);
												xmlDcCycle1FactorSpec = true;
											}
											Reader.MoveToElement();
											xmlDcOpModeCycle1 = HexDecValueToSint(Reader.ReadElementContentAsString());
											xmlReaderState = xmlReaderStates.Device_DC_OpMode_Children;
											break;
										case xmlReaderStates.Device_DC_OpMode_ShiftTime1:
											if (Reader.AttributeCount > 0)
											{
												if (Reader.MoveToAttribute("Factor"))
												{
													xmlDcOpModeShift1Factor = Convert.ToInt32(Reader.Value);
													xmlDcShift1FactorSpec = true;
												}
												if (Reader.MoveToAttribute("Input"))
													xmlDcOpModeShift1Input = Reader.Value == "true" || Reader.Value == "1";

												if (Reader.MoveToAttribute("OutputDelayTime"))
													xmlDcOpModeShift1OutputDelay = Convert.ToInt32(Reader.Value);

												if (Reader.MoveToAttribute("InputDelayTime"))
													xmlDcOpModeShift1InputDelay = Convert.ToInt32(Reader.Value);
											}
											Reader.MoveToElement();
											xmlDcOpModeShift1 = HexDecValueToSint(Reader.ReadElementContentAsString());
											xmlReaderState = xmlReaderStates.Device_DC_OpMode_Children;
											break;
										case xmlReaderStates.Device_DC_OpMode_List:
											{
												if (xmlDcOptList == null)
													xmlDcOptList = new List<DC>();

												xmlDcOpMode = new DC();
												xmlDcOpMode.name = xmlDcOpModeName;
												xmlDcOpMode.description = xmlDcOpModeDescription;
												xmlDcOpMode.assignActivate = (short)xmlDcOpModeAssignAct;
												xmlDcOpMode.cycleT0 = xmlDcOpModeCycle0;
												xmlDcOpMode.shiftT0 = xmlDcOpModeShift0;
												xmlDcOpMode.cycleT1 = xmlDcOpModeCycle1;
												xmlDcOpMode.shiftT1 = xmlDcOpModeShift1;
												if (xmlDcCycle0FactorSpec)
													xmlDcOpMode.factorTimeT0 = xmlDcOpModeCycle0Factor;
												if (xmlDcShift0FactorSpec)
													xmlDcOpMode.factorShTimeT0 = xmlDcOpModeShift0Factor;
												if (xmlDcCycle1FactorSpec)
													xmlDcOpMode.factorTimeT1 = xmlDcOpModeCycle1Factor;
												if (xmlDcShift1FactorSpec)
													xmlDcOpMode.factorShTimeT1 = xmlDcOpModeShift1Factor;
												xmlDcOptList.Add(xmlDcOpMode);
												xmlReaderState = xmlReaderStates.Device_DC_Children;
												break;
											}

										case xmlReaderStates.Device_Slots_Init:
											// Slot limits and increments are converted by
											// HexDecValueToSint; DownloadModuleListTransition
											// stays text.
											xmlVarToDefault_Slots();
											if (Reader.AttributeCount > 0)
											{
												if (Reader.MoveToAttribute("DownloadModuleIdentList"))
													xmlDeviceSlots.DownloadModuleIdentList = Reader.Value == "true" || Reader.Value == "1";

												if (Reader.MoveToAttribute("DownloadModuleAddressList"))
													xmlDeviceSlots.DownloadModuleAddressList = Reader.Value == "true" || Reader.Value == "1";

												if (Reader.MoveToAttribute("DownloadModuleListTransition"))
													xmlDeviceSlots.DownloadModuleListTransition = Reader.Value;

												if (Reader.MoveToAttribute("MaxSlotCount"))
													xmlDeviceSlots.MaxSlotCount = HexDecValueToSint(Reader.Value);

												if (Reader.MoveToAttribute("MaxSlotGroupCount"))
													xmlDeviceSlots.MaxSlotGroupCount = HexDecValueToSint(Reader.Value);

												if (Reader.MoveToAttribute("SlotPdoIncrement"))
													xmlDeviceSlots.SlotPdoIncrement = HexDecValueToSint(Reader.Value);

												if (Reader.MoveToAttribute("SlotGroupPdoIncrement"))
													xmlDeviceSlots.SlotGroupPdoIncrement = HexDecValueToSint(Reader.Value);

												if (Reader.MoveToAttribute("SlotIndexIncrement"))
													xmlDeviceSlots.SlotIndexIncrement = HexDecValueToSint(Reader.Value);

												if (Reader.MoveToAttribute("SlotGroupIndexIncrement"))
													xmlDeviceSlots.SlotGroupIndexIncrement = HexDecValueToSint(Reader.Value);
											}

											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Devices_Device_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Devices_Device_Children;
												else
													xmlReaderState = xmlReaderStates.Device_Slots_Children;
											}
											break;

										case xmlReaderStates.Device_Slots_Children:
											// Slot and ModulePdoGroup children are parsed;
											// SlotGroupData and SlotSelections are skipped.
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Slot":
														xmlReaderState = xmlReaderStates.Device_Slot_Init;
														break;
													// OBSOLETE
													case "SlotGroupData":
														Reader.Skip();
														break;

													case "ModulePdoGroup":
														xmlReaderState = xmlReaderStates.Device_Slots_ModuleGroup_Init;
														break;

													case "SlotSelections":
														Reader.Skip();
														break;

													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "Slots")
											{
												xmlReaderState = xmlReaderStates.Device_Slots_List;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Device_Slot_Init:
											// xmlVarToDefault_Slot prepares xmlSlot, whose
											// attributes are converted by HexDecValueToSint.
											xmlVarToDefault_Slot();
											if (Reader.AttributeCount > 0)
											{
												if (Reader.MoveToAttribute("SlotGroup"))
													xmlSlot.SlotGroup = HexDecValueToSint(Reader.Value);

												if (Reader.MoveToAttribute("MinInstances"))
													xmlSlot.MinInstances = HexDecValueToSint(Reader.Value);

												if (Reader.MoveToAttribute("MaxInstances"))
													xmlSlot.MaxInstances = HexDecValueToSint(Reader.Value);

												if (Reader.MoveToAttribute("SlotPdoIncrement"))
													xmlSlot.SlotPdoIncrement = HexDecValueToSint(Reader.Value);

												if (Reader.MoveToAttribute("SlotGroupPdoIncrement"))
													xmlSlot.SlotGroupPdoIncrement = HexDecValueToSint(Reader.Value);

												if (Reader.MoveToAttribute("SlotIndexIncrement"))
													xmlSlot.SlotIndexIncrement = HexDecValueToSint(Reader.Value);

												if (Reader.MoveToAttribute("SlotGroupIndexIncrement"))
													xmlSlot.SlotGroupIndexIncrement = HexDecValueToSint(Reader.Value);

												if (Reader.MoveToAttribute("TreeView"))
													xmlSlot.TreeView = Reader.Value;
											}

											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Device_Slots_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Device_Slots_Children;
												else
													xmlReaderState = xmlReaderStates.Device_Slot_Children;
											}
											break;

										case xmlReaderStates.Device_Slot_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Name":
														// A slot's Name is read inline into xmlSlot.Name
														// without a separate state.
														xmlRead_NameType(Reader, ref xmlSlot.Name);
														break;
													case "ModuleIdent":
														xmlReaderState = xmlReaderStates.Device_Slot_ModIdent_Init;
														break;
													case "ModuleClass":
														xmlReaderState = xmlReaderStates.Device_Slot_ModClass_Init;
														break;

													case "Image16x14":
														Reader.Skip();
														break;
													case "ImageFile16x14":
														xmlSlot.ImageFile16x14 = Reader.ReadElementContentAsString();
														break;
													case "ImageData16x14":
														xmlSlot.ImageData16x14 = Reader.ReadElementContentAsString();
														break;

													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "Slot")
											{
												xmlReaderState = xmlReaderStates.Device_Slot_List;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Device_Slot_ModIdent_Init:
											// Each ModuleIdent adds one ident and a matching
											// default flag, true when the Default attribute
											// converts to a nonzero value. The two lists stay
											// aligned, and the first true flag later picks the
											// module placed into each slot instance.
											xmlVarToDefault_ModIdent();
											if (Reader.AttributeCount > 0 && Reader.MoveToAttribute("Default"))
												xmlModuleIdentDefault = HexDecValueToUint(Reader.Value);

											Reader.MoveToContent();
											xmlModuleIdent = HexDecValueToUint(Reader.ReadElementContentAsString());
											if (xmlModuleIdentList == null)
												xmlModuleIdentList = new List<uint>();

											if (xmlModuleIdentDefaultList == null)
												xmlModuleIdentDefaultList = new List<bool>();


											xmlModuleIdentList.Add(xmlModuleIdent);
											xmlModuleIdentDefaultList.Add(xmlModuleIdentDefault != 0);

											xmlReaderState = xmlReaderStates.Device_Slot_Children;
											break;

										case xmlReaderStates.Device_Slot_ModClass_Init:
											// ModuleClass elements reset their fields before
											// reading class, vendor, name and images.
											xmlVarToDefault_ModClass();
											aCount = Reader.AttributeCount;
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Device_Slot_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Device_Slot_Children;
												else
													xmlReaderState = xmlReaderStates.Device_Slot_ModClass_Children;
											}
											break;

										case xmlReaderStates.Device_Slot_ModClass_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Class":
														xmlModuleClassClass = Reader.ReadElementContentAsString();
														break;
													case "VendorId":
														// VendorId is converted by HexDecValueToUint like
														// the file's own vendor id.
														xmlModuleClassVendor = HexDecValueToUint(Reader.ReadElementContentAsString());
														break;

													case "Name":
														xmlRead_NameType(Reader, ref xmlModuleClassName);
														break;
													case "Image16x14":
														Reader.Skip();
														break;
													case "ImageFile16x14":
														xmlModuleClassImageFile16x14 = Reader.ReadElementContentAsString();
														break;
													case "ImageData16x14":
														xmlModuleClassImageData16x14 = Reader.ReadElementContentAsString();
														break;

													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "ModuleClass")
											{
												xmlReaderState = xmlReaderStates.Device_Slot_ModClass_List;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Device_Slot_ModClass_List:
											{
												if (xmlModuleClassList == null)
													xmlModuleClassList = new List<tModuleClass>();

												tModuleClass tmp = new tModuleClass();
												tmp.Class = xmlModuleClassClass;
												tmp.VendorId = xmlModuleClassVendor;
												tmp.Name = xmlModuleClassName;
												tmp.ImageFile16x14 = xmlModuleClassImageFile16x14;
												tmp.ImageData16x14 = xmlModuleClassImageData16x14;
												xmlModuleClassList.Add(tmp);

												xmlReaderState = xmlReaderStates.Device_Slot_Children;
												break;
											}

										case xmlReaderStates.Device_Slots_ModuleGroup_Init:
											// Alignment must be a plain integer; RxPdo and TxPdo
											// are converted by HexDecValueToSint, and the element
											// text is the group name.
											xmlVarToDefault_ModulePdoGroup();

											if (Reader.AttributeCount > 0)
											{
												if (Reader.MoveToAttribute("Alignment"))
													xmlModulePdoGroupAlign = int.Parse(Reader.Value);

												if (Reader.MoveToAttribute("RxPdo"))
													xmlModulePdoGroupRxPdo = HexDecValueToSint(Reader.Value);

												if (Reader.MoveToAttribute("TxPdo"))
													xmlModulePdoGroupTxPdo = HexDecValueToSint(Reader.Value);
											}

											Reader.MoveToContent();
											xmlModulePdoGroupName = Reader.ReadElementContentAsString();
											xmlReaderState = xmlReaderStates.Device_Slots_ModuleGroup_List;
											break;
										case xmlReaderStates.Device_Slots_ModuleGroup_List:
											{
												if (xmlModulePdoGroups == null)
													xmlModulePdoGroups = new List<tModulePdoGroup>();

												tModulePdoGroup tmp = new tModulePdoGroup();
												tmp.Name = xmlModulePdoGroupName;
												tmp.RxPdo = xmlModulePdoGroupRxPdo;
												tmp.TxPdo = xmlModulePdoGroupTxPdo;
												tmp.Alignment = xmlModulePdoGroupAlign;
												xmlModulePdoGroups.Add(tmp);

												xmlReaderState = xmlReaderStates.Device_Slots_Children;
												break;
											}

										case xmlReaderStates.Device_Slot_List:
											// The slot takes the current ident, default and class
											// lists by reference.
											if (xmlSlotList == null)
												xmlSlotList = new List<tSlot>();

											xmlSlot.ModuleIdent = xmlModuleIdentList;
											xmlSlot.ModuleIdentDefault = xmlModuleIdentDefaultList;
											xmlSlot.ModulClassList = xmlModuleClassList;
											xmlSlotList.Add(xmlSlot);

											xmlReaderState = xmlReaderStates.Device_Slots_Children;
											break;

										case xmlReaderStates.Device_Slots_List:
											// The Slots end tag assembles the description from the
											// slot list and the group, PDO group and selection
											// lists.
											xmlDeviceSlots.slots = xmlSlotList;
											xmlDeviceSlots.SlotGroupDatas = xmlSlotGroupDatas;
											xmlDeviceSlots.ModulePdoGroups = xmlModulePdoGroups;
											xmlDeviceSlots.SlotSectionNameList = xmlSlotSectionNameList;
											xmlDeviceSlots.SlotSectionModulIdentList = xmlSlotSectionModulIdentList;

											xmlReaderState = xmlReaderStates.Devices_Device_Children;
											break;

										case xmlReaderStates.Device_ESC_Init:
											// ESC registers are reset per device and read from
											// child elements.
											xmlVarToDefault_ESC();
											aCount = Reader.AttributeCount;
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Devices_Device_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Devices_Device_Children;
												else
													xmlReaderState = xmlReaderStates.Device_ESC_Children;
											}
											break;

										case xmlReaderStates.Device_ESC_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Reg0108":
														// Register values are converted by HexDecValueToSint
														// and copied to the slave unchanged.
														xmlESCReg0108 = HexDecValueToSint(Reader.ReadElementContentAsString());
														break;
													case "Reg0400":
														xmlESCReg0400 = HexDecValueToSint(Reader.ReadElementContentAsString());
														break;
													case "Reg0410":
														xmlESCReg0410 = HexDecValueToSint(Reader.ReadElementContentAsString());
														break;
													case "Reg0420":
														xmlESCReg0420 = HexDecValueToSint(Reader.ReadElementContentAsString());
														break;
													// Obsolete - VendorSpecific
													case "VendorSpecific":
														Reader.Skip();
														break;

													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "ESC")
											{
												xmlReaderState = xmlReaderStates.Devices_Device_Children;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Device_Eeprom_Init:
											// EEPROM data is reset per device; Data is skipped,
											// while ByteSize, ConfigData, BootStrap and categories
											// are kept.
											xmlVarToDefault_Eeprom();
											aCount = Reader.AttributeCount;
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Devices_Device_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Devices_Device_Children;
												else
													xmlReaderState = xmlReaderStates.Device_Eeprom_Children;
											}
											break;

										case xmlReaderStates.Device_Eeprom_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Data":
														Reader.Skip();
														break;
													case "ByteSize":
														xmlEepromByteSize = Reader.ReadElementContentAsInt();
														break;
													case "ConfigData":
														xmlEepromConfigData = Reader.ReadElementContentAsString();
														break;
													case "BootStrap":
														// BootStrap is kept as text; the connect state
														// parses it only when it is exactly 16 characters
														// long.
														xmlEepromBootStrap = Reader.ReadElementContentAsString();
														break;
													case "Category":
														xmlReaderState = xmlReaderStates.Device_Eeprom_Category_Init;
														break;
													case "VendorSpecific":
														Reader.Skip();
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "Eeprom")
											{
												xmlReaderState = xmlReaderStates.Devices_Device_Children;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Device_Eeprom_Category_Init:
											xmlVarToDefault_EepromCategory();
											// PreserveOnlineData is OR-ed with its current value,
											// so a true from one category is not cleared by a
											// later category in the same read.
											if (Reader.AttributeCount > 0 && Reader.MoveToAttribute("PreserveOnlineData"))
												xmlPreserveData = xmlPreserveData || Reader.Value == "true" || Reader.Value == "1";

											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Device_Eeprom_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Device_Eeprom_Children;
												else
													xmlReaderState = xmlReaderStates.Device_Eeprom_Category_Children;
											}
											break;

										case xmlReaderStates.Device_Eeprom_Category_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "CatNo":
														xmlEepromCategoryNo = Reader.ReadElementContentAsInt();
														break;
													// Category data text goes through hexBinConv; a
													// conversion failure leaves an empty array instead
													// of ending the file.
													case "Data":
														try
														{
															xmlEepromCategoryData = hexBinConv(Reader.ReadElementContentAsString());
														}
														catch
														{
															xmlEepromCategoryData = new byte[0];
														}
														break;
													case "DataString":
														try
														{
															xmlEepromCategoryData = hexBinConv(Reader.ReadElementContentAsString());
														}
														catch
														{
															xmlEepromCategoryData = new byte[0];
														}
														break;
													case "DataUINT":
														// DataUINT yields two bytes and DataUDINT four, both
														// in the byte order of BitConverter.
														xmlEepromCategoryData = BitConverter.GetBytes((ushort)Reader.ReadElementContentAsInt());
														break;
													case "DataUDINT":
														xmlEepromCategoryData = BitConverter.GetBytes(Reader.ReadElementContentAsInt());
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "Category")
											{
												xmlReaderState = xmlReaderStates.Device_Eeprom_Category_List;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;

										case xmlReaderStates.Device_Eeprom_Category_List:
											{
												if (xmlEepromCategoryList == null)
													xmlEepromCategoryList = new List<byte[]>();

												// Each category becomes a block of a two-byte
												// category number, a two-byte size in 16-bit words,
												// and the data padded to an even length with 0xff.
												// Example: 3 data bytes give 4 + 3 + 1 = 8 bytes,
												// last byte 0xff, and size (8 - 4) / 2 = 2 words.
												byte[] tmp = new byte[4 + xmlEepromCategoryData.Length + (xmlEepromCategoryData.Length % 2)];
												if (xmlEepromCategoryData.Length % 2 == 1)
													tmp[tmp.Length - 1] = 0xff;

												Array.Copy(BitConverter.GetBytes((ushort)xmlEepromCategoryNo), 0, tmp, 0, 2);

												Array.Copy(BitConverter.GetBytes((ushort)((tmp.Length - 4) / 2)), 0, tmp, 2, 2);
												Array.Copy(xmlEepromCategoryData, 0, tmp, 4, xmlEepromCategoryData.Length);

												xmlEepromCategoryList.Add(tmp);

												xmlReaderState = xmlReaderStates.Device_Eeprom_Children;
												break;
											}

										case xmlReaderStates.Modules_Init:
											// Modules are read for every file that reaches
											// Descriptions, independent of whether any device in
											// the file matched.
											aCount = Reader.AttributeCount;
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Descriptions_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Descriptions_Children;
												else
													xmlReaderState = xmlReaderStates.Modules_Children;
											}
											break;
										case xmlReaderStates.Modules_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													case "Module":
														xmlReaderState = xmlReaderStates.Module_Init;
														break;
													case "VendorSpecific":
														Reader.Skip();
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "Modules")
											{
												xmlReaderState = xmlReaderStates.Descriptions_Children;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;
										case xmlReaderStates.Module_Init:
											// xmlListVarToDefault_Module resets all module fields;
											// Crc32 is converted by HexDecValueToUint.
											xmlListVarToDefault_Module();
											if (Reader.AttributeCount > 0)
											{
												if (Reader.MoveToAttribute("Crc32"))
													xmlModuleCrc32 = HexDecValueToUint(Reader.Value);
											}
											Reader.MoveToContent();
											if (Reader.IsEmptyElement)
											{
												Reader.Read(); Reader.MoveToContent();
												xmlReaderState = xmlReaderStates.Modules_Children;
											}
											else
											{
												Reader.Read(); Reader.MoveToContent();
												if (Reader.NodeType == XmlNodeType.EndElement)
													xmlReaderState = xmlReaderStates.Modules_Children;
												else
													xmlReaderState = xmlReaderStates.Module_Children;
											} // else
											break;

										case xmlReaderStates.Module_Children:
											if (Reader.NodeType == XmlNodeType.Element)
											{
												switch (Reader.Name)
												{
													// Type and the PDO elements get their own states;
													// Name and image texts are read inline.
													case "Type":
														xmlReaderState = xmlReaderStates.Module_Type;
														break;
													case "Name":
														xmlRead_NameType(Reader, ref xmlModuleName);
														break;
													case "RxPdo":
														xmlReaderState = xmlReaderStates.Module_RxPDO_Init;
														break;
													case "TxPdo":
														xmlReaderState = xmlReaderStates.Module_TxPDO_Init;
														break;
													case "SafetyParaMapping":
														xmlReaderState = xmlReaderStates.Module_SafetyPDO_Init;
														break;
													case "Mailbox":
														Reader.Skip();
														break;
													case "Profile":
														Reader.Skip();
														break;
													case "DcOpModeName":
														xmlModuleDcOpMode = Reader.ReadElementContentAsString();
														break;
													// Obsolete - VendorSpecific
													case "Image16x14":
														Reader.Skip();
														break;
													case "ImageFile16x14":
														xmlModuleImageFile16x14 = Reader.ReadElementContentAsString();
														break;
													case "ImageData16x14":
														xmlModuleImageData16x14 = Reader.ReadElementContentAsString();
														break;
													case "VendorSpecific":
														Reader.Skip();
														break;
													default:
														LogUnknownXmlNodeName(xmlFileName, Reader.Name);
														Reader.Skip();
														break;
												}
											}
											else if (Reader.NodeType == XmlNodeType.EndElement && Reader.Name == "Module")
											{
												xmlReaderState = xmlReaderStates.Modules_List;
											}
											else
											{
												Reader.Read();
												Reader.MoveToContent();
											}
											break;
										case xmlReaderStates.Module_Type:
											// ModuleIdent is converted by HexDecValueToUint,
											// ModulePdoGroup must be a plain integer, and
											// ModuleClass stays text.
											if (Reader.AttributeCount > 0)
											{
												if (Reader.MoveToAttribute("ModuleIdent"))
													xmlModuleTypeModuleIdent = HexDecValueToUint(Reader.Value);

												if (Reader.MoveToAttribute("ModuleClass"))
													xmlModuleTypeModuleClass = Reader.Value;

												if (Reader.MoveToAttribute("ModulePdoGroup"))
													xmlModuleModulePdogroup = int.Parse(Reader.Value);

												if (Reader.MoveToAttribute("SRA_ParameterSupported"))
													xmlModuleSRAParamSupport = Reader.Value == "true" || Reader.Value == "1";
											}
											Reader.MoveToContent();
											xmlModuleType = Reader.ReadElementContentAsString();
											xmlReaderState = xmlReaderStates.Module_Children;
											break;
										case xmlReaderStates.Module_RxPDO_Init:
											// xmlPdoReaderState is reset before each call, because
											// xmlRead_TRxPDO keeps its own sub-state and would
											// otherwise continue from the last PDO read.
											xmlPdoReaderState = xmlPdoReaderStates.Init;
											xmlRead_TRxPDO(Reader, ref xmlModuleRxPDO);
											xmlReaderState = xmlReaderStates.Module_Children;
											break;
										case xmlReaderStates.Module_TxPDO_Init:
											xmlPdoReaderState = xmlPdoReaderStates.Init;
											xmlRead_TRxPDO(Reader, ref xmlModuleTxPDO);
											xmlReaderState = xmlReaderStates.Module_Children;
											break;
										case xmlReaderStates.Module_SafetyPDO_Init:
											xmlPdoReaderState = xmlPdoReaderStates.Init;
											xmlRead_TRxPDO(Reader, ref xmlModuleSafetyPDO);
											xmlReaderState = xmlReaderStates.Module_Children;
											break;
										case xmlReaderStates.Modules_List:
											{
												if (xmlModuleList == null)
													xmlModuleList = new List<tModule>();

												tModule tmp = new tModule();
												tmp.Type = xmlModuleType;
												tmp.ModuleIdent = xmlModuleTypeModuleIdent;
												tmp.ModuleClass = xmlModuleTypeModuleClass;
												tmp.ModulePdoGroup = xmlModuleModulePdogroup;
												tmp.SRA_ParameterSupported = xmlModuleSRAParamSupport;
												tmp.Name = xmlModuleName;
												tmp.DcModeName = xmlModuleDcOpMode;
												tmp.CRC32 = xmlModuleCrc32;
												tmp.vendorId = xmlVendorId;
												tmp.EsiFileName = xmlFileName;

												tmp.RxPDOs = xmlModuleRxPDO;
												tmp.TxPDOs = xmlModuleTxPDO;
												tmp.SafetyPDOs = xmlModuleSafetyPDO;
												tmp.InitCmds = xmlModuleInitCmds;
												tmp.ModuleProfile = xmlModuleProfile;
												tmp.Image = xmlModuleImageData16x14;
												tmp.ImageFile = xmlModuleImageFile16x14;

												xmlModuleList.Add(tmp);

												xmlReaderState = xmlReaderStates.Modules_Children;
												break;
											}

										case xmlReaderStates.Device_Complete:
											// Apply changes to slave/chain lists
											if ((sx = sList.Find(delegate (Slave x) { return x.vendId == xmlVendorId && x.prodCode == xmlProductCode && x.revNum == xmlRevisionNum; })) == null)
											{
												// No further waiting slave matches: allSlaveFound
												// becomes true only if sList is now empty, and
												// reading continues with the next Device.
												allSlaveFound = sList.Count == 0;
												xmlReaderState = xmlReaderStates.Devices_Children;
											}
											else
											{
												// Slave found in xml...
												sList.Remove(sx);
												foundedSlaves++;
												xmlReaderState = xmlReaderStates.Device_SlaveXmlConnect;
											}
											break;

										case xmlReaderStates.Device_SlaveXmlConnect:
											// Module file references and profiles are stored on
											// the slave before anything else, which is all the
											// early dictionary exit below needs.
											sx.xmlModulFiles = xmlInfoReferenceList;
											sx.profiles = xmlProfileList;

											// With both readDictionary and readDictionaryExit set,
											// the call ends right after the first matched slave
											// has received its profiles, without closing the
											// remaining files or finishing the connect.
											if (readDictionary && readDictionaryExit)
												return true;

											// SoE parameter groups are filled from the profiles
											// only when one of the two group lists is still
											// missing.
											if (sx.mailSoE != null)
											{
												if (sx.mailSoE.GetParGroupParList == null || sx.mailSoE.GetParGroupNameList == null)
													FillSoEParamGroups(sx, xmlProfileList);
											}

											if (xmlGroupTypeList != null)
											{
												int idx;
												// The device's GroupType text is looked up in the
												// parallel group lists, and the same index supplies
												// type, image and local name.
												if ((idx = xmlGroupTypeList.FindIndex(delegate (string lGroup) { return lGroup == xmlDeviceGroupType; })) > -1)
												{
													sx.GroupType = xmlGroupTypeList[idx];                   // Group Type (ready)
													sx.GroupImage = xmlGroupImageDataList[idx];             // Image Data (optional)
													sx.GroupName = xmlGroupLocalNameList[idx];              // Local name (optional)
													sx.GroupNameType = xmlGroupNameType.Clone();
													sx.xmlGroupImage16x14 = xmlGroupImage1614List[idx];     // Group Image16x14 (optional)
												}
											}

											// Device Xml Name - PRIMARY - do not overwrite by group name...
											if (xmlDeviceNameType != null && xmlDeviceNameType.Text() != "")
											{
												sx.name = xmlDeviceNameType.Text();
												sx.deviceNameType = xmlDeviceNameType;
											}
											else
												sx.name = CommonText.TextUnknown;

											sx.xmlCheckProductCode = xmlCheckProductCode;
											sx.xmlCheckRevisionNo = xmlCheckRevisionNo;
											sx.xmlCheckSerialNo = xmlCheckSerialNo;
											sx.xmlDeviceType = xmlDeviceType;

											// NEEDED FOR CATEGORY LISTs
											sx.xmlEsiFile = xmlFileName;
											sx.xmlFilePath = xmlFilePath;
											sx.xmlEsiLine = xmlEsiLine;
											sx.xmlEsiColumn = xmlEsiColumn;
											// The slave's version text joins FileVersion and the
											// file's version comment with a comma. Example:
											// FileVersion 12 and comment abc give "12, abc"; with
											// no FileVersion it is just "abc".
											sx.xmlEsiVersion = xmlFileVersion == null ? "" : xmlFileVersion;
											sx.xmlEsiVersion += xmlFileVersionComment == null ? "" : (sx.xmlEsiVersion == "" ? "" : ", ") + xmlFileVersionComment;

											// Hidden types reach the slave only when the last
											// hidden type text read is non-empty.
											if (xmlHiddenDeviceType != null && xmlHiddenDeviceType.Length > 0)
												sx.hideTypes = xmlHiddenTypeList;

											sx.xmlUseLrdLwr = xmlUseLrdLwr;
											sx.ModulePdoGroup = xmlDeviceModulePdoGroup;

											// Device Physics => {Y:Ethernet; K/B:LVDS; H:HS-Ethernet}
											if (xmlDevicePhysics != null && xmlDevicePhysics != "")
											{
												bool eth = false;
												bool lvds = false;
												bool hs = false;
												int i;
												for (i = 0; i < xmlDevicePhysics.Length; i++)
												{
													if (xmlDevicePhysics[i] == 'Y')
														eth = true;
													if (xmlDevicePhysics[i] == 'K' || xmlDevicePhysics[i] == 'B')
														lvds = true;
													if (xmlDevicePhysics[i] == 'H')
														hs = true;
												}
												if (eth || hs)
													sx.phys = lvds ? (hs ? DevPhys.ETH_LVDS_HS : DevPhys.ETH_LVDS) : (hs ? DevPhys.ETH_HS : DevPhys.ETH);
												else if (lvds)
													sx.phys = DevPhys.LVDS;
											}
											else
												sx.phys = DevPhys.MII;
											sx.physXml = xmlDevicePhysics;

											sx.xmlEbusCurrent = xmlEbusCurrent;
											sx.xmlStartToSafeopNoSync = xmlStartToSafeopNoSync;
											sx.xmlIdentAdo = xmlIdentAdo;
											sx.xmlIdentReg134 = xmlIdentReg134;

											// Timeouts are applied only to slaves neither
											// XML-connected nor configured; xmlTimeOuts is copied
											// field by field into a new object.
											if (!sx.xmlConnected && !sx.conf)
											{
												TimeOuts timeOut = null;
												// Timeouts
												if (xmlTimeOuts != null)
												{
													timeOut = new TimeOuts();
													timeOut.PreOp = xmlTimeOuts.PreOp;
													timeOut.SafeOp = xmlTimeOuts.SafeOp;
													timeOut.BackInit = xmlTimeOuts.BackInit;
													timeOut.BackSafeOp = xmlTimeOuts.BackSafeOp;
													timeOut.Req = xmlTimeOuts.Req;
													timeOut.Res = xmlTimeOuts.Res;
												}
												if (timeOut != null)
													sx.time = timeOut;
											}

											// The FMMU, SM and PDO layout is rebuilt for slaves
											// not yet XML-connected, or for every matched slave
											// when the file set has changed.
											if (!sx.xmlConnected || xmlFilesChanged)
											{

												// bitValid marks a configured slave whose current
												// layout does not have all indexes zero, as
												// allIndexZero reports. In that case the XML data is
												// merged into the existing objects instead of
												// replacing them, so the configured PDO assignment
												// survives.
												bool bitValid = sx.conf && !allIndexZero(sx);

												// FMMUs are copied so the slave never shares FMMU
												// objects with the parser's list or with other
												// slaves of the same identity.
												List<FMMU> xmlFMMUListClone = null;
												if (xmlFMMUList != null)
												{
													xmlFMMUListClone = new List<FMMU>();
													foreach (FMMU f in xmlFMMUList)
													{
														FMMU tmp = new FMMU(string.Empty);
														tmp.name = f.name;
														tmp.xmlName = f.xmlName;
														tmp.assignedSm = f.assignedSm;
														tmp.assignedSu = f.assignedSu;
														xmlFMMUListClone.Add(tmp);
													}
												}

												List<PDO> xmlPDOListClone;
												// An unconfigured slave gets the copied FMMU list
												// outright, or an empty list when the XML has none.
												if (!sx.conf)
													sx.fmmu = xmlFMMUListClone != null ? xmlFMMUListClone : new List<FMMU>();
												else
												{
													if (xmlFMMUListClone != null)
													{
														// bit valid = keep logger pdo structure...
														int idx = 0;
														// A configured slave keeps its FMMU count: each XML
														// FMMU replaces the one at the same position and
														// takes over its SM list, and XML FMMUs beyond the
														// existing count are dropped.
														foreach (FMMU f in xmlFMMUListClone)
														{
															if (idx < sx.fmmu.Count)
															{
																f.sm = sx.fmmu[idx].sm;
																sx.fmmu[idx] = f;
															}

															idx++;
														}
													}
												}

												// SM objects
												List<SM> xmlSmListClone = null;
												// SMs are copied field by field; pdos are not
												// copied, so each copy starts with the list its
												// constructor provides.
												if (xmlSmList != null)
												{
													xmlSmListClone = new List<SM>();
													foreach (SM s in xmlSmList)
													{
														SM tmp = new SM(string.Empty, 0, 0);
														tmp.physStartAddr = s.physStartAddr;
														tmp.controlByte = s.controlByte;
														tmp.chEnable = s.chEnable;
														tmp.defSize = s.defSize;
														tmp.smid = s.smid;
														tmp.name = s.name;
														tmp.xmlName = s.xmlName;
														tmp.virtualSm = s.virtualSm;
														tmp.opOnly = s.opOnly;
														xmlSmListClone.Add(tmp);
													}
												}

												// SM + FMMU
												if (xmlSmListClone != null)
												{
													// An SM joins an FMMU when their names match and the
													// FMMU either has no assigned SM (-1) or is assigned
													// exactly this smid. Without bitValid the SM is
													// appended and its slot nulled so it is used once;
													// with bitValid it replaces the FMMU's SM of the
													// same smid and inherits that SM's PDOs.
													for (int i = 0; i < sx.fmmu.Count; i++)
													{
														// find FMMU assigned SM-s
														for (int j = 0; j < xmlSmListClone.Count; j++)
														{
															if (xmlSmListClone[j] != null && sx.fmmu[i].name.ToString() == xmlSmListClone[j].name.ToString())
															{
																if (sx.fmmu[i].assignedSm == -1 || (sx.fmmu[i].assignedSm != -1 && sx.fmmu[i].assignedSm == xmlSmListClone[j].smid))
																{
																	if (!bitValid)
																	{
																		sx.fmmu[i].sm.Add(xmlSmListClone[j]);
																		xmlSmListClone[j] = null;
																	}
																	else
																	{
																		for (int k = 0; k < sx.fmmu[i].sm.Count; k++)
																		{
																			if (xmlSmListClone[j] != null && sx.fmmu[i].sm[k].smid == xmlSmListClone[j].smid)
																			{
																				xmlSmListClone[j].pdos = sx.fmmu[i].sm[k].pdos;
																				sx.fmmu[i].sm[k] = xmlSmListClone[j];
																				xmlSmListClone[j] = null;
																			}
																		}
																	}
																}
															}
														}
													}
												}

												// Other/extra SMs (unknown purpose - possible some special purpose)
												if (xmlSmListClone != null)
												{
													// SMs not used by any FMMU are handled here. Without
													// bitValid the extra list is emptied and rebuilt;
													// with bitValid existing entries are replaced by
													// position and keep their PDOs.
													int idx;
													if (!bitValid)
													{
														// restore logger structure
														if (sx.extraSM == null)
															sx.extraSM = new List<SM>();
														else
															sx.extraSM.Clear();
													}
													idx = 0;

													for (int i = 0; i < xmlSmListClone.Count; i++)
													{
														if (xmlSmListClone[i] != null)
														{
															switch (xmlSmListClone[i].name)
															{
																// Mailbox SMs are found by name: the outgoing one
																// gets smid 0 and the incoming one smid 1, and
																// either sets the slave's mail flag.
																case FMMUName.MBoxOut:
																	sx.mail = true;
																	xmlSmListClone[i].smid = 0;
																	sx.mailOut = xmlSmListClone[i];
																	break;
																case FMMUName.MBoxIn:
																	sx.mail = true;
																	xmlSmListClone[i].smid = 1;
																	sx.mailIn = xmlSmListClone[i];
																	break;
																default:
																	// Only SMs whose name no XML FMMU carries become
																	// extra SMs; an SM named like an FMMU but not
																	// attached to it is dropped.
																	if (xmlFMMUList == null || xmlFMMUList.Find(delegate (FMMU xmlFMMU) { return xmlFMMU.name == xmlSmListClone[i].name; }) == null)
																	{
																		if (!bitValid)
																		{
																			sx.extraSM.Add(xmlSmListClone[i]);
																		}
																		else if (sx.extraSM.Count > idx && sx.extraSM[idx] != null)
																		{
																			xmlSmListClone[i].pdos = sx.extraSM[idx].pdos;
																			sx.extraSM[idx] = xmlSmListClone[i];
																		}
																		else
																		{
																			sx.extraSM.Add(xmlSmListClone[i]);
																		}

																		idx++;
																	}
																	break;
															}
														}
													}
												}

												// Multichannel SoE devices get each entry subindex
												// set to the channel that GetChannelFromPDOIndex
												// derives from the PDO index.
												if ((xmlMbxProtocols & MailProt.SOE) == MailProt.SOE && xmlSoEChannelCount > 1 && xmlPDOList != null)
												{
													// Add/overwrite SoE pdo entry subindex
													bool invalidSubIndex = true;
													foreach (PDO pdo in xmlPDOList)
													{
														if (pdo.entries != null)
														{
															foreach (Entry e in pdo.entries)
															{
																// Only first time!!!!
																if (invalidSubIndex && e.subindex != 0 && e.subindex != ECAT.PDOSettingsView.GetChannelFromPDOIndex(pdo.index))
																{
																	string warn = ZentaDex_Resource.XML_READER_ERROR_GENERAL + " Multichannel SoE device has invalid entry subindex!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0E5\nDevice name: " + (xmlDeviceNameType == null || xmlDeviceNameType.TextCount == 0 ? CommonText.TextUnknown : xmlDeviceNameType.Text()) + "\nFile name: " + xmlFileName + "\n" + CommonText.TextContinue;

																	if (callForm != null && !callForm.DisposedForm)
																	{
																		string text = ZentaDex_Resource.XML_NOT_FOUND_XSDSCHEMA + " " + CommonText.TextContinue;
																		if ((VELRETORDialogResult)callForm.Invoke(new MBoxDelegateResult(MessageBoxErrorYesNo), warn) == VELRETORDialogResult.No)
																			return false;
																		invalidSubIndex = false;
																	}
																}

																// The rewrite also runs for subindex zero, and it
																// changes the entries in xmlPDOList, which the
																// slave's xmlPDOList copy below reflects.
																e.subindex = ECAT.PDOSettingsView.GetChannelFromPDOIndex(pdo.index);
															}
														}
													}
												}

												// PDOs and entries are copied in depth so each slave
												// gets its own objects; excluded lists are copied
												// value by value.
												xmlPDOListClone = null;
												if (xmlPDOList != null)
												{
													xmlPDOListClone = new List<PDO>();
													foreach (PDO p in xmlPDOList)
													{
														PDO tmp = new PDO(p.input, p.name, p.index);
														tmp.sm = p.sm;
														tmp.fix = p.fix;
														tmp.mandatory = p.mandatory;
														tmp.nameType = p.nameType.Clone();

														tmp.excludedPDOs = new List<uint>();
														if (p.excludedPDOs != null)
															foreach (uint ep in p.excludedPDOs)
																tmp.excludedPDOs.Add(ep);

														tmp.excludedSMs = new List<uint>();
														if (p.excludedSMs != null)
															foreach (uint es in p.excludedSMs)
																tmp.excludedSMs.Add(es);

														// Entries
														if (p.entries != null)
														{
															foreach (Entry e in p.entries)
															{
																Entry eTmp = new Entry(string.Empty, 0, 0, 0, SlType.UNKNOWN);
																eTmp.index = e.index;
																eTmp.subindex = e.subindex;
																eTmp.bitlen = e.bitlen;
																eTmp.name = e.name;
																eTmp.fix = e.fix;
																eTmp.dataType = e.dataType;
																eTmp.nameType = e.nameType.Clone();
																tmp.entries.Add(eTmp);
															}
														}
														xmlPDOListClone.Add(tmp);
													}
												}

												// Without bitValid, each PDO is added to every SM in
												// the FMMUs whose smid equals the PDO's Sm, and a
												// PDO with Sm -1 is not placed.
												if (xmlPDOListClone != null)
												{
													foreach (FMMU f in sx.fmmu)
													{
														foreach (SM s in f.sm)
														{
															foreach (PDO p in xmlPDOListClone)
															{
																if (!bitValid)
																{
																	if (s.smid == p.sm && p.sm != -1)
																		s.pdos.Add(p);
																}
																else
																{
																	// With bitValid, an existing PDO with the same index
																	// and direction is merged. Entries that match on
																	// index and subindex take the XML entry; for entries
																	// with a nonzero index a bit-length difference
																	// raises a Yes/No question first, while zero-index
																	// entries are replaced only when the bit lengths
																	// agree.
																	for (int i = 0; i < s.pdos.Count; i++)
																	{
																		if (s.pdos[i].index == p.index && s.pdos[i].input == p.input)
																		{
																			for (int j = 0; j < p.entries.Count; j++)
																			{
																				for (int k = 0; k < s.pdos[i].entries.Count; k++)
																				{
																					if (s.pdos[i].entries[k].index == p.entries[j].index && s.pdos[i].entries[k].subindex == p.entries[j].subindex)
																					{
																						if (p.entries[j].index != 0)
																						{
																							if (s.pdos[i].entries[k].bitlen != p.entries[j].bitlen)
																							{
																								// Example of the message: a configured entry
																								// 0x6000:01 with 16 bits against 32 bits in XML
																								// gives PDO and entry shown as 0x1A00 and 0x6000:01,
																								// in four and two hex digits, with code 0xC0DA.
																								string warn = ZentaDex_Resource.XML_READER_ERROR_GENERAL + " entry bit length difference.\n(" + xmlFileName + ", " + (xmlDeviceNameType == null || xmlDeviceNameType.TextCount == 0 ? CommonText.TextUnknown : xmlDeviceNameType.Text()) + ", PDO: 0x" + s.pdos[i].index.ToString("X4") + ", ENTRY: 0x" + s.pdos[i].entries[k].index.ToString("X4") + ":" + s.pdos[i].entries[k].subindex.ToString("X2") + ")\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0DA";
																								if (callForm != null && !callForm.DisposedForm && (VELRETORDialogResult)callForm.Invoke(new MBoxDelegateResult(MessageBoxErrorYesNo), warn) == VELRETORDialogResult.No)
																									return false;
																							}
																							s.pdos[i].entries[k] = p.entries[j];
																						}
																						else
																						{
																							if (s.pdos[i].entries[k].bitlen == p.entries[j].bitlen)
																								s.pdos[i].entries[k] = p.entries[j];
																						}
																					}
																				}
																			}
																			// The merged entry list is kept and the XML PDO
																			// takes the place of the configured one, so order
																			// and entries of the configuration survive while the
																			// PDO's other fields come from XML.
																			p.entries = s.pdos[i].entries;
																			s.pdos[i] = p;
																		}
																	}
																}
															}
														}
													}

													// Extra SMs receive PDOs by the same rules as FMMU
													// SMs, keyed by smid and, with bitValid, merged by
													// index and direction.
													foreach (SM s in sx.extraSM)
													{
														if (!bitValid)
														{
															foreach (PDO p in xmlPDOListClone)
															{
																if (s.smid == p.sm && p.sm != -1)
																	s.pdos.Add(p);
															}
														}
														else
														{
															for (int o = 0; o < xmlPDOListClone.Count; o++)
															{
																for (int i = 0; i < s.pdos.Count; i++)
																{
																	if (s.pdos[i].index == xmlPDOListClone[o].index && s.pdos[i].input == xmlPDOListClone[o].input)
																	{
																		for (int j = 0; j < xmlPDOListClone[o].entries.Count; j++)
																		{
																			for (int k = 0; k < s.pdos[i].entries.Count; k++)
																			{
																				if (s.pdos[i].entries[k].index == xmlPDOListClone[o].entries[j].index && s.pdos[i].entries[k].subindex == xmlPDOListClone[o].entries[j].subindex)
																				{
																					if (xmlPDOListClone[o].entries[j].index != 0)
																					{
																						if (s.pdos[i].entries[k].bitlen != xmlPDOListClone[o].entries[j].bitlen)
																						{
																							string warn = ZentaDex_Resource.XML_READER_ERROR_GENERAL + " entry bit length difference.\n(" + xmlFileName + ", " + (xmlDeviceNameType == null || xmlDeviceNameType.TextCount == 0 ? CommonText.TextUnknown : xmlDeviceNameType.Text()) + ", PDO: 0x" + s.pdos[i].index.ToString("X4") + ", ENTRY: 0x" + s.pdos[i].entries[k].index.ToString("X4") + ":" + s.pdos[i].entries[k].subindex.ToString("X2") + ")\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0DA";
																							if (callForm != null && !callForm.DisposedForm && (VELRETORDialogResult)callForm.Invoke(new MBoxDelegateResult(MessageBoxErrorYesNo), warn) == VELRETORDialogResult.No)
																								return false;
																						}
																						s.pdos[i].entries[k] = xmlPDOListClone[o].entries[j];
																					}
																					else
																					{
																						if (s.pdos[i].entries[k].bitlen == xmlPDOListClone[o].entries[j].bitlen)
																							s.pdos[i].entries[k] = xmlPDOListClone[o].entries[j];
																					}
																				}
																			}
																		}
																		xmlPDOListClone[o].entries = s.pdos[i].entries;
																		s.pdos[i] = xmlPDOListClone[o];
																	}
																}
															}
														}
													} // foreach sx.extraSM
												} // if xmlPDOListClone != null
											} // if !sx.xmlConnected or xml files changed

											// Collects the language ids used by device, group,
											// vendor, PDO and entry names into the slave's list
											// without duplicates; any exception here is swallowed,
											// so the list can be partial.
											try
											{
												if (sx.xmlLcIdList == null)
													sx.xmlLcIdList = new List<int>();

												// Device Names
												foreach (int i in sx.deviceNameType.getLcIdList)
													if (!sx.xmlLcIdList.Contains(i))
														sx.xmlLcIdList.Add(i);

												// Slave Group names
												foreach (int i in sx.GroupNameType.getLcIdList)
													if (!sx.xmlLcIdList.Contains(i))
														sx.xmlLcIdList.Add(i);

												// Vendor names
												foreach (int i in xmlVendorNameType.getLcIdList)
													if (!sx.xmlLcIdList.Contains(i))
														sx.xmlLcIdList.Add(i);

												// PDOs
												if (xmlPDOList != null)
												{
													foreach (PDO p in xmlPDOList)
													{
														if (p != null && p.nameType != null)
														{
															foreach (int i in p.nameType.getLcIdList)
																if (!sx.xmlLcIdList.Contains(i))
																	sx.xmlLcIdList.Add(i);

															// Entries
															if (p.entries != null)
																foreach (Entry e in p.entries)
																	if (e != null && e.nameType != null)
																		foreach (int i in e.nameType.getLcIdList)
																			if (!sx.xmlLcIdList.Contains(i))
																				sx.xmlLcIdList.Add(i);
														}
													}
												}
											}
											catch { }

											// The slave's xmlPDOList is emptied and refilled with
											// ClonePDO copies of every PDO read for this device,
											// whether or not the layout was rebuilt above.
											if (sx.xmlPDOList == null)
												sx.xmlPDOList = new List<PDO>();
											else
												sx.xmlPDOList.Clear();

											if (xmlPDOList != null)
											{
												foreach (PDO p in xmlPDOList)
												{
													if (p != null)
														sx.xmlPDOList.Add(PDO.ClonePDO(p));
												}
											}

											// DC flags and operation modes are applied only to
											// slaves not yet XML-connected; a flag is true only
											// when the file gave true or 1.
											if (!sx.xmlConnected)
											{
												sx.xmlDCUnknownFRMW = xmlDCUnknownFRMW > 0;
												sx.xmlDCUnknown64 = xmlDCUnknown64 > 0;
												sx.xmlDCExtRefClock = xmlDCExtRefClock > 0;
												sx.xmlDCPotRefClock = xmlDCPotRefClock > 0;
												sx.xmlDCTimeLoopOnly = xmlDCTimeLoopOnly > 0;

												// DeepClone OpMode-s
												List<DC> xmlDcOptListClone = null;
												// Operation modes are copied field by field so each
												// slave owns its DC objects.
												if (xmlDcOptList != null)
												{
													xmlDcOptListClone = new List<DC>();
													foreach (DC d in xmlDcOptList)
													{
														DC tmp = new DC();
														tmp.name = d.name;
														tmp.description = d.description;
														tmp.assignActivate = d.assignActivate;
														tmp.cycleT0 = d.cycleT0;
														tmp.factorTimeT0 = d.factorTimeT0;
														tmp.shiftT0 = d.shiftT0;
														tmp.factorShTimeT0 = d.factorShTimeT0;
														tmp.cycleT1 = d.cycleT1;
														tmp.factorTimeT1 = d.factorTimeT1;
														tmp.shiftT1 = d.shiftT1;
														tmp.factorShTimeT1 = d.factorShTimeT1;
														xmlDcOptListClone.Add(tmp);
													}
												}

												// Set opMode settings - Device was read for cfg
												if (sx.dcOpt != null) // dcOpt is the real list for DC-s opMode
													sx.dcOpt.Clear();
												else
													sx.dcOpt = new List<DC>();

												if (xmlDcOptListClone != null)
												{
													foreach (DC d in xmlDcOptListClone)
														sx.dcOpt.Add(d);

													// Set first as default
													if (!sx.conf)
													{
														if (sx.dcOpt.Count > 0)
														{
															sx.dcConf = sx.dcOpt[0];
															sx.dcSyncUsed = true;
														}
													}
													else if (!sx.dcSyncUsed)
													{
														if (sx.dcOpt.Count > 0)
															sx.dcConf = sx.dcOpt[0];
													}
												}
											} // if not xmlConnected

											// Protocol bits and the data-link-layer flag are
											// always copied; the protocol-specific settings below
											// follow only for protocols the file declared.
											sx.xmlMbxProtocols = xmlMbxProtocols;
											sx.xmlMailBoxDLL = xmlMailBoxDLL;
											if ((xmlMbxProtocols & MailProt.SOE) == MailProt.SOE)
											{
												sx.xmlSoEChannel = xmlSoEChannelCount;
												sx.xmlSoEBit3Support = xmlSoEBit3Support;

												// compare the SII SoE channel count with the XML SoE channel count
												if (sx.eepromSoEChannel != xmlSoEChannelCount && sx.Connected)
												{
													if (callForm != null && !callForm.DisposedForm)
													{
														string warn = "SoE channel count mismatch (XML:" + xmlSoEChannelCount + ", SII:" + sx.eepromSoEChannel + ")!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC107\n (" + xmlFileName + ", " + (xmlDeviceNameType == null || xmlDeviceNameType.TextCount == 0 ? CommonText.TextUnknown : xmlDeviceNameType.Text()) + ")";
														callForm.Invoke(new MBoxDelegateResult(MessageBoxErrorOk), warn);
													}
													CMessages.SetMsgFromCSharp(0, (byte)MainWindowWatNr.ecat, 166, sx.physNum + 1, 0, 0, 0, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC107 SoE channel count mismatch (XML:" + xmlSoEChannelCount + ", SII:" + sx.eepromSoEChannel + ")! (" + xmlFileName + ")");
												}

												// pdos must be twice of channels - INPUT & OUTPUT
												if (2 * xmlSoEChannelCount != (xmlPDOList == null ? 0 : xmlPDOList.Count))
												{
													if (callForm != null && !callForm.DisposedForm)
													{
														string warn = ZentaDex_Resource.XML_ERR_DIFFPDOCHANNELCOUNT + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0E4\n (" + xmlFileName + ", " + (xmlDeviceNameType == null || xmlDeviceNameType.TextCount == 0 ? CommonText.TextUnknown : xmlDeviceNameType.Text()) + ")";
														callForm.Invoke(new MBoxDelegateResult(MessageBoxErrorOk), warn);
													}
												}
											}
											if ((xmlMbxProtocols & MailProt.COE) == MailProt.COE)
											{
												// CoE flags go to the CoE mailbox object when one
												// exists and always to the slave itself.
												if (sx.mailCoE != null)
												{
													sx.mailCoE.xmlCoESdoInfo = xmlCoESdoInfo;
													sx.mailCoE.xmlCoEPdoAssign = xmlCoEPdoAssign;
													sx.mailCoE.xmlCoEPdoConfig = xmlCoEPdoConfig;
													sx.mailCoE.xmlCoEPdoUpload = xmlCoEPdoUpload;
													sx.mailCoE.xmlCoECompleteAccess = xmlCoECompleteAccess;
													sx.mailCoE.xmlCoEEdsFile = xmlCoEEdsFile;
													sx.mailCoE.xmlCoESegmentedSdo = xmlCoESegmentedSdo;
													sx.mailCoE.xmlCoEDiagHistory = xmlCoEDiagHistory;
												}
												sx.xmlCoESdoInfo = xmlCoESdoInfo;
												sx.xmlCoEPdoAssign = xmlCoEPdoAssign;
												sx.xmlCoEPdoConfig = xmlCoEPdoConfig;
												sx.xmlCoEPdoUpload = xmlCoEPdoUpload;
												sx.xmlCoECompleteAccess = xmlCoECompleteAccess;
											}
											if ((xmlMbxProtocols & MailProt.EOE) == MailProt.EOE)
											{
												// EoE capability flags are copied only when the file
												// declared EoE.
												sx.xmlEoEIP = xmlEoEIP;
												sx.xmlEoEMAC = xmlEoEMAC;
												sx.xmlEoETimeStamp = xmlEoETimeStamp;
											}

											// Init cmds
											try
											{
												// Init commands are queued only for slaves neither
												// XML-connected nor configured, and only when the
												// device declares a protocol and the header and data
												// lists exist.
												if (!sx.xmlConnected && !sx.conf && (int)xmlMbxProtocols != 0x00 && xmlInitCmdDataList != null && xmlInitCmdHeaderList != null)
												{
													MBDataHeader hdr = new MBDataHeader();
													for (int i = 0; i < xmlInitCmdHeaderList.Count; i++)
													{
														hdr = xmlInitCmdHeaderList[i];
														// The header is completed per protocol: mail type,
														// opcode, service and flag as set below. For CoE the
														// Flag set at parse time, the complete-access bit,
														// is kept.
														switch (xmlInitCmdProtocolList[i])
														{
															case MailProt.AOE:
																hdr.Service = 0x0;
																hdr.OpCode = 0x0;
																hdr.Flag = 0x0;
																hdr.MailType = 0x01; // AoE
																break;
															case MailProt.COE:
																hdr.Service = 0x2;
																hdr.OpCode = 0x1; // Sdo Request
																hdr.MailType = 0x03; // CoE
																break;
															case MailProt.EOE:
																hdr.OpCode = 0x0;
																hdr.Flag = 0x0;
																hdr.MailType = 0x02; // EoE
																break;
															case MailProt.SOE:
																hdr.Service = 0x0;
																hdr.OpCode = 0x3;
																hdr.Flag = 0x40;
																hdr.MailType = 0x05; // SoE
																break;
															default:
																hdr.Service = 0x0;
																hdr.OpCode = 0x0;
																hdr.Flag = 0x0;
																hdr.MailType = 0x00;
																break;
														}

														// Each command is handed with its data and the
														// slave's physNum to AlnoTo.EtherCAT.MailBox.AskReq.
														// A false result asks Yes/No, and No ends the read
														// with false.
														if (!AlnoTo.EtherCAT.MailBox.AskReq(hdr, xmlInitCmdDataList[i], (uint)xmlInitCmdDataList[i].Length, sx.physNum, (MailTypes)hdr.MailType, MailRequest.MailReq_Normal, null))
														{
															if (callForm != null && !callForm.DisposedForm)
															{
																VELRETORDialogResult result = (VELRETORDialogResult)callForm.Invoke(new MBoxDelegateResult(MessageBoxErrorYesNo), "XML InitCmd command adding error! Error: 0xC030\n(" + xmlFileName + ", " + (xmlDeviceNameType == null || xmlDeviceNameType.TextCount == 0 ? CommonText.TextUnknown : xmlDeviceNameType.Text()) + "\n" + CommonText.TextContinue);
																if (result == VELRETORDialogResult.No)
																	return false;
															}
														}
													}
												}
											}
											catch
											{
												// An exception aborts the remaining commands for
												// this slave and asks the same Yes/No question; No
												// ends the read with false.
												if (callForm != null && !callForm.DisposedForm)
												{
													VELRETORDialogResult result = (VELRETORDialogResult)callForm.Invoke(new MBoxDelegateResult(MessageBoxErrorYesNo), "XML InitCmd command adding error! Error: 0xC030\n(" + xmlFileName + ", " + (xmlDeviceNameType == null || xmlDeviceNameType.TextCount == 0 ? CommonText.TextUnknown : xmlDeviceNameType.Text()) + "\n" + CommonText.TextContinue);
													if (result == VELRETORDialogResult.No)
														return false;
												}
											}

											if (!sx.xmlConnected && !sx.conf)
											{
												// SoE devices get PDO assignment off and PDO
												// configuration as IsPDOConfigSupported reports; CoE
												// is checked afterwards, so when both are declared
												// the CoE flags win.
												if ((xmlMbxProtocols & MailProt.SOE) == MailProt.SOE)
												{
													// SoE TN: PDO ASSIGN IS NOT SUPPORTED
													sx.PDOAssign = false;
													sx.PDOConfig = IsPDOConfigSupported(sx);
												}

												if ((xmlMbxProtocols & MailProt.COE) == MailProt.COE)
												{
													sx.PDOAssign = xmlCoEPdoAssign;
													sx.PDOConfig = xmlCoEPdoConfig;
												}
											}

											// Device SLOT revision
											sx.xmlEscReg108 = xmlESCReg0108;
											// Dynamic PDO Mapping Support
											sx.xmlEscReg400 = xmlESCReg0400;
											// Max PDO Size In/Out
											sx.xmlEscReg410 = xmlESCReg0410;
											// Fixed PDO Size
											sx.xmlEscReg420 = xmlESCReg0420;
											// Modular Device
											sx.slotDescription = xmlDeviceSlots;
											// An unconfigured, unconnected slave with a slot
											// description gets a fresh slot configuration. Each
											// slot instance takes one position, and the module
											// marked default is placed there. Example: a slot with
											// MaxInstances 3 and a default fills positions 0 to 2,
											// and the next slot starts at 3.
											if (!sx.xmlConnected && !sx.conf && sx.slotDescription != null)
											{
												sx.slotConfiguration.Clear();
												sx.slotConfigChanged = true;
												uint position = 0;
												if (sx.slotDescription.slots != null)
												{
													foreach (tSlot slot in sx.slotDescription.slots)
													{
														for (int k = 0; k < slot.MaxInstances; k++)
														{
															// A slot without a default module, or without
															// idents, still advances the position, leaving that
															// position empty in the configuration.
															if (slot.MaxInstances > -1 && slot.ModuleIdent != null)
															{
																int idx = slot.ModuleIdentDefault.FindIndex(delegate (bool m) { return m; });
																if (-1 < idx && idx < slot.ModuleIdent.Count)
																	sx.slotConfiguration.Add(position, slot.ModuleIdent[idx]);
															}
															position++;
														}
													}
												}
											}

											// EEPROM
											sx.xmlEepromByteSize = xmlEepromByteSize;
											// EEPROM size, config data, categories and the
											// preserve flag are copied for every matched slave.
											sx.xmlEepromConfigData = xmlEepromConfigData;
											sx.xmlCategoryList = xmlEepromCategoryList;
											sx.xmlPreserveSiiData = xmlPreserveData;
											// Bootstrap text is read as four 16-bit values, each
											// written low byte first: out start, out size, in
											// start, in size. Example: 0010800000118000 gives out
											// start 0x1000, size 0x80, in start 0x1100, size 0x80;
											// length is eight times the size.
											if (xmlEepromBootStrap.Length == 16)
											{
												sx.mailInBoot = new SM("MailBoxIn_Boot", 0, 1);
												sx.mailInBoot.physStartAddr = ushort.Parse(xmlEepromBootStrap.Substring(10, 2) + xmlEepromBootStrap.Substring(8, 2), System.Globalization.NumberStyles.HexNumber);
												sx.mailInBoot.length = 8u * ushort.Parse(xmlEepromBootStrap.Substring(14, 2) + xmlEepromBootStrap.Substring(12, 2), System.Globalization.NumberStyles.HexNumber);
												sx.mailInBoot.defSize = ushort.Parse(xmlEepromBootStrap.Substring(14, 2) + xmlEepromBootStrap.Substring(12, 2), System.Globalization.NumberStyles.HexNumber);
												// The boot mailboxes take the control byte of the
												// normal mailboxes when the slave has them,
												// otherwise fixed values.
												sx.mailInBoot.controlByte = sx.mail ? sx.mailIn.controlByte : (byte)0x22;
												sx.mailInBoot.chEnable = 1;

												sx.mailOutBoot = new SM("MailBoxOut_Boot", 0, 0);
												sx.mailOutBoot.physStartAddr = ushort.Parse(xmlEepromBootStrap.Substring(2, 2) + xmlEepromBootStrap.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
												sx.mailOutBoot.length = 8u * ushort.Parse(xmlEepromBootStrap.Substring(6, 2) + xmlEepromBootStrap.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
												sx.mailOutBoot.defSize = ushort.Parse(xmlEepromBootStrap.Substring(6, 2) + xmlEepromBootStrap.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
												sx.mailOutBoot.controlByte = sx.mail ? sx.mailOut.controlByte : (byte)0x26;
												sx.mailOutBoot.chEnable = 1;
												sx.bootstrap = true;
											}

											// Image
											if (xmlImageDataBmp == null || xmlImageDataBmp == "")
											{
												// Proper image element found in the file? - OBSOLETE
												if (xmlGroupTypeList != null)
												{
													// groups -> image
													for (ii = 0; ii < xmlGroupTypeList.Count && xmlDeviceGroupType != xmlGroupTypeList[ii]; ii++) ;
													// Image priority: the device's own image first, then
													// the image of the group whose type matches the
													// device's GroupType, then the vendor image; an
													// empty group image also falls through to the vendor
													// image.
													if (ii < xmlGroupTypeList.Count && xmlGroupImageDataList[ii] != null && xmlGroupImageDataList[ii] != "")
														sx.bmp = convBmap(xmlGroupImageDataList[ii]);
													else if (xmlVendorImage != null && xmlVendorImage != "")
													{
														// no group image -> vendor image, if exists.
														sx.bmp = convBmap(xmlVendorImage);
													}
												}
												else if (xmlVendorImage != null && xmlVendorImage != "")
												{
													// no group image -> vendor image, if exists.
													sx.bmp = convBmap(xmlVendorImage);
												}
											}
											else
											{
												// Device image found?
												sx.bmp = convBmap(xmlImageDataBmp);
											}

											// Vendor image if possible
											if (xmlVendorImage == null || xmlVendorImage == "")
											{
												// vendor image not available, looking for it...:
												// 1. group image from group image lists
												if (xmlGroupImageDataList != null && xmlGroupImageDataList.Count > 0)
												{
													string realGroupImage;
													// When the vendor has no image, the first non-empty
													// group image is used, else the device image. This
													// changes xmlVendorImage for later devices in the
													// file too and fills the registered vendor's image
													// only if it has none yet.
													if ((realGroupImage = xmlGroupImageDataList.Find(delegate (string lGroup) { return lGroup != null && lGroup != ""; })) != null && realGroupImage != "")
														xmlVendorImage = realGroupImage;
												}
												// 2. Device image
												if (xmlVendorImage == null || xmlVendorImage == "")
												{
													if (xmlImageDataBmp != null && xmlImageDataBmp != "")
														xmlVendorImage = xmlImageDataBmp;
												}

												if (xmlVendorImage != null && xmlVendorImage != "" && vendors != null)
												{
													Vendor v;
													if ((v = vendors.Find(delegate (Vendor lVendor) { return lVendor.id == xmlVendorId; })) != null)
													{
														if (v.bmpHexString == null || v.bmpHexString == "")
														{
															v.bmpHexString = xmlVendorImage;
															v.bmp = convBmap(xmlVendorImage);
														}
													}
												}
											}

											// The slave is marked as changed and connected, and
											// the state goes back to Device_Complete to look for
											// another waiting slave with the same identity.
											sx.xmlDataChanged = true;
											sx.xmlConnected = true;
											xmlReaderState = xmlReaderStates.Device_Complete;
											break;

										case xmlReaderStates.CloseThisFile:
											// Closing both reader and stream and setting
											// fileClosed ends the inner loop; actFileNumber then
											// moves on to the next file.
											Reader.Close();
											objXMLFile.Close();
											fileClosed = true;
											break;

										case xmlReaderStates.AllSlaveFound:
											// Same as closing one file, and clearing dRead also
											// ends the loop over files.
											Reader.Close();
											objXMLFile.Close();
											fileClosed = true;
											dRead = false;
											break;
									}
								}
							}
							catch (Exception ex)
							{
								// Any exception while parsing a file lands here: xml.info is
								// removed, readErrors is set, and a message with the file, the
								// device and the state where parsing stopped is shown; the reader
								// is closed and the next file is read.
								try
								{
									if (File.Exists(Config.PathECATXml + "xml.info"))
										File.Delete(Config.PathECATXml + "xml.info");
								}
								catch { }

								readErrors = true;
								if (callForm != null && !callForm.DisposedForm)
									callForm.Invoke(new MBoxDelegateResult(MessageBoxErrorOk), ZentaDex_Resource.XML_READER_ERROR_GENERAL + " " + ex.Message + "\n" + (ex.InnerException == null ? "No InnerException!" : ex.InnerException.Message) + "\n(" + xmlFileName + ", " + (xmlDeviceNameType == null || xmlDeviceNameType.TextCount == 0 ? CommonText.TextUnknown : xmlDeviceNameType.Text()) + ", " + xmlReaderState.ToString() + ")");

								Reader.Close();
								objXMLFile.Close();
							} // try-catch XMLReader
							// Reached after a normal close and after a parse error, so the next
							// pass of the loop opens the following file.
							actFileNumber++;
						} // using statement (objXMLReader, objXMLFile)
					}
					catch (Exception ex)
					{
						// Errors outside the parser, such as a file that cannot be opened, set
						// readErrors, show a message and end the whole read with false.
						readErrors = true;
						if (callForm != null && !callForm.DisposedForm)
							callForm.Invoke(new MBoxDelegateResult(MessageBoxErrorOk), ZentaDex_Resource.XML_READER_ERROR_GENERAL + " " + ex.Message + "\n (" + xmlFileName + ")");
						return false;
					}
				} // while FI
			} // if sList.Count > 0
			// Reached when no slave needed XML, every file was processed, or all waiting slaves
			// were found.
			return true;
		}
	}
}
