/*
 * A WinForms control that shows a row of function-key buttons mirroring the items of the active
 * menu of an attached SoftkeyMenu: text, image, enabled state and checked state. The constructor
 * builds fNumOfKeys SoftKeyButtons plus three narrow side buttons: F11 at the far left, ESC
 * between the two halves and F12 at the far right. Every layout pass ends in ChangeText, which
 * refills the labels from softMenu.ActiveMenu. Clicks, touch pointer events, mouse presses and the
 * F1–F10 keys become a key index, which ButtonAction or CreateUpDownEvent map to a menu item,
 * allowing for the scroll offset when there are more items than keys and for right-aligned items.
 * ESC, F11 and F12 move between the general menu (MenuValue), the operation menu (MenuValueF12)
 * and the parent level, and they set softMenu.bOperation, which chooses the F12 color set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;


namespace TelmeDor
{
	/*
	Der SoftKey besteht im Wesentlichen aus einzelnen Button denen ein Menu mit Menuitems zugewiesen wird.
	Über das Menu wird das Erscheinen und Aussehen der Softkey-Button gesteuert. Es werden aber auch
	Commands auf das WinForm geschickt.
	*/
	public class SoftKey : Control
	{
		/*
		Constructor
		*/
		public SoftKey()
		{
			// The name "miCloseOne" is the marker the Menu setter looks for to tell whether the
			// last item of MenuValue is already the close item.
			miClose.Text= ResourceDirectory.miClose;
			miClose.Name = "miCloseOne" ;
			// The handlers are kept in fields so that DeleteButtons can unsubscribe the same
			// delegate instances that CreateButtons subscribed.
			eButtonClick = new EventHandler(ButtonClick);

			eOnKeyDown = new KeyEventHandler(OnKeyDown);
			eOnKeyUp = new KeyEventHandler(OnKeyUp);

			eButtonEscClick = new EventHandler(ButtonEscClick);
			eButtonF11Click = new EventHandler(ButtonF11Click);
			eButtonF12Click = new EventHandler(ButtonF12Click);
			// CreateButtons runs while the control still has its default size. The real widths
			// come later, when OnResize sees a changed size and calls ResizeButtons.
			Name = "Softkey";
			CreateButtons();
		}

		/*
		Dispose
		*/
		protected override void Dispose (bool disposing)
		{
			// Only the components container is released here. The buttons are removed and disposed
			// by DeleteButtons when the handle is destroyed.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		#region private Properties
		/// <summary>
		/// The defaults are derived from SystemColors.Menu with integer arithmetic: for a menu
		/// channel of 240, the back color is 240*3/4 = 180 and the border is 240*83/100 = 199. The
		/// F12 set keeps red, halves green and drops blue, so (240,240,240) gives a back color of
		/// (240,120,0). Assigning Menu overwrites all of these.
		/// </summary>
		Color				fButtonBackColor = Color.FromArgb(SystemColors.Menu.R * 3/4, SystemColors.Menu.G * 3/4, SystemColors.Menu.B * 3/4);
		Color				fButtonForeColor = SystemColors.MenuText;
		Color				fButtonSelectColor = Color.White;	
		Color				fButtonBorderColor = Color.FromArgb(SystemColors.Menu.R * 83/100, SystemColors.Menu.G * 83/100, SystemColors.Menu.B * 83/100);
		Color				fButtonBackColorF12 = Color.FromArgb(SystemColors.Menu.R, SystemColors.Menu.G / 2, 0);
		Color				fButtonForeColorF12 = SystemColors.MenuText;
		Color				fButtonSelectColorF12 = Color.White;	
		Color				fButtonBackSelectColorF12 = Color.Empty;	
		Color				fButtonBorderColorF12 = Color.FromArgb(SystemColors.Menu.R, SystemColors.Menu.G * 2 / 3, 0);
		/// <summary>
		/// Ten keys matches the F1–F10 range that the key handlers map to indexes 0–9.
		/// </summary>
		int					fNumOfKeys = 10;
		int					buttonWidthValue = 40;
		int					buttonHeightValue =40;
		int					fHorizontalOffset = 3;
		int					fVerticalOffset = 3;
		/// <summary>
		/// A right mouse press sets this to false. The Click that follows is then handled as ESC
		/// instead of as a key action.
		/// </summary>
		bool				bMouseButton = true;
		#endregion
		#region public Properties

		/// <summary>
		/// The color is stored on the attached menu as well, so later Menu assignments and
		/// ChangeText keep it. It is then pushed to every soft key and to ESC, but not to F11 or
		/// F12. The setter relies on the buttons that the constructor created.
		/// </summary>
		public Color ButtonBackColor
		{
			get	{return fButtonBackColor;}
			set
			{
				fButtonBackColor = value;
				if (Menu!=null)
				{
					Menu.ButtonBackColor = fButtonBackColor;
					
				}
				foreach (SoftKeyButton button in softKeyButtons)
				{
					button.BackColor = fButtonBackColor;
				}
				escButton.BackColor = fButtonBackColor;
			}
		}

		public Color ButtonForeColor
		{
			get	{return fButtonForeColor;}
			set
			{
				fButtonForeColor = value;
				if (Menu!=null)
				{
					Menu.ButtonForeColor = fButtonForeColor;
				}
				foreach (SoftKeyButton button in softKeyButtons)
				{
					button.ForeColor = fButtonForeColor;
				}
				escButton.ForeColor = fButtonForeColor;
			}
		}

		/// <summary>
		/// The value goes to the menu's ButtonSelectedColor property and to each button's
		/// SelectedColor.
		/// </summary>
		public Color ButtonSelectColor
		{
			get	{return fButtonSelectColor;}
			set
			{	fButtonSelectColor = value;
				if (Menu!=null)
				{
					Menu.ButtonSelectedColor = fButtonSelectColor;
				}
				foreach (SoftKeyButton button in softKeyButtons)
				{
					button.SelectedColor = fButtonSelectColor;
				}
				escButton.SelectedColor = fButtonSelectColor;
			}
		}
		public Color ButtonBorderColor
		{
			get	{return fButtonBorderColor;}
			set
			{
				fButtonBorderColor = value;
				if (Menu!=null)
				{
					Menu.ButtonBorderColor = fButtonBorderColor;
				}
				foreach (SoftKeyButton button in softKeyButtons)
				{
					button.BorderColor = fButtonBorderColor;
				}
				escButton.BorderColor = fButtonBorderColor;
			}
		}

		/// <summary>
		/// The offset is passed on only to the soft keys, and only when it changes. CreateButtons
		/// copies the stored value into new buttons, so it survives a NumOfKeys change.
		/// </summary>
		public int HorizontalOffset
		{
			get {return fHorizontalOffset;}
			set 
			{
				if (fHorizontalOffset != value)
				{
					fHorizontalOffset = value;
					foreach (SoftKeyButton button in softKeyButtons)
					{
						button.HorizontalOffset = value;
					}
					Invalidate();
				}
			}
		}

		public int VerticalOffset
		{
			get {return fVerticalOffset;}
			set 
			{
				if (fVerticalOffset != value)
				{
					fVerticalOffset = value;
					foreach (SoftKeyButton button in softKeyButtons)
					{
						button.VerticalOffset = value;
					}
					Invalidate();
				}
			}
		}
		
				

		#endregion
		#region Properties
		/// <summary>
		/// A null value is ignored and the previous menu stays attached. After DeleteButtons has
		/// run, softKeyButtons is null and the whole assignment is dropped.
		/// </summary>
		public SoftkeyMenu Menu
		{
			get	{return softMenu;}
			set
			{
				if (value!=null)
				{
					if (softKeyButtons == null)
						return;
					softMenu = value;

					// With CloseLetItBe set, the last entry of MenuValue must be the close item.
					// If the menu is empty or its last item is not named "miCloseOne", a new close
					// item is appended and wired to miClose_Click. The miClose field then refers
					// to this new item.
					if ((softMenu.MenuValue != null)&&(softMenu.CloseLetItBe))
					{
						if (softMenu.MenuValue.MenuItems.Count == 0
							|| softMenu.MenuValue.MenuItems[softMenu.MenuValue.MenuItems.Count-1].Name != "miCloseOne")
						{
							miClose = new VelretorMenuItem();
							miClose.Name = "miCloseOne" ;
							softMenu.MenuValue.MenuItems.Add(miClose);
							miClose.Text = ResourceDirectory.miClose;
							miClose.Command += new VelretorMenuItem.tCommand(miClose_Command);
							miClose.Click += new EventHandler(miClose_Click);
							

							// The close item is disabled when the owning form or panel reports
							// SavedWindows while Config.EnabledFreezingSaveWindows is on. This
							// code only disables it and never enables it again.
							if (softMenu.ThisForm!= null)
								if (softMenu.ThisForm.SavedWindows && Config.EnabledFreezingSaveWindows)
								{
									miClose.Enabled = false;
								}

							if (softMenu.ThisPanel != null)
								if (softMenu.ThisPanel.SavedWindows && Config.EnabledFreezingSaveWindows)
								{
									miClose.Enabled = false;
								}
						}
						else
						{
							// The close item is already last, so only the disable rule is applied
							// again and its text is reset to the current ResourceDirectory.miClose
							// value.
							if (softMenu.MenuValue.MenuItems.Count > 0
								&& softMenu.MenuValue.MenuItems[softMenu.MenuValue.MenuItems.Count-1].Name == "miCloseOne")
							{
								if (softMenu.ThisForm!= null)
									if (softMenu.ThisForm.SavedWindows && Config.EnabledFreezingSaveWindows)
									{
										softMenu.MenuValue.MenuItems[softMenu.MenuValue.MenuItems.Count-1].Enabled = false;
									}

								if (softMenu.ThisPanel != null)
									if (softMenu.ThisPanel.SavedWindows && Config.EnabledFreezingSaveWindows)
									{
										softMenu.MenuValue.MenuItems[softMenu.MenuValue.MenuItems.Count-1].Enabled = false;
									}
								
								if (softMenu.MenuValue.MenuItems[softMenu.MenuValue.MenuItems.Count-1].Text != ResourceDirectory.miClose)
								{
									softMenu.MenuValue.MenuItems[softMenu.MenuValue.MenuItems.Count-1].Text = ResourceDirectory.miClose;
								}
							}
						}
					
					}

					// The menu's colors replace any colors set earlier on this control. The soft
					// keys get the normal set and ESC, F11 and F12 get the F12 set. ChangeText
					// then fills in the labels.
					fButtonBackColor = softMenu.ButtonBackColor;
					fButtonBorderColor = softMenu.ButtonBorderColor;
					fButtonForeColor = softMenu.ButtonForeColor;
					fButtonSelectColor = softMenu.ButtonSelectedColor;
					foreach (SoftKeyButton button in softKeyButtons)
					{
						button.SetColors(fButtonBackColor,fButtonForeColor,fButtonBorderColor,fButtonSelectColor);
					}
					escButton.SetColors(softMenu.ButtonBackColorF12, softMenu.ButtonForeColorF12,
						softMenu.ButtonBorderColorF12,
						softMenu.ButtonSelectedColorF12, softMenu.ButtonSelectedBackColorF12);

					fButtonBackColorF12 = softMenu.ButtonBackColorF12;
					fButtonBorderColorF12 = softMenu.ButtonBorderColorF12;
					fButtonForeColorF12 = softMenu.ButtonForeColorF12;
					fButtonSelectColorF12 = softMenu.ButtonSelectedColorF12;
					fButtonBackSelectColorF12 = softMenu.ButtonSelectedBackColorF12;
					f11Button.SetColors(softMenu.ButtonBackColorF12, softMenu.ButtonForeColorF12,
						softMenu.ButtonBorderColorF12,
						fButtonSelectColorF12, fButtonBackSelectColorF12);
					f12Button.SetColors(softMenu.ButtonBackColorF12, softMenu.ButtonForeColorF12,
						softMenu.ButtonBorderColorF12,
						fButtonSelectColorF12, fButtonBackSelectColorF12);

					ChangeText(); 
				}
			}
		}

		/// <summary>
		/// Compares object references: the cast to object rules out any overloaded ==, so only the
		/// very same instance counts. Returns false when there is no menu, no active menu or no
		/// items.
		/// </summary>
		public bool GetFirstMenuItem(VelretorMenuItem miitem)
		{
			bool res = false;
			if (softMenu != null && softMenu.ActiveMenu != null && softMenu.ActiveMenu.MenuItems.Count > 0)
			{
				res = (object)(softMenu.ActiveMenu.MenuItems[0]) == (object)miitem;
			}
			return res;
		}

		#region miClose

		/// <summary>
		/// The item is created with the field so the constructor can set its text. The Menu setter
		/// replaces it whenever it appends a fresh close item.
		/// </summary>
		VelretorMenuItem		miClose = new VelretorMenuItem();
		private void	miClose_Command()
		{
		}

		/// <summary>
		/// The form or panel that gets closed belongs to softMenu as it is at click time, not
		/// necessarily to the menu the item was added to. If both are set, both are closed.
		/// </summary>
		private void miClose_Click(object sender, EventArgs e)
		{
			
			SoftkeyMenu menu = softMenu;	// closing the form shows its parent, whose menu then becomes softMenu
			if (menu != null)
			{
				if (menu.ThisForm != null)
				{
					menu.ThisForm.Close();
				}
				if (menu.ThisPanel != null)
				{
					menu.ThisPanel.Close();
				}
			}
		}
		#endregion

		/// <summary>
		/// active Menu
		/// </summary>
		public Menu GetActiveMenu
		{
			// Returns null when no SoftkeyMenu is attached.
			get
			{
				if (softMenu!=null)
					return softMenu.ActiveMenu;
				else
					return null;
			}
		}

		/// <summary>
		/// The second condition lets a font equal to base.Font still reach the side buttons when
		/// their font differs. Side buttons get 0.8 of the size if that is above 4pt: 9pt becomes
		/// 7.2pt, but 5pt gives exactly 4.0, which is not above 4, so they keep 5pt. F11 and F12
		/// share ESC's Font instance.
		/// </summary>
		public override Font Font
		{
			get	
			{
				return base.Font;
			}
			set
			{
				if ((!Font.Equals(value))||(escButton != null && !escButton.Font.Equals(value)))
				{
					base.Font = value;
					foreach (SoftKeyButton button in softKeyButtons)
					{
						button.Font = value;
					}

					if (value.Size * fFontReduce > 4)
						escButton.Font = new Font(value.Name, value.Size* fFontReduce, value.Style);
					else
						escButton.Font = value;

					f11Button.Font = escButton.Font;
					f12Button.Font = escButton.Font;
				}
			}
		}

		/// <summary>
		/// The scroll position is stored on the first item of the active menu, so each submenu
		/// keeps its own position when the user leaves and returns. Without an active menu, or with
		/// an empty one, MainButtonOffset is used. Precondition: that first item must be a
		/// VelretorMenuItem.
		/// </summary>
		private int ButtonOffset
		{
			get
			{
				if (softMenu == null ||softMenu.ActiveMenu == null ||softMenu.ActiveMenu.MenuItems.Count == 0 )
					return MainButtonOffset;
				else
					return ((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[0]).ButtonOffset;
			}
			set
			{
				if (softMenu == null ||softMenu.ActiveMenu == null ||softMenu.ActiveMenu.MenuItems.Count == 0 )
					MainButtonOffset = value;
				else
					((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[0]).ButtonOffset = value;
			}
		}
		/// <summary>
		/// Acts only in flat style. It sets single borders on all buttons and forces the arrow
		/// glyphs onto F11 and F12, clearing their text. It does not switch back when flat style is
		/// off. Any exception is caught here.
		/// </summary>
		public void ChangeBorder()
		{
			try
			{
				if (VELRETORColors.bStyleFlat)
				{
					if (escButton == null)
						return;

					VELRETORButton.tBorderStyle bs = VELRETORButton.tBorderStyle.Once;

					for (int i=0;i<fNumOfKeys;i++)
					{
						if (softKeyButtons[i] != null)
							softKeyButtons[i].BorderStyle = bs;
					}

					escButton.BorderStyle = bs;
					f11Button.BorderStyle = bs;
					f12Button.BorderStyle = bs;
					f11Button.GlyphImage = ResourceBitmap.arrow;
					f11Button.Text = ""; 
					f12Button.GlyphImage = ResourceBitmap.arrowRight;
					f12Button.Text = ""; 
				}
			}
			catch(Exception exc)
			{
				string msg = exc.Message;
			}

		}

		/*
		This sets the softkey lables
		*/
		public void ChangeText()
		{
			// layoutSuspended tells the catch block whether it still has to call ResumeLayout
			// after a failure partway through the update.
			bool layoutSuspended = false;
			try
			{
				if (softMenu != null && softMenu.ActiveMenu != null)
				{
					if (softKeyButtons == null)
						return;
					SuspendLayout();
					layoutSuspended = true;

					// Every key is reset first: blank text, enabled, no glyph, Up. Keys that no
					// item fills below stay that way. Colors are changed only when they differ
					// from the wanted set, chosen by bOperation.
					foreach (SoftKeyButton button in softKeyButtons)
					{
						button.Text = "";
						button.Enabled = true;
						button.GlyphImage = null;
						button.ButtonState = VELRETORButton.tButtonState.Up;
						button.OperationIs = softMenu.bOperation;
            
						if (softMenu.bOperation)
						{
							if (button.BackColor != softMenu.ButtonBackColorF12)
							{
                                button.SetColors(softMenu.ButtonBackColorF12, softMenu.ButtonForeColorF12,
                                    softMenu.ButtonBorderColorF12, 
                                    softMenu.ButtonSelectedColorF12, softMenu.ButtonSelectedBackColorF12);
							}
							if (button.ForeColor != softMenu.ButtonForeColorF12)
								button.ForeColor = softMenu.ButtonForeColorF12;
                            if (button.BorderColor != softMenu.ButtonBorderColorF12)
                                button.BorderColor = softMenu.ButtonBorderColorF12;
							if (button.SelectedColor != softMenu.ButtonSelectedColorF12)
								button.SelectedColor = softMenu.ButtonSelectedColorF12;
						}
						else
						{
							if (button.BackColor != softMenu.ButtonBackColor)
							{
                                button.SetColors(softMenu.ButtonBackColor, softMenu.ButtonForeColor,
                                    softMenu.ButtonBorderColor, softMenu.ButtonSelectedColor);
							}
							if (button.ForeColor != softMenu.ButtonForeColor)
								button.ForeColor = softMenu.ButtonForeColor;
                            if (button.BorderColor != softMenu.ButtonBorderColor)
                                button.BorderColor = softMenu.ButtonBorderColor;
							if (button.SelectedColor != softMenu.ButtonSelectedColor)
								button.SelectedColor = softMenu.ButtonSelectedColor;
						}
					}
					// ESC always gets the F12 colors. In operation mode the fore, border and
					// select colors are also checked one by one, because SetColors runs only when
					// the back color differs.
					if (softMenu.bOperation)
					{
						if (escButton.BackColor != softMenu.ButtonBackColorF12)
						{
                            escButton.SetColors(softMenu.ButtonBackColorF12, softMenu.ButtonForeColorF12,
                                softMenu.ButtonBorderColorF12,
                                softMenu.ButtonSelectedColorF12, softMenu.ButtonSelectedBackColorF12);
						}
						if (escButton.ForeColor != softMenu.ButtonForeColorF12)
							escButton.ForeColor = softMenu.ButtonForeColorF12;
						if (escButton.BorderColor != softMenu.ButtonBorderColorF12)
							escButton.BorderColor = softMenu.ButtonBorderColorF12;
						if (escButton.SelectedColor != softMenu.ButtonSelectedColorF12)
							escButton.SelectedColor = softMenu.ButtonSelectedColorF12;
					}
					else
					{
						if (escButton.BackColor != softMenu.ButtonBackColorF12)
						{
                            escButton.SetColors(softMenu.ButtonBackColorF12, softMenu.ButtonForeColorF12,
                                softMenu.ButtonBorderColorF12, softMenu.ButtonSelectedColorF12, softMenu.ButtonSelectedBackColorF12);
						}
					}
					// F11 gets the F12 colors. F12 itself is not recolored here.
					if (f11Button.BackColor != softMenu.ButtonBackColorF12)
					{
                        f11Button.SetColors(softMenu.ButtonBackColorF12, softMenu.ButtonForeColorF12,
                            softMenu.ButtonBorderColorF12, 
                            softMenu.ButtonSelectedColorF12, softMenu.ButtonSelectedBackColorF12);
					}
					
					// ist Rechts-Button da?
					if (NumOfKeys >= softMenu.ActiveMenu.MenuItems.Count)
					{
						for (int i = 0;i < softMenu.ActiveMenu.MenuItems.Count;i++)
						{

							bool testnctflag = softMenu.ActiveMenu.MenuItems[i] is VelretorMenuItem;
							bool rightalign = false;
							if (testnctflag)
								rightalign = ((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[i]).RightAlign;
							if (!rightalign)
							{
								softKeyButtons[i].Text = softMenu.ActiveMenu.MenuItems[i].Text;
							
								softKeyButtons[i].Enabled = softMenu.ActiveMenu.MenuItems[i].Enabled;
								if (testnctflag)
								{
									softKeyButtons[i].GlyphImage = ((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[i]).MenuImage;
									softKeyButtons[i].ImageMiddle = ((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[i]).ImageVerticalMiddle;
								}
								
								if (softMenu.ActiveMenu.MenuItems[i].Checked)
								{
									softKeyButtons[i].ButtonState = VELRETORButton.tButtonState.StayDown;
								}
								else
								{
									softKeyButtons[i].ButtonState = VELRETORButton.tButtonState.Up;
								}

							}
						}
						for (int j8 = 0; j8 < softMenu.ActiveMenu.MenuItems.Count; j8++)
						{
							// j8 counts back from the end, so the item that is j8 places from the
							// end of the list lands j8 keys from the right edge.
							int mi_i = softMenu.ActiveMenu.MenuItems.Count - j8 - 1;
							int me_i = fNumOfKeys - 1 - j8;
							
							bool testnctflag_ = softMenu.ActiveMenu.MenuItems[mi_i] is VelretorMenuItem;
							bool rightalign_ = false;
							if (testnctflag_)
								rightalign_ = ((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[mi_i]).RightAlign;
							if (rightalign_)
							{
                                softKeyButtons[me_i].Text = softMenu.ActiveMenu.MenuItems[mi_i].Text;

								softKeyButtons[me_i].Enabled = softMenu.ActiveMenu.MenuItems[mi_i].Enabled;

								if (testnctflag_)
								{
									softKeyButtons[me_i].GlyphImage = ((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[mi_i]).MenuImage;
									softKeyButtons[me_i].ImageMiddle = ((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[mi_i]).ImageVerticalMiddle;
								}
								if (softMenu.ActiveMenu.MenuItems[mi_i].Checked)
								{
									softKeyButtons[me_i].ButtonState = VELRETORButton.tButtonState.StayDown;
								}
								else
								{
									softKeyButtons[me_i].ButtonState = VELRETORButton.tButtonState.Up;
								}

							}
						}
					}
					else
					{
						// Too many items. The first and last keys become the "<<" and ">>" scroll
						// keys, and the fNumOfKeys-2 keys between them show a window of items
						// starting at ButtonOffset. Right alignment is not applied in this mode.
						int minus_one = 0;
						int minus_buttons = 0;


						softKeyButtons[0].Text = "<<";
						softKeyButtons[0].Enabled = true;
						softKeyButtons[0].GlyphImage = null;
						minus_one = 1;

						// At offset 0 nothing lies to the left, so "<<" is disabled.
						if (ButtonOffset == 0)
						{
							softKeyButtons[0].Enabled = false;
						}

						softKeyButtons[fNumOfKeys-1].Text = ">>";
						softKeyButtons[fNumOfKeys-1].Enabled = true;
						softKeyButtons[fNumOfKeys-1].GlyphImage = null;
						minus_buttons = 1;

						// The window holds fNumOfKeys-2 items, so the last useful offset is
						// Count-fNumOfKeys+2. With 10 keys and 15 items that is 7, and ">>" is
						// disabled there.
						if (ButtonOffset == softMenu.ActiveMenu.MenuItems.Count-fNumOfKeys+1+minus_one)
						{
							softKeyButtons[fNumOfKeys-1].Enabled = false;
						}

						// Verschiebung muss zurickgenommen werden?
						if (ButtonOffset+fNumOfKeys-minus_one-minus_buttons > softMenu.ActiveMenu.MenuItems.Count)
						{
							ButtonOffset = softMenu.ActiveMenu.MenuItems.Count-fNumOfKeys+minus_one+minus_buttons;
						}

                        // Key j9+1 shows item j9+ButtonOffset. With offset 3, F2 shows item 3 and
                        // F9 shows item 10.
                        for (int j9 = 0; j9 < fNumOfKeys-minus_one-minus_buttons; j9++)
						{
							bool testnctflag_ = softMenu.ActiveMenu.MenuItems[j9+ButtonOffset] is VelretorMenuItem;

                                softKeyButtons[j9 + minus_one].Text = softMenu.ActiveMenu.MenuItems[j9 + ButtonOffset].Text;
							softKeyButtons[j9+minus_one].Enabled = softMenu.ActiveMenu.MenuItems[j9+ButtonOffset].Enabled;
							if (testnctflag_)
							{
								softKeyButtons[j9+minus_one].GlyphImage = ((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[j9+ButtonOffset]).MenuImage;
								softKeyButtons[j9+minus_one].ImageMiddle = ((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[j9+ButtonOffset]).ImageVerticalMiddle;
							}

							if (softMenu.ActiveMenu.MenuItems[j9+ButtonOffset].Checked)
							{
								softKeyButtons[j9+minus_one].ButtonState = VELRETORButton.tButtonState.StayDown;
							}
							else
							{
								softKeyButtons[j9+minus_one].ButtonState = VELRETORButton.tButtonState.Up;
							}
						}
					}


					// The flag is cleared before ResumeLayout, so a throw from ResumeLayout itself
					// does not make the catch block resume a second time.
					layoutSuspended = false;
					ResumeLayout();
				}
			}
			catch(Exception exc)
			{
				// The error is reported with a prefix naming this method. If the reporting call
				// itself fails, that failure is ignored.
				string msg = exc.Message;
				if (layoutSuspended)
					ResumeLayout();
				try
				{
					VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "ChangeText_error: " + msg);
				}
				catch { }
			}
		}
		#endregion
		#region public Properties
		/// <summary>
		/// This hides the base property instead of overriding it, so only assignments made through
		/// a SoftKey reference also record the width in FullWidth.
		/// </summary>
		public new Size Size
		{
			get	{return base.Size;}
			set
			{	
				base.Size = value;
				FullWidth = value.Width;
			}
		}
		#endregion	

		#region Canvas-like methods

		/// <summary>
		/// The buttons are laid out again, and base.OnResize (which raises Resize) is called, only
		/// when the width or height really changed since the last layout.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if (oldWidth != Width||oldHeight != Height)
			{
				oldWidth = Width ;
				oldHeight = Height;
				
				ResizeButtons();

				base.OnResize(e);
			}

		}
		#endregion

		#region Commands
		/// <summary>
		/// Values of zero or less, and the current value, are ignored. Otherwise all buttons are
		/// disposed and rebuilt with the stored colors, offsets and font. The key handlers still
		/// map only F1–F10, so keys past the tenth are reachable only by mouse or touch.
		/// </summary>
		public int NumOfKeys
		{
			get {return fNumOfKeys;}
			set
			{
				if (value>0)
				{
					if (fNumOfKeys != value)
					{
						fNumOfKeys = value ;
						DeleteButtons();
						CreateButtons();
					}
				}
			}
		}
		#endregion
		#region Buttons

		/// <summary>
		/// Each button is taken out of Controls and unhooked before it is disposed, and all four
		/// references are left null. After this the Menu setter ignores assignments and ChangeText
		/// returns at once.
		/// </summary>
		private void DeleteButtons()
		{
			if (escButton != null)
			{
				Controls.Remove(escButton);
				escButton.Click -= eButtonEscClick;
				escButton.DoubleClick -= new EventHandler(Button_DoubleClick);
				escButton.KeyDown -= eOnKeyDown;
				escButton.KeyUp -= eOnKeyUp;
				escButton.Dispose();
			}
			escButton = null;
			if (f11Button != null)
			{
				Controls.Remove(f11Button);
				f11Button.Click -= eButtonF11Click;
				f11Button.DoubleClick -= new EventHandler(Button_DoubleClick);
				f11Button.KeyDown -= eOnKeyDown;
				f11Button.KeyUp -= eOnKeyUp;
				f11Button.Dispose();
			}
			f11Button = null;
			if (f12Button != null)
			{
				Controls.Remove(f12Button);
				f12Button.Click -= eButtonF12Click;
				f12Button.DoubleClick -= new EventHandler(Button_DoubleClick);
				f12Button.KeyDown -= eOnKeyDown;
				f12Button.KeyUp -= eOnKeyUp;
				f12Button.Dispose();
			}
			f12Button = null;
			if (softKeyButtons != null)
			{
				foreach (SoftKeyButton button in softKeyButtons)
				{
					Controls.Remove(button);
					button.Click -= eButtonClick;
					button.PointerDown -= new EventHandler<PointerEventArgs>(Button_PointerDown);
					button.PointerUp -= new EventHandler<PointerEventArgs>(Button_PointerUp);
					button.DoubleClick -= new EventHandler(Button_DoubleClick);
					button.MouseDown -= new MouseEventHandler(Button_MouseDown);
					button.MouseUp -= new MouseEventHandler(Button_MouseUp);
					button.KeyDown -= eOnKeyDown;
					button.KeyUp -= eOnKeyUp;
					button.Dispose();
				}
			}
			softKeyButtons = null;

		}


		/// <summary>
		/// Each key is Width/(N+1.5) wide, rounded, and each side button a third of that. Example:
		/// Width 575 with 10 keys gives keys of 50 and side buttons of 16. ResizeButtons later
		/// hands the leftover width to the side buttons.
		/// </summary>
		private void CreateButtons()
		{
			SuspendLayout();
			softKeyButtons = new SoftKeyButton[fNumOfKeys];

			buttonHeightValue = Size.Height;
			buttonWidthValue = Convert.ToInt32(Size.Width / (fNumOfKeys+1.5));

			int firstWidth = 0;
			int secondWidth = 0;

			VELRETORButton.tBorderStyle bs = VELRETORButton.tBorderStyle.Double;
			if (VELRETORColors.bStyleFlat)
				bs = VELRETORButton.tBorderStyle.Once;

			firstWidth = buttonWidthValue / 3;			

			for (int i=0;i<fNumOfKeys;i++)
			{
				softKeyButtons[i] = new SoftKeyButton();

				// From the middle key on, every key is shifted right by one side-button width to
				// leave the ESC slot between the two halves.
				if (i >= fNumOfKeys / 2)
					secondWidth = firstWidth;

				softKeyButtons[i].Click += eButtonClick;
				softKeyButtons[i].PointerDown += new EventHandler<PointerEventArgs>(Button_PointerDown);
				softKeyButtons[i].PointerUp += new EventHandler<PointerEventArgs>(Button_PointerUp);
				softKeyButtons[i].DoubleClick += new EventHandler(Button_DoubleClick);
				softKeyButtons[i].MouseDown += new MouseEventHandler(Button_MouseDown);
				softKeyButtons[i].MouseUp += new MouseEventHandler(Button_MouseUp);
				softKeyButtons[i].KeyDown += eOnKeyDown;
				softKeyButtons[i].KeyUp += eOnKeyUp;

				softKeyButtons[i].Name = "softKeyButtons" + (i+1).ToString();
				// IndexItemNr lets the handlers find a key's index without searching. They fall
				// back to Array.IndexOf only when it is negative.
				softKeyButtons[i].IndexItemNr = i;
				softKeyButtons[i].CaptureFocus = false;
				softKeyButtons[i].Location = new Point(i*buttonWidthValue+secondWidth+firstWidth, 0);
				softKeyButtons[i].Size = new Size(buttonWidthValue,buttonHeightValue);
				softKeyButtons[i].Font = Font;
				softKeyButtons[i].BorderStyle = bs;
				// Each key carries its F-number, from "F1" upwards.
				softKeyButtons[i].FNumber = "F" + (i+1).ToString();
				softKeyButtons[i].VerticalOffset = fVerticalOffset;
				softKeyButtons[i].HorizontalOffset = fHorizontalOffset;

				softKeyButtons[i].SetColors(fButtonBackColor,fButtonForeColor,fButtonBorderColor, fButtonSelectColor);
				
				Controls.Add(softKeyButtons[i]);

			}
			escButton = new VELRETORButton();

			escButton.Click += eButtonEscClick;
			escButton.DoubleClick += new EventHandler(Button_DoubleClick);
			escButton.KeyDown += eOnKeyDown;
			escButton.KeyUp += eOnKeyUp;
			escButton.Name = "escButton";
			escButton.CaptureFocus = false;
			// ESC sits after the left half: x = (N/2)*keyWidth + firstWidth.
			escButton.Location = new Point((fNumOfKeys/2)*buttonWidthValue+firstWidth, 0);
			escButton.Size = new Size(firstWidth,buttonHeightValue);
			if (Font.Size * fFontReduce > 4)
				escButton.Font = new Font(Font.Name, Font.Size * fFontReduce, Font.Style);
			else
				escButton.Font = Font;

			escButton.Multiline = true;
			escButton.BorderStyle = bs;
			// With Multiline set, the CR-LF pairs stack the letters vertically in the narrow
			// button.
			escButton.Text = "E\r\nS\r\nC";

			escButton.SetColors(fButtonBackColorF12, fButtonForeColorF12, fButtonBorderColorF12, fButtonSelectColorF12);

			Controls.Add(escButton);

			//f11Button
			f11Button = new VELRETORButton();

			f11Button.Click += eButtonF11Click;
			f11Button.DoubleClick += new EventHandler(Button_DoubleClick);
			f11Button.KeyDown += eOnKeyDown;
			f11Button.KeyUp += eOnKeyUp;
			f11Button.Name = "f11Button";
			f11Button.CaptureFocus = false;
			f11Button.Location = new Point(0, 0);
			f11Button.Size = new Size(firstWidth,buttonHeightValue);
			f11Button.Font = escButton.Font;
			f11Button.Multiline = true;
			f11Button.ImageMiddle = true;
			f11Button.ImageTransparent = true;
			f11Button.GlyphImage = ResourceBitmap.arrow;
			f11Button.BorderStyle = bs;

			// The stacked text is used only when the arrow image resource is null. F12 has its own
			// text fallback below.
			if (f11Button.GlyphImage == null)
			{
				f11Button.Text = "<\r\n<\r\n<";
			}
			f11Button.SetColors(fButtonBackColorF12, fButtonForeColorF12,fButtonBorderColorF12, fButtonSelectColorF12);


			Controls.Add(f11Button);

			//f12Button
			f12Button = new VELRETORButton();

			f12Button.Click += eButtonF12Click;
			f12Button.DoubleClick += new EventHandler(Button_DoubleClick);
			f12Button.KeyDown += eOnKeyDown;
			f12Button.KeyUp += eOnKeyUp;
			f12Button.Name = "f12Button";
			f12Button.CaptureFocus = false;
			f12Button.Location = new Point(Size.Width - firstWidth, 0);
			f12Button.Size = new Size(firstWidth,buttonHeightValue);
			f12Button.Font = escButton.Font;
			f12Button.Multiline = true;
			f12Button.ImageMiddle = true;
			f12Button.ImageTransparent = true;
			f12Button.GlyphImage = ResourceBitmap.arrowRight;
			f12Button.BorderStyle = bs;
			if (f12Button.GlyphImage == null)
			{
				f12Button.Text = "F\r\n1\r\n2";
			}
			f12Button.SetColors(fButtonBackColorF12, fButtonForeColorF12,fButtonBorderColorF12, fButtonSelectColorF12);


				Controls.Add(f12Button);


				// Layout resumes before ChangeText, so a freshly built bar is labeled from the
				// current active menu straight away.
				ResumeLayout();
				ChangeText();
		}

		/// <summary>
		/// Die Button der Bedienungsleiste werden neu angeordnet.
		/// </summary>
		private void ResizeButtons()
		{
			// Keys keep the rounded width, and the side buttons share the rest of the width.
			// Example: Width 580, 10 keys: 580/11.5 rounds to 50 and a first guess of 16 does not
			// fit, so firstWidth = (580-500)/3 = 26. That leaves 2 pixels (lastWidth), which are
			// added to F12, making it 28 wide at x = 552.
			SuspendLayout();
			buttonHeightValue = Size.Height;
				buttonWidthValue = Convert.ToInt32(Size.Width / (fNumOfKeys + 1.5));

			int firstWidth = 0;
			int secondWidth = 0;
			int lastWidth = 0;

			firstWidth = buttonWidthValue / 3;

			if (buttonWidthValue * fNumOfKeys + 3 * firstWidth != Size.Width)
			{
				firstWidth = Size.Width - buttonWidthValue * fNumOfKeys;
				firstWidth /= 3;
			}
			if (buttonWidthValue * fNumOfKeys + 3 * firstWidth != Size.Width)
			{
				lastWidth = Size.Width - buttonWidthValue * fNumOfKeys-3*firstWidth;
			}

			for (int i=0;i<fNumOfKeys;i++)
			{
				if (i >= fNumOfKeys / 2)
					secondWidth = firstWidth;

				softKeyButtons[i].Location = new Point(i*buttonWidthValue+secondWidth+firstWidth, 0);
				softKeyButtons[i].Size = new Size(buttonWidthValue,buttonHeightValue);
				// The key font is replaced only when the point size differs, so unchanged fonts
				// are not assigned again on every resize.
				if (softKeyButtons[i].Font.Size != Font.Size)
					softKeyButtons[i].Font = Font;
			}
			escButton.Size = new Size(firstWidth,buttonHeightValue);
			escButton.Location = new Point((fNumOfKeys/2)*buttonWidthValue+firstWidth, 0);

			f11Button.Size = new Size(firstWidth,buttonHeightValue);
			f11Button.Location = new Point(0, 0);

			f12Button.Size = new Size(firstWidth + lastWidth, buttonHeightValue);
			f12Button.Location = new Point(Size.Width - firstWidth - lastWidth, 0);

			ResumeLayout();
			ChangeText();
		}

		/// <summary>
		/// Touch pointer events are passed straight to CreateUpDownEvent as down and up events for
		/// the key.
		/// </summary>
		private void Button_PointerDown(object sender, PointerEventArgs e)
		{
			int index = ((SoftKeyButton)sender).IndexItemNr;
			if (index < 0)
				index = Array.IndexOf(softKeyButtons, (SoftKeyButton)sender);
			CreateUpDownEvent(index, false);
		}

		private void Button_PointerUp(object sender, PointerEventArgs e)
		{
			int index = ((SoftKeyButton)sender).IndexItemNr;
			if (index < 0)
				index = Array.IndexOf(softKeyButtons, (SoftKeyButton)sender); 
			CreateUpDownEvent(index, true);
		}

        /// <summary>
        /// Mouse events marked MouseEventFromTouch are skipped, leaving those presses to the
        /// pointer handlers. A right press sends no down event and sets up the following Click to
        /// act as ESC. A left press clears bWasClick before sending the down event.
        /// </summary>
        private void Button_MouseDown(object sender, MouseEventArgs e)
		{
            if (sender == null || ((SoftKeyButton)sender).MouseEventFromTouch)
            {
                bMouseButton = true;
                return;
            }

			int index = ((SoftKeyButton)sender).IndexItemNr;
			if (index < 0)
				index = Array.IndexOf(softKeyButtons, (SoftKeyButton)sender);


			if (e.Button == MouseButtons.Right)
			{
				bMouseButton = false;
				return;
			}
			bMouseButton = true;

 			bWasClick = false;
			
			CreateUpDownEvent(index, false);
		}

        private void Button_MouseUp(object sender, MouseEventArgs e)
		{
            if (sender == null || ((SoftKeyButton)sender).MouseEventFromTouch)
                return;

			int index = ((SoftKeyButton)sender).IndexItemNr;
			if (index < 0)
				index = Array.IndexOf(softKeyButtons, (SoftKeyButton)sender);

			// If ButtonClick has already run for this press, ButtonAction has already called
			// FireUp, so the up event is not sent a second time.
			if (!bWasClick)
				CreateUpDownEvent(index, true);
		}

		/// <summary>
		/// A double click on any button counts as one more click of that same button.
		/// </summary>
		private void Button_DoubleClick(object sender, EventArgs e)
		{
			if (sender == escButton)
			{
				ButtonEscClick(sender, e);
				return;
			}
			if (sender == f11Button)
			{
				ButtonF11Click(sender, e);
				return;
			}
			if (sender == f12Button)
			{
				ButtonF12Click(sender, e);
				return;
			}
			ButtonClick(sender, e);
		}

		/// <summary>
		/// In operation mode, ESC at the top of the F12 menu returns to the general menu, and
		/// deeper down it moves one level up. In general mode, below the top it moves one level up.
		/// At the top, the form or panel may veto closing through MenuEscClick; otherwise control
		/// goes back to the parent form, or failing that to the parent panel.
		/// </summary>
		private void ButtonEscClick(object sender, EventArgs e)
		{
			// Die Escaped-Action wird gestartet. 
			if (softMenu != null)
			{
				if (softMenu.bOperation)
				{
					if (softMenu.ActiveMenu == softMenu.MenuValueF12)
						ChangeGeneral();
					else
						PerformEscape();
				}
				else
				{
					if (softMenu.ActiveMenu == softMenu.MenuValue)
					{
						bool nocallclose = false;
						if (softMenu.ThisForm != null)
							nocallclose = softMenu.ThisForm.MenuEscClick();
						else if (softMenu.ThisPanel != null)
								nocallclose = softMenu.ThisPanel.MenuEscClick();


						VELRETORFormBase pN =softMenu.ParentForm;
						if ((pN!=null)&&(!nocallclose))
						{
							
							if ((!pN.DisposedForm)&&(!pN.GetCallClosed)
								&&(pN.Visible))
							{
								// ParentMenu is read before the parent's SetMenu and ShowWindow
								// run. Afterwards it is set as the active menu of whatever
								// softMenu is current at that point.
								Menu p=softMenu.ParentMenu;
								CheckFormFocus();

								try
								{
									pN.SetMenu();
									pN.ShowWindow();
								}
								catch (Exception excS)
								{
									string s = excS.Message; 
								}

								if (p!=null)
								{
									softMenu.ActiveMenu = p;
									ChangeText();
								}
							}
							else
							{
								// When the parent is disposed, closing or hidden, it is only asked
								// to set its softkey menu again.
								if (pN.softkeyForm != null)
									pN.softkeyForm.SetMenu();
							}
						}
						else
						{
							VELRETORFormPanelBase pNP = softMenu.ParentPanel;
							if ((pNP != null) && (!nocallclose))
							{
								if ((!pNP.DisposedForm) && (!pNP.GetCallClosed)
									&& (pNP.Visible))
								{
									Menu p = softMenu.ParentMenu;
									CheckFormFocus();

									try
									{
										pNP.SetMenu();
										pNP.ShowWindow();
									}
									catch (Exception excS)
									{
										string s = excS.Message;
									}
									if (p != null)
									{
										softMenu.ActiveMenu = p;
										ChangeText();
									}
								}
								else
								{
									if (pNP.softkeyForm != null)
										pNP.softkeyForm.SetMenu();
								}
							}
						}
					}
					else
						PerformEscape();
				}
            	ClickFocus();
			}
		}

		/// <summary>
		/// Prefers the panel over the form, the reverse of ClickFocus. Exceptions are caught and
		/// dropped.
		/// </summary>
		private void CheckFormFocus()
		{
			try
			{
				if (softMenu != null)
				{
					if (softMenu.ThisPanel != null)
						softMenu.ThisPanel.SetFocusControlToForm();
					else if (softMenu.ThisForm != null)
						softMenu.ThisForm.SetFocusControlToForm();
				}
			}
			catch (Exception exc)
			{ string s = exc.Message; }
		}

		/// <summary>
		/// F11 always returns to the top of the general menu, whatever the current mode.
		/// </summary>
		private void ButtonF11Click(object sender, EventArgs e)
		{
			 
				ChangeGeneral();
			 
			ClickFocus();
		}

		/// <summary>
		/// Prefers the form over the panel. A failure is reported with the inner message and the
		/// stack trace.
		/// </summary>
		private void ClickFocus()
		{
			try
			{
				if (softMenu != null)
				{
					if (softMenu.ThisForm != null)
					{
						softMenu.ThisForm.ClickFocus();
					}
					else if (softMenu.ThisPanel != null)
					{
						softMenu.ThisPanel.ClickFocus();
					}
				}
			}
			catch (Exception exc)
			{
				try
				{
					string msg = exc.Message;
					if (exc.InnerException != null)
						msg = msg + " - " + exc.InnerException.Message;
					msg = msg + " - " + exc.StackTrace;
					VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "ClickFocus_error: " + msg);
				}
				catch { }
			}
		}

		private void ButtonF12Click(object sender, EventArgs e)
		{
			ChangeOperation();

			ClickFocus();
		}


		/// <summary>
		/// If the active menu is a submenu, its escape event fires first. A failure there is
		/// reported with the item count and the texts of at most the first five items (i10 = 0 to
		/// 4). Then the bar returns to MenuValue with the normal colors on the keys, bOperation is
		/// cleared and the labels are refreshed. The scroll offsets are kept.
		/// </summary>
		private void ChangeGeneral()
		{
			try
			{
				if (softMenu != null)
				{
					try
					{ 
						if (softMenu.ActiveMenu != softMenu.MenuValue && softMenu.ActiveMenu != 
							softMenu.MenuValueF12)
							((VelretorMenuItem)softMenu.ActiveMenu).EscapePressedFire();
					}
					catch (Exception exc)
					{
						try
						{
							string msg = " ";
							for (int i10 = 0; i10 < softMenu.ActiveMenu.MenuItems.Count; i10++)
							{
								if (i10 > 4)
									break;
								msg = msg + softMenu.ActiveMenu.MenuItems[i10].Text + ": ";
							}
							msg = softMenu.ActiveMenu.MenuItems.Count + msg + " " + exc.Message;
							if (exc.InnerException != null)
								msg = msg + " - " + exc.InnerException.Message;
							msg = msg + " - " + exc.StackTrace;
							VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "SoftkeyGeneral_error: " + msg);
						}
						catch { }
					}
					softMenu.ActiveMenu = softMenu.MenuValue;
					foreach (SoftKeyButton button in softKeyButtons)
					{
						button.SetColors(fButtonBackColor,fButtonForeColor,fButtonBorderColor,fButtonSelectColor);
					}

					escButton.SetColors(fButtonBackColorF12, fButtonForeColorF12, 
						fButtonBorderColorF12, fButtonSelectColorF12, fButtonBackSelectColorF12);

					softMenu.bOperation = false;
					ChangeText(); 
				}
			}
			catch (Exception exc)
			{
				try
				{
					string msg = exc.Message;
					if (exc.InnerException != null)
						msg = msg + " - " + exc.InnerException.Message;
					msg = msg + " - " + exc.StackTrace;
					VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "Softkey_error: " + msg);
				}
				catch { }
			}

		}

		/// <summary>
		/// Does nothing unless an F12 menu with at least one item exists. Otherwise, after the same
		/// escape notice, it always jumps to the top of MenuValueF12, even from inside it, gives
		/// every key the F12 colors and sets bOperation.
		/// </summary>
		private void ChangeOperation()
		{
			try
			{
				if (softMenu != null && (softMenu.MenuValueF12) != null && (softMenu.MenuValueF12.MenuItems.Count) != 0)
				{
					try
					{
						if (softMenu.ActiveMenu != softMenu.MenuValue && softMenu.ActiveMenu != 
							softMenu.MenuValueF12)
							((VelretorMenuItem)softMenu.ActiveMenu).EscapePressedFire();
					}
					catch (Exception exc)
					{
						string msg = " ";
						for (int i10 = 0; i10 < softMenu.ActiveMenu.MenuItems.Count; i10++)
						{
							if (i10 > 4)
								break;
							msg = msg + softMenu.ActiveMenu.MenuItems[i10].Text + ": ";
						}
						msg = softMenu.ActiveMenu.MenuItems.Count + msg + " " + exc.Message;
						if (exc.InnerException != null)
							msg = msg + " - " + exc.InnerException.Message;
						msg = msg + " - " + exc.StackTrace;
						VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "SoftkeyOp_error: " + msg);
					}
					softMenu.ActiveMenu = softMenu.MenuValueF12;
					foreach (SoftKeyButton button in softKeyButtons)
					{
						button.SetColors(fButtonBackColorF12, fButtonForeColorF12,
							fButtonBorderColorF12, 
							fButtonSelectColorF12, fButtonBackSelectColorF12);
					}
					escButton.SetColors(fButtonBackColorF12, fButtonForeColorF12, 
						fButtonBorderColorF12, fButtonSelectColorF12, fButtonBackSelectColorF12);

					softMenu.bOperation = true;
					ChangeText();
				}
			}
			catch (Exception exc)
			{
				try
				{
					string msg = exc.Message;
					if (exc.InnerException != null)
						msg = msg + " - " + exc.InnerException.Message;
					msg = msg + " - " + exc.StackTrace;
					VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "Softkey_error:1 " + msg);
				}
				catch { }
			}
		}

		/// <summary>
		/// Set by ButtonClick and cleared by a left MouseDown, so Button_MouseUp knows whether a
		/// Click already handled the press.
		/// </summary>
		bool bWasClick = false;
		/// <summary>
		/// Calls with null event args are ignored. The mouse capture is released before the action
		/// runs, because the action may change menus or windows.
		/// </summary>
		private void ButtonClick(object sender, EventArgs e)
		{
			if (e != null)
			{
				if (bMouseButton)
				{
					bWasClick = true;
					if (softKeyButtons != null)
					{
						int index = ((SoftKeyButton)sender).IndexItemNr;
						if (index < 0)
							index = Array.IndexOf(softKeyButtons, (SoftKeyButton)sender);
						((Control)sender).Capture = false;
						ButtonAction(index);
					}
				}
				else
				{
					ButtonEscClick(sender, e);
				}
				ClickFocus();
			}
		}

		/// <summary>
		/// Maps a key index to a menu item and triggers it. In scroll mode "&lt;&lt;" and
		/// "&gt;&gt;" page by fNumOfKeys-2 items, or by one item while Ctrl was down in the last
		/// key event. Example: 10 keys, 15 items, offset 7: "&lt;&lt;" gives max(7-8,0) = 0, and
		/// Ctrl+"&lt;&lt;" gives 6. From offset 0, "&gt;&gt;" gives min(8,7) = 7.
		/// </summary>
		private void ButtonAction(int index)
		{
			try
			{
				if (softMenu != null)
				{
					if (softMenu.ActiveMenu != null)
					{
						if (fNumOfKeys < softMenu.ActiveMenu.MenuItems.Count)
						{
							if (index == 0)
							{
								int vv = ButtonOffset;
								vv -= fNumOfKeys - 1 - 1;
								if (vv < 0)
									vv = 0;

								// These single-step changes are kept only with Ctrl. Without Ctrl
								// the page value vv computed above replaces them.
								if (ButtonOffset > 1)
									ButtonOffset--;
								else
									ButtonOffset = 0;
       
								if (!bCtrl)
									ButtonOffset = vv;

								ChangeText();
								return;
							}
							else if (index == fNumOfKeys - 1 && ButtonOffset < softMenu.ActiveMenu.MenuItems.Count - fNumOfKeys + 1 + 1)
							{
								int vv = ButtonOffset;
								vv += fNumOfKeys - 1 - 1;
								if (vv > softMenu.ActiveMenu.MenuItems.Count - fNumOfKeys + 1 + 1)
									vv = softMenu.ActiveMenu.MenuItems.Count - fNumOfKeys + 1 + 1;

								if (ButtonOffset < softMenu.ActiveMenu.MenuItems.Count - fNumOfKeys + 1 + 1)
									ButtonOffset++;
								if (!bCtrl)
									ButtonOffset = vv;

								ChangeText();
								return;
							}
							// A content key shifts by the window: with offset 4, key index 3
							// becomes item 3-1+4 = 6.
							index = index - 1 + ButtonOffset;
						}

						// Menuitems am rechten Rand prüfen
						int nrOfRightAlign = 0;
						foreach (MenuItem mi1 in softMenu.ActiveMenu.MenuItems)
						{
							if (mi1 is VelretorMenuItem)
							{
								if (((VelretorMenuItem)mi1).RightAlign)
								{
									nrOfRightAlign ++;
								}
							}
						}
						// The same layout as ChangeText, reversed. With 10 keys, 6 items and 2
						// right-aligned: start = 4, end = 8. Keys 4–7 are empty and do nothing,
						// and keys 8 and 9 become items 4 and 5.
						if (nrOfRightAlign > 0 && NumOfKeys > softMenu.ActiveMenu.MenuItems.Count)
						{
							// Liste
							int start = softMenu.ActiveMenu.MenuItems.Count - nrOfRightAlign;
							int end = NumOfKeys - nrOfRightAlign;

							if (start <= index && index < end)
							{
								//Feld ist nicht belegt!
								return; //button allready disabled
							}
							if (end <= index)
							{
								index -= (end - start);
							}
						}


						// Indexes at or past the item count do nothing. A disabled item is not
						// fired, but the labels are still refreshed.
						if (index < softMenu.ActiveMenu.MenuItems.Count)
						{
							MenuItem mi = softMenu.ActiveMenu.MenuItems[index];
							bool isnct = mi is VelretorMenuItem;
			
							if (mi.Enabled)
							{
								if (isnct)
								{
									VelretorMenuItem nmi = ((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[index]);
				
									switch (nmi.Type)
									{
										// Checked is toggled before the events fire, so handlers
										// see the new state.
										case VelretorMenuItem.tItemMode.Check:
											softMenu.ActiveMenu.MenuItems[index].Checked = !softMenu.ActiveMenu.MenuItems[index].Checked;
											nmi.FireUp();
											nmi.Fire();
											break;
										case VelretorMenuItem.tItemMode.Command:
											nmi.FireUp();
											nmi.Fire();
											break;
										// Every Radio item in the same menu is unchecked, then the
										// pressed one is checked.
										case VelretorMenuItem.tItemMode.Radio:
											foreach (MenuItem imi in softMenu.ActiveMenu.MenuItems)
											{
												if (imi is VelretorMenuItem && ((VelretorMenuItem)imi).Type == VelretorMenuItem.tItemMode.Radio)
												{
													imi.Checked = false ;
												}
											}
											softMenu.ActiveMenu.MenuItems[index].Checked = true ;
											nmi.FireUp();
											nmi.Fire();
											break;
										case VelretorMenuItem.tItemMode.Normal:
										default:
											SoftkeyMenu menuOfKey = softMenu;
											nmi.FireUp();
											nmi.Fire();
											if (softMenu == menuOfKey && nmi.MenuItems.Count > 0)	// a window that the command showed keeps its own keys on the bar; a key without sub-items keeps its bar
												softMenu.ActiveMenu =softMenu.ActiveMenu.MenuItems[index];
											break;
									}
								}	
								else
								{
									// A plain MenuItem gets only PerformClick. Its Checked state
									// is not touched here.
									mi.PerformClick();
								}
							}

							// Refreshes the bar so new checked states, or a submenu just entered,
							// show up.
							ChangeText();
						}
					}
				}
			}
			catch(Exception exc)
			{
				string msg = exc.Message;
			}
		}

		/// <summary>
		/// Methode fürs Hoch und runter Drücken auf dem Touch panel.
		/// </summary>
		private void CreateUpDownEvent(int index, bool upEvent)
		{
			try
			{
				if (softMenu != null)
				{
					if (softMenu.ActiveMenu != null)
					{
						if (fNumOfKeys < softMenu.ActiveMenu.MenuItems.Count)
						{
							if (index == 0 || (index == fNumOfKeys - 1 && ButtonOffset < 
								softMenu.ActiveMenu.MenuItems.Count - fNumOfKeys + 1 + 1))
								return;

							index = index - 1 + ButtonOffset;
						}

						// Menuitems am rechten Rand prüfen
						int nrOfRightAlign = 0;
						foreach (MenuItem mi1 in softMenu.ActiveMenu.MenuItems)
						{
							if (mi1 is VelretorMenuItem)
							{
								if (((VelretorMenuItem)mi1).RightAlign)
								{
									nrOfRightAlign ++;
								}
							}
						}
						if (nrOfRightAlign > 0 && NumOfKeys > softMenu.ActiveMenu.MenuItems.Count)
						{
							// Liste
							int start = softMenu.ActiveMenu.MenuItems.Count - nrOfRightAlign;
							int end = NumOfKeys - nrOfRightAlign;
							if (start <= index && index < end)
							{
								return;
							}
							if (end <= index)
							{
								index -= (end - start);
							}
						}


						if (index < softMenu.ActiveMenu.MenuItems.Count)
						{
							bool isnct = softMenu.ActiveMenu.MenuItems[index] is VelretorMenuItem;
			
							if (softMenu.ActiveMenu.MenuItems[index].Enabled)
							{
								if (isnct)
								{
									if (upEvent)
										((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[index]).FireUp();
									else
										((VelretorMenuItem)softMenu.ActiveMenu.MenuItems[index]).FireDown();
								}	
							}
						}
					}
				}
			}
			catch(Exception exc)
			{
				string msg = exc.Message;
			}
		}
		
		/// <summary>
		/// Fires the escape event of the active submenu and moves up to its Parent. When the active
		/// menu is not a VelretorMenuItem, the cast throws, the exception is caught and the bar
		/// stays as it was.
		/// </summary>
		public void PerformEscape()
		{
			try
			{
				((VelretorMenuItem)softMenu.ActiveMenu).EscapePressedFire();
				softMenu.ActiveMenu = ((VelretorMenuItem)softMenu.ActiveMenu).Parent;
				ChangeText();
			}
			catch(Exception exc)
			{
				string msg = exc.Message;
			}		
		}
		#endregion

		#region Events 

		/// <summary>
		/// Buttons are torn down only when the handle really goes away, not while it is being
		/// recreated.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			if (!RecreatingHandle)
				DeleteButtons();
			base.OnHandleDestroyed (e);
		}

		/// <summary>
		/// The Ctrl state of the most recent key event. ButtonAction also reads it for mouse
		/// clicks, to choose single-step or page scrolling.
		/// </summary>
		bool bCtrl = false;

		/// <summary>
		/// Hooked to every child button and called by this control's own override. Plain Escape
		/// works like the ESC button, but with no MenuEscClick veto and by focusing this control.
		/// Shift+Escape returns to the general menu, and F12 switches to the operation menu. The
		/// final base.OnKeyDown also raises this control's KeyDown for keys pressed on a child
		/// button.
		/// </summary>
		public void OnKeyDown(object sender, KeyEventArgs e)
		{
			bCtrl = e.Control;
			if (softMenu != null)
			{	
				// Alle Keys werden hier abgefangen
				if (e.KeyCode == Keys.Escape && !e.Alt && !e.Control && !e.Shift)
				{
					// Die Escaped-Action wird gestartet. 
					if (softMenu.bOperation)
					{
						if (softMenu.ActiveMenu != softMenu.MenuValueF12)
							PerformEscape();
						else
							ChangeGeneral();
					}
					else
					{
						if (softMenu.ActiveMenu != softMenu.MenuValue)
							PerformEscape();
						else
						{
							VELRETORFormBase pN = softMenu.ParentForm;
							if (pN != null)
							{
								{
									if ((!pN.DisposedForm) && (!pN.GetCallClosed)
										&& (pN.Visible))
									{
										Menu p = softMenu.ParentMenu;

										try
										{
											pN.SetMenu();
											Focus();
											pN.ShowWindow();
										}
										catch
										{}
										if (p != null)
										{
											softMenu.ActiveMenu = p;
											ChangeText();
										}
									}
									else
									{
										if (pN.softkeyForm != null)
											pN.softkeyForm.SetMenu();
									}
								}
							}
							else
							{
								VELRETORFormPanelBase pNP = softMenu.ParentPanel;
								if (pNP != null)
								{
									{
										if ((!pNP.DisposedForm) && (!pNP.GetCallClosed)
											&& (pNP.Visible))
										{
											Menu p = softMenu.ParentMenu;
											try
											{
												pNP.SetMenu();
												pNP.ShowWindow();
											}
											catch
											{}
											if (p != null)
											{
												softMenu.ActiveMenu = p;
												ChangeText();
											}
										}
										else
										{
											if (pNP.softkeyForm != null)
												pNP.softkeyForm.SetMenu();
										}
									}
								}
							}
						}
					}
				}
				if (e.KeyCode == Keys.Escape && !e.Alt && !e.Control && e.Shift)
				{
					ChangeGeneral();
				}
				if (e.KeyCode == Keys.F12 && !e.Alt && !e.Control && !e.Shift)
				{
					ChangeOperation();
				}
			}

			// F1 to F10 are consecutive Keys values, so the subtraction gives key indexes 0 to 9.
			if ((int)Keys.F1 <= (int)e.KeyCode&&(int)e.KeyCode <= (int)Keys.F10 && !e.Shift && !e.Control && !e.Alt)
			{
				CreateUpDownEvent((int)e.KeyCode -(int)Keys.F1, false);
			}
			base.OnKeyDown (e);
		}

		/// <summary>
		/// Keys.None is ignored entirely. F1–F10 without modifiers trigger the key action on
		/// release. With Ctrl, only F1 and F10 act, and only while the menu needs scrolling; with
		/// the default ten keys they scroll by one item. Example: offset 3 of 15 items: Ctrl+F10
		/// gives 4, while F10 alone pages to 7.
		/// </summary>
		public  void OnKeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.None)
			{
				bCtrl = e.Control;
				bool buttonaktion = true;
				if ((int)Keys.F1 <= (int)e.KeyCode&&(int)e.KeyCode <= (int)Keys.F10 && !e.Shift && !e.Control && !e.Alt)
				{
					ButtonAction((int)e.KeyCode -(int)Keys.F1);
					buttonaktion = false;
				}
				// 1. Wenn alle Button in 1 Softkey gehen, dann keine Scrollfunktion des Softkeys
				int count = 0;
				if (softMenu != null)
				{
					if (softMenu.ActiveMenu != null)
					{
						count = softMenu.ActiveMenu.MenuItems.Count;
					}
				}

				// 2. Wenn Ctrl gedrückt wird, dann wird die Funktion des Softkeys ausgeführt.
				if (bCtrl)
				{
					if (e.KeyCode == Keys.F1 || e.KeyCode == Keys.F10)
					{
						// 3. verschieben des Softkeyfensters
						if (NumOfKeys < count)
						{
							if (buttonaktion)
								ButtonAction((int)e.KeyCode -(int)Keys.F1);
						}
					}
				}
			}

			base.OnKeyUp (e);
		}

		/// <summary>
		/// The bar's own key events go through the same public handler as those of its buttons.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			OnKeyDown(this,e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			OnKeyUp(this,e);
		}

		#endregion

		#region private objects
		/// <summary>
		/// The scroll offset used when there is no active menu, or the active menu has no items to
		/// hold the offset.
		/// </summary>
		int MainButtonOffset = 0;
		SoftKeyButton[]		softKeyButtons;
		VELRETORButton			escButton;
		VELRETORButton			f11Button;
		VELRETORButton			f12Button;
		SoftkeyMenu			softMenu;
        const float fFontReduce = 0.8f;
		int FullWidth = 0;
		/// <summary>
		/// The size at the last layout. Starting at 0, the first non-zero size triggers a layout.
		/// </summary>
		int oldWidth = 0;
		int oldHeight = 0;
		KeyEventHandler		eOnKeyDown;
		KeyEventHandler		eOnKeyUp;
		EventHandler		eButtonClick;
		EventHandler		eButtonEscClick;
		EventHandler		eButtonF11Click;
		EventHandler		eButtonF12Click;

		private System.ComponentModel.IContainer components = null;
		#endregion

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
	}
	
}
