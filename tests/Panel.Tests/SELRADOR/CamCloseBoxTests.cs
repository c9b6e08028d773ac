using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using Xunit;

namespace Panel.Tests.SELRADORTests
{
    /// <summary>Program > CAM left through its caption's close box after a soft key of the bar has taken the activation from it.</summary>
    [Collection("AlnoTo kernel")]
    public class CamCloseBoxTests : ShellTests.StartedProgram
    {
        static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        static void Press(CaptionBar caption, Point at)
        {
            Cursor.Position = caption.PointToScreen(at);   // the caption's click reads where the pointer is
            var args = new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0);
            foreach (string m in new[] { "OnMouseDown", "OnClick", "OnMouseUp" })     // a click comes before the button's up
                typeof(CaptionBar).GetMethod(m, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(caption, new object[] { args });
            Pump();
        }

        /// <summary>Lets the window paint (the caption's buttons take its state when it paints).</summary>
        static void Pump()
        {
            for (int i = 0; i < 10; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
        }

        // Open's file dialog, cancelled, leaves CAM's caption grey; a press on its close box makes CAM active again and
        // the next closes it: the Program folder's keys come back.
        [Fact]
        public void TheGreyCaptionsCloseBoxLeavesCam()
        {
            shell.Show();
            foreach (Keys key in new[] { Keys.F1, Keys.F4 })     // the bar's keys Program, then CAM
                shell.softkey.OnKeyUp(shell, new KeyEventArgs(key));
            var cam = shell.Controls.OfType<SELRADOR.lorleToSmartDialog>().Single();
            using (var cancel = new Timer { Interval = 50 })
            {
                cancel.Tick += delegate
                {
                    foreach (TouchOpenForm d in Application.OpenForms.OfType<TouchOpenForm>().Where(f => f.Visible).ToList())
                        typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(All(d).OfType<Btn>().Single(b => b.Text == "Cancel"), new object[] { EventArgs.Empty });
                };
                cancel.Start();
                shell.softkey.OnKeyUp(shell, new KeyEventArgs(Keys.F2));     // the bar's second key: Open
            }
            Pump();
            var caption = cam.Controls.OfType<CaptionBar>().Single();
            Assert.False(caption.Active, "CAM is active");
            Point box = new Point(caption.Width - caption.Height, caption.Height / 2);
            Press(caption, box);
            Press(caption, box);
            Assert.False(cam.Visible, "CAM is shown");
            Assert.Equal(new[] { "Editor", "Files", "DXF", "CAM", "Viewer" }, shell.softkey.Menu.ActiveMenu.MenuItems.Cast<MenuItem>().Select(k => k.Text).Where(t => t != "").Take(5));
        }
    }
}
