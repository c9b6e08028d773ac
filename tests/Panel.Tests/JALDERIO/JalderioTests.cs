using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using JALDERIO;
using JALDERIO.ECAT;
using Xunit;

namespace Panel.Tests.JALDERIOTests
{
    public class JalderioTests
    {
        // The SoE attribute of a parameter (4 bytes as the drive sends it): conversion factor, length, type, decimals, write protection.
        [Fact]
        public void SoEAttribute_DecodesLengthTypeDecimalsAndProtection()
        {
            int used = 0;
            // factor 1; length 2 (4 bytes), no command, type 2 (signed decimal); 3 decimals, write protected in PreOp and Op
            tAttr a = new tAttr(new byte[] { 0xFF, 1, 0, 0x22, 0x53 }, 1, ref used);

            Assert.Equal(4, used);
            Assert.Equal(1, a.ConvFactor);
            Assert.Equal(attrDataLen.Bit32, a.DataLen);
            Assert.Equal(attrDataType.Decimal, a.DataType);
            Assert.False(a.Command);
            Assert.Equal(3, a.Decimals);
            Assert.True(a.WrPrPOp);
            Assert.False(a.WrPrSOp);
            Assert.True(a.WrPrOp);
        }

        // An IDN number shown as the drive parameter texts name it (S-0-nnnn, P-0-nnnn, parameter sets).
        [Fact]
        public void Idn_TextOfStandardProductAndParameterSet()
        {
            Assert.Equal("S-0-0030", new tIDN(30).IDN_txt);
            Assert.Equal("P-0-0020", new tIDN(SoE.IDN_PARAM_DRIVE_SERIAL).IDN_txt);
            Assert.Equal("S-2-0100", new tIDN((ushort)((2 << 12) + 100)).IDN_txt);
            Assert.True(tIDN.ChkVal("P-0-0085"));
            Assert.False(tIDN.ChkVal("P-0-85"));
        }

        // A CoE value typed in hex goes to the device as the entry's little-endian bytes; bad text is refused.
        [Fact]
        public void CoEEntry_ConvertsHexTextAndRefusesBadText()
        {
            tCoEEntry e = new tCoEEntry(1);
            e.SetDataType = (ushort)tCoEEntry.CoeTypes.UINT16;
            e.SetBitLength = 16;

            Assert.Equal(new byte[] { 0x34, 0x12 }, e.ConvertValue("0x1234", CoEDataType.HexaDec));
            Assert.Equal(new byte[] { 0x05, 0x00 }, e.ConvertValue("0b101", CoEDataType.Binary));
            Assert.False(e.CheckValue("0x12G4", CoEDataType.HexaDec));
            Assert.False(e.CheckValue("70000", CoEDataType.Decimal));
        }

        // The diagnosis description of a device: its messages are found by their text id.
        [Fact]
        public void DiagXmlReader_ReadsMessagesAndRefusesOtherRoot()
        {
            Type reader = typeof(tAttr).Assembly.GetType("JALDERIO.DiagXMLReader");
            MethodInfo read = reader.GetMethod("ReadXmlDiagnostic");
            object r = Activator.CreateInstance(reader, true);

            string xml = "<DiagMessages><DiagMessage><TextId>#x4711</TextId><MessageText LcId=\"1033\">Motor too hot</MessageText></DiagMessage></DiagMessages>";
            XmlReader x = XmlReader.Create(new StringReader(xml));
            x.MoveToContent();
            object[] args = { x, null, null };
            Assert.True((bool)read.Invoke(r, args));
            tDiagMessage msg = (tDiagMessage)reader.GetMethod("FindErrorMessage").Invoke(null, new[] { args[2], (object)0x4711 });
            Assert.NotNull(msg);
            Assert.Equal(0x4711u, msg.TextId);
            Assert.Null(reader.GetMethod("FindErrorMessage").Invoke(null, new[] { args[2], (object)0x4712 }));

            XmlReader y = XmlReader.Create(new StringReader("<Other/>"));
            y.MoveToContent();
            object[] bad = { y, null, null };
            Assert.False((bool)read.Invoke(Activator.CreateInstance(reader, true), bad));
            Assert.Contains(((System.Collections.Generic.List<string>)bad[1]), s => s.Contains("<DiagMessages>"));
        }

