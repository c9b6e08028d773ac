/*
 * Scans a set of device description XML files and collects vendors, device groups and devices into
 * three lists. Each file gets its own XmlReader, driven by a state machine whose states follow the
 * nesting EtherCATInfo > Vendor / Descriptions > Groups / Devices / Modules. Most Init states step
 * into an element, and each Children state dispatches on child names, skipping unknown ones. A
 * Children state hands back to its parent state when it meets its own end tag. Values for the
 * vendor, group or device being read are gathered in static fields, reset at that element's Init
 * state and copied into a new list entry at its AddToList state. The method returns an empty
 * string on success or an error text with a code and, where known, the file name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using TelmeDor;

namespace JALDERIO
{
	static class DeviceXMLLister
	{
		//reading next ESI-file globals

		private static uint xmlLVendorId;
		private static string xmlLVendorName;
		private static string xmlLVendorBmp;

		private static string xmlLGroupBmpHexString;
		private static string xmlLGroupName;
		private static string xmlLGroupType;


		/// <summary>
		/// Raw texts of the Check* attributes of a device's Type element, stored as read without
		/// any conversion.
		/// </summary>
		private static string
			xmlLCheckProductCode,
			xmlLCheckRevisionNo,
			xmlLCheckSerialNo;

		/// <summary>
		/// ProductCode, RevisionNo and SerialNo attributes of the device's Type element, converted
		/// by EcatXMLReader.HexDecValueToUint.
		/// </summary>
		private static uint
			xmlLProductCode,
			xmlLRevisionNum,
			xmlLSerialNo;

		private static string xmlLDeviceType;
		private static string xmlLDeviceGroupType;
		private static string xmlLDeviceImage;
		/// <summary>
		/// Receives the device's Name elements through EcatXMLReader.xmlRead_NameType. A fresh
		/// instance is made per device, so the lcid list handed to one Slave is not the list filled
		/// for the next device.
		/// </summary>
		private static tNameType xmlLDeviceNameType;

		/// <summary>
		/// The three ref lists are replaced with new empty lists before any file is read, so their
		/// earlier contents are discarded even when the call fails. Files are processed in array
		/// order, and duplicates are dropped by first-wins lookups, so an entry listed in several
		/// files keeps the first file's values. An exception inside one file's loop returns 0xC11E
		/// at once, leaving the lists holding whatever was gathered up to then.
		/// </summary>
		public static string EcatDeviceLister(System.IO.FileInfo[] iXmlFileList,
							   ref List<Vendor> oVendors,
							   ref List<EcatGroup> oGroups,
							   ref List<Slave> oSlaves)
		{
			XmlReaderSettings readerSettings;
			string tempStr;

			try
			{
				oVendors = new List<Vendor>();
				oGroups = new List<EcatGroup>();
				oSlaves = new List<Slave>();

				// With validation off, CheckCharacters false lets characters outside the XML
				// character range through instead of throwing. IgnoreWhitespace drops
				// whitespace-only nodes, so the Children states see elements and end tags
				// directly.
				readerSettings = new XmlReaderSettings();
				readerSettings.ValidationType = ValidationType.None;
				readerSettings.CheckCharacters = false;
				readerSettings.IgnoreWhitespace = true;

				foreach (FileInfo xmlFileInfo in iXmlFileList)
				{
					// Opening the file and creating the reader happen outside the per-file try. A
					// failure here, such as a missing file, ends the whole call with 0xC11F and no
					// file name.
					using (StreamReader inpStream = new StreamReader(xmlFileInfo.FullName, Config.EncodingDefault))
					{
						XmlReader tmpReader;
						tmpReader = XmlReader.Create(inpStream, readerSettings);

						bool xmlFileOpen = true;
						xmlDeviceListReaderStates xmlReaderState = xmlDeviceListReaderStates.EtherCATInfo_Seek;
						string tmpString;

						// while there are nodes in the xml stream AND the reader has not been closed
						// (either by error, or at the end)
						try
						{
							// On each pass every state must either move the reader or change
							// state. CloseFile is the normal exit and sets xmlFileOpen to false.
							while (xmlFileOpen && tmpReader.ReadState != ReadState.Closed)
							{
								switch (xmlReaderState)
								{
									//this is a loop to find EtherCATInfo
									//-----------------------------------
									case DeviceXMLLister.xmlDeviceListReaderStates.EtherCATInfo_Seek:
										{
											try
											{
												// The first element of the document decides the
												// file's fate. Only a root named EtherCATInfo is
												// read; any other root closes the file without
												// adding anything or reporting an error. Non-element
												// nodes before it, such as the XML declaration or
												// comments, are stepped over.
												if (tmpReader.NodeType == XmlNodeType.Element)
												{
													tmpString = tmpReader.Name;
													if (tmpString == "EtherCATInfo")
													{
														xmlReaderState = xmlDeviceListReaderStates.EtherCATInfo_Init;
													}
													else
													{
														xmlReaderState = xmlDeviceListReaderStates.CloseFile;
													}
												}
												else
												{
													tmpReader.Read();
													tmpReader.MoveToContent();
												}
											}
											catch
											{
												xmlReaderState = xmlDeviceListReaderStates.CloseFile;
											}
										}
										break;
									case DeviceXMLLister.xmlDeviceListReaderStates.EtherCATInfo_Init:
										{
											// The reader is already on an element here, so
											// MoveToContent leaves it in place; the element's
											// attributes are not read.
											if (tmpReader.AttributeCount > 0)
											{
												tmpReader.MoveToContent();
											}

											// A self-closing EtherCATInfo has no children, and
											// neither does an open/close pair with nothing
											// between, whose first node after Read is the end tag;
											// both close the file.
											if (tmpReader.IsEmptyElement)
											{
												tmpReader.Read();
												tmpReader.MoveToContent();
												xmlReaderState = xmlDeviceListReaderStates.CloseFile;
											}
											else
											{
												tmpReader.Read();
												tmpReader.MoveToContent();

												if (tmpReader.NodeType == XmlNodeType.EndElement)
												{
													xmlReaderState = xmlDeviceListReaderStates.CloseFile;
												}
												else
												{
													xmlReaderState = xmlDeviceListReaderStates.EtherCATInfo_Children;
												}
											}
										}
										break;
									//this loop searches the EtherCATInfo container for further containers
									//---------------------------------------------------------------------
									case DeviceXMLLister.xmlDeviceListReaderStates.EtherCATInfo_Children:
										{
											// This state is reached both for real children and,
											// after a child state finishes, for that child's end
											// tag (for example the Vendor end tag). That end tag
											// falls to the last branch and is read past.
											if (tmpReader.NodeType == XmlNodeType.Element)
											{
												tmpString = tmpReader.Name;
												switch (tmpString)
												{
													case "InfoReference":
														tmpReader.Skip();
														break;
													case "Vendor":
														xmlReaderState = xmlDeviceListReaderStates.Vendor_Init;
														break;
													case "Descriptions":
														xmlReaderState = xmlDeviceListReaderStates.Descriptions_Init;
														break;
													// Unknown children are skipped as whole subtrees,
													// because Skip moves past the element's end tag.
													default:
														tmpReader.Skip();
														break;
												}
											}
											else if (tmpReader.NodeType == XmlNodeType.EndElement &&
													 tmpReader.Name == "EtherCATInfo")
											{
												xmlReaderState = xmlDeviceListReaderStates.CloseFile;
											}
											else
											{
												tmpReader.Read();
												tmpReader.MoveToContent();
											}
											break;
										}
									//these are the vendor container handling functions
									//-------------------------------------------------
									case DeviceXMLLister.xmlDeviceListReaderStates.Vendor_Init:
										{
											// Resetting here means a Vendor missing Id or Name
											// yields id 0 or an empty name, not the values of a
											// previous vendor.
											xmlListVarToDefault_Vendor();

											if (tmpReader.AttributeCount > 0)
											{
												tmpReader.MoveToContent();
											}

											// An empty or childless Vendor returns to
											// EtherCATInfo_Children without passing through
											// Vendor_AddToList, so no vendor entry is created.
											// xmlLVendorId has still been reset to 0 for the
											// groups and devices that follow.
											if (tmpReader.IsEmptyElement)
											{
												tmpReader.Read();
												tmpReader.MoveToContent();
												xmlReaderState = xmlDeviceListReaderStates.EtherCATInfo_Children;
											}
											else
											{
												tmpReader.Read();
												tmpReader.MoveToContent();
												if (tmpReader.NodeType == XmlNodeType.EndElement)
												{
													xmlReaderState = xmlDeviceListReaderStates.EtherCATInfo_Children;
												}
												else
												{
													xmlReaderState = xmlDeviceListReaderStates.Vendor_Children;
												}
											}
										}
										break;
									case DeviceXMLLister.xmlDeviceListReaderStates.Vendor_Children:
										{
											if (tmpReader.NodeType == XmlNodeType.Element)
											{
												tmpString = tmpReader.Name;
												switch (tmpString)
												{
													case "Id":
														// ReadElementContentAsString consumes the whole
														// element including its end tag and leaves the
														// reader on the next sibling, so no extra Read is
														// needed.
														xmlLVendorId = EcatXMLReader.HexDecValueToUint(tmpReader.ReadElementContentAsString());
														break;
													case "Name":
														xmlLVendorName = tmpReader.ReadElementContentAsString();
														break;
													case "ImageData16x14":
														xmlLVendorBmp = tmpReader.ReadElementContentAsString();
														break;
													// These children are recognised but ignored; like
													// the default case, each is skipped as a whole
													// subtree.
													case "Comment":
														tmpReader.Skip();
														break;
													case "URL":
														tmpReader.Skip();
														break;
													case "DescriptionURL":
														tmpReader.Skip();
														break;
													case "Image16x14":
														tmpReader.Skip();
														break;
													case "ImageFile16x14":
														tmpReader.Skip();
														break;
													case "VendorSpecific":
														tmpReader.Skip();
														break;
													default:
														tmpReader.Skip();
														break;
												}
											}
											else if (tmpReader.NodeType == XmlNodeType.EndElement &&
													 tmpReader.Name == "Vendor")
											{
												// The reader stays on the Vendor end tag, and
												// EtherCATInfo_Children reads past it on the next
												// pass.
												xmlReaderState = xmlDeviceListReaderStates.Vendor_AddToList;
											}
											else
											{
												tmpReader.Read();
												tmpReader.MoveToContent();
											}
										}
										break;
									case DeviceXMLLister.xmlDeviceListReaderStates.Vendor_AddToList:
										{
											Vendor tmpVendor = new Vendor("", 0);

											tmpVendor.id = xmlLVendorId;
											tmpVendor.name = xmlLVendorName;
											tmpVendor.bmpHexString = xmlLVendorBmp;

											// The first vendor with a given id wins. A second
											// Vendor with the same id, even in a later file, is
											// read but not added, and its name and image are
											// discarded.
											if (oVendors.Find(lVend => lVend.id == xmlLVendorId) == null)
											{
												oVendors.Add(tmpVendor);
											}

											xmlReaderState = xmlDeviceListReaderStates.EtherCATInfo_Children;
										}
										break;
									//these are the descriptions container handling functions
									//-------------------------------------------------------
									case DeviceXMLLister.xmlDeviceListReaderStates.Descriptions_Init:
										{
											if (tmpReader.AttributeCount > 0)
											{
												tmpReader.MoveToContent();
											}

											if (tmpReader.IsEmptyElement)
											{
												tmpReader.Read();
												tmpReader.MoveToContent();
												xmlReaderState = xmlDeviceListReaderStates.EtherCATInfo_Children;
											}
											else
											{
												tmpReader.Read();
												tmpReader.MoveToContent();
												if (tmpReader.NodeType == XmlNodeType.EndElement)
												{
													xmlReaderState = xmlDeviceListReaderStates.EtherCATInfo_Children;
												}
												else
												{
													xmlReaderState = xmlDeviceListReaderStates.Descriptions_Children;
												}
											}
										}
										break;
									// Groups, Devices and Modules may appear in any order and more
									// than once; each returns to this state when its end tag is
									// met.
									case DeviceXMLLister.xmlDeviceListReaderStates.Descriptions_Children:
										{
											if (tmpReader.NodeType == XmlNodeType.Element)
											{
												tmpString = tmpReader.Name;
												switch (tmpString)
												{
													case "Groups":
														xmlReaderState = xmlDeviceListReaderStates.Groups_Init;
														break;
													case "Devices":
														xmlReaderState = xmlDeviceListReaderStates.Devices_Init;
														break;
													case "Modules":
														xmlReaderState = xmlDeviceListReaderStates.Modules_Init;
														break;
													default:
														tmpReader.Skip();
														break;
												}
											}
											else if (tmpReader.NodeType == XmlNodeType.EndElement &&
													 tmpReader.Name == "Descriptions")
											{
												// Nothing is added at the end of Descriptions, since
												// entries are added per Group and per Device.
												xmlReaderState = xmlDeviceListReaderStates.EtherCATInfo_Children;
											}
											else
											{
												tmpReader.Read();
												tmpReader.MoveToContent();
											}
										}
										break;
									case DeviceXMLLister.xmlDeviceListReaderStates.Groups_Init:
										{
											if (tmpReader.AttributeCount > 0)
											{
												tmpReader.MoveToContent();
											}

											if (tmpReader.IsEmptyElement)
											{
												tmpReader.Read();
												tmpReader.MoveToContent();
												xmlReaderState = xmlDeviceListReaderStates.Descriptions_Children;
											}
											else
											{
												tmpReader.Read();
												tmpReader.MoveToContent();
												if (tmpReader.NodeType == XmlNodeType.EndElement)
												{
													xmlReaderState = xmlDeviceListReaderStates.Descriptions_Children;
												}
												else
												{
													xmlReaderState = xmlDeviceListReaderStates.Groups_Children;
												}
											}
										}
										break;
									case DeviceXMLLister.xmlDeviceListReaderStates.Groups_Children:
										{
											if (tmpReader.NodeType == XmlNodeType.Element)
											{
												tmpString = tmpReader.Name;
												switch (tmpString)
												{
													case "Group":
														xmlReaderState = xmlDeviceListReaderStates.Groups_Group_Init;
														break;
													default:
														tmpReader.Skip();
														break;
												}
											}
											else if (tmpReader.NodeType == XmlNodeType.EndElement &&
													 tmpReader.Name == "Groups")
											{
												xmlReaderState = xmlDeviceListReaderStates.Descriptions_Children;
											}
											else
											{
												tmpReader.Read();
												tmpReader.MoveToContent();
											}
										}
										break;
									case DeviceXMLLister.xmlDeviceListReaderStates.Groups_Group_Init:
										{
											// Group values are reset so fields missing from this
											// Group read as empty strings.
											xmlListVarToDefault_Group();

											if (tmpReader.AttributeCount > 0)
											{
												tmpReader.MoveToContent();
											}

											if (tmpReader.IsEmptyElement)
											{
												tmpReader.Read();
												tmpReader.MoveToContent();
												xmlReaderState = xmlDeviceListReaderStates.Groups_Children;
											}
											else
											{
												tmpReader.Read();
												tmpReader.MoveToContent();
												if (tmpReader.NodeType == XmlNodeType.EndElement)
												{
													xmlReaderState = xmlDeviceListReaderStates.Groups_Children;
												}
												else
												{
													xmlReaderState = xmlDeviceListReaderStates.Groups_Group_Children;
												}
											}
										}
										break;
									case DeviceXMLLister.xmlDeviceListReaderStates.Groups_Group_Children:
										{
											if (tmpReader.NodeType == XmlNodeType.Element)
											{
												tmpString = tmpReader.Name;
												switch (tmpString)
												{
													case "Type":
														xmlLGroupType = tmpReader.ReadElementContentAsString();
														break;
													case "Name":
														// Only the first Name with non-empty text is kept.
														// With Name A followed by Name B the group name is A
														// and B is skipped, but an empty first Name lets the
														// next one through.
														if (xmlLGroupName == "")
														{
															xmlLGroupName = tmpReader.ReadElementContentAsString();
														}
														else
														{
															tmpReader.Skip();
														}
														break;
													case "Comment":
														tmpReader.Skip();
														break;
													case "ImageData16x14":
														xmlLGroupBmpHexString = tmpReader.ReadElementContentAsString();
														break;
													default:
														tmpReader.Skip();
														break;
												}
											}
											else if (tmpReader.NodeType == XmlNodeType.EndElement &&
													 tmpReader.Name == "Group")
											{
												xmlReaderState = xmlDeviceListReaderStates.Group_AddToList;
											}
											else
											{
												tmpReader.Read();
												tmpReader.MoveToContent();
											}
										}
										break;
									case DeviceXMLLister.xmlDeviceListReaderStates.Group_AddToList:
										{
											EcatGroup tmpGroup = new EcatGroup();

											// The group takes the vendor id of the most recently
											// read Vendor element, since nothing inside the Group
											// supplies one.
											tmpGroup.GroupVendor = xmlLVendorId;
											tmpGroup.GroupType = xmlLGroupType;
											tmpGroup.GroupName = xmlLGroupName;
											tmpGroup.GroupBmpHexString = xmlLGroupBmpHexString;

											// Groups are deduplicated by type plus vendor id. Two
											// vendors may each have a group of the same type, but
											// a repeat of the same pair keeps the first group's
											// name and image.
											if (oGroups.FindIndex(lGroup => lGroup.GroupType == xmlLGroupType && 
																			lGroup.GroupVendor == xmlLVendorId) < 0)
											{
												oGroups.Add(tmpGroup);
											}

											xmlReaderState = xmlDeviceListReaderStates.Groups_Children;
										}
										break;
									case DeviceXMLLister.xmlDeviceListReaderStates.Devices_Init:
										{
											if (tmpReader.AttributeCount > 0)
											{
												tmpReader.MoveToContent();
											}

											if (tmpReader.IsEmptyElement)
											{
												tmpReader.Read();
												tmpReader.MoveToContent();
												xmlReaderState = xmlDeviceListReaderStates.Descriptions_Children;
											}
											else
											{
												tmpReader.Read();
												tmpReader.MoveToContent();
												if (tmpReader.NodeType == XmlNodeType.EndElement)
												{
													xmlReaderState = xmlDeviceListReaderStates.Descriptions_Children;
												}
												else
												{
													xmlReaderState = xmlDeviceListReaderStates.Devices_Children;
												}
											}
										}
										break;
									case DeviceXMLLister.xmlDeviceListReaderStates.Devices_Children:
										{
											if (tmpReader.NodeType == XmlNodeType.Element)
											{
												tmpString = tmpReader.Name;
												switch (tmpString)
												{
													case "Device":
														xmlReaderState = xmlDeviceListReaderStates.Devices_Device_Init;
														break;
													default:
														tmpReader.Skip();
														break;
												}
											}
											else if (tmpReader.NodeType == XmlNodeType.EndElement &&
													 tmpReader.Name == "Devices")
											{
												xmlReaderState = xmlDeviceListReaderStates.Descriptions_Children;
											}
											else
											{
												tmpReader.Read();
												tmpReader.MoveToContent();
											}
										}
										break;
									case DeviceXMLLister.xmlDeviceListReaderStates.Devices_Device_Init:
										{
											// Resets every per-device value, so a Device whose
											// Type lacks an attribute gets 0 or an empty string
											// rather than the previous device's value.
											xmlListVarToDefault_Device();

											if (tmpReader.AttributeCount > 0)
											{
												tmpReader.MoveToContent();
											}

											if (tmpReader.IsEmptyElement)
											{
												tmpReader.Read();
												tmpReader.MoveToContent();
												xmlReaderState = xmlDeviceListReaderStates.Devices_Children;
											}
											else
											{
												tmpReader.Read();
												tmpReader.MoveToContent();
												if (tmpReader.NodeType == XmlNodeType.EndElement)
												{
													xmlReaderState = xmlDeviceListReaderStates.Devices_Children;
												}
												else
												{
													xmlReaderState = xmlDeviceListReaderStates.Devices_Device_Children;
												}
											}
										}
										break;
									case xmlDeviceListReaderStates.Devices_Device_Children:
										{
											if (tmpReader.NodeType == XmlNodeType.Element)
											{
												tmpString = tmpReader.Name;
												switch (tmpString)
												{
													case "Type":
														xmlReaderState = xmlDeviceListReaderStates.Device_DeviceType_Init;
														//this state is initialized because of the additional attributes
														//this state ends with a return to the device children state
														break;
													case "HideType":
														tmpReader.Skip();
														break;
													case "Name":
														//this state is initialized because of the additional attributes lcId
														xmlReaderState = xmlDeviceListReaderStates.Device_NameType;
														//this state ends with a return to the device children state
														break;
													case "GroupType":
														xmlLDeviceGroupType = tmpReader.ReadElementContentAsString();
														break;
													case "ImageData16x14":
														xmlLDeviceImage = tmpReader.ReadElementContentAsString();
														break;
													default:
														tmpReader.Skip();
														break;
												}
											}
											else if (tmpReader.NodeType == XmlNodeType.EndElement &&
													 tmpReader.Name == "Device")
											{
												xmlReaderState = xmlDeviceListReaderStates.Device_AddToList;
											}
											else
											{
												tmpReader.Read();
												tmpReader.MoveToContent();
											}
										}
										break;
									case DeviceXMLLister.xmlDeviceListReaderStates.Device_AddToList:
										{
											Slave tmpSlave = new Slave("", 0, 0, 0, 0, 0, 0);

											tmpSlave.xmlDeviceType = xmlLDeviceType;

											// The display name is chosen now by tNameType.Text(),
											// so it follows the language setting at the time the
											// list is built. The full language list is kept
											// through xmlLcIdList, which is the same List object
											// as the name type's internal LcId list.
											tmpSlave.name = xmlLDeviceNameType.Text();

											tmpSlave.GroupType = xmlLDeviceGroupType;

											tmpSlave.bmpHexStr = xmlLDeviceImage;

											tmpSlave.xmlLcIdList = xmlLDeviceNameType.getLcIdList;

											tmpSlave.vendId = xmlLVendorId;
											tmpSlave.prodCode = xmlLProductCode;

											tmpSlave.revNum = xmlLRevisionNum;
											tmpSlave.serNum = xmlLSerialNo;

											// Devices are unique by vendor id, product code and
											// revision number, and the serial number is not part
											// of the key. Two files both listing vendor 2, product
											// 0x10, revision 1 give one entry holding the first
											// file's name and image. Revision 2 of the same
											// product gives a second entry.
											if (oSlaves.Find(lSlave => lSlave.vendId == xmlLVendorId &&
																	   lSlave.prodCode == xmlLProductCode &&
																	   lSlave.revNum == xmlLRevisionNum) == null)
											{
												oSlaves.Add(tmpSlave);
											}

											xmlReaderState = xmlDeviceListReaderStates.Devices_Children;
										}
										break;
									case DeviceXMLLister.xmlDeviceListReaderStates.Device_DeviceType_Init:
										{
											try
											{
												// This state is entered only from the Type case, so
												// the name matches. The attributes must be read
												// before the content, because
												// ReadElementContentAsString moves the reader past
												// the element.
												if (tmpReader.Name == "Type")
												{
													// An absent attribute keeps the default set when the
													// Device element began.
													if (tmpReader.MoveToAttribute("ProductCode"))
													{
														xmlLProductCode = EcatXMLReader.HexDecValueToUint(tmpReader.Value);
													}

													if (tmpReader.MoveToAttribute("RevisionNo"))
													{
														xmlLRevisionNum = EcatXMLReader.HexDecValueToUint(tmpReader.Value);
													}

													if (tmpReader.MoveToAttribute("SerialNo"))
													{
														xmlLSerialNo = EcatXMLReader.HexDecValueToUint(tmpReader.Value);
													}

													if (tmpReader.MoveToAttribute("CheckProductCode"))
													{
														xmlLCheckProductCode = tmpReader.Value;
													}

													if (tmpReader.MoveToAttribute("CheckRevisionNo"))
													{
														xmlLCheckRevisionNo = tmpReader.Value;
													}

													if (tmpReader.MoveToAttribute("CheckSerialNo"))
													{
														xmlLCheckSerialNo = tmpReader.Value;
													}

													// Returns from the last attribute visited to the
													// element node so its text content can be read.
													tmpReader.MoveToElement();
												}
											}
											catch
											{
												//OK, error
												tmpReader.MoveToElement();
												// A failed conversion drops the whole current
												// device: no AddToList happens, and reading resumes
												// at the next Device start tag.
												xmlReaderState = xmlDeviceListReaderStates.DeviceAfterErrorSeek;
												// Leaves the switch section so the type text below
												// is not read.
												break;
											}

											xmlLDeviceType = tmpReader.ReadElementContentAsString();
											xmlReaderState = xmlDeviceListReaderStates.Devices_Device_Children;
										}
										break;
									case DeviceXMLLister.xmlDeviceListReaderStates.Device_NameType:
										{
											xmlListVarToDefault_NameType();
											// The same name-type object receives every Name
											// element of the device and is passed by ref.
											EcatXMLReader.xmlRead_NameType(tmpReader, ref xmlLDeviceNameType);
											xmlReaderState = xmlDeviceListReaderStates.Devices_Device_Children;
										}
										break;
									case DeviceXMLLister.xmlDeviceListReaderStates.DeviceAfterErrorSeek:
										{
											// ReadToFollowing searches forward through the rest of
											// the document, not only the current Devices element.
											// When no later Device exists the file is closed, so
											// anything after this point in the file, such as
											// further Groups, is not read.
											if (tmpReader.ReadToFollowing("Device"))
											{
												xmlReaderState = xmlDeviceListReaderStates.Devices_Children;
											}
											else
											{
												xmlReaderState = xmlDeviceListReaderStates.CloseFile;
											}
										}
										break;
									case DeviceXMLLister.xmlDeviceListReaderStates.Modules_Init:
										{
											// Module content is not listed. Skip jumps over the
											// whole Modules subtree and leaves the reader on the
											// next sibling.
											tmpReader.Skip();
											xmlReaderState = xmlDeviceListReaderStates.Descriptions_Children;
										}
										break;
									case DeviceXMLLister.xmlDeviceListReaderStates.Modules_Children:
									case DeviceXMLLister.xmlDeviceListReaderStates.Modules_Module_Init:
									case DeviceXMLLister.xmlDeviceListReaderStates.Modules_Module_Children:
									case DeviceXMLLister.xmlDeviceListReaderStates.DeviceComplete:
										break;
									///////////////////////////////////////////////////////////////////////
									//init and close of the xml file
									///////////////////////////////////////////////////////////////////////
									case DeviceXMLLister.xmlDeviceListReaderStates.CloseFile:
										{
											// The loop ends through xmlFileOpen; the using block
											// disposes the stream as well.
											tmpReader.Close();
											inpStream.Close();
											xmlFileOpen = false;
										}
										break;
									// Reached only for a state with no case of its own. It aborts
									// the whole call with 0xC120 and leaves the lists as filled so
									// far.
									default:
										{
											//ErrorCode: 0xC120
											tempStr = "Error! ErrorCode: 0xC120 (File name: " + xmlFileInfo.Name + ")";
											return tempStr;
										}
								}
							}
						}
						catch (Exception eException)
						{
							//ErrorCode: 0xC11E
							tempStr = "Error! ErrorCode: 0xC11E (File name: " + xmlFileInfo.Name + ", " + eException.Message + ")";
							return tempStr;
						}
					}
				}

				// The empty string signals that every file in the array was processed.
				tempStr = "";
			}
			catch (Exception eException)
			{
				//ErrorCode: 0xC11F
				tempStr = "Error! ErrorCode: 0xC11F (" + eException.Message + ")";
				//OK, error
			}

			return tempStr;
		}

		/// <summary>
		/// Called before each device Name element but does nothing; the name type is reset once per
		/// device in xmlListVarToDefault_Device.
		/// </summary>
		private static void xmlListVarToDefault_NameType()
		{
			//not needed for new xml device lister
		}
		private static void xmlListVarToDefault_Vendor()
		{
			xmlLVendorId = 0;
			xmlLVendorName = "";
			xmlLVendorBmp = "";
		}

		private static void xmlListVarToDefault_Group()
		{
			xmlLGroupType = "";
			xmlLGroupName = "";
			xmlLGroupBmpHexString = "";
		}

		private static void xmlListVarToDefault_Device()
		{
			xmlLDeviceType = "";

			xmlLDeviceGroupType = "";
			xmlLDeviceImage = "";
			xmlLDeviceNameType = new tNameType();

			xmlLProductCode = 0;
			xmlLRevisionNum = 0;
			xmlLSerialNo = 0;
			xmlLCheckProductCode = "";
			xmlLCheckRevisionNo = "";
			xmlLCheckSerialNo = "";
		}


		//-------------------------------------------------------------

		private enum xmlDeviceListReaderStates
		{
			EtherCATInfo_Seek,
			EtherCATInfo_Init,
			EtherCATInfo_Children,
			Vendor_Init,
			Vendor_Children,
			Descriptions_Init,
			Descriptions_Children,
			Devices_Init,
			Devices_Children,
			Devices_Device_Init,
			Devices_Device_Children,
			Device_DeviceType_Init,
			Device_HideType_Init,
			Device_NameType,
			Groups_Init,
			Groups_Children,
			Groups_Group_Init,
			Groups_Group_Children,
			Modules_Init,
			Modules_Children,
			Modules_Module_Init,
			Modules_Module_Children,
			Vendor_AddToList,
			Group_AddToList,
			Device_AddToList,
			DeviceAfterErrorSeek,
			DeviceComplete,
			CloseFile
		}
	}
}
