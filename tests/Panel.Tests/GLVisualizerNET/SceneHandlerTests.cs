/*
 * Checks the scene tree that SceneHandler, SceneLoaderNET and TempNodeHandler share as one scene
 * per process. Each test unloads the scene before and after it runs. It then builds a tree, either
 * by adding joints and links in code or by loading a scene XML string. Next it moves the axes with
 * MoveMachine. Finally it checks world transformations, node lookups, reconnection of branches,
 * and stock written as STL.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using GLVisualizerNET;
using Xunit;

namespace Panel.Tests.GLVisualizerNETTests
{
    /// <summary>The visualizer keeps one scene per process, so these tests run one after another.</summary>
    [CollectionDefinition("GLVisualizerNET scene", DisableParallelization = true)]
    public class SceneCollection { }

    /// <summary>
    /// The name must match the CollectionDefinition string exactly; ModelEditingTests and
    /// ModelLoadingTests use the same name, so none of these run at the same time as another.
    /// </summary>
    [Collection("GLVisualizerNET scene")]
    public class SceneHandlerTests : IDisposable
    {
        readonly SceneHandler handler = new SceneHandler();
        readonly SceneLoaderNET loader = new SceneLoaderNET();
        readonly TempNodeHandler temp = new TempNodeHandler();

        /// <summary>
        /// xUnit builds a new instance for every test, so every test starts from an empty scene,
        /// even after a test of another class in the same collection.
        /// </summary>
        public SceneHandlerTests() { handler.UnloadScene(); }

        public void Dispose()
        {
            // The scene is unloaded while the handler is still usable, and only then are the three
            // wrappers disposed.
            handler.UnloadScene();
            temp.Dispose();
            loader.Dispose();
            handler.Dispose();
        }

        /// <summary>
        /// Compares the X, Y and Z of a point to 9 decimal places, which absorbs rounding from the
        /// 90 degree turns.
        /// </summary>
        static void At(double x, double y, double z, vecH4 p)
        {
            Assert.Equal(x, p.X, 9); Assert.Equal(y, p.Y, 9); Assert.Equal(z, p.Z, 9);
        }

        [Fact]
        public void MovedJointsCarryTheChildLinks()
        {
            // root --X (translational, at x=100, along x)--> slide --C (rotational, 50 above)--> table
            int slide = loader.AddTranslationalJoint(handler.RootNodeID, new RIGID_BODY_NET_2 { RB_Name = "Slide" }, new matH4(100, 0, 0), "X");
            // The add call returns the new link, and the joint that carries it is that link's
            // parent node.
            int x = handler.GetParentNodeID(slide);
            // Sets the travel direction, so a value on X moves the slide along world x.
            loader.GetAxisJoint(x).JOINT_ORIENTATION = new double[] { 1, 0, 0 };
            int table = loader.AddRotationalJoint(slide, new RIGID_BODY_NET_2 { RB_Name = "Table" }, new matH4(0, 0, 50), "C");
            int c = handler.GetParentNodeID(table);

            Assert.Equal(new[] { x, c }, handler.AxesIDs);
            Assert.Equal(handler.RootNodeID, handler.GetParentLinkNode(x));
            Assert.Equal(table, handler.GetChildLinkNode(c));
            Assert.Equal("Table", loader.GetRigidBody(table).RB_Name);

            // Values go to the axes in AxesIDs order: X gets 10 and C gets 90 degrees.
            handler.MoveMachine(new List<float> { 10, 90 }, false, false);

            Assert.Equal(10.0, ((AXIS_TRANSLATIONAL_NET)loader.GetAxisJoint(x)).JOINT_VALUE);
            matH4 w = handler.GetNodeWORLDTransformation(table);
            // 100 from the joint placement plus the value 10 gives x = 110, and C's placement adds
            // z = 50.
            At(110, 0, 50, w.w);
            // the table is turned by 90 degrees: its x axis points along y
            At(110, 1, 50, w * vecH4.Position(1, 0, 0));
            // The rigid body's World_Trafo must agree with the node's world transformation after
            // the move.
            At(110, 1, 50, loader.GetRigidBody(table).World_Trafo * vecH4.Position(1, 0, 0));
            // a frame placed on the table moves with it
            int frame = temp.AddFrame(table, 10);
            // The frame is placed 5 along the table's x axis, which now points along world y, so
            // it lands at (110, 5, 50).
            Assert.True(temp.SetFramePlacement(frame, new matH4(5, 0, 0)));
            At(110, 5, 50, handler.GetNodeWORLDTransformation(frame).w);
        }

        [Fact]
        public void SceneDescriptionIsLoadedIntoTheTree()
        {
            handler.LoadXMLFromString(
                "<Scene>" +
                " <STL file='base.stl'/>" +
                " <Joint id='J1' name='Y' type='Translational' label='Y' axis='0 1 0' pos='0 0 200' value='5' offset='1' order='0'>" +
                "  <Link id='L1' name='Head'>" +
                "   <Joint id='J2' name='B' type='Rotational' label='B' axis='0 1 0' center='10 0 0' order='1'>" +
                "    <Link id='L2' name='Spindle' type='Tool'/>" +
                "   </Joint>" +
                "  </Link>" +
                " </Joint>" +
                " <ViewPoint name='Top' dir='0 0 -1' up='0 1 0'/>" +
                "</Scene>", "");

            int head = handler.GetNodeID("Head"), spindle = handler.GetNodeID("Spindle");
            // The STL element sits directly under Scene, so its geometry goes to the root link.
            Assert.True(handler.LinkNodeContainsGeomQ(handler.RootNodeID));
            Assert.Equal(new[] { spindle }, handler.ToolNodeID);
            Assert.Equal(new[] { "Y", "B" }, handler.AxesLabels);
            Assert.Equal("L1", loader.GetRigidBody(head).RB_xmlID);
            // value + offset along y
            At(0, 6, 200, handler.GetNodeWORLDTransformation(head).w);
            Assert.Equal(1, handler.ViewPointSize);
            Assert.Equal("Top", loader.GetViewPoint(0).Name);

            // B turns by 90 degrees about y through x = 10: the spindle's origin goes to (10, 0, 10) in the head
            handler.MoveMachine(new List<float> { 5, 90 }, false, false);
            // The head's origin (0, 6, 200) plus the spindle's (10, 0, 10) gives (10, 6, 210).
            At(10, 6, 210, handler.GetNodeWORLDTransformation(spindle).w);
        }

        [Fact]
        public void LinkCannotBeReconnectedBelowItsOwnBranch()
        {
            int a = loader.AddTranslationalJoint(handler.RootNodeID, new RIGID_BODY_NET_2 { RB_Name = "A" }, new matH4(), "Z");
            int b = loader.AddFixedJoint(a, new RIGID_BODY_NET_2 { RB_Name = "B" }, new matH4(0, 0, 10), false);
            // Putting A under B would make A its own ancestor, so the call refuses with -1.
            Assert.Equal(-1, loader.ReconnectLinkTo(a, b));
            // On success the call returns the id of the moved link.
            Assert.Equal(b, loader.ReconnectLinkTo(b, handler.RootNodeID));
            Assert.Equal(handler.RootNodeID, handler.GetParentLinkNode(handler.GetParentNodeID(b)));
            Assert.True(handler.DeleteBranch(a));
            Assert.Null(loader.GetRigidBody(a));
            // What remains is the root, B's fixed joint (which has no name) now under the root,
            // and B.
            Assert.Equal(new[] { "Root", "", "B" }, handler.GetNodeNames());
        }

        [Fact]
        public void StockIsSavedAsItsBoxInStl()
        {
            handler.LoadXMLFromString("<Scene><Link name='Blank' type='Stock'/></Scene>", "");
            int stock = handler.StockNodeID[0];
            // No stock shape has been added yet, so removal fails.
            Assert.False(handler.RemoveStock(stock));
            // The six values are taken as two corners, (0,0,0) and (10,20,30), as the vertex
            // checks below bear out.
            Assert.True(handler.AddStock(stock, StockTypeNET.eCubeSt, new List<float> { 0, 0, 0, 10, 20, 30 }));
            string file = Path.Combine(Path.GetTempPath(), "stock_" + Guid.NewGuid().ToString("N") + ".stl");
            try
            {
                handler.SaveStockSTL(file, 0);
                string[] vertices = File.ReadAllLines(file).Where(l => l.StartsWith("vertex")).ToArray();
                // A box has 12 triangles of 3 vertices each, which gives 36 vertex lines.
                Assert.Equal(36, vertices.Length);
                Assert.Contains("vertex 10 20 30", vertices);
                // Every coordinate of every vertex must be one of the corner values.
                Assert.All(vertices, v => Assert.All(v.Split(' ').Skip(1), c => Assert.Contains(c, new[] { "0", "10", "20", "30" })));
            }
            finally { File.Delete(file); }
            // With a box added, removal now succeeds.
            Assert.True(handler.RemoveStock(stock));
        }
    }
}
