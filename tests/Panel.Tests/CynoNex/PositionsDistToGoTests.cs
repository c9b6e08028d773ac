using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CynoNex;
using Panel.Tests.ShellTests;
using TelmeDor;
using Xunit;

namespace Panel.Tests.CynoNexTests
{
    /// <summary>
    /// Positions as the started program opens it from its key, and its Dist to go view (the stand-in's channel 1 holds X, Y, Z).
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class PositionsDistToGoTests : StartedProgram
    {
        /// <summary>Presses the bar's key with that text, as its function key does.</summary>
        void Press(string text)
        {
            int index = shell.softkey.Menu.ActiveMenu.MenuItems.Cast<MenuItem>().ToList().FindIndex(k => k.Text == text);
            Assert.True(index >= 0, text + " is not on the bar");
            shell.softkey.OnKeyUp(shell, new KeyEventArgs(Keys.F1 + index));
            Application.DoEvents();
        }

        [Fact]
        public void DistToGoShowsTheAxesValues()
        {
            shell.Show();
            Press("Positions");
            FPos pos = shell.Controls.OfType<FPos>().Single(c => c.Visible);
            Press(((MenuItem)typeof(FPos).GetField("miposdis", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pos)).Text);
            QuataVelControl remaining = (QuataVelControl)typeof(FPos).GetField("PosRemaind", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pos);
            Assert.True(remaining.Visible && remaining.Width > 0);
            // the screen shows the values (text in the axes' colour) where the control lies in the window, not the window's blank ground
            Rectangle where = remaining.Parent.RectangleToScreen(remaining.Bounds);
            using (Bitmap shown = new Bitmap(where.Width, where.Height))
            {
                using (Graphics g = Graphics.FromImage(shown))
                    g.CopyFromScreen(where.Location, Point.Empty, where.Size);
                Color ground = shown.GetPixel(shown.Width - 1, shown.Height - 1);
                int drawn = 0;
                for (int x = 0; x < shown.Width; x++)
                    for (int y = 0; y < shown.Height; y++)
                        if (shown.GetPixel(x, y).ToArgb() != ground.ToArgb())
                            drawn++;
                Assert.True(drawn > 500, "pixels drawn: " + drawn);
            }
        }

        [Fact]
        public void TheFixAngleHasOneVisibilityItemHoweverOftenItsPropertyChanges()
        {
            shell.Show();
            Press("Positions");
            FPos pos = shell.Controls.OfType<FPos>().Single(c => c.Visible);
            MenuItem onOff = (MenuItem)typeof(FPos).GetField("misubposonoff", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pos);
            Ax5FixAngleProp first = COffsetInterface.Ax5FixAngleFirst[0];
            try
            {
                COffsetInterface.Ax5FixAngleFirst[0].Enabled = true;                  // channel 1 uses a fixed 5-axis angle
                COffset.EventChange5AxFixAnglePropertyFire(0);
                COffset.EventChange5AxFixAnglePropertyFire(0);
                Assert.Single(onOff.MenuItems.OfType<VelretorMenuItem>(), m => m.ItemIndex == 100);
                // the kernel's start again: the menu is built anew, the angle's item with it
                typeof(FPos).GetMethod("RtInterface_EventRTInit", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pos, new object[] { null });
                Assert.Single(onOff.MenuItems.OfType<VelretorMenuItem>(), m => m.ItemIndex == 100);
            }
            finally
            {
                COffsetInterface.Ax5FixAngleFirst[0] = first;
                COffset.EventChange5AxFixAnglePropertyFire(0);
            }
        }
    }
}
