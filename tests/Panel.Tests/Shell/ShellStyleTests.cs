using System;
using CalraDor;
using Microsoft.Win32;
using TelmeDor;
using Xunit;

namespace Panel.Tests.ShellTests
{
    /// <summary>The display style that Settings stored is the current one after the program's start.</summary>
    [Collection("AlnoTo kernel")]
    public class ShellStyleTests : StartedProgram
    {
        // field initializers run before the base constructor starts the program: the settings go to a registry key of
        // the test that holds style 3 (SimpleFlat), and the style is the plain one of a new process
        readonly RegistryKey rkeyMain = Config.RkeyMain;
        readonly string registryPath = Config.RegistryPathName;
        readonly TStyle style = Display.CurrentStyle;
        readonly string testKey = StoreStyle(3);

        static string StoreStyle(int index)
        {
            string key = @"Software\PanelTests\Style" + Guid.NewGuid().ToString("N");
            Config.RkeyMain = Registry.CurrentUser;
            Config.RegistryPathName = key;
            using (RegistryKey settings = Registry.CurrentUser.CreateSubKey(key))
                settings.SetValue("Style", index);
            Display.SetStyle(new TStyle());
            return key;
        }

        public override void Dispose()
        {
            base.Dispose();
            Display.SetStyle(style);
            Config.RkeyMain = rkeyMain;
            Config.RegistryPathName = registryPath;
            try { Registry.CurrentUser.DeleteSubKeyTree(testKey); } catch (ArgumentException) { }
        }

        [Fact]
        public void TheStoredStyleIsCurrent()
        {
            Assert.Equal(TStyle.TFlatType.Light, Display.CurrentStyle.StyleFlat);
        }
    }
}