        // A cause-remedy entry with its index attribute and no children: the reader goes on to the next entries and ends.
        [Fact]
        public void DiagXmlReader_EmptyCauseRemedyWithIndex_ReadsOn()
        {
            Type reader = typeof(tAttr).Assembly.GetType("JALDERIO.DiagXMLReader");
            MethodInfo read = reader.GetMethod("ReadXmlDiagnostic");
            object r = Activator.CreateInstance(reader, true);

            string xml = "<DiagMessages><DiagMessage><TextId>#x4711</TextId><CauseRemedy Idx=\"1\"/><MessageText LcId=\"1033\">Motor too hot</MessageText></DiagMessage>" +
                         "<DiagMessage><TextId>#x4712</TextId><MessageText LcId=\"1033\">Motor too cold</MessageText></DiagMessage></DiagMessages>";
            XmlReader x = XmlReader.Create(new StringReader(xml));
            x.MoveToContent();
            object[] args = { x, null, null };
            System.Threading.Tasks.Task<object> run = System.Threading.Tasks.Task.Run(() => read.Invoke(r, args));
            Assert.True(run.Wait(10000), "the reader did not come to an end");
            Assert.True((bool)run.Result);
            Assert.NotNull(reader.GetMethod("FindErrorMessage").Invoke(null, new[] { args[2], (object)0x4711 }));
            Assert.NotNull(reader.GetMethod("FindErrorMessage").Invoke(null, new[] { args[2], (object)0x4712 }));
        }

        // The init commands of a CoE device written to a parameter file come back with the sub-index they had.
        [Fact]
        public void CoEInitCmds_WrittenAndReadBack_KeepSubIndex()
        {
            AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader h = new AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader();
            h.MailType = (byte)AlnoTo.Direct.EtherCAT.MailBox.MailTypes.ECT_MBXPROT_COE;
            h.Service = 0x02;
            h.OpCode = 0x01;
            h.Index = 0x1C12;
            h.SubIndex = 12;
            h.ExtraFlag = 0x04;
            using (StreamWriter w = new StreamWriter(new MemoryStream()))
            {
                MemoryStream ms = (MemoryStream)w.BaseStream;
                Assert.Equal("", ConfigurationViewCoE.InitCmd_WriteFile(w, new System.Collections.Generic.List<byte[]> { new byte[] { 0x00, 0x16 } },
                    new System.Collections.Generic.List<AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader> { h }, null, MailProt.COE));
                w.Flush();
                ms.Position = 0;
                using (StreamReader rd = new StreamReader(ms))
                {
                    System.Collections.Generic.List<byte[]> datas;
                    System.Collections.Generic.List<AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader> headers;
                    int rows = 0;
                    Assert.Equal("", ConfigurationViewCoE.InitCmd_ReadFile(rd, out datas, out headers, ref rows, new System.Collections.Generic.List<string>()));
                    Assert.Single(headers);
                    Assert.Equal(0x1C12, headers[0].Index);
                    Assert.Equal(12, headers[0].SubIndex);
                    Assert.Equal(new byte[] { 0x00, 0x16 }, datas[0]);
                }
            }
        }

        // The "save configuration" question: its check box sets and clears the setting that the parameters are saved too.
        [Fact]
        public void SaveConfigForm_CheckBoxSetsSaveParamsFlag()
        {
            SettingFlags before = ConfigurationView.SettingFlag;
            try
            {
                ConfigurationView.SettingFlag &= ~SettingFlags.saveTextParamsAtEcatSaveConfig;
                using (SaveConfigForm f = new SaveConfigForm())
                {
                    f.Init(null);
                    CheckBox box = f.Controls.Find("checkBox_SaveParams", true).OfType<CheckBox>().Single();
                    Assert.False(box.Checked);

                    box.CheckState = CheckState.Checked;
                    Assert.Equal(SettingFlags.saveTextParamsAtEcatSaveConfig, ConfigurationView.SettingFlag & SettingFlags.saveTextParamsAtEcatSaveConfig);
                    box.CheckState = CheckState.Unchecked;
                    Assert.Equal((SettingFlags)0, ConfigurationView.SettingFlag & SettingFlags.saveTextParamsAtEcatSaveConfig);
                }
            }
            finally
            {
                ConfigurationView.SettingFlag = before;
            }
        }

        // A drive's SoE answer (attribute and value elements, as the element flags of the request say) becomes the shown value.
        [Fact]
        public void SoEParam_AnswerWithAttributeAndValue_ShowsScaledValue()
        {
            tSoEParam p = new tSoEParam(30);
            byte[] answer = new byte[8];
            new byte[] { 1, 0, 0x22, 0x03 }.CopyTo(answer, 0);          // 4-byte signed decimal, 3 decimals
            BitConverter.GetBytes(-12345).CopyTo(answer, 4);
            Assert.True(p.SetData(answer, (byte)(attrReq.Attribute | attrReq.Value)));

            Assert.Equal(attrReq.Attribute | attrReq.Value, p.AttrRdy);
            Assert.Equal(new[] { "-12.345" }, p.GetData());
        }

