/*
 * Builds the controller's system report in two forms. GenerateSystemReport copies each non-deleted
 * EtherCAT slave and reads the device description files against those copies. It collects
 * name/value pairs per slave, adding drive data from GetSoEDeviceInfo for SoE slaves, and writes
 * them to SystemReport.csv as semicolon-separated lines, after the job, machine type and
 * controller versions. CreateHtmlSystemReport writes SystemReport.html from version lists and
 * property/value lists passed in, and reads the latter in per-slave groups: name, index, further
 * rows, then an empty separator. The CSV method returns an exception's message, while the HTML
 * method swallows it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

using CalraDor;
using JALDERIO;

using AlnoTo;
using AlnoTo.Direct.Parameters;
using TelmeDor;
using MiriRel;

namespace ZentaDex
{
	/// <summary>
	/// Holds only static methods. GenerateSystemReport calls the public GetSoEDeviceInfo for each
	/// slave with an SoE mailbox.
	/// </summary>
	static class SystemReportInternal
	{
		/// <summary>
		/// Returns an empty string when it finishes, otherwise the message of the exception that
		/// stopped it. tDirectory is joined to the file name without a separator, so it has to end
		/// with one.
		/// </summary>
		public static string GenerateSystemReport(EtherCat pEtherCAT, string tDirectory, List<string> tCncVersionTypes, List<string> tCncVersionsValues, string jobTextNumber)
		{
			// Parallel lists: the property at index i belongs to the value at index i, and an
			// empty property marks the end of one slave's group.
			List<string> ec_properties = new List<string>();
			List<string> ec_values = new List<string>();

			try
			{
				// A missing directory writes nothing and returns the same empty string as success.
				if (Directory.Exists(tDirectory))
				{
					List<Slave> ec_slave_list = new List<Slave>();

					// Deleted slaves are left out, so the device part of the report covers only
					// slaves still present.
					foreach (Slave sl in pEtherCAT.GetSlaveList)
					{
						if (!sl.Deleted)
						{
							// Works on a new Slave built from the identity fields. Its entry
							// connections are read from the EtherCat window and applied with
							// modSlaveEntry before the description files are read.
							Slave add_slave = new Slave(sl.name, sl.prodCode, sl.revNum, sl.serNum, sl.vendId, sl.physNum, (ushort)sl.mailProt);
							add_slave.EntryConData = pEtherCAT.readSlaveEntryConnection(sl);
							pEtherCAT.modSlaveEntry(add_slave);
							// The copy is given the live slave's SoE mailbox, which
							// GetSoEDeviceInfo queries for the drive parameters.
							add_slave.mailSoE = sl.mailSoE;
							ec_slave_list.Add(add_slave);
						}
					}

					List<FileInfo> xmlFiles_list = new List<FileInfo>();

					// Description files come from the configured folder Config.PathECATXml, not
					// from tDirectory.
					DirectoryInfo xmlFolder = new DirectoryInfo(Config.PathECATXml);

					FileInfo[] fileArray = xmlFolder.GetFiles("*.xml");

					foreach (FileInfo loopFi in fileArray)
					{
						// On Windows, a search pattern with a three-letter extension also matches
						// longer extensions, so the name is checked again, case-insensitively, to
						// keep only files ending in .xml.
						if (loopFi.Name.ToUpper().EndsWith(".XML"))
							xmlFiles_list.Add(loopFi);
					}

					List<Vendor> locVendList = new List<Vendor>();
					bool ec_read_success = false;
					ImageList locIList = null;
					// The reader receives only the copied slaves built above.
					EcatXMLReader ecReader = new EcatXMLReader(xmlFiles_list.ToArray(), ref locIList);
					ecReader.XmlValidation = ValidationMode.XMLParser;
					ecReader.xmlRead(locVendList, ec_slave_list, ref ec_read_success, null );

					// Each slave adds Device name, Device index, EtherCAT identifiers and Mapping,
					// then the drive rows if it has an SoE mailbox, then an empty separator pair.
					// CreateHtmlSystemReport reads groups in this order.
					foreach (Slave sl in ec_slave_list)
					{
						// General info
						ec_properties.Add("Device name"); ec_values.Add(sl.name);
						// The index is one-based: physNum 0 is written as 1.
						ec_properties.Add("Device index"); ec_values.Add((sl.physNum + 1).ToString());
						// Vendor, product and revision are uppercase hex without padding (vendor 2
						// becomes 0x2), while the serial number stays decimal.
						ec_properties.Add("EtherCAT identifiers"); ec_values.Add("Vendor: 0x" + sl.vendId.ToString("X") + ", Product code: 0x" + sl.prodCode.ToString("X") + ", Revision number: 0x" + sl.revNum.ToString("X") + ", Serial number: " + sl.serNum);
						// Both branches add exactly one Mapping pair, so the two lists grow
						// together whether or not the connection string can be cut.
						try
						{
							string s = sl.GetConnectionStr();
							// Keeps the text between the leading slash and the last slash:
							// "/NC/Axis1/Pos" gives Substring(1, 8) = "NC/Axis1". A string with no
							// slash gives None. A string whose only slash is the first character
							// asks for length -1 and throws. A null string also reaches Substring.
							// Both of those end in the catch below.
							ec_values.Add(s != null && s.IndexOf("/") < 0 ? "None" : s.Substring(1, s.LastIndexOf("/") - 1));	//".Substring(1)" mivel az al első karaktere / jel, lsd: GetConnectionStr
							ec_properties.Add("Mapping");
						}
						catch (Exception ex)
						{
							// The property is added here as well, because the throwing expression
							// is evaluated before either Add in the try runs.
							ec_properties.Add("Mapping");
							ec_values.Add("Error occured: " + ex.Message);
						}

						// Slave type info
						if((sl.mailProt & MailProt.SOE) == MailProt.SOE && sl.mailSoE != null)
							GetSoEDeviceInfo(sl, ec_properties, ec_values);

						// Separator
						ec_properties.Add("");
						// The empty pair separates slaves; the writer below turns it into a lone
						// semicolon line.
						ec_values.Add("");
					}

					string machine_type_short = "";
					try
					{
						// Machine type is read from the machine-channel parameter. Any failure
						// leaves it empty and the report goes on.
						Params.GetString((uint)ePrmId.PrmMachType, 0, Params.ePrmSrc.PrmSrcMaChannel, ref machine_type_short);
					}
					catch { };

					// FileMode.Create overwrites an earlier report of the same name.
					StreamWriter sw = new StreamWriter(File.Open(tDirectory + "SystemReport.csv", FileMode.Create));
					// printing system summary
					sw.WriteLine("System Report" + ";" + DateTime.Now.ToString());
					// The job number is written in upper case. A null jobTextNumber throws here,
					// and its message becomes the return value.
					sw.WriteLine("Job number" + ";" + jobTextNumber.ToUpper());
					sw.WriteLine("Machine type" + ";" + machine_type_short);

					//printing controller versions
					if (tCncVersionTypes != null && tCncVersionsValues != null && tCncVersionTypes.Count == tCncVersionsValues.Count)
					{
						// Versions are written only when both lists exist and have the same count.
						// An empty type writes a bare semicolon as a spacer row.
						for (int i = 0; i < tCncVersionTypes.Count; i++)
						{
							if (tCncVersionTypes[i] != "")
							{
								// A line break inside a value would split the CSV row, so newlines
								// become spaces and carriage returns are dropped. The caller's
								// list is changed in place.
								tCncVersionsValues[i] = tCncVersionsValues[i].Replace("\n", " ");
								tCncVersionsValues[i] = tCncVersionsValues[i].Replace("\r", "");
								sw.WriteLine(tCncVersionTypes[i] + ";" + tCncVersionsValues[i]);
							}
							else
							{
								sw.WriteLine(";");
							}
						}
						// A spacer row separates the controller versions from the device pairs.
						sw.WriteLine(";");
					}

					// printing ina list
					if (ec_properties != null && ec_values != null && ec_properties.Count == ec_values.Count)
					{
						// Device pairs are written the same way, and each slave's empty separator
						// pair becomes a lone semicolon line.
						for (int i = 0; i < ec_properties.Count; i++)
						{
							if (ec_properties[i] != "")
							{
								ec_values[i] = ec_values[i].Replace("\n", " ");
								ec_values[i] = ec_values[i].Replace("\r", "");
								sw.WriteLine(ec_properties[i] + ";" + ec_values[i]);
							}
							else
							{
								sw.WriteLine(";");
							}
						}
					}

					// Closing flushes the buffered lines to the file.
					sw.Close();
					return "";
				}
				else return "";
			}
			catch (Exception ex)
			{
				// Any exception ends the report at that point and its message is returned, so a
				// non-empty result means failure.
				return ex.Message;
			}
		}

		/// <summary>
		/// Writes a fixed HTML page whose left menu links to anchors in the content area. Only the
		/// versions table and the EtherCAT device list come from the arguments; the feature and
		/// option tables have fixed rows. pDirectory is joined to the file name without a
		/// separator, and any exception is swallowed, leaving the file as far as it was written.
		/// </summary>
		public static void CreateHtmlSystemReport(	string pDirectory, 
													List<string> pCncVersionTypes,
													List<string> pCncVersionsValues,
													List<string> pEcatProperty, 
													List<string> pEcatValue)
		{
			try
			{
				// The using block closes the file even when a write throws into the empty catch.
				using (StreamWriter sw = new StreamWriter(File.Open(pDirectory + "SystemReport.html", FileMode.Create)))
				{
					// Document type, character set, title and the style sheet for the navbar,
					// tray, action and content classes used below.
					sw.WriteLine("<!DOCTYPE html PUBLIC \" -//W3C//DTD HTML 4.0//EN\" \"http://www.w3.org/TR/REC-html40/strict.dtd\">");
					sw.WriteLine("<html lang=\"en\"><head><meta http-equiv=\"content-type\" content=\"text/html;charset=UTF-8\">");
					sw.WriteLine("<title>VELRETOR30x System Report</title>");
					sw.WriteLine("<style type=\"text/css\">");
					sw.WriteLine(".sitename { background-color: #EEE;border:2px ridge #FFCF01;color: #8d0aad;   font-size:22px;  font-weight:bold;margin:0px 0px 10px 0px;padding:5px 0px;        text-align:center;        z-index: 3;        -moz-border-radius: 10px;        -webkit-border-radius: 10px;        -khtml-border-radius: 10px;        border-radius: 10px;}");
					sw.WriteLine(".navbar {    background-color: #8d0aad;    background-color: #c405f2;color: #fff;border: 1px solid #000;        border-left: 0px solid #000;        border-right: 0px solid #000;        font-family: arial, sans-serif;        font-weight: bold;height:50px;       letter-spacing: 2px;       text-transform: uppercase;position:fixed;top:0px;left:0px;right:0px;      z-index: 0;}");
					sw.WriteLine(".navlink_container {    text-align:center;position: absolute;bottom:-1px;}");
					sw.WriteLine(".navbar a {color: #FFF;}");
					sw.WriteLine(".navbar ul {  margin-left: 0px;height: 70px;overflow: hidden;}");
					sw.WriteLine(".navbar li {  background-color: #8d0aad;padding: 4px 400px 4px 400px;float: left; font-size:24px;width: 600px;}");
					sw.WriteLine(".navbar li:hover { color: #FFFFFF;}");
					sw.WriteLine(".navbar li#last {  padding-right: 10px;    border-right: 1px solid #050505;    background-image: none;}");
					sw.WriteLine(".nav_splash {width: 80%;float:right;      z-index: 0;}");
					sw.WriteLine(".action_tray {font-family: arial; padding:5px;position: fixed;top: 57px;width: 210px;}");
					sw.WriteLine(".action_tray_header {  text-align: center;    background-color: #DDD;border: 2px groove #FFCF01;        margin-bottom: 10px;        -moz-border-radius: 10px;        -webkit-border-radius: 10px;        -khtml-border-radius: 10px;        border-radius: 10px;}");
					sw.WriteLine(".action_tray_header:hover {  background-color: #eee;}");
					sw.WriteLine(".action_container {padding:10px 5px;        text-align: center;}");
					sw.WriteLine(".action {  background-color: #f2f4f5;border: 1px outset #000000;padding: 5px 0px;         font-weight:bolder;         margin-bottom: 2px;         -moz-border-radius: 7px;         -webkit-border-radius: 7px;         -khtml-border-radius: 7px;         border-radius: 7px;         text-transform:uppercase;color: #000000; }");
					sw.WriteLine(".action:hover {border: 1px inset #000;        background-color: #E6E6E6;color: #000;}");
					sw.WriteLine(".content_container {  background-color:#fff;border: 0px solid #000;        border-left: 1px solid #000;color: #000;overflow:auto;padding: 10px;position:fixed;left: 224px;top: 52px;right: 0px;bottom:0px;       text-align: left;       padding-right:25px;       z-index:1;}");
					sw.WriteLine(".SelectButtons {  background-color:white;    border-width:1px 1px 1px 1px;    border-style:solid;    border-color:black;margin:10px 10px 10px 0px;       z-index:2;       -moz-border-radius: 5px;       -webkit-border-radius: 5px;       -khtml-border-radius: 5px;       border-radius: 5px;       font-weight:bold;}address {    margin-top: 1em;    padding-top: 1em;    border-top: thin dotted     }");
					sw.WriteLine(".viewButtons {  background-color:#c0c0ff;    border-width:1px 1px 1px 1px;    border-style:solid;    border-color:black;margin:10px 0px 10px 0px;       z-index:2;       -moz-border-radius: 5px;       -webkit-border-radius: 5px;       -khtml-border-radius: 5px;       border-radius: 5px;       }address {    margin-top: 1em;    padding-top: 1em;    border-top: thin dotted }.db_selector {margin:10px 0px 10px 0px;}.db_selector_title {    background-color: #00FFFF;border: 1px solid #000;        margin-bottom:5px;        font-weight:bold;padding:5px 3px;        -moz-border-radius: 5px;        -webkit-border-radius: 5px;        -khtml-border-radius: 5px;        border-radius: 5px;}select {    background-color: #FFEFC0;    font-weight:bolder;padding:3px;        -moz-border-radius: 5px;        -webkit-border-radius: 5px;        -khtml-border-radius: 5px;        border-radius: 5px;}select:hover {           background-color: #AFEFF0;       }</style>");
					sw.WriteLine("<body>");
					// Fixed top bar with the report title.
					sw.WriteLine(@"
                            <DIV class=""navbar"">
                                <DIV class=""navlink_container"">
		                            <A id=""Summary"" href=""#"">
			                            <li>
				                            <DIV class=""navlink"">VELRETOR30x System Report</DIV>
			                            </li>
		                            </A>
	                            </DIV>
                            </DIV>");
					// Left tray of links; each href names an anchor defined by a heading in the
					// content area.
					sw.WriteLine(@"
                            <DIV class=""action_tray"">
                            <A id = ""Report"">
	                            <DIV class=""sitename"">System Report Content</DIV>
                            </A>");
					sw.WriteLine(@"
                            <DIV class=""viewButtons"">Controller</DIV>

                            <DIV class=""action_container"">
	                            <A id = """" href=""#TBL_CncFeatures"">
		                            <DIV class=""action"">CNC Features</DIV>
	                            </A>
	                            <A id = """" href= ""#TBL_CncVersions"">
                                    <DIV class=""action"">CNC Versions</DIV>
	                            </A>
                            </DIV>");
					// Option links, whose targets are the TBL_ anchors of the option sections
					// written further down.
					sw.WriteLine("<DIV class=\"viewButtons\">Controller Options</DIV>");
					sw.WriteLine("<DIV class=\"action_container\">");

					sw.WriteLine(@"
                            <A id = """" href = ""#TBL_GeneralOptions"">
                                <DIV class=""action"">General</DIV>
	                        </A>
	                        <A id = """" href=""#TBL_AxisOptions"">
		                        <DIV class=""action"">Axes</DIV>
	                        </A>
	                        <A id = """" href=""#TBL_SpindleOptions"">
		                        <DIV class=""action"">Spindle</DIV>
	                        </A>
	                        <A id = """" href=""#TBL_SynchOptions"">
		                        <DIV class=""action"">Synch.M codes</DIV>
	                        </A>
	                        <A id = """" href= ""#TBL_OffsetOptions"" >

                                <DIV class=""action"">Offsets</DIV>
	                        </A>
	                        <A id = """" href=""#TBL_ToolManagement"">
		                        <DIV class=""action"">Tool management</DIV>
	                        </A>
	                        <A id = """" href= ""#TBL_Programming"">

                                <DIV class=""action"">Programming</DIV>
	                        </A>
	                        <A id = """" href=""#TBL_InterruptControl"">
		                        <DIV class=""action"">Interrupt control</DIV>
	                        </A>
	                        <A id = """" href= ""#TBL_BlockSearch"">

                                <DIV class=""action"">Block search</DIV>
	                        </A>
	                        <A id = """" href= ""#TBL_AutoMeasurement"">
 
                                 <DIV class=""action"">Auto measurement</DIV>
	                        </A>
	                        <A id = """" href= ""#TBL_ModulWorks"">
  
                                  <DIV class=""action"">ModulWorks</DIV>
	                        </A>
                             ");
					sw.WriteLine("</DIV>");

					sw.WriteLine(@"
                        <DIV class=""viewButtons"">EtherCAT devices</DIV>

                        <DIV class=""action_container"">
	                        <A id = """" href=""#TBL_EcatDeviceList"">
		                        <DIV class=""action"">Device list</DIV>
	                        </A>
                        </DIV>");
					// The content area starts here; the Controller Features table has fixed cell
					// texts.
					sw.WriteLine("<DIV class=\"content_container\">" + @"
                        <!--br-->
                        <H1><a name=""TBL_CncFeatures""> Controller Features</H1>
                        <TABLE border = 1 cellspacing=0 BORDERCOLOR=black WIDTH=100% "">

                              <TR valign=""top"">
		                        <TD width=20% BGCOLOR=#C0C0FF><B>Channel(s)</B></TD>
		                        <TD width=80% BGCOLOR=#E6E6E6>Mill / Turn</TD>
	                        </TR>
	                        <TR valign=""top"">
                                <TD width=20% BGCOLOR=#C0C0FF><B>Axes</B></TD>
		                        <TD width=80% BGCOLOR=#E6E6E6>X</TD>
	                        </TR>

                            <TR valign=""top"">
		                        <TD width=20% BGCOLOR=#C0C0FF><B>Spindles</B></TD>
		                        <TD width=80% BGCOLOR=#E6E6E6>X</TD>
	                        </TR>
	                        <TR valign=""top"">

                                <TD width=20% BGCOLOR=#C0C0FF><B>Distributor</B></TD>
		                        <TD width=80% BGCOLOR=#E6E6E6>VELRETOR</TD>
	                        </TR>
                        </TABLE>");

//                      VERSIONS TABLE
					sw.WriteLine("<H1><a name=\"TBL_CncVersions\">Controller Versions</H1>");
					// Version rows are written only when both lists exist with equal counts. Rows
					// with an empty type are skipped here, whereas the CSV turns them into spacer
					// rows.
					sw.WriteLine("<TABLE border=1 cellspacing=0 BORDERCOLOR=black WIDTH=100%\">");
					if (pCncVersionTypes != null && pCncVersionsValues != null && pCncVersionTypes.Count == pCncVersionsValues.Count)
					{
						for (int i = 0; i < pCncVersionTypes.Count; i++)
						{
							if (pCncVersionTypes[i] != "")
							{
								sw.WriteLine("<TR valign =\"top\">");
								sw.Write("<TD width=20% BGCOLOR=#C0C0FF><B>");
								sw.Write(pCncVersionTypes[i]);
								sw.WriteLine("</B>");
								sw.WriteLine("</TD>");

								sw.Write("<TD width=80% BGCOLOR=#E6E6E6>");
								sw.Write(pCncVersionsValues[i]);
								sw.WriteLine("</TD>");

								sw.WriteLine("</TR>");
							}
						}
						sw.WriteLine("</TABLE>");
					}
					// Each section below is a heading carrying its anchor, followed by a table
					// with a header row and one fixed row whose name cell is X.
					sw.WriteLine("<H1>Controller Options</H1>");

					sw.WriteLine(@"
                        <H2><a name=""TBL_GeneralOptions"">General Options</a></H2>
                        <TABLE border=1 cellspacing=0 BORDERCOLOR=black WIDTH=100% "">
                        <TR valign=""top"">
                            <TD width=10% BGCOLOR =#C0C0FF><B>Option name</B></TD>
                	        <TD width=10% BGCOLOR =#C0C0FF><B>Status</B></TD>
		                    <TD width=50% BGCOLOR =#C0C0FF><B>Description</B>
	                    </TD>
 
                        <TR valign=""top"">
                          <TD width=10% BGCOLOR=#f2f4f5><B>X</B></TD>
		                  <TD width=10% BGCOLOR=#f2f4f5></TD>
		                  <TD width=50% BGCOLOR=#f2f4f5></TD>
	                    </TR>
                        </TABLE>");

					sw.WriteLine(@"
                        <H2><a name=""TBL_AxisOptions"">Axis Options</a></H2>
                        <TABLE border=1 cellspacing=0 BORDERCOLOR=black WIDTH=100% "">
                        <TR valign=""top"">
                            <TD width=10% BGCOLOR=#C0C0FF><B>Option name</B></TD>
                	        <TD width=10% BGCOLOR=#C0C0FF><B>Status</B></TD>
		                    <TD width=50% BGCOLOR=#C0C0FF><B>Description</B>
	                    </TD>
 
                        <TR valign=""top"">
                          <TD width=10% BGCOLOR=#f2f4f5><B>X</B></TD>
		                  <TD width=10% BGCOLOR=#f2f4f5></TD>
		                  <TD width=50% BGCOLOR=#f2f4f5></TD>
	                    </TR>
                        </TABLE>");

					sw.WriteLine(@"
                        <H2><a name=""TBL_SpindleOptions"">Spindle Options</a></H2>
                        <TABLE border=1 cellspacing=0 BORDERCOLOR=black WIDTH=100% "">
                        <TR valign=""top"">
                            <TD width=10% BGCOLOR=#C0C0FF><B>Option name</B></TD>
                	        <TD width=10% BGCOLOR=#C0C0FF><B>Status</B></TD>
		                    <TD width=50% BGCOLOR=#C0C0FF><B>Description</B>
	                    </TD>
 
                        <TR valign=""top"">
                          <TD width=10% BGCOLOR=#f2f4f5><B>X</B></TD>
		                  <TD width=10% BGCOLOR=#f2f4f5></TD>
		                  <TD width=50% BGCOLOR=#f2f4f5></TD>
	                    </TR>
                        </TABLE>");

					sw.WriteLine(@"
                        <H2><a name=""TBL_SynchOptions"">Synch.M codes</a></H2>
                        <TABLE border=1 cellspacing=0 BORDERCOLOR=black WIDTH=100% "">
                        <TR valign=""top"">
                            <TD width=10% BGCOLOR=#C0C0FF><B>Option name</B></TD>
                	        <TD width=10% BGCOLOR=#C0C0FF><B>Status</B></TD>
		                    <TD width=50% BGCOLOR=#C0C0FF><B>Description</B>
	                    </TD>
 
                        <TR valign=""top"">
                          <TD width=10% BGCOLOR=#f2f4f5><B>X</B></TD>
		                  <TD width=10% BGCOLOR=#f2f4f5></TD>
		                  <TD width=50% BGCOLOR=#f2f4f5></TD>
	                    </TR>
                        </TABLE>");

					sw.WriteLine(@"
                        <H2><a name=""TBL_OffsetOptions"">Offset Options</a></H2>
                        <TABLE border=1 cellspacing=0 BORDERCOLOR=black WIDTH=100% "">
                        <TR valign=""top"">
                            <TD width=10% BGCOLOR=#C0C0FF><B>Option name</B></TD>
                	        <TD width=10% BGCOLOR=#C0C0FF><B>Status</B></TD>
		                    <TD width=50% BGCOLOR=#C0C0FF><B>Description</B>
	                    </TD>
 
                        <TR valign=""top"">
                          <TD width=10% BGCOLOR=#f2f4f5><B>X</B></TD>
		                  <TD width=10% BGCOLOR=#f2f4f5></TD>
		                  <TD width=50% BGCOLOR=#f2f4f5></TD>
	                    </TR>
                        </TABLE>");

					sw.WriteLine(@"
                        <H2><a name=""TBL_ToolManagement"">Tool management</a></H2>
                        <TABLE border=1 cellspacing=0 BORDERCOLOR=black WIDTH=100% "">
                        <TR valign=""top"">
                            <TD width=10% BGCOLOR=#C0C0FF><B>Option name</B></TD>
                	        <TD width=10% BGCOLOR=#C0C0FF><B>Status</B></TD>
		                    <TD width=50% BGCOLOR=#C0C0FF><B>Description</B>
	                    </TD>
 
                        <TR valign=""top"">
                          <TD width=10% BGCOLOR=#f2f4f5><B>X</B></TD>
		                  <TD width=10% BGCOLOR=#f2f4f5></TD>
		                  <TD width=50% BGCOLOR=#f2f4f5></TD>
	                    </TR>
                        </TABLE>");

					sw.WriteLine(@"
                        <H2><a name=""TBL_Programming"">Programming</a></H2>
                        <TABLE border=1 cellspacing=0 BORDERCOLOR=black WIDTH=100% "">
                        <TR valign=""top"">
                            <TD width=10% BGCOLOR=#C0C0FF><B>Option name</B></TD>
                	        <TD width=10% BGCOLOR=#C0C0FF><B>Status</B></TD>
		                    <TD width=50% BGCOLOR=#C0C0FF><B>Description</B>
	                    </TD>
 
                        <TR valign=""top"">
                          <TD width=10% BGCOLOR=#f2f4f5><B>X</B></TD>
		                  <TD width=10% BGCOLOR=#f2f4f5></TD>
		                  <TD width=50% BGCOLOR=#f2f4f5></TD>
	                    </TR>
                        </TABLE>");

					sw.WriteLine(@"
                        <H2><a name=""TBL_InterruptControl"">Interrupt control</a></H2>
                        <TABLE border=1 cellspacing=0 BORDERCOLOR=black WIDTH=100% "">
                        <TR valign = ""top"">
                            <TD width = 10% BGCOLOR=#C0C0FF><B>Option name</B></TD>
                	        <TD width = 10% BGCOLOR=#C0C0FF><B>Status</B></TD>
		                    <TD width = 50% BGCOLOR=#C0C0FF><B>Description</B>
	                    </TD>
 
                        <TR valign = ""top"">
                          <TD width = 10% BGCOLOR=#f2f4f5><B>X</B></TD>
		                  <TD width = 10% BGCOLOR=#f2f4f5></TD>
		                  <TD width = 50% BGCOLOR=#f2f4f5></TD>
	                    </TR>
                        </TABLE>");

					sw.WriteLine(@"
                        <H2><a name = ""TBL_BlockSearch"">Block search</a></H2>
                        <TABLE border = 1 cellspacing = 0 BORDERCOLOR = black WIDTH = 100% "">
                        <TR valign = ""top"">
                            <TD width = 10% BGCOLOR=#C0C0FF><B>Option name</B></TD>
                	        <TD width = 10% BGCOLOR=#C0C0FF><B>Status</B></TD>
		                    <TD width = 50% BGCOLOR=#C0C0FF><B>Description</B>
	                    </TD>
 
                        <TR valign = ""top"">
                          <TD width = 10% BGCOLOR=#f2f4f5><B>X</B></TD>
		                  <TD width = 10% BGCOLOR=#f2f4f5></TD>
		                  <TD width = 50% BGCOLOR=#f2f4f5></TD>
	                    </TR>
                        </TABLE>");

					sw.WriteLine(@"
                        <H2><a name = ""TBL_AutoMeasurement"">Auto measurement</a></H2>
                        <TABLE border = 1 cellspacing = 0 BORDERCOLOR = black WIDTH = 100% "">
                        <TR valign = ""top"">
                            <TD width = 10% BGCOLOR=#C0C0FF><B>Option name</B></TD>
                	        <TD width = 10% BGCOLOR=#C0C0FF><B>Status</B></TD>
		                    <TD width = 50% BGCOLOR=#C0C0FF><B>Description</B>
	                    </TD>
 
                        <TR valign = ""top"">
                          <TD width = 10% BGCOLOR =#f2f4f5><B>X</B></TD>
		                  <TD width = 10% BGCOLOR =#f2f4f5></TD>
		                  <TD width = 50% BGCOLOR =#f2f4f5></TD>
	                    </TR>
                        </TABLE>");

					sw.WriteLine(@"
                        <H2><a name = ""TBL_ModulWorks"">Modul Works</a></H2>
                        <TABLE border = 1 cellspacing = 0 BORDERCOLOR = black WIDTH = 100%"">
                        <TR valign = ""top"">
                            <TD width = 10% BGCOLOR =#C0C0FF><B>Option name</B></TD>
                	        <TD width = 10% BGCOLOR =#C0C0FF><B>Status</B></TD>
		                    <TD width = 50% BGCOLOR =#C0C0FF><B>Description</B>
	                    </TD>
 
                        <TR valign = ""top"">
                          <TD width = 10% BGCOLOR =#f2f4f5><B>X</B></TD>
		                  <TD width = 10% BGCOLOR =#f2f4f5></TD>
		                  <TD width = 50% BGCOLOR =#f2f4f5></TD>
	                    </TR>
                        </TABLE>");

					// ECAT
					// Lista
					sw.WriteLine("<H1><a name = \"TBL_EcatDeviceList\">EtherCAT device list</a></H1>");

					// Count > 1 lets the first group read pEcatValue[i + 1] for its index.
					if (pEcatProperty != null && pEcatValue != null && pEcatProperty.Count == pEcatValue.Count && pEcatProperty.Count > 1)
					{
						for (int i = 0; i < pEcatProperty.Count; i++)
						{
							if (pEcatProperty[i] != "")
							{
								// The heading is built from the group's first two values: name
								// "Drive" at i and index "3" at i + 1 give "(3) Drive".
								sw.Write("<H3><a name=\"\">");
								sw.Write("(" + pEcatValue[i + 1] + ") " + pEcatValue[i]);
								sw.WriteLine("</a></H3>");

								// After this step, i points at the group's third pair, which is
								// the EtherCAT identifiers in the CSV layout.
								i += 2;	// eszközmegnevezés és sorszám értékek átugrása

								sw.WriteLine(@"<TABLE border = 1 cellspacing = 0 BORDERCOLOR = black WIDTH = 100%"">");
								sw.WriteLine(@"<TR valign = ""top"">
                                        <TD width = 10% BGCOLOR=#c405f2><B>Property</B></TD>
		                                <TD width = 60% BGCOLOR=#c405f2><B>Value</B></TD>
	                                    </TD>");

								// Rows run up to the group's empty separator, and the outer loop's
								// i++ then steps past it to the next group's name. Example: with
								// name, index, identifiers, mapping and separator at 0..4, the
								// heading uses 0 and 1, rows 2 and 3 are written, the inner loop
								// stops at 4, and the next group starts at 5.
								for (; i < pEcatProperty.Count && pEcatProperty[i] != ""; i++)
								{
									sw.WriteLine("<TR valign = \"top\">");
									sw.Write("<TD width = 10% BGCOLOR=#f2f4f5><B>");
									sw.Write(pEcatProperty[i]);
									sw.Write("</B></TD>");
									// The value cell; property and value text are written as they
									// stand.
									sw.WriteLine("<TD width = 10% BGCOLOR=#f2f4f5>");
									sw.Write(pEcatValue[i]);
									sw.Write("</TD>");
									sw.WriteLine("</TR>");
								}

								sw.WriteLine("</TABLE>");
							}
						}
					}

					//Close EtherCAT

					sw.WriteLine("<H3><a name = \"\" >NO MORE</a></H3>");
					// Closing tags of the page.
					sw.WriteLine("</body>");
					sw.WriteLine("</head>");

					sw.WriteLine("</body>");
					sw.WriteLine("</html>");
				}
			}
			catch
			{}
		}

		/// <summary>
		/// Appends one property/value pair per drive parameter (drive type, software, hardware,
		/// encoder, motor code) until an exception occurs. A parameter the mailbox returns is shown
		/// by the first element of its data, or N/A when GetData returns null. A parameter it does
		/// not return gets a text naming it. iSoEParam is reused by reference for every query.
		/// </summary>
		public static void GetSoEDeviceInfo(JALDERIO.Slave iSl, List<string> oEcatProperty, List<string> oEcatValue)
		{
			tSoEParam iSoEParam = null;
			try
			{
				string val;
				// P-0-0020 is queried first. A null Name or the name SpeedOffset gives Not
				// available! instead of a decoded type.
				if (iSl.mailSoE.GetSoEPar(JALDERIO.SoE.IDN_PARAM_DRIVE_SERIAL, ref iSoEParam))
				{
					if (iSoEParam.Name != null && iSoEParam.Name != "SpeedOffset")
					{
						// An empty data list makes [0] throw, and the catch below turns that into
						// an Error pair.
						val = (iSoEParam.GetData() == null ? "N/A" : iSoEParam.GetData()[0]);
						// The value joins the decoded drive type, the raw code in parentheses and
						// the port type for the slave's physical position.
						oEcatProperty.Add("Drive type"); oEcatValue.Add(EtherCat.DescriptionCodeToDriveType(iSoEParam) + " (" + val + ") " + EtherCat.GetDevicePortType(iSl.physNum));
					}
					else
					{
						oEcatProperty.Add("Drive type"); oEcatValue.Add("Not available!");
					}
				}
				else
				{
					oEcatProperty.Add("Drive type"); oEcatValue.Add("Parameter P20 does not exist!");
				}

				// S-0-0030 comes next; when it is missing, the block below may still find a
				// version under another number.
				if (iSl.mailSoE.GetSoEPar(JALDERIO.SoE.IDN_PARAM_CONTROL_SW_VER, ref iSoEParam))
				{
					val = (iSoEParam.GetData() == null ? "N/A" : iSoEParam.GetData()[0]);
					oEcatProperty.Add("Software version"); oEcatValue.Add(val);
				}
				else
				{
					val = null;
					// This fallback applies only to that vendor and product code, and only when
					// the IDN list holds neither S-0-0030 nor IDN 31. It reads P-0-0030 through
					// the overload with an extra 0 argument. If val is still null afterwards, the
					// does-not-exist text is written.
					if (iSl.vendId == EtherCat.AtosVendorID && iSl.prodCode == EtherCat.T2ProductCode
						&& iSl.mailSoE.GetIDNList() != null && !iSl.mailSoE.GetIDNList().Contains(JALDERIO.SoE.IDN_PARAM_CONTROL_SW_VER) && !iSl.mailSoE.GetIDNList().Contains(31)	// T2 ControlSW and P31
						&& iSl.mailSoE.GetSoEPar(SoE.IDN_PARAM_CONTROL_SW_VEREXT, 0, ref iSoEParam) && iSoEParam != null)
					{
						val = (iSoEParam.GetData() == null ? "N/A" : iSoEParam.GetData()[0]);
					}

					oEcatProperty.Add("Software version"); oEcatValue.Add(val != null ? val : "Parameter S30 does not exist!");
				}

				// S-0-0031, the hardware version, follows the same found-or-missing pattern.
				if (iSl.mailSoE.GetSoEPar(JALDERIO.SoE.IDN_PARAM_POWER_SECTION_VER, ref iSoEParam))
				{
					val = (iSoEParam.GetData() == null ? "N/A" : iSoEParam.GetData()[0]);
					oEcatProperty.Add("Hardware version"); oEcatValue.Add(val);
				}
				else
				{
					oEcatProperty.Add("Hardware version"); oEcatValue.Add("Parameter S31 does not exist!");
				}

				if (iSl.mailSoE.GetSoEPar(JALDERIO.SoE.IDN_PARAM_POS_POT_USED, ref iSoEParam))
				{
					val = (iSoEParam.GetData() == null ? "N/A" : iSoEParam.GetData()[0]);
					oEcatProperty.Add("Encoder type"); oEcatValue.Add(val);
				}
				else
				{
					oEcatProperty.Add("Encoder Type"); oEcatValue.Add("Parameter P106 does not exist!");
				}

				if (iSl.mailSoE.GetSoEPar(JALDERIO.SoE.IDN_PARAM_POWER_MOT_CHARACTERISTICS, ref iSoEParam))
				{
					val = (iSoEParam.GetData() == null ? "N/A" : iSoEParam.GetData()[0]);
					oEcatProperty.Add("Motor description code"); oEcatValue.Add(val);
				}
				else
				{
					oEcatProperty.Add("Motor description code"); oEcatValue.Add("Parameter P85 does not exist!");
				}
			}
			catch (Exception ex)
			{
				// Pairs added before the failure stay in the lists, and an Error pair carrying the
				// exception message follows them.
				oEcatProperty.Add("Error"); oEcatValue.Add(ex.Message);
			}
		}
	}
}
