using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GarviNia;
using GarviNia.ModelOperations;
using GarviNia.ModelTree;
using GLVisualizerNET;
using Xunit;

namespace Panel.Tests.GarviNiaTests
{
    /// <summary>The visualizer keeps one scene per process: with GLVisualizerNET's tests, one after another.</summary>
    [Collection("GLVisualizerNET scene")]
    public class ModelLoadingTests : IDisposable
    {
        readonly SceneHandler handler = new SceneHandler();
        readonly SceneLoaderNET loader = new SceneLoaderNET();
        readonly string dir = Path.Combine(Path.GetTempPath(), "garvinia_" + Guid.NewGuid().ToString("N"));

        readonly string workDir;

        public ModelLoadingTests() { workDir = handler.WorkingDirectory; handler.UnloadScene(); Directory.CreateDirectory(dir); }

        public void Dispose()
        {
            handler.UnloadScene();
            handler.WorkingDirectory = workDir;
            loader.Dispose(); handler.Dispose();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void MachineMainIsLoadedAndItsAxesMove()
        {
            // base --X (translational along x)--> slide --C (rotational about z)--> table
            string file = Path.Combine(dir, "MachineMain.xml");
            File.WriteAllText(file,
                "<Machine><Link id='Base' name='Base'>" +
                "<Joint id='X' name='X' type='Translational' label='X' axis='1 0 0' min='-500' max='500'>" +
                "<Link id='Slide' name='Slide'>" +
                "<Joint id='C' name='C' type='Rotational' label='C' axis='0 0 1' pos='0 0 50'><Link id='Table' name='Table'/></Joint>" +
                "</Link></Joint></Link></Machine>");

            ModelLoader.LoaderGL load = new ModelLoader(new Feedback(null)).StartModelGL(handler, file);

            Assert.True(load.LoadSucceeded && load.XMLLoaded);
            Assert.Equal(file, load.XMLFile);
            Assert.Equal(dir, handler.WorkingDirectory.TrimEnd(Path.DirectorySeparatorChar));
            Assert.Equal(new[] { "X", "C" }, handler.AxesLabels);

            // the motor hands the axis values to the scene: the table follows X and turns with C
            handler.MoveMachine(new System.Collections.Generic.List<float> { 25, 90 }, false, false);
            matH4 table = handler.GetNodeWORLDTransformation(handler.GetNodeID("Table"));
            Assert.Equal(25, table.w.X, 9);
            Assert.Equal(50, table.w.Z, 9);
            Assert.Equal(1, (table * vecH4.Direction(1, 0, 0)).Y, 9);
        }

        [Fact]
        public void MissingModelGivesTheDefaultScene()
        {
            ModelLoader.LoaderGL load = new ModelLoader(new Feedback(null)).StartModelGL(handler, Path.Combine(dir, "None.x3d"));
            Assert.False(load.LoadSucceeded);
            Assert.Equal(new[] { handler.RootNodeID }, handler.AllNodeID);
        }

        [Fact]
        public void TheActiveHeadTakesItsOwnPartOutOfItsStore()
        {
            // heads for M31 and M32 (M group 6, channel 1); each head's part lies in its store
            handler.LoadXMLFromString(
                "<Machine><Link id='TransHead_CH1_M6_31'/>" +
                "<Link id='Head_M31'/><Link id='Head_M31_Store'><Link id='Part31'/></Link>" +
                "<Link id='Head_M32'/><Link id='Head_M32_Store'><Link id='Part32'/></Link></Machine>", "");
            // as the model motor does after loading: look up the heads, then show the active one
            WithSpecialOps(5, 31, call => call("LookupHeadNodes", null));

            Assert.Equal(handler.GetNodeID("Head_M31"), handler.GetParentLinkNode(handler.GetNodeID("Part31")));
            Assert.Equal(handler.GetNodeID("Head_M32_Store"), handler.GetParentLinkNode(handler.GetNodeID("Part32")));
        }

        [Fact]
        public void AnOpenChuckShowsItsJawsOpenFromTheStart()
        {
            // a chuck that M10 of M group 5 closes on channel 1; the program stands at M11 (open)
            handler.LoadXMLFromString(
                "<Machine><Link id='TransChuck_CH1_M5_10'>" +
                "<Joint id='Jaw' type='Translational' axis='1 0 0' min='-5' max='10'><Link id='JawBody'/></Joint></Link></Machine>", "");
            System.Collections.Generic.List<float> joints = new System.Collections.Generic.List<float> { 0 }, coll = new System.Collections.Generic.List<float> { 0 };
            WithSpecialOps(4, 11, call =>
            {
                // as the model motor does: look up the nodes after loading, then read the chuck state each pass
                call("LookupMeasNodes", null);
                object[] args = { joints, coll, new System.Collections.Generic.SortedList<int, AlnoTo.Direct.Channel.GraphicsSolid.sToolAndWorkStruct>() };
                call("ReadPLCChuckValue", args);
                call("ReadPLCChuckValue", args);
            });

            Assert.Equal(-5, joints[0]);
        }

        /// <summary>
        /// SpecialOps on this scene, set up as the model motor does after loading, while channel 1's M group
        /// (0-based) stands at m; steps calls its methods by name.
        /// </summary>
        void WithSpecialOps(int group, int m, Action<Func<string, object[], object>> steps)
        {
            int[,] modal = AlnoTo.Channel.ModalInfo.Mgroup;
            AlnoTo.Channel.ModalInfo.Mgroup = new int[8, 16];
            AlnoTo.Channel.ModalInfo.Mgroup[0, group] = m;
            try
            {
                Type ops = typeof(ModelLoader).Assembly.GetType("GarviNia.ModelOperations.SpecialOps");
                object specOp = Activator.CreateInstance(ops);
                using (TempNodeHandler temp = new TempNodeHandler())
                {
                    ops.GetMethod("Init").Invoke(specOp, new object[] { new GarviNia.ModelHandling.ModellingData(handler, loader, temp, new Feedback(null)) });
                    steps((name, args) => ops.GetMethod(name).Invoke(specOp, args));
                }
            }
            finally { AlnoTo.Channel.ModalInfo.Mgroup = modal; }
        }
    }

    public class UndoMotorTests
    {
        class Step : IUndoAction
        {
            public int Value;
            public string Name { get { return "step"; } }
            public string ErrorMSG { get { return ""; } }
            public bool Do() { Value++; return true; }
            public bool Undo() { Value--; return true; }
            public bool Update(object iUpdater) { return false; }
        }

        [Fact]
        public void UndoneStepIsRedoneUntilANewStepComes()
        {
            UndoMotor motor = new UndoMotor();
            Step a = new Step(), b = new Step();
            motor.DoAction(a);
            Assert.True(motor.UndoAction());
            Assert.Equal(0, a.Value);
            Assert.False(motor.RedoEmpty);
            motor.RedoAction();
            Assert.Equal(1, a.Value);

            motor.UndoAction();
            motor.DoAction(b);   // a new step ends the redo history
            Assert.True(motor.RedoEmpty);
            motor.RedoAction();
            Assert.Equal(0, a.Value);
            Assert.False(motor.UndoEmpty);
        }
    }
}
