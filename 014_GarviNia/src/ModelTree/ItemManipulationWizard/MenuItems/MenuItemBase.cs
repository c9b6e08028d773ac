/*
 * Base for wizard steps. It holds the step's ID, name, UI control, message and the FColl
 * collection, which stays null until Init runs. By default Validate and CheckValidity fail, and
 * ShowNext and ShowPrev both call Show. UI requests reach OnOpRequestUI through Subscribe and are
 * raised again as OpRequest, carrying the step's ID.
 */
using GarviNia.ModelTree.Command;
using System;
using System.Windows;
using ItemManipulationWizard.MenuItems;
using GarviNia.ModelTree.ItemManipulation;
using System.ComponentModel;
using GarviNia.ModelTree.DataHandling;

namespace GarviNia.ModelTree.ItemManipulationWizard.MenuItems
{
	internal class MenuItemBase : IMenuItem, INotifyPropertyChanged
	{
		protected EditorMethods FColl { get; private set; }
		public int ID { get; protected set; }
		public string ItemName { get; protected set; }
		public UIElement UI { get; protected set; } = null;

		public object ParentItem { get; set; }
		public virtual object ChildItem { get; set; }
		public object ProgressStatus { get; set; } = new ProgressData("", eProgressState.Inactive);

		public string Msg { get; protected set; } = "";

		private double _fontSizeM = 12;
		private readonly double MinFontSize = 1;
		private readonly double MaxFontSize = 72;
		/// <summary>
		/// Values outside 1 to 72 are ignored without an error; for example, 80 keeps the old size.
		/// An accepted value is passed on to the UI when it is an IEditorControl.
		/// </summary>
		public double FontSizeM
		{
			get { return _fontSizeM; }
			set
			{
				if (value >= MinFontSize && value <= MaxFontSize)
				{
					_fontSizeM = value;
					if (UI is IEditorControl) (UI as IEditorControl).FontSizeM = _fontSizeM;
				}
			}
		}

		public bool Subscribed { get; set; }

		public event EventHandler OpRequest;

		public MenuItemBase() { }
		public virtual void Init(int iID, string iName, EditorMethods functions)
		{
			this.ID = iID;
			this.ItemName = iName;

			FColl = functions;
		}
		public virtual void ShowNext()
		{
			this.Show();
		}
		public virtual void ShowPrev()
		{
			this.Show();
		}
		public virtual bool Validate()
		{
			Msg = "Validation failed!";
			return false;
		}
		public virtual bool CheckValidity()
		{
			return false;
		}

		protected virtual void Show()
		{ }

		#region Subscription
		/// <summary>
		/// Does nothing unless UI has been assigned and is an IMenuItemUI.
		/// </summary>
		protected void Subscribe()
		{
			if (UI is IMenuItemUI) (UI as IMenuItemUI).OpRequestUI += OnOpRequestUI;
		}
		protected void Unsubscribe()
		{
			if (UI is IMenuItemUI) (UI as IMenuItemUI).OpRequestUI -= OnOpRequestUI;
		}
		#endregion
		#region INotifyPropertyChanged implementation
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		#region Callbacks
		/// <summary>
		/// The UI is passed as the sender, not this step.
		/// </summary>
		protected virtual void OnOpRequestUI(eOperation iRequestedOp, object iData = null)
		{
			OnOperationRequest(UI, new OpEventArgs(ID, iRequestedOp, iData));
		}
		protected void OnOperationRequest(object sender, OpEventArgs e)
		{
			if (OpRequest != null)
				OpRequest(sender, e);
		}
		#endregion

		public override string ToString()
		{
			return ItemName;
		}
	}
}
