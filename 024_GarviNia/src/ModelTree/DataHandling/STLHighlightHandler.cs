using GLVisualizerNET;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.TreeViewModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace GarviNia.ModelTree.DataHandling
{
	/// <summary>
	/// Highlights CAD models in specific color
	/// </summary>
	internal class STLHighlightHandler : AsyncInvoke
	{
		#region Enums

		/// <summary>
		/// Slots for the preset highlight colours; None maps to black and is not used by any
		/// highlight call here.
		/// </summary>
		private enum eSTLColor
		{
			None, Reference, SubtreeMeasure, SelectedSTL
		}

		#endregion

		#region Fields

		private SceneHandler	vHandler	= null;
		private SceneLoaderNET	vLoader		= null;
		private TempNodeHandler vNode		= null;


		/// <summary>
		/// Filled in the constructor, so every enum value has a colour and the lookups in the
		/// setters cannot miss.
		/// </summary>
		private readonly Dictionary<eSTLColor, Color>	PresetColors	= new Dictionary<eSTLColor, Color>();


		/// <summary>
		/// -1 means no reference colours are saved; RestoreSTLColors resets it to -1 after
		/// restoring.
		/// </summary>
		private int OrigiRefID = -1;
		private int OrigiSTMeasID = -1;

		/// <summary>
		/// One colour per STL geometry of the rigid body, in the order of RB_STLGeoms; restoring
		/// relies on that order and count staying the same.
		/// </summary>
		private Color[] OrigiRefSTLColor	= null;
		private Color[] OrigiSTMeasSTLColor = null;

		private TreeViewModel.NodeView SelectedNode = null;

		private readonly Color ActiveRefColor		= Color.CornflowerBlue;
		private readonly Color ActiveSubtreeMeasColor = Color.Goldenrod;
		private readonly Color SelectedSTLColor	= Color.LimeGreen;
		/// <summary>
		/// Color.Empty marks that no colour is saved, so RestoreSTLColor does nothing until
		/// SaveSTLColor has stored one.
		/// </summary>
		private Color OrigiSelSTLColor;

		#endregion

		#region Constructor

		public STLHighlightHandler(AsyncCMD iCMD) : base(iCMD)
		{
			PresetColors = new Dictionary<eSTLColor, Color>()
			{
				{ eSTLColor.None, Color.Black },
				{ eSTLColor.Reference, ActiveRefColor },
				{ eSTLColor.SubtreeMeasure, ActiveSubtreeMeasColor },
				{ eSTLColor.SelectedSTL, SelectedSTLColor }
			};
		}

		#endregion

		#region Methods

		/// <summary>
		/// Set necessary objects
		/// </summary>
		public void Init(SceneHandler iHandler, SceneLoaderNET iLoader, TempNodeHandler iTempHandler)
		{
			vHandler = iHandler;
			vLoader = iLoader;
			vNode = iTempHandler;
		}

		/// <summary>
		/// Revert to original colors for last selected and change to new active colors for new selected
		/// </summary>
		public void SelectedItemChanged(TreeViewModel.NodeView newSelected)
		{
			// Old highlights must be restored before the new node's colours are saved, or the
			// saved "original" colours would be the highlight colours.
			RestoreColors(SelectedNode);
			SelectedNode = newSelected;
			
			// Saving comes before setting, since setting overwrites the colours that need to be
			// kept.
			SaveOriginalColors(SelectedNode);
			SetActiveColors(SelectedNode);
		}

		/// <summary>
		/// Let highlight new reference node
		/// </summary>
		public void PreviewReference(TreeViewModel.NodeView newReference)
		{
			// Restore the previous reference first so that two bodies are never left highlighted
			// and its saved colours are not overwritten.
			if (OrigiRefID != -1)
				RestoreSTLColors(ref OrigiRefSTLColor, ref OrigiRefID);
			
			if (newReference != null)
			{
				// If the body is not found, the saved colours are cleared and the ID set to -1,
				// and nothing is highlighted.
				SaveSTLColors(newReference.CustomID, ref OrigiRefSTLColor, ref OrigiRefID);
				SetActiveSTLColors(newReference.CustomID, eSTLColor.Reference);
			}
		}

		/// <summary>
		/// Let highlight new subtree measure-element
		/// </summary>
		public void PreviewSubtreeMeasurePoint(TreeViewModel.NodeView newMeasPt)
		{
			// Same order as the reference preview: restore, then save, then highlight.
			if (OrigiSTMeasID != -1)
				RestoreSTLColors(ref OrigiSTMeasSTLColor, ref OrigiSTMeasID);

			if (newMeasPt != null)
			{
				SaveSTLColors(newMeasPt.CustomID, ref OrigiSTMeasSTLColor, ref OrigiSTMeasID);
				SetActiveSTLColors(newMeasPt.CustomID, eSTLColor.SubtreeMeasure);
			}
		}

		/// <summary>
		/// revert to original colors
		/// </summary>
		public void RestoreColors()
		{
			RestoreColors(SelectedNode);
		}

		/// <summary>
		/// revert to original and then highlight colors again prior to rendering, fix missing STL color resets
		/// </summary>
		public void RefreshColors()
		{
			// A full restore, save and set cycle recolours the bodies even if some colour resets
			// were lost.
			RestoreColors(SelectedNode);
			SaveOriginalColors(SelectedNode);
			SetActiveColors(SelectedNode);
		}

		/// <summary>
		/// restore the original color of the selected CAD model or highlight it
		/// </summary>
		public void RS_SelectedSTL(bool iReset)
		{
			if (SelectedNode != null)
			{
				// Only one selected-STL colour is kept, so highlighting twice without a reset
				// saves the highlight colour as the original.
				if (iReset)
					RestoreSTLColor(ref OrigiSelSTLColor, SelectedNode.SceneID, SelectedNode.CustomID);
				else
				{
					SaveSTLColor(SelectedNode.SceneID, SelectedNode.CustomID, ref OrigiSelSTLColor);
					SetActiveSTLColor(SelectedNode.SceneID, SelectedNode.CustomID, eSTLColor.SelectedSTL);
				}
			}
		}

		#region Helper Functions

		private void RestoreColors(TreeViewModel.NodeView iNode)
		{
			// Both saved sets are restored no matter which node was selected, including
			// previews made while no node was selected; a set not saved is left alone.
			RestoreSTLColors(ref OrigiRefSTLColor, ref OrigiRefID);
			RestoreSTLColors(ref OrigiSTMeasSTLColor, ref OrigiSTMeasID);
		}

		private void RestoreSTLColors(ref Color[] origiColors, ref int origiID)
		{
			if (origiColors != null)
			{
				RIGID_BODY_NET_2 oRB = vLoader.GetRigidBody(origiID);
				if (oRB != null)
				{
					STL_GEOM_NET_2[] oSTLGeom = oRB.RB_STLGeoms;
					// Indexing origiColors by i assumes the body still has as many geometries as
					// when the colours were saved; more geometries would overflow the array.
					for (int i = 0; i < oSTLGeom.Length; i++)
					{
						// Colour changes go through the async command queue rather than being set
						// on the geometry directly.
						CallAsyncCMD<object>(new AsyncCMDSTLColor(oSTLGeom[i], origiColors[i]));
					}
				}
					
				// Cleared even if the rigid body is gone, so stale colours are never applied
				// later.
				origiColors = null;
				origiID = -1;
			}
		}

		/// <summary>
		/// restore the color of the given CAD model to the given original color
		/// </summary>
		private void RestoreSTLColor(ref Color oOrigiColor, int iRBID, int iSTLID)
		{
			if (oOrigiColor != Color.Empty)
			{
				RIGID_BODY_NET_2 oRB = vLoader.GetRigidBody(iRBID);
				if (oRB != null)
				{
					// Only the first geometry with a matching STL_Shape_ID is recoloured.
					var geoms = from geom in oRB.RB_STLGeoms where geom.STL_Shape_ID == iSTLID select geom;
					STL_GEOM_NET_2[] oSTLGeom = geoms.ToArray();
					if (oSTLGeom.Length != 0)
						CallAsyncCMD<object>(new AsyncCMDSTLColor(oSTLGeom[0], oOrigiColor));
				}

				oOrigiColor = Color.Empty;
			}
		}

		private void SaveOriginalColors(TreeViewModel.NodeView iNode)
		{
			if (iNode != null)
			{
				if (iNode.ED.RefData.Exists)
					SaveSTLColors(iNode.ED.RefData.Node.CustomID, ref OrigiRefSTLColor, ref OrigiRefID);
				if (iNode.SD.MeasNode != null)
					SaveSTLColors(iNode.SD.MeasNode.CustomID, ref OrigiSTMeasSTLColor, ref OrigiSTMeasID);
			}
		}

		/// <summary>
		/// Copies the current colours of every geometry of the body, and replaces any colours saved
		/// earlier without restoring them.
		/// </summary>
		private void SaveSTLColors(int linkID, ref Color[] origiColors, ref int origiID)
		{
			RIGID_BODY_NET_2 oRB = vLoader.GetRigidBody(linkID);
			if (oRB != null)
			{
				STL_GEOM_NET_2[] oSTLGeom = oRB.RB_STLGeoms;
				List<Color> colors = new List<Color>();
				for (int i = 0; i < oSTLGeom.Length; i++)
				{
					colors.Add(oSTLGeom[i].STL_Color);
				}

				origiColors = colors.ToArray();
				origiID = linkID;
			}
			else
			{
				origiColors = null;
				origiID = -1;
			}
		}

		/// <summary>
		/// save the original color of the given CAD model, if exists
		/// </summary>
		private void SaveSTLColor(int iRBID, int iSTLID, ref Color oOrigiColor)
		{
			RIGID_BODY_NET_2 oRB = vLoader.GetRigidBody(iRBID);
			if (oRB != null)
			{
				var geoms = from geom in oRB.RB_STLGeoms where geom.STL_Shape_ID == iSTLID select geom;
				STL_GEOM_NET_2[] oSTLGeom = geoms.ToArray();
				// If no geometry matches, the previously saved colour is kept unchanged.
				if (oSTLGeom.Length != 0)
					oOrigiColor = oSTLGeom[0].STL_Color;
			}
		}

		private void SetActiveColors(TreeViewModel.NodeView iNode)
		{
			if (iNode != null)
			{
				if (iNode.ED.RefData.Exists)
					SetActiveSTLColors(iNode.ED.RefData.Node.CustomID, eSTLColor.Reference);
				if (iNode.SD.MeasNode != null)
					SetActiveSTLColors(iNode.SD.MeasNode.CustomID, eSTLColor.SubtreeMeasure);
			}
		}

		private void SetActiveSTLColors(int linkID, eSTLColor color)
		{
			RIGID_BODY_NET_2 oRB = vLoader.GetRigidBody(linkID);
			if (oRB != null)
			{
				STL_GEOM_NET_2[] oSTLGeom = oRB.RB_STLGeoms;
				for (int i = 0; i < oSTLGeom.Length; i++)
				{
					CallAsyncCMD<object>(new AsyncCMDSTLColor(oSTLGeom[i], PresetColors[color]));
				}
			}
		}

		/// <summary>
		/// Set the color of the given CAD-model to a preset-color
		/// </summary>
		private void SetActiveSTLColor(int iRBID, int iSTLID, eSTLColor iColor)
		{
			RIGID_BODY_NET_2 oRB = vLoader.GetRigidBody(iRBID);
			if (oRB != null)
			{
				var geoms = from geom in oRB.RB_STLGeoms where geom.STL_Shape_ID == iSTLID select geom;
				STL_GEOM_NET_2[] oSTLGeom = geoms.ToArray();
				if (oSTLGeom.Length != 0)
					CallAsyncCMD<object>(new AsyncCMDSTLColor(oSTLGeom[0], PresetColors[iColor]));
			}
		}

		#endregion 
		#endregion
	}
}