        // A parameter read with its data state is saved as its IDN, attribute, value and then the state, each whole.
        [Fact]
        public void SoEParam_SavedWithDataState_KeepsValueWholeAndStateAfterIt()
        {
            tSoEParam p = new tSoEParam(30);
            byte[] answer = { 3, 0,   1, 0, 0x22, 0x03,   0xC7, 0xCF, 0xFF, 0xFF };   // state Set|Enabled, 4-byte signed decimal, -12345
            Assert.True(p.SetData(answer, (byte)(attrReq.DataState | attrReq.Attribute | attrReq.Value)));

            Assert.Equal(new byte[] { 30, 0,   1, 0, 0x22, 0x03,   0xC7, 0xCF, 0xFF, 0xFF,   3, 0 }, p.GetSaveData());
        }

        // A copy of a parameter read with its data state, limits and default value (as the compare's save makes it)
        // keeps each of them: it is saved with the state, and its limits and default are the original's.
        [Fact]
        public void SoEParam_Clone_KeepsDataStateLimitsAndDefault()
        {
            tSoEParam p = new tSoEParam(30);
            byte[] answer = { 3, 0,   1, 0, 0x22, 0x03,   0x9C, 0xFF, 0xFF, 0xFF,   0x10, 0x27, 0, 0,   0xC7, 0xCF, 0xFF, 0xFF,   0xF4, 0x01, 0, 0 };
            Assert.True(p.SetData(answer, (byte)(attrReq.DataState | attrReq.Attribute | attrReq.Min | attrReq.Max | attrReq.Value | attrReq.Default)));

            tSoEParam copy = p.Clone();
            Assert.Equal(p.DataState, copy.DataState);
            Assert.Equal(p.GetSaveData(), copy.GetSaveData());
            foreach (attrReq element in new[] { attrReq.Min, attrReq.Max, attrReq.Default })
                Assert.Equal(p.GetDataByte2(element), copy.GetDataByte2(element));
        }

        // The IDN list of a drive (S-0-0017: a list of 2-byte IDNs with its length head) gives the drive's parameters.
        [Fact]
        public void SoEParam_IdnListAnswer_GivesIdns()
        {
            tSoEParam p = new tSoEParam(17);
            byte[] answer = { 0, 0, 0x55, 0,   6, 0, 6, 0,   30, 0, 31, 0, 0x14, 0x80 };
            Assert.True(p.SetData(answer, (byte)(attrReq.Attribute | attrReq.Value)));

            Assert.Equal(new ushort[] { 30, 31, SoE.IDN_PARAM_DRIVE_SERIAL }, p.GetIDNList());
            Assert.Null(new tSoEParam(17).GetIDNList());   // no attribute read yet
        }

        // An IDN text of the parameter files with a parameter set above 7 is refused (it would be sent as a product IDN).
        [Fact]
        public void Idn_ParameterSetAboveSevenIsRefused()
        {
            Assert.True(tIDN.ChkVal("S-7-0010"));
            Assert.False(tIDN.ChkVal("S-8-0010"));
        }

        // A drive's text parameter (code page 437, as the drive sends it) is shown with its own characters.
        [Fact]
        public void SoEParam_TextAnswer_ShowsCodePage437Characters()
        {
            tSoEParam p = new tSoEParam(30);
            byte[] answer = { 1, 0, 0x44, 0,   5, 0, 5, 0,   (byte)'G', (byte)'r', 0x81, 0xE1, (byte)'e' };   // 1-byte list, text
            Assert.True(p.SetData(answer, (byte)(attrReq.Attribute | attrReq.Value)));

            Assert.Equal(new[] { "Gr\u00FC\u00DFe" }, p.GetData());
        }

        // A text parameter has no minimum or maximum: an answer read with those flags holds none, and its value follows the attribute.
        [Fact]
        public void SoEParam_TextAnswerWithMinMaxFlags_ValueFollowsAttribute()
        {
            tSoEParam p = new tSoEParam(30);
            byte[] answer = { 1, 0, 0x44, 0,   5, 0, 5, 0,   (byte)'H', (byte)'e', (byte)'l', (byte)'l', (byte)'o' };   // 1-byte list, text
            Assert.True(p.SetData(answer, (byte)(attrReq.Attribute | attrReq.Min | attrReq.Max | attrReq.Value)));

            Assert.Equal(new[] { "Hello" }, p.GetData());
        }

