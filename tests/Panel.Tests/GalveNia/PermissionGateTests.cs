using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GalveNia;
using TelmeDor;
using Xunit;

namespace Panel.Tests.GalveNiaTests
{
    /// <summary>Windows on their own threads: run apart from other tests that open windows.</summary>
    [CollectionDefinition("GalveNia", DisableParallelization = true)]
    public class GalveNiaCollection { }

    /// <summary>
    /// CUser.GetPermissions, the gate before protected edits: a user with enough rights passes
    /// without a question; one without is refused in demo mode, and refused when the access code
    /// given to CMath.GetSecretCode is wrong. The boxes it opens are answered from a timer that
    /// runs inside their modal loops.
    /// </summary>
    [Collection("GalveNia")]
    public class PermissionGateTests : IDisposable
    {
        readonly CUser.usersProp userBefore = CUser.CurrentUser;
        readonly bool permisBefore = CUser.CurrentPermis;

        /// <summary>The session state is global: give it back as it was, for the tests that follow.</summary>
        public void Dispose()
        {
            CUser.CurrentUser = userBefore;
            CUser.CurrentPermis = permisBefore;
        }

        /// <summary>Texts of the message boxes that opened, in order.</summary>
        readonly List<string> boxes = new List<string>();

        /// <summary>Runs GetPermissions on an STA thread; answer handles each window it opens.</summary>
        bool Gate(CUser.usersProp user, bool demo, int needLevel, Action<Form> answer)
        {
            bool result = false;
            Exception error = null;
            Thread t = new Thread(() =>
            {
                try
                {
                    CUser.CurrentUser = user;
                    CUser.CurrentPermis = demo;
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                    timer.Interval = 100;
                    timer.Tick += delegate
                    {
                        foreach (Form f in Application.OpenForms)
                        {
                            if (!f.Visible || !(f is VELRETORMessageForm || f is VELRETORPopUpForm)) continue;
                            if (f is VELRETORMessageForm) boxes.Add(f.Controls[0].Text);
                            answer(f);
                            break;
                        }
                    };
                    timer.Start();
                    result = CUser.GetPermissions(null, needLevel);
                    timer.Stop();
                }
                catch (Exception ex) { error = ex; }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            Assert.True(t.Join(30000), "GetPermissions did not return");
            if (error != null) throw new Exception(error.Message, error);
            return result;
        }

        static void Press(Form box, int button)
        {
            Control b = box.Controls["button" + button];
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(b, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void UserWithEnoughRightsPassesWithoutQuestion()
        {
            Assert.True(Gate(new CUser.usersProp("setter", 2), false, 2, f => f.Close()));
            // No question was asked.
            Assert.Empty(boxes);
        }

        [Fact]
        public void DemoUserWithoutRightsIsRefused()
        {
            Assert.False(Gate(new CUser.usersProp("operator", 5), true, 2, f => f.Close()));
            Assert.Single(boxes);
            Assert.Contains(CommonText.TextDemo, boxes[0]);
            Assert.Equal(5, CUser.CurrentUser.Permissions);
        }

        [Fact]
        public void WrongAccessCodeIsRefused()
        {
            int fired = 0;
            GetSetRegistry.EventUserNameChangeDelegate onChange = (name, level) => fired++;
            GetSetRegistry.EventUserNameChange += onChange;
            try
            {
                bool passed = Gate(new CUser.usersProp("operator", 5), false, 2, f =>
                {
                    VELRETORPopUpForm code = f as VELRETORPopUpForm;
                    if (code != null)
                    {
                        code.TextValue = "0";
                        code.DialogResult = DialogResult.OK;
                    }
                    else if (boxes.Count == 1)
                        Press(f, 1); // "more permissions?" Yes
                    else
                        f.Close();
                });
                Assert.False(passed);
                Assert.Equal(2, boxes.Count);
                Assert.EndsWith("Code not accepted", boxes[1]);
                Assert.Equal(5, CUser.CurrentUser.Permissions);
                Assert.Equal(0, fired);
            }
            finally
            {
                GetSetRegistry.EventUserNameChange -= onChange;
            }
        }
    }
}
