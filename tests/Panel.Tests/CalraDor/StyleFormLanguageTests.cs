/*
 * Checks that a language picked on the settings screen's language page is stored in the registry
 * and applied when the program starts again. The constructor points Config at a per-test key under
 * HKEY_CURRENT_USER and then opens the shell. Dispose closes the shell, restores the thread
 * cultures, Language.Culture and both Config fields, then deletes the key. StyleForm's private
 * members are reached by name through reflection, so renaming them breaks these tests.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CalraDor;
using Microsoft.Win32;
using TelmeDor;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.CalraDorTests
{
    /// <summary>The settings screen's language page as the program's Settings key opens it; settings go to a registry key of the test.</summary>
    [Collection("AlnoTo kernel")]
    public class StyleFormLanguageTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" format adds 32 hex digits, so each test instance writes under its own
        /// subkey.
        /// </summary>
        readonly string testKey = @"Software\PanelTests\Language" + Guid.NewGuid().ToString("N");
        readonly RegistryKey rkeyMain = Config.RkeyMain;
        readonly string registryPath = Config.RegistryPathName;
        /// <summary>
        /// Captured before any test runs, so Dispose can put back the cultures that a language
        /// switch changes.
        /// </summary>
        readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture, uiCulture = Thread.CurrentThread.CurrentUICulture, language = Language.Culture;
        readonly TORTADEX.SoftKeyForm shell;

        public StyleFormLanguageTests()
        {
            // Set before the shell is created, so anything the shell reads from Config at
            // construction sees the test key.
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
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = uiCulture;
            Language.Culture = language;
            Config.RkeyMain = rkeyMain;
            Config.RegistryPathName = registryPath;
            // DeleteSubKeyTree throws ArgumentException when the key was never created, and that
            // case is ignored.
            try { Registry.CurrentUser.DeleteSubKeyTree(testKey); } catch (ArgumentException) { }
        }

        StyleForm OpenSettings()
        {
            shell.mainMenuVELRETOR.MenuItems.Cast<MenuItem>().OfType<VelretorMenuItem>().First(k => k.Text == "Settings").Fire();
            // Single fails if two undisposed pages are open, so a page must be disposed before the
            // next OpenSettings.
            return shell.Controls.OfType<StyleForm>().Single(s => !s.IsDisposed);
        }

        static ComboBox SystemLanguages(StyleForm page)
        {
            return (ComboBox)typeof(StyleForm).GetField("comboSysLang", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
        }

        [Fact]
        public void ALanguageChosenFromTheListIsStoredAndTakenAtTheNextStart()
        {
            StyleForm page = OpenSettings();
            ComboBox list = SystemLanguages(page);
            Assert.Equal(Config.LanguageStringsName, list.Items.Cast<string>());
            list.SelectedItem = "Deutsch";
            // Picking a language only marks the title as unsaved; it is stored by the handler
            // invoked next.
            Assert.Equal("Settings*", page.Text);
            typeof(StyleForm).GetMethod("btnLang_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { page, EventArgs.Empty });
            page.Dispose();

            Language.SetProgramLanguage(null, Config.RegistryPathName);   // as the program's start does
            Assert.Equal("de-DE", Language.Culture.Name);
            Assert.Equal("de-DE", Thread.CurrentThread.CurrentCulture.Name);
            // A page opened after the restart shows the stored choice as already selected.
            Assert.Equal("Deutsch", SystemLanguages(OpenSettings()).SelectedItem);
        }
    }
}
