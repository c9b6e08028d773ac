/*
 * Tests the settings screen's IP page and its mail panel with the same setup as the language
 * tests, using their own registry key. Box reads any private StyleForm field by name, and PressOk
 * runs the OK handler directly. Stored reads a value back from the test key. Each test either
 * seeds the key before opening the page and checks what the page shows, or sets controls, presses
 * OK and checks what was stored.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows.Forms;
using CalraDor;
using Microsoft.Win32;
using TelmeDor;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.CalraDorTests
{
    /// <summary>The settings screen's IP page and its mail panel as the program's Settings key opens them; settings go to a registry key of the test.</summary>
    [Collection("AlnoTo kernel")]
    public class StyleFormNetworkTests : IDisposable
    {
        /// <summary>
        /// A new Guid per test instance keeps each test's stored values apart.
        /// </summary>
        readonly string testKey = @"Software\PanelTests\Network" + Guid.NewGuid().ToString("N");
        readonly RegistryKey rkeyMain = Config.RkeyMain;
        readonly string registryPath = Config.RegistryPathName;
        readonly TORTADEX.SoftKeyForm shell;

        public StyleFormNetworkTests()
        {
            Config.RkeyMain = Registry.CurrentUser;
            Config.RegistryPathName = testKey;
            Interface.Close();
            shell = new TORTADEX.SoftKeyForm();
            shell.Show();
        }

        public void Dispose()
        {
            shell.CloseReally();
            shell.Dispose();
            Interface.Close();
            Config.RkeyMain = rkeyMain;
            Config.RegistryPathName = registryPath;
            // ArgumentException means the key was never created, for example when a test pressed
            // nothing.
            try { Registry.CurrentUser.DeleteSubKeyTree(testKey); } catch (ArgumentException) { }
        }

        StyleForm OpenSettings()
        {
            shell.mainMenuVELRETOR.MenuItems.Cast<MenuItem>().OfType<VelretorMenuItem>().First(k => k.Text == "Settings").Fire();
            return shell.Controls.OfType<StyleForm>().Single(s => !s.IsDisposed);
        }

        static T Box<T>(StyleForm page, string name)
        {
            // An unknown name makes GetField return null, so the test fails with a
            // NullReferenceException.
            return (T)typeof(StyleForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
        }

        static void PressOk(StyleForm page)
        {
            // Invokes the handler with the page as sender instead of clicking a button.
            typeof(StyleForm).GetMethod("btnIP_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { page, EventArgs.Empty });
        }

        string Stored(string name)
        {
            // OpenSubKey returns null when no value was ever written, so key.GetValue then throws.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(testKey))
                return Convert.ToString(key.GetValue(name));
        }

        [Fact]
        public void AnAdapterChosenFromTheListShowsItsAddressWithDhcp()
        {
            // First throws if the machine reports no loopback interface.
            string loopback = NetworkInterface.GetAllNetworkInterfaces().First(n => n.NetworkInterfaceType == NetworkInterfaceType.Loopback).Name;
            StyleForm page = OpenSettings();
            Box<TabControl>(page, "SettingsTab").SelectedTab = Box<TabPage>(page, "IPPage");
            Box<CheckBox>(page, "checkDHCP").CheckState = CheckState.Checked;   // as a click sets it
            Box<ComboBox>(page, "comboAdapter").SelectedItem = loopback;
            Control address = Box<Control>(page, "labelStaticIP");
            Assert.True(address.Visible);
            Assert.Equal("127.0.0.1", address.Text);
        }

        [Fact]
        public void TheStoredMailSettingsAreShownAndKeptWhenOnlyThePortChanges()
        {
            // Written before OpenSettings so the page loads these values when it opens.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(testKey))
            {
                key.SetValue("MailSmtp", "127.0.0.1");
                key.SetValue("MailSendTo", "service@example.com");
                key.SetValue("MailSendAuto", "true");
            }
            StyleForm page = OpenSettings();
            Assert.Equal("127.0.0.1", Box<Control>(page, "textBoxMailSmtp").Text);
            Assert.True(Box<Control>(page, "textBoxMailSendToAuto").Enabled);   // Send automatically is on
            Box<Control>(page, "textBoxMailSmtpPort").Text = "2525";
            PressOk(page);
            // Each name is read in order and compared pairwise, so the three untouched values must
            // come back unchanged beside port 2525.
            Assert.Equal(new[] { "127.0.0.1", "2525", "service@example.com", "true" }, new[] { "MailSmtp", "MailSmtpPort", "MailSendTo", "MailSendAuto" }.Select(Stored));
        }

        [Fact]
        public void APartCountTypedIntoItsBoxIsStoredAfterTab()
        {
            StyleForm page = OpenSettings();
            Box<CheckBox>(page, "checkBoxMailSend").CheckState = CheckState.Checked;   // as a click sets it
            Box<CheckBox>(page, "checkBoxMailAutoFinNr").CheckState = CheckState.Checked;
            NumericUpDown count = Box<NumericUpDown>(page, "numMailAutoFinNr");
            page.ActiveControl = count;
            // Text goes into the NumericUpDown's inner edit box, not Value, so 7 exists only as
            // typed text until focus leaves.
            count.Controls.OfType<TextBox>().Single().Text = "7";   // one key press
            // Moving ActiveControl takes focus away as Tab does, which is when the typed count is
            // taken before OK stores it.
            page.ActiveControl = Box<Control>(page, "textBoxMailSmtp");   // Tab
            PressOk(page);
            Assert.Equal("7", Stored("MailAutoFinNr"));
        }
    }
}
