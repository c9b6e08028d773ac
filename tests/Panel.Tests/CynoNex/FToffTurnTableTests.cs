using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CynoNex;
using GalveNia;
using TelmeDor;
using VELRETORInternal;
using Panel.Tests.ShellTests;
using Xunit;

namespace Panel.Tests.CynoNexTests
{
    /// <summary>The turning tool offset tables as the main window opens them from its Offsets keys.</summary>
    [Collection("AlnoTo kernel")]
    public class FToffTurnTableTests : StartedProgram
    {
        [Fact]
        public void ToolTurnKeyOpensTheTableOnChannelOneWithItsTurningBaseAxes()
        {
            COffsetInterface.TurnBaseAxisGlobal.Clear();
            COffsetInterface.TurnBaseAxisGlobalName.Clear();
            COffsetInterface.TurnBaseAxisGlobalIsMoreOne.Clear();
            FToffTurnTable table = OpenFromFolder<FToffTurnTable>("Offsets", "Tool turn 1");
            table.CloseItReally();    // off the static events (parameters, axes) before later tests fire them
            Assert.Equal(0, table.ChannelIndex);
            // the columns read the channel's turning base axes: the table's channel 0 has its entry, the axes 0..2 that N0103 makes X, Y, Z
            Assert.Equal(new[] { 0, 1, 2 }, Assert.Single(COffsetInterface.TurnBaseAxisGlobal));
        }

        [Fact]
        public void AnImportedInnerDiameterIsSentToTheToolData()
        {
            FToffTurnTable table = OpenFromFolder<FToffTurnTable>("Offsets", "Tool turn 1");
            string file = Path.Combine(Path.GetTempPath(), "toff_" + Guid.NewGuid().ToString("N") + ".nct");
            File.WriteAllLines(file, new[] { "(Ch1)", "(Version 1.1)", "G21", "#_OFSXG[3] = 1.5", "(TOOLINNERD[3] = 12.5)" });
            Timer yes = new Timer { Interval = 50 };     // the import's questions answered Yes
            yes.Tick += delegate
            {
                foreach (VELRETORMessageForm box in Application.OpenForms.OfType<VELRETORMessageForm>().Where(f => f.Visible).ToArray())
                {
                    Control button = box.Controls.OfType<VELRETORButton>().FirstOrDefault(b => b.Text == "Yes");
                    if (button == null) box.Close();
                    else typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
                }
            };
            yes.Start();
            File.Delete(log);
            try { typeof(FToffTurnTable).GetMethod("ImportNCfiles", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(table, new object[] { file }); }
            finally { yes.Dispose(); File.Delete(file); table.CloseItReally(); }
            // ToolSolidLatheSerialize.SetDiameter (71710): channel (no FRAM: -1), offset N3, value
            Assert.Contains("71710 -1 2 12.5", File.ReadAllLines(log));
        }

        [Fact]
        public void ACopiedCommentIsUndoneOnTheGroupCopiedToWhenTheFirstAxisIsNotInTheTable()
        {
            FToffTurnTable table = OpenFromFolder<FToffTurnTable>("Offsets", "Tool turn 1");
            CUser.usersProp user = CUser.CurrentUser;
            CUser.CurrentUser = new CUser.usersProp("setter", 2);
            ((bool[])typeof(FToffTurnTable).GetField("IsAxisXYZ", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(table))[0] = false;   // a lathe without the first base axis
            COffsetInterface.ToolOffsetTurn.Comment[-1, 0, true] = "from N1";
            COffsetInterface.ToolOffsetTurn.Comment[-1, 3, true] = "";
            try { typeof(FToffTurnTable).GetMethod("CopyGroup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(table, new object[] { 0, 3, false }); }
            finally { CUser.CurrentUser = user; table.CloseItReally(); }
            // N1 copied to N4: the comment's undo entry names N4 (local 3), so that undo gives N4 its old comment back
            Assert.Equal(3, COffset.WoffUndoList.First(u => u.Type == COffset.UndoType.TurnIComment).OffsetNumber);
        }
    }
}
