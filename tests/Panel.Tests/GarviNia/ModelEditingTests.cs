/*
 * Runs the machine editor's ModelCMDHandler against the shared visualizer scene. Each test builds
 * an AsyncCMD and an editor over the same SceneHandler, SceneLoaderNET and TempNodeHandler. It
 * then adds, deletes, saves or opens elements through the editor and checks the tree, the written
 * files and the executed-command events. The handler's working directory is saved at construction
 * and restored at disposal. Each test instance gets its own temp folder for files. The last two
 * tests check TransformCalc and TempFrameData without the scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GarviNia;
using GarviNia.ModelHandling;
using GarviNia.ModelTree;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;
using GLVisualizerNET;
using static GarviNia.ModelTree.DataHandling.EditorData;
using Xunit;

namespace Panel.Tests.GarviNiaTests
{
    /// <summary>The visualizer keeps one scene per process: with GLVisualizerNET's tests, one after another.</summary>
    [Collection("GLVisualizerNET scene")]
    public class ModelEditingTests : IDisposable
    {
        readonly SceneHandler handler = new SceneHandler();
        readonly SceneLoaderNET loader = new SceneLoaderNET();
        readonly TempNodeHandler temp = new TempNodeHandler();
        /// <summary>
        /// A fresh GUID gives each test instance its own folder, which Dispose deletes with its
        /// contents.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "garvinia_" + Guid.NewGuid().ToString("N"));

        readonly string workDir;

        /// <summary>
        /// The working directory is read before anything changes it, so Dispose can put it back.
        /// </summary>
        public ModelEditingTests() { workDir = handler.WorkingDirectory; handler.UnloadScene(); Directory.CreateDirectory(dir); }

        public void Dispose()
        {
            handler.UnloadScene();
            // The working directory belongs to the shared scene, and ModelLoadingTests checks it,
            // so it must be restored.
            handler.WorkingDirectory = workDir;
            temp.Dispose(); loader.Dispose(); handler.Dispose();
            Directory.Delete(dir, true);
        }

        ModelCMDHandler Editor(AsyncCMD cmd)
        {
            ModelCMDHandler m = new ModelCMDHandler(cmd);
            // ModellingData bundles the three scene objects so the editor works on the same scene
            // the tests inspect.
            m.Init(new ModellingData(handler, loader, temp, new Feedback(null)), null);
            return m;
        }

        [Fact]
        public void AddedAxisIsSavedAndOpenedAgain()
        {
            // the machine editor's level runs the scene commands at once
            AsyncCMD cmd = new AsyncCMD(handler, loader, temp, "", true);
            ModelCMDHandler model = Editor(cmd);
            List<ModelCMDHandler.CmdInfo> done = new List<ModelCMDHandler.CmdInfo>();
            // Records each executed command, so done[0] is the first add and the last entry is the
            // latest command.
            model.CmdExecuted += i => done.Add(i);

            // Returns the id of the new link, or a negative value when the add fails.
            int link = model.AddElement(eNodeType.RotationalJoint, handler.RootNodeID, false);
            Assert.True(link > -1);
            int joint = handler.GetParentNodeID(link);
            Assert.Equal(TrNodeTypeNet.trJointTrafoTypeR, handler.GetTrNodeType(joint));
            Assert.Equal(new[] { joint }, handler.AxesIDs);
            Assert.True(done[0].Added && done[0].ID == link && done[0].Type == eNodeType.RotationalJoint);

            string file = Path.Combine(dir, "MachineMain.xml");
            // Saving also records the file name in cmd.MachFiles.
            Assert.True(model.SaveAs(file, false));
            Assert.Equal(file, cmd.MachFiles.MachFileName);

            // Unloading first means Open must rebuild the axis from the saved file alone.
            handler.UnloadScene();
            Assert.Empty(handler.AxesIDs);
            Assert.True(model.Open(new FileInfo(file)));
            Assert.Single(handler.AxesIDs);
            Assert.Equal(TrNodeTypeNet.trJointTrafoTypeR, handler.GetTrNodeType(handler.AxesIDs[0]));
            Assert.Equal(ModelCMDHandler.eCmdType.Open, done[done.Count - 1].Cmd);
        }

        [Fact]
        public void DeletedElementLeavesTheScene()
        {
            ModelCMDHandler model = Editor(new AsyncCMD(handler, loader, temp, "", true));
            int link = model.AddElement(eNodeType.TranslationalJoint, handler.RootNodeID, false);
            int joint = handler.GetParentNodeID(link);

            // Deleting the joint also takes away the link it carries.
            Assert.True(model.DeleteElement(joint));
            Assert.Empty(handler.AxesIDs);
            Assert.DoesNotContain(link, handler.AllNodeID);
        }

        [Fact]
        public void PrimitiveBoxBecomesAnStlShapeOfTheNewLink()
        {
            ModelCMDHandler model = Editor(new AsyncCMD(handler, loader, temp, "", true));
            // Points the working directory at the temp folder so the generated STL lands there.
            handler.WorkingDirectory = dir;
            // as the wizard fills it: the element's type, then the chosen primitive
            ElementAdditionData box = new ElementAdditionData(eNodeType.FixedJoint);
            box.Update(new ElementAdditionData(new ElementAdditionData.PrimitiveSTL(10, 20, 30)));

            int link = model.AddComplexElement(box, handler.RootNodeID);

            Assert.True(link > -1);
            // The new link has exactly one child, and that child is the shape.
            int shape = Assert.Single(handler.GetChildrenNodeIDs(link));
            Assert.Equal(NodeTypeNET.ntShape, handler.GetNodeType(shape));
            string stl = File.ReadAllText(Path.Combine(dir, "Prism_X10_Y20_Z30.stl"));
            // Splitting on "facet normal" gives one more piece than there are facets, hence the
            // minus one; a box has 12 facets.
            Assert.Equal(12, stl.Split(new[] { "facet normal" }, StringSplitOptions.None).Length - 1);
            // There is a corner at half the x and y sizes (5, 10) and at the full z size (30).
            Assert.Contains("vertex 5 10 30", stl);
        }

        [Fact]
        public void TheTreeShowsAJointAxisAsTheZAxisOfItsOrientation()
        {
            // a joint turned by A = 90 and C = 90 (as the tree reads JOINT_ORIENTATION) points along x
            TransformCalc ori = new TransformCalc(0, 0, 0, 90, 0, 90);
            // Rotates the z direction by the matrix built from the A, B and C angles.
            vecH4 z = TransformCalc.AbcToMatr(ori) * vecH4.Direction(0, 0, 1);

            double[] shown = TransformCalc.RpyToAxis(ori);

            Assert.Equal(1, z.X, 9);
            Assert.Equal(z.X, shown[0], 9);
            Assert.Equal(z.Y, shown[1], 9);
            Assert.Equal(z.Z, shown[2], 9);
        }

        [Fact]
        public void ACopiedFrameKeepsItsOwnCornerChoice()
        {
            TempFrameData frame = new TempFrameData(7);
            // Copy constructor.
            TempFrameData copy = new TempFrameData(frame);

            // Changing the copy must not change the original, whose corners stay at the three
            // origins.
            copy.SetSelectedCorner(eCorner.XP);

            Assert.Equal(eCorner.XP, copy.SelectedCorner[0]);
            Assert.Equal(new[] { eCorner.XOrig, eCorner.YOrig, eCorner.ZOrig }, frame.SelectedCorner);
        }
    }
}
