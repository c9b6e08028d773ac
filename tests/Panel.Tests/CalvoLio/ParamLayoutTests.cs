using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CalvoLio;
using TelmeDor;
using VELRETORInternal;
using Panel.Tests.ShellTests;
using Xunit;

namespace Panel.Tests.CalvoLioTests
{
    /// <summary>The parameter editor as the program's main window opens it: laid out over the window by its .resx.</summary>
    [Collection("AlnoTo kernel")]
    public class ParamLayoutTests : StartedProgram
    {
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        [Fact]
        public void ParametersKeyOpensTheEditorWithItsTreeAndListOverTheWindow()
        {
            Param_Form1 form = OpenFromFolder<Param_Form1>("Parameters", "Parameters");
            // the designer places tree and list through its .resx: the tree down the left, the list filling the rest
            Rectangle client = form.ClientPanel.RectangleToScreen(form.ClientPanel.ClientRectangle);
            Control tree = Field<TreeView>(form, "treeView1"), list = Field<DataListView>(form, "paramData");
            Rectangle t = tree.RectangleToScreen(tree.ClientRectangle), l = list.Parent.RectangleToScreen(list.Bounds);
            Assert.Equal(shell.ClientSize.Width, form.Width);
            Assert.Equal(client.Left, tree.Parent.RectangleToScreen(tree.Parent.ClientRectangle).Left);
            Assert.Equal(client.Right, l.Right);
            Assert.True(t.Right < l.Left && l.Width > client.Width / 2, t + " " + l);
            Assert.True(t.Bottom > client.Bottom - 60 && l.Bottom > client.Bottom - 60, t + " " + l + " " + client);
        }
    }
}
