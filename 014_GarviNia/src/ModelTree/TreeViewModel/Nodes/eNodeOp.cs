/*
 * Node operations: add, move/delete/insert, measure, rename, reference and visibility; None means
 * no operation requested.
 */
using GLVisualizerNET;
using TelmeDor;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.Fixture;
using GarviNia.ModelTree.ItemManipulation.Panels;
using GarviNia.ModelTree.Structures;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Media3D;


namespace GarviNia.ModelTree.TreeViewModel.Nodes
{
	public enum eNodeOp { None, Add, MoveDelInsert, Measure, Rename, Reference, Visible }
}
