using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ScreenCleaning;
using TelmeDor;
using Xunit;

namespace Panel.Tests.ScreenCleaningTests
{
    /// <summary>Windows on their own threads: run apart from other tests that open windows.</summary>
    [CollectionDefinition("ScreenCleaning", DisableParallelization = true)]
    public class ScreenCleaningCollection { }

    /// <summary>
    /// The screen-cleaning lock window under Xvfb: it opens full-screen, counts down and closes
    /// itself when its time is up, and closes early only on its two-finger gesture.
    /// </summary>
    [Collection("ScreenCleaning")]
    public class CleaningWindowTests
    {
        /// <summary>Form1 with its touch handlers reachable, fed touch points as WM_TOUCH would.</summary>
        class TouchForm1 : Form1
        {
            public bool Closed;
            protected override void OnFormClosed(FormClosedEventArgs e) { Closed = true; base.OnFormClosed(e); }

            public int Field(string name)
            {
                return (int)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
            }

            /// <summary>One contact (id) at client point p: flags 2 down, 1 move, 4 up.</summary>
            public void Touch(int id, Point p, int flags)
            {
                Point s = PointToScreen(p);
                WinCEAPI.TOUCHINPUT ti = new WinCEAPI.TOUCHINPUT();
                ti.dwID = id;
                ti.x = s.X * 100;
                ti.y = s.Y * 100;
                ti.dwFlags = flags;
                TouchEventArgs e = new TouchEventArgs(this, 96, 96, ref ti);
                if (e.IsTouchDown) OnTouchDown(e);
                if (e.IsTouchMove) OnTouchMove(e);
                if (e.IsTouchUp) OnTouchUp(e);
            }

            /// <summary>Drags contact id from p by (dx, dy) in ten steps.</summary>
            public void Drag(int id, Point p, int dx, int dy)
            {
                for (int i = 1; i <= 10; i++)
                    Touch(id, new Point(p.X + dx * i / 10, p.Y + dy * i / 10), 1);
            }

            public Point Target1 { get { return new Point(Field("startx1") + 40, Field("starty1") + 40); } }
            public Point Target2 { get { return new Point(Field("startx2") + 40, Field("starty2") + 40); } }
        }

        static void RunSta(Action action)
        {
            Exception error = null;
            Thread t = new Thread(() => { try { action(); } catch (Exception ex) { error = ex; } });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            if (error != null) throw new Exception(error.Message, error);
        }

        static void Pump(TouchForm1 f, int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!f.Closed && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// A new window asks to be borderless, top-most and maximized. Xvfb has no window manager
        /// to maximize it, so it is given the whole screen here, as a window manager would.
        /// </summary>
        static TouchForm1 Open()
        {
            TouchForm1 f = new TouchForm1();
            Assert.Equal(FormWindowState.Maximized, f.WindowState);
            Assert.Equal(FormBorderStyle.None, f.FormBorderStyle);
            Assert.True(f.TopMost);
            f.StartPosition = FormStartPosition.Manual;
            f.Bounds = Screen.PrimaryScreen.Bounds;
            f.Show();
            return f;
        }

        /// <summary>A full-screen top-most window must not outlive its test (the other tests run in the same process).</summary>
        static void CloseLeftOpen(TouchForm1 f)
        {
            if (!f.Closed)
                f.Close();
            f.Dispose();
        }

        [Fact]
        public void OpensFullScreenCountsDownAndClosesWhenTimeIsUp()
        {
            RunSta(() =>
            {
                TouchForm1 f = Open();
                try
                {
                    Pump(f, 500);
                    Assert.False(f.Closed);
                    string shown = (string)typeof(Form1).GetField("strTime", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                    Assert.StartsWith("00:59.", shown);

                    // The minute is cut to a second from now; the window's own timer closes it.
                    typeof(Form1).GetField("endTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, DateTime.Now.AddSeconds(1));
                    Pump(f, 5000);
                    Assert.True(f.Closed);
                }
                finally { CloseLeftOpen(f); }
            });
        }

        [Fact]
        public void OneFingerSwipeKeepsItOpen()
        {
            RunSta(() =>
            {
                TouchForm1 f = Open();
                try
                {
                    Pump(f, 200);
                    Point p = f.Target1;
                    f.Touch(1, p, 2);
                    f.Drag(1, p, 0, -290);
                    Pump(f, 300);
                    Assert.False(f.Closed);
                    f.Touch(1, new Point(p.X, p.Y - 290), 4);
                    Pump(f, 300);
                    Assert.False(f.Closed);
                }
                finally { CloseLeftOpen(f); }
            });
        }

        [Fact]
        public void TwoFingerGestureClosesIt()
        {
            RunSta(() =>
            {
                TouchForm1 f = Open();
                try
                {
                    Pump(f, 200);
                    Point p1 = f.Target1, p2 = f.Target2;
                    f.Touch(1, p1, 2);
                    f.Touch(2, p2, 2);
                    // Finger 1 straight up, finger 2 straight down, 290 px each.
                    f.Drag(1, p1, 0, -290);
                    Assert.False(f.Closed);
                    f.Drag(2, p2, 0, 290);
                    Assert.True(f.Closed);
                }
                finally { CloseLeftOpen(f); }
            });
        }
    }
}
