/*
 * Checks that EcatXMLReader reads an EtherCAT device description from the folder named by
 * TelmeDor.Config.PathECATXml. The description fills in a slave whose vendor, product and revision
 * match it. The constructor points the config at a fresh temp folder, and Dispose restores the old
 * path and deletes the folder. This way the reader sees only the one file the test writes. The
 * slave's name, the vendor list and the PDO list are checked after a single xmlRead call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using JALDERIO;
using Xunit;

namespace Panel.Tests.JALDERIOTests
{
    public class EcatXmlReaderTests : IDisposable
    {
        /// <summary>
        /// The trailing separator is needed because file paths are built by appending the file
        /// name.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "jalderio_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        /// <summary>
        /// Read at field initialization, before the constructor overwrites the path, so Dispose can
        /// restore it.
        /// </summary>
        readonly string xmlPath = global::TelmeDor.Config.PathECATXml;

        public EcatXmlReaderTests()
        {
            Directory.CreateDirectory(dir);
            global::TelmeDor.Config.PathECATXml = dir;
        }

        public void Dispose()
        {
            global::TelmeDor.Config.PathECATXml = xmlPath;
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Vendor 0xABCD, product 0x1234 and revision 1 match the Slave built in the test. There is
        /// one RxPdo (0x1600, one entry) and one TxPdo (0x1A00, a 16-bit and a 32-bit entry).
        /// </summary>
        const string Esi =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
            "<EtherCATInfo>" +
            "<Vendor><Id>#x0000ABCD</Id><Name>Test vendor</Name></Vendor>" +
            "<Descriptions><Groups><Group><Type>Drives</Type><Name>Drives</Name></Group></Groups>" +
            "<Devices><Device Physics=\"YY\">" +
            "<Type ProductCode=\"#x00001234\" RevisionNo=\"#x00000001\">TD1</Type>" +
            "<Name>Test drive</Name><GroupType>Drives</GroupType>" +
            "<Sm MinSize=\"34\" MaxSize=\"192\" DefaultSize=\"128\" StartAddress=\"#x1000\" ControlByte=\"#x26\" Enable=\"1\">MBoxOut</Sm>" +
            "<Sm MinSize=\"34\" MaxSize=\"192\" DefaultSize=\"128\" StartAddress=\"#x1400\" ControlByte=\"#x22\" Enable=\"1\">MBoxIn</Sm>" +
            "<Sm StartAddress=\"#x1800\" ControlByte=\"#x64\" Enable=\"1\">Outputs</Sm>" +
            "<Sm StartAddress=\"#x1C00\" ControlByte=\"#x20\" Enable=\"1\">Inputs</Sm>" +
            "<RxPdo Fixed=\"1\" Sm=\"2\"><Index>#x1600</Index><Name>Outputs</Name>" +
            "<Entry><Index>#x6040</Index><SubIndex>0</SubIndex><BitLen>16</BitLen><Name>Controlword</Name><DataType>UINT</DataType></Entry></RxPdo>" +
            "<TxPdo Fixed=\"1\" Sm=\"3\"><Index>#x1A00</Index><Name>Inputs</Name>" +
            "<Entry><Index>#x6041</Index><SubIndex>0</SubIndex><BitLen>16</BitLen><Name>Statusword</Name><DataType>UINT</DataType></Entry>" +
            "<Entry><Index>#x6064</Index><SubIndex>0</SubIndex><BitLen>32</BitLen><Name>Position actual value</Name><DataType>DINT</DataType></Entry></TxPdo>" +
            "</Device></Devices></Descriptions></EtherCATInfo>";

        // A device description file gives the connected slave of that vendor, product and revision its name and PDOs.
        [Fact]
        public void XmlRead_DeviceDescription_GivesVendorNameAndPdos()
        {
            File.WriteAllText(dir + "TestDrive.xml", Esi);
            ImageList images = null;
            // The reader takes the list of XML files in the folder and an ImageList by reference,
            // which starts as null.
            EcatXMLReader reader = new EcatXMLReader(new DirectoryInfo(dir).GetFiles("*.xml"), ref images);
            // Validation is turned off so this short description is read as it stands.
            reader.XmlValidation = AlnoTo.ValidationMode.NeverValidate;
            // Product 0x1234, revision 1 and vendor 0xABCD are the values the description's Type
            // and Vendor elements carry.
            Slave sl = new Slave("", 0x1234, 1, 0, 0xABCD, 0, 0);
            List<Vendor> vendors = new List<Vendor>();
            bool errors = false;

            // The call returns true and leaves errors false when the file was read.
            Assert.True(reader.xmlRead(vendors, new List<Slave> { sl }, ref errors, null));

            Assert.False(errors);
            Assert.Equal("Test drive", sl.name);
            Assert.Contains(vendors, v => v.id == 0xABCD && v.name == "Test vendor");
            PDO tx = sl.xmlPDOList.Find(p => p.index == 0x1A00);
            // A TxPdo is marked as input and an RxPdo as output.
            Assert.True(tx.input);
            Assert.Equal(new uint[] { 0x6041, 0x6064 }, tx.entries.ConvertAll(e => e.index).ToArray());
            // The second entry is the 32-bit position value.
            Assert.Equal(32u, tx.entries[1].bitlen);
            Assert.False(sl.xmlPDOList.Find(p => p.index == 0x1600).input);
        }
    }
}
