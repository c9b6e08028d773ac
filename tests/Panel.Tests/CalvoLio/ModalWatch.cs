using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TelmeDor;

namespace Panel.Tests.CalvoLioTests
{
    /// <summary>
    /// Closes a message box that no dialog answering of the test takes (one still open a second later): a modal box
    /// would otherwise wait forever (also one opened inside a Timer.Tick, as Mono fires no tick of a busy timer).
    /// Looks from another thread; the box is closed on its own thread. Dispose fails the test with the texts of such boxes.
    /// </summary>
    sealed class ModalWatch : IDisposable
    {
        readonly List<string> unanswered = new List<string>();
        readonly System.Threading.Timer timer;
        Form seen;

        public ModalWatch()
        {
            timer = new System.Threading.Timer(Look, null, 1000, 1000);
        }

        void Look(object state)
        {
            try
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is VELRETORMessageForm && !f.IsDisposed && f.Visible);
                if (box != null && box == seen)
                    box.BeginInvoke((Action)delegate
                    {
                        lock (unanswered)
                            unanswered.Add(string.Join(" ", All(box).Select(c => c.Text)));
                        Control ok = All(box).First(c => c.Name == "button1");
                        typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                            .Invoke(ok, new object[] { EventArgs.Empty });
                    });
                seen = box;
            }
            catch (Exception)
            {
                // the forms changed while looking: look again next time
            }
        }

        static IEnumerable<Control> All(Control root)
        {
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        public void Dispose()
        {
            timer.Dispose();
            lock (unanswered)
                if (unanswered.Count > 0)
                    throw new InvalidOperationException("unanswered message box: " + string.Join(" | ", unanswered));
        }
    }
}
