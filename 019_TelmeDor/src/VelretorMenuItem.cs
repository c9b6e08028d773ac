/*
 * A soft-key menu item: a MenuItem that the SoftKey bar shows on one of its buttons. Its Type
 * says how the bar handles a press (Normal/Command: fire; Check: toggle Checked; Radio: check
 * this one and clear the other radio items). Fire raises Command and Click (the screens put their
 * handler in either), FireUp/FireDown raise EventUp/
 * EventDown at the button's release/press, EscapePressedFire raises EscapePressed when the Esc
 * key leaves the item's sub menu.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    public class VelretorMenuItem : MenuItem
    {
        public enum tItemMode
        {
            Normal, Command, Check, Radio,
            // The same kinds under the names that the screens use; LabelKey/Action/MOMENT/FORM_SINGLE
            // are commands, State and CONTROL are checks (the log screen reads and resets CONTROL keys' Checked),
            // SINGLE_CHECK is one of a group (the parameters' search by Number or Name), MENU opens the sub-menu (a normal item).
            COMMAND = Command, RADIO = Radio, State = Check, MENU = Normal,
            CONTROL = Check, LabelKey = Command, Action = Command, MOMENT = Command, SINGLE_CHECK = Radio, FORM_SINGLE = Command,
            // The soft-key names: an item fires, a check item is one of a group (the DXF tolerances, views),
            // a multi-check item toggles on its own, a folder opens its sub-menu.
            SoftkeyItem = Command, SoftkeyCheck = Radio, SoftkeyMultiCheck = Check, Folder = Normal,
            // The pallet table's names (008): an update item fires, a choice (a column shown or hidden) toggles on its own.
            Update = Command, Choice = Check,
            // The graphics screens' names (021): a leaf fires, a simple item holds a sub-menu, the check kinds toggle
            // on their own, a radio button is one of a group; a separator is a plain (normal) item.
            Leaf = Command, Simple = Normal, CheckBox = Check, CheckItem = Check, ShortCutCheckable = Check, RadioButton = Radio, Separator = Normal,
        }

        public delegate void tCommand();
        public delegate void EventUpDelegate(object sender, EventArgs e);
        public delegate void EventDownDelegate(object sender, EventArgs e);

        public event tCommand Command;
        public event tCommand EscapePressed;
        public event EventUpDelegate EventUp;
        public event EventDownDelegate EventDown;

        public tItemMode Type { get; set; } = tItemMode.Normal;
        /// <summary>Image drawn on the soft-key button.</summary>
        public Image MenuImage { get; set; }
        public bool ImageVerticalMiddle { get; set; }
        public int ItemIndex { get; set; } = -1;
        /// <summary>First item of this sub menu shown on the first soft key (paging).</summary>
        public int ButtonOffset { get; set; }
        public bool RightAlign { get; set; }

        public void Fire()
        {
            Command?.Invoke();
            OnClick(EventArgs.Empty);
        }

        public void FireUp()
        {
            EventUp?.Invoke(this, EventArgs.Empty);
        }

        public void FireDown()
        {
            EventDown?.Invoke(this, EventArgs.Empty);
        }

        public void EscapePressedFire()
        {
            EscapePressed?.Invoke();
        }
    }

    /// <summary>The menus and colors that a screen hands to the SoftKey bar.</summary>
    public class SoftkeyMenu
    {
        /// <summary>Main menu of the screen.</summary>
        public Menu MenuValue;
        /// <summary>Operation (F12) menu of the screen.</summary>
        public Menu MenuValueF12;
        /// <summary>The menu shown on the bar now (MenuValue, MenuValueF12 or a sub menu).</summary>
        public Menu ActiveMenu;
        /// <summary>Menu of the screen that opened this one; Esc returns to it.</summary>
        public Menu ParentMenu;
        public VELRETORFormBase ParentForm;
        public VELRETORFormPanelBase ParentPanel;
        public VELRETORFormBase ThisForm;
        public VELRETORFormPanelBase ThisPanel;
        /// <summary>True while the operation (F12) menu is shown.</summary>
        public bool bOperation;
        /// <summary>The bar adds its Close item to the main menu.</summary>
        public bool CloseLetItBe = true;

        public Color ButtonBackColor;
        public Color ButtonForeColor;
        public Color ButtonBorderColor;
        public Color ButtonSelectedColor;
        public Color ButtonBackColorF12;
        public Color ButtonForeColorF12;
        public Color ButtonBorderColorF12;
        public Color ButtonSelectedColorF12;
        public Color ButtonSelectedBackColorF12;
    }

    /// <summary>One button of the SoftKey bar; FNumber is its function key label (F1...).</summary>
    public class SoftKeyButton : VELRETORButton
    {
        public string FNumber { get; set; } = "";
        public int HorizontalOffset { get; set; } = 3;
        public int VerticalOffset { get; set; } = 3;
    }
}
