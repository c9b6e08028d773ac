/*
 * Defines step states, progress states, requested operations and the wizard menu-item contract:
 * each item is initialized with an ID, name and EditorMethods, links to parent and child items,
 * checks its own validity, can show the next or previous step and raises OpRequest, while UI
 * counterparts raise OpRequestUI.
 */
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.ItemManipulation;
using System;
using System.Windows;
using System.Windows.Media.Media3D;


namespace GarviNia.ModelTree.ItemManipulationWizard
{
	public enum eSeqState { Unknown, Available, Open, Locked, Completed, Hidden }
	public enum eProgressState { Unknown, Inactive, Active, Invalid, Valid }
	public enum eOperation { None, ChangeEnabled, Next, Back, ItemSelected, InputChanged, Specific }

	interface IMenuItem
	{
		int ID { get; }
		string ItemName { get; }
		object ParentItem { get; set; }
		object ChildItem { get; set; }
		bool Subscribed { get; set; }
		object ProgressStatus { get; set; }
		void Init(int iID, string name, EditorMethods functions);
		bool Validate();
		bool CheckValidity();
		void ShowNext();
		void ShowPrev();
		event EventHandler OpRequest;
		string Msg { get; }
	}

	interface IMenuItemUI : IEditorControl
	{
		event EditorPath.tOpRequestUI OpRequestUI;
	}
}