        // A CoE value typed for a 40-bit entry goes to the device as its five bytes; an octet string is typed as hex pairs.
        [Fact]
        public void CoEEntry_Integer40AndOctetString_ConvertToEntryBytes()
        {
            tCoEEntry e = new tCoEEntry(1);
            e.SetDataType = (ushort)CoEDataType.Int40;
            e.SetBitLength = 40;
            Assert.Equal(new byte[] { 0xFE, 0xFF, 0xFF, 0xFF, 0xFF }, e.ConvertValue("-2", CoEDataType.Decimal));

            tCoEEntry o = new tCoEEntry(1);
            o.SetDataType = (ushort)CoEDataType.OctetStr;
            o.SetBitLength = 16;
            Assert.Equal(new byte[] { 0x1A, 0x2B }, o.ConvertValue("1A2B", CoEDataType.HexaDec));
        }

        // The CoE values of the parameter file: a 40-bit unsigned value is written as its number, and a value of a
        // type without its own format (hex pairs) reads back as the same bytes.
        [Fact]
        public void CoEParFile_ValuesWrittenAndReadBack()
        {
            List<string> text = new List<string>();
            Assert.True(MailCoE.getSimpleTextFromValue(0x2000, 1, new byte[] { 1, 2, 3, 4, 5 }, (ushort)CoEDataType.UInt40, ref text));
            Assert.Equal(new[] { "21542142465" }, text);

            text = new List<string>();
            Assert.True(MailCoE.getSimpleTextFromValue(0x2000, 2, new byte[] { 0xAB, 0x1F }, 0x0100, ref text));
            byte[] data = null;
            ushort bitLen;
            Assert.True(MailCoE.getSimpleValueFromText(0x2000, 2, ref data, out bitLen, 0x0100, text));
            Assert.Equal(new byte[] { 0xAB, 0x1F }, data);
            Assert.Equal(16, bitLen);
        }

        // Imported PDO settings of a drive channel that has no PDO in the sync managers yet: the channel's AT and MDT
        // PDOs are added there with the imported IDNs.
        [Fact]
        public void ImportSoEPdoSettings_ChannelWithoutPdo_AddsPdosToSyncManagers()
        {
            Slave sl = new Slave("Drive", 0x1234, 1, 7, 1326, 1, 0);
            FMMU outputs = new FMMU("Outputs"), inputs = new FMMU("Inputs");
            outputs.sm.Add(new SM("Outputs", 0x1800, 2));
            inputs.sm.Add(new SM("Inputs", 0x1C00, 3));
            sl.fmmu = new List<FMMU> { outputs, inputs };
            List<AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader> heads = new List<AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader>
            {
                new AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader { Index = 0x0010, SubIndex = 1, ExtraFlag = 1 },
                new AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader { Index = 0x0018, SubIndex = 1, ExtraFlag = 1 }
            };
            List<byte[]> datas = new List<byte[]> { new byte[] { 2, 0, 2, 0, 51, 0 }, new byte[] { 2, 0, 2, 0, 47, 0 } };
            List<tSoEParam> pars = new List<tSoEParam>();
            foreach (ushort idn in new ushort[] { 51, 47 })
            {
                tSoEParam p = new tSoEParam(idn);
                Assert.True(p.SetData(new byte[] { 1, 0, 0x22, 0,   0, 0, 0, 0 }, (byte)(attrReq.Attribute | attrReq.Value)));   // 4-byte signed
                pars.Add(p);
            }
            using (ConfigurationView view = new ConfigurationView())
            {
                Assert.Equal("", typeof(ConfigurationView).GetMethod("Push_SoE_PDOSettingsToSlave", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(view, new object[] { sl, heads, datas, pars, 1 }));
            }
            PDO at = Assert.Single(inputs.sm[0].pdos);
            Assert.Equal(0x1010u, at.index);
            Assert.Equal(new uint[] { 51 }, at.entries.ConvertAll(e => e.index).ToArray());
            PDO mdt = Assert.Single(outputs.sm[0].pdos);
            Assert.Equal(0x1018u, mdt.index);
            Assert.Equal(new uint[] { 47 }, mdt.entries.ConvertAll(e => e.index).ToArray());
        }
    }
}
