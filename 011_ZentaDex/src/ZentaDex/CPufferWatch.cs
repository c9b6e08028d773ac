/*
 * Shows a channel's buffer pop and push indices in a label, refreshed on each timer tick, and
 * switches on-the-fly watching from a check menu item; both calls use the same channel, clamped
 * from ChannelIndex.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlnoTo.Direct.Development;
using CalraDor;
using TelmeDor;

namespace ZentaDex
{
    /// <summary>
    /// Buffer watch (Form1, menu "Buffer watch"): read and write index of the channel's block buffer
    /// in the kernel (BufferWatch.Watch), refreshed while shown; "On the fly" switches the kernel's
    /// on-the-fly watch of the channel (BufferWatch.WatchOnTheFly).
    /// </summary>
    public class CPufferWatch : TouchForm
    {
        private VelretorMenuItem mOnTheFly;
        private Label lBuffer;
        private bool onTheFly;

        public CPufferWatch()
        {
            InitializeComponent();
            TimerTick += new VELRETORFormPanel.TimerEvent(this.CPufferWatch_TimerTick);
        }

        private int Channel
        {
            // A negative ChannelIndex falls back to channel 0, so the watch calls are never given
            // a negative channel.
            get { return ChannelIndex < 0 ? 0 : ChannelIndex; }
        }

        private void CPufferWatch_TimerTick(object sender, EventArgs e)
        {
            Int32 popIndex = 0;
            Int32 pushIndex = 0;
            Int32 channel = Channel;
            IntPtr block = IntPtr.Zero;
            // channel goes in by ref, and the label shows whatever value comes back, plus one:
            // channel 0 is shown as "Channel: 1".
            BufferWatch.Watch(ref popIndex, ref pushIndex, ref channel, ref block);
            lBuffer.Text = "Channel: " + (channel + 1) + "\r\nPop index: " + popIndex + "\r\nPush index: " + pushIndex;
        }

        private void mOnTheFly_Command()
        {
            // The flag flips before the call, so the byte sent is the new state: 1 on the first
            // click, 0 on the second.
            onTheFly = !onTheFly;
            Int32 channel = Channel;
            BufferWatch.WatchOnTheFly((byte)(onTheFly ? 1 : 0), ref channel);
        }

        private void InitializeComponent()
        {
            this.mOnTheFly = new TelmeDor.VelretorMenuItem();
            this.lBuffer = new Label();
            this.SuspendLayout();
            this.mainMenuVELRETOR.MenuItems.Add(mOnTheFly);
            this.mOnTheFly.Text = "On the fly";
            this.mOnTheFly.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.mOnTheFly.Command += new VelretorMenuItem.tCommand(this.mOnTheFly_Command);
            this.lBuffer.Dock = DockStyle.Fill;
            this.ClientPanel.Controls.Add(this.lBuffer);
            this.ClientSize = new Size(300, 120);
            this.Name = "CPufferWatch";
            this.Text = "Buffer watch";
            this.TimerInterval = 500;
            this.ResumeLayout(false);
        }
    }
}
