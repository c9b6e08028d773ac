using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlnoTo.Direct.EtherCAT;
using JALDERIO;
using JALDERIO.ECAT;
using Xunit;

namespace Panel.Tests.JALDERIOTests
{
    public class ParamCompareTests : IDisposable
    {
        readonly string file = Path.Combine(Path.GetTempPath(), "jalderio_" + Guid.NewGuid().ToString("N") + ".par");

        public void Dispose()
        {
            File.Delete(file);
        }

        // an SoE parameter with a 4-byte unsigned value, as the drive answers it
        static tSoEParam Param(ushort idn, uint value)
        {
            tSoEParam p = new tSoEParam(idn);
            byte[] answer = new byte[8];
            new byte[] { 1, 0, 0x12, 0 }.CopyTo(answer, 0);
            BitConverter.GetBytes(value).CopyTo(answer, 4);
            p.SetData(answer, (byte)(attrReq.Attribute | attrReq.Value));
            return p;
        }

        static void Set(string field, object value)
        {
            typeof(ParamCompare).GetField(field, BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic).SetValue(null, value);
        }

        static IEnumerable<string> AllTexts(Control c)
        {
            yield return c.Text;
            foreach (Control child in c.Controls)
                foreach (string s in AllTexts(child))
                    yield return s;
        }

        // the parameters of a file in the old format, as the configuration view opens it
        static List<tSoEParam> OpenLegacy(string path)
        {
            List<string> errors = null, info = null;
            double version = 0;
            List<tSoEParam> fromFile = new List<tSoEParam>();
            SortedList<ushort, configParamInfo> aux = new SortedList<ushort, configParamInfo>();
            List<ushort> startup = new List<ushort>(), startupChk = new List<ushort>();
            Assert.Equal("", ConfigurationView.TextFileOpen_Legacy(path, ref errors, ref info, ref version, ref fromFile, ref aux, ref startup, ref startupChk));
            return fromFile;
        }

        // side A (an old SoE file) or B (a drive) of the compare, with its parameters and startup list
        static void SetSide(string side, List<object> pars, List<MailBox.MBDataHeader> heads, List<byte[]> datas)
        {
            Set("paramObjList_" + side, pars);
            Set("initCmdDatas_" + side, datas);
            Set("initCmdHeads_" + side, heads);
            Set("fileComment_" + side, new List<string>());
            Set("fileInfo_" + side, new List<string>());
            Set("mailProt_" + side, MailProt.SOE);
            Set("listsOk_" + side, true);
            Set("sourceType_" + side, Enum.Parse(typeof(ParamCompare).GetNestedType("sourceTypes", BindingFlags.NonPublic), side == "A" ? "PARSOEOLD" : "SLAVE"));
        }

