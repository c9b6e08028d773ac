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
    /// <summary>The settings screen's IP page as the program's Settings key opens them; settings go to a registry key of the test.</summary>
    [Collection("AlnoTo kernel")]
    public class StyleFormNetworkTests : IDisposable
    {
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
            try { Registry.CurrentUser.DeleteSubKeyTree(testKey); } catch (ArgumentException) { }
        }

        StyleForm OpenSettings()
        {
            shell.mainMenuVELRETOR.MenuItems.Cast<MenuItem>().OfType<VelretorMenuItem>().First(k => k.Text == "Settings").Fire();
            return shell.Controls.OfType<StyleForm>().Single(s => !s.IsDisposed);
        }

        static T Box<T>(StyleForm page, string name)
        {
            return (T)typeof(StyleForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
        }

        [Fact]
        public void AnAdapterChosenFromTheListShowsItsAddressWithDhcp()
        {
            string loopback = NetworkInterface.GetAllNetworkInterfaces().First(n => n.NetworkInterfaceType == NetworkInterfaceType.Loopback).Name;
            StyleForm page = OpenSettings();
            Box<TabControl>(page, "SettingsTab").SelectedTab = Box<TabPage>(page, "IPPage");
            Box<CheckBox>(page, "checkDHCP").CheckState = CheckState.Checked;   // as a click sets it
            Box<ComboBox>(page, "comboAdapter").SelectedItem = loopback;
            Control address = Box<Control>(page, "labelStaticIP");
            Assert.True(address.Visible);
            Assert.Equal("127.0.0.1", address.Text);
        }
    }
}