        // presses Compare; the result comes as a touch message box: its text is noted and it is closed, as the user would
        static List<string> PressCompare(ParamCompare pc)
        {
            List<string> boxes = new List<string>();
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();   // windows other tests left open are not this one's
            using (Timer t = new Timer { Interval = 100 })
            {
                t.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "VELRETORMessageForm" && f.Visible && !before.Contains(f)).ToArray())
                    {
                        boxes.Add(string.Join(" ", AllTexts(f)));
                        f.Close();
                    }
                };
                t.Start();
                typeof(ParamCompare).GetMethod("velretorButton_Compare_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pc, new object[] { null, EventArgs.Empty });
            }
            return boxes;
        }

        static List<TreeNode> Nodes(ParamCompare pc, string tree)
        {
            List<TreeNode> nodes = new List<TreeNode>();
            Action<TreeNodeCollection> walk = null;
            walk = c => { foreach (TreeNode n in c) { nodes.Add(n); walk(n.Nodes); } };
            walk(((TreeView)pc.Controls.Find(tree, true).Single()).Nodes);
            return nodes;
        }

        // A drive parameter file, read back, is compared with the values read from the drive: the differing parameter is marked.
        [Fact]
        public void Compare_ParameterFileWithDriveValues_MarksDifference()
        {
            List<tSoEParam> saved = new List<tSoEParam> { Param(0x8000 + 20, 7), Param(0x8000 + 85, 100) };
            Assert.True(MailSoE.TextFileSave_Legacy(file, new List<string> { "test drive" }, saved, new List<ushort>(), new List<ushort>(),
                new SortedList<ushort, configParamInfo>(), new List<ushort>(), new List<ushort>()));

            List<tSoEParam> fromFile = OpenLegacy(file);

            List<tSoEParam> fromDrive = new List<tSoEParam> { Param(0x8000 + 20, 7), Param(0x8000 + 85, 101) };
            using (ParamCompare pc = new ParamCompare())
            {
                foreach (string side in new[] { "A", "B" })
                    SetSide(side, (side == "A" ? fromFile : fromDrive).Cast<object>().ToList(), new List<MailBox.MBDataHeader>(), new List<byte[]>());

                List<string> boxes = PressCompare(pc);
                Assert.Contains(boxes, b => b.Contains("Differences were found!"));

                List<TreeNode> nodes = Nodes(pc, "treeView_A");
                Assert.Contains(nodes, n => n.Text.StartsWith("P-0-0085") && n.BackColor == Color.DeepSkyBlue);
                Assert.DoesNotContain(nodes, n => n.Text.StartsWith("P-0-0020") && n.BackColor == Color.DeepSkyBlue);
            }
        }

        static MailBox.MBDataHeader SoEStartup(ushort idn, byte channel)
        {
            return new MailBox.MBDataHeader { Index = idn, SubIndex = channel, MailType = (byte)MailBox.MailTypes.ECT_MBXPROT_SOE, ExtraFlag = 0x0C };
        }

        // Startup lists of two SoE drives, A with one command more on channel A: the command that both have on
        // channel B is paired, not shown as new on both sides.
        [Fact]
        public void Compare_SoEStartupOnTwoChannels_PairsCommonCommand()
        {
            using (ParamCompare pc = new ParamCompare())
            {
                foreach (string side in new[] { "A", "B" })
                {
                    List<MailBox.MBDataHeader> heads = new List<MailBox.MBDataHeader>();
                    List<byte[]> datas = new List<byte[]>();
                    if (side == "A")
                    {
                        heads.Add(SoEStartup(100, 0));
                        datas.Add(BitConverter.GetBytes(1u));
                    }
                    heads.Add(SoEStartup(50, 1));
                    datas.Add(BitConverter.GetBytes(2u));
                    SetSide(side, new List<object> { Param(100, 1), Param(50, 2) }, heads, datas);
                }

                PressCompare(pc);

                foreach (string tree in new[] { "treeView_A", "treeView_B" })
                {
                    List<TreeNode> nodes = Nodes(pc, tree);
                    Assert.Contains(nodes, n => n.Text.StartsWith("S-0-0050 (B)") && n.BackColor != Color.LightGreen);
                    Assert.DoesNotContain(nodes, n => n.Text.StartsWith("S-0-0050 (B)") && n.BackColor == Color.LightGreen);
                    if (tree == "treeView_A")
                        Assert.Contains(nodes, n => n.Text.StartsWith("S-0-0100 (A)") && n.BackColor == Color.LightGreen);
                }
            }
        }

        // Saving in the old file format writes the startup value of a parameter, but leaves the compared list as it was.
        [Fact]
        public void SaveLegacyFile_WithStartupValue_KeepsParameterInList()
        {
            List<tSoEParam> pars = new List<tSoEParam> { Param(0x8000 + 20, 7) };
            Set("initCmdHeads_Temp", new List<MailBox.MBDataHeader> { SoEStartup(0x8000 + 20, 0) });
            Set("initCmdDatas_Temp", new List<byte[]> { BitConverter.GetBytes(9u) });
            using (ParamCompare pc = new ParamCompare())
            {
                Assert.True((bool)typeof(ParamCompare).GetMethod("SaveLegacySoEParamFile", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(pc, new object[] { file, new List<string> { "test drive" }, pars }));
            }
            Assert.Equal(new[] { "7" }, pars[0].GetData());

            Assert.Equal(new[] { "9" }, OpenLegacy(file).Single(p => p.GetIDNNum() == 0x8000 + 20).GetData());
        }

        // A parameter made into a startup command: the write command of its IDN comes with the parameter's value.
        [Fact]
        public void SoEParamToInitCmd_GivesWriteCommandWithValue()
        {
            object[] args = { Param(0x8000 + 85, 100), Transitions.PS, null, null };
            Assert.True((bool)typeof(ParamCompare).GetMethod("soeParamToInitCmd").Invoke(null, args));
            Assert.Equal(0x8000 + 85, ((MailBox.MBDataHeader)args[2]).Index);
            Assert.Equal(BitConverter.GetBytes(100u), (byte[])args[3]);
        }
    }
}
