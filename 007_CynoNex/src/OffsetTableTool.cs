/*
 * Shows a channel's tool-offset table and writes cell edits back to that channel's offset data.
 * The constructor picks a used channel and wires the grid events. ReInitTable then loads either
 * the primary or the secondary offset data into the table and refreshes the caption, the switch
 * menu text and the menu. Edited cells are written through OffsetData.SetFieldValue, using an
 * index taken from the row header text. Parameter-change notifications update the diameter factor
 * and wear limits before the base handler runs. The switch menu command, and a column -1 click on
 * lathe channels, flip SecondaryOffset and call ReInitTable again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlnoTo.Parameters;
using TelmeDor;

namespace CynoNex
{
	public class OffsetTableTool : OffsetTableBase
	{
		/// <summary>
		/// Static, so it is shared by all instances; when true, the constructor labels menu items 5
		/// to 10 with on/off captions.
		/// </summary>
		private static bool bMoreCell = true;

		private readonly int iLastCell = 5;

		/// <summary>
		/// Chooses the secondary data set; ReInitTable clears it when the channel has no secondary
		/// data.
		/// </summary>
		private bool SecondaryOffset;

		/// <summary>
		/// Starts from the config limits; Params_EventParModified recomputes both limits per
		/// channel.
		/// </summary>
		private double LimitWearMax = Config.LimitWearValueMax;

		private double LimitWearMin = Config.LimitWearValueMin;

		/// <summary>
		/// Factor of 2 or 1, set by GetParamValue from the channel's DIAM flag.
		/// </summary>
		private double diam = 1.0;

		private bool bDiam;

		private IContainer components;

		public OffsetTableTool(int initIndex, int initChIndex, FormClassEnum initFormclass, string initComment) : base(initIndex, initChIndex, initFormclass, initComment)
		{
			InitializeComponent();
			dataListViewTable.RowHeadersTextMax = "N9999 ";
			dataListViewTable.ValidatingData += dataListViewTable_ValidatingData;
			dataListViewTable.EventClickOnColumn += DataListViewTable_EventClickOnColumn;
			// If the requested channel is unused, the scan picks the first used one, e.g. channel
			// 0 unused and channel 1 used gives 1; if none is used, the index ends at
			// Params.Channel.Length.
			if (!Params.Channel[initChIndex].Used)
			{
				int usedChIndex = 0;
				for (usedChIndex = 0; usedChIndex < Params.Channel.Length && !Params.Channel[usedChIndex].Used; usedChIndex++)
				{
				}
				initChIndex = usedChIndex;
			}
			// The setter ignores unused or out-of-range channels, swallowing the exception, and
			// itself calls ReInitTable when it accepts the value.
			ChannelIndex = initChIndex;
			ReInitTable(initChIndex);
			SetCaption();
			if (bMoreCell)
			{
				string onOff = TelmeDor.CommonText.OnOff;
				SetVisibleMenuTextItem(5, COffset_Language.WindowPhaseNType + "\r\n" + onOff);
				SetVisibleMenuTextItem(6, COffset_Language.MillCornerR + "\r\n" + onOff);
				SetVisibleMenuTextItem(7, COffset_Language.PhaseAngle + "\r\n" + onOff);
				SetVisibleMenuTextItem(8, COffset_Language.MillCutLength + "\r\n" + onOff);
				SetVisibleMenuTextItem(9, COffset_Language.MillNrTeeth + "\r\n" + onOff);
				SetVisibleMenuTextItem(10, COffset_Language.MillShank + "\r\n" + onOff);
			}
			GetToolNoseImage(true);
			GetToolTypeImageAll();
		}

		private void DataListViewTable_EventClickOnColumn(object sender, int changedcol)
		{
			// Only lathe channels react, and only to column -1.
			if (ChannelIndex >= 0 && Params.Channel[ChannelIndex].Type == Params.FormTypeEnum.Lathe && changedcol == -1)
			{
				SecondaryOffset = !SecondaryOffset;
				ReInitTable(ChannelIndex);
			}
		}

		public override void SetCaption()
		{
			if (OffsetData != null && eCaptionChangeRequest != null)
			{
				eCaptionChangeRequest(this, new ObjectEvenArgs(OffsetData.TableName));
			}
		}

		private void ReInitTable(int iChannelIndex)
		{
			if (ChannelIndex >= 0)
			{
				// Secondary data is shown only when both the channel's entry and its
				// SecondaryOffsetData exist; otherwise the else branch resets the flag to primary.
				if (SecondaryOffset && CToolOffsetData.Params[iChannelIndex] != null && CToolOffsetData.Params[iChannelIndex].SecondaryOffsetData != null)
				{
					OffsetData = CToolOffsetData.Params[iChannelIndex].SecondaryOffsetData;
					if (CToolOffsetData.Params[iChannelIndex].MenuName != null)
					{
						// The switch item always carries the name of the table not on screen: the
						// primary's MenuName while secondary data is shown.
						miofftblswitch.Text = CToolOffsetData.Params[iChannelIndex].MenuName;
					}
					else
					{
						miofftblswitch.Text = "";
					}
				}
				else
				{
					SecondaryOffset = false;
					OffsetData = CToolOffsetData.Params[iChannelIndex];
					if (CToolOffsetData.Params[iChannelIndex].SecondaryOffsetData != null && CToolOffsetData.Params[iChannelIndex].SecondaryOffsetData.MenuName != null)
					{
						miofftblswitch.Text = CToolOffsetData.Params[iChannelIndex].SecondaryOffsetData.MenuName;
					}
					else
					{
						miofftblswitch.Text = "";
					}
				}
				// InitTable runs before SetCaption so the caption reads the newly selected
				// TableName.
				InitTable();
				SetCaption();
				if (eMenuUpdateReqest != null)
				{
					eMenuUpdateReqest(this, new EventArgs());
				}
			}
		}

		public override int ChannelIndex
		{
			set
			{
				try
				{
					if (Params.Channel[value].Used)
					{
						base.ChannelIndex = value;
						ReInitTable(ChannelIndex);
					}
				}
				catch
				{
				}
			}
			get
			{
				return base.ChannelIndex;
			}
		}

		private void dataListViewTable_ValidatingData(object sender, string value, int id, int row, int col, CancelEventArgs e)
		{
			try
			{
				if (row >= 0 && col >= 0)
				{
					int offsetIndex = row;
					string rowText = dataListViewTable.Items[row].Text;
					// The row header gives the offset number, e.g. "N12" gives 12. Below
					// GroupMultiplier, or when it is 0, this is decremented to 11; otherwise it is
					// used unchanged.
					offsetIndex = Convert.ToInt32(rowText.Substring(1, rowText.Length - 1));
					if (OffsetData.GroupMultiplier == 0 || offsetIndex < OffsetData.GroupMultiplier)
					{
						offsetIndex--;
					}
					OffsetDataBase.eOffsetResult eOffsetResult = OffsetDataBase.eOffsetResult.NotImplemented;
					// ComboBox cells pass the selected id, other editable cells pass the typed
					// text; CheckBox and CheckLabel cells write nothing.
					switch (dataListViewTable.Columns[col].CellType)
					{
					case CellType.ComboBox:
						eOffsetResult = OffsetData.SetFieldValue(offsetIndex, ColumnOrderDisp[col], id, OffsetDataBase.eSetFiledCaller.Normal, null);
						break;
					case CellType.CheckBox:
						break;
					default:
						eOffsetResult = OffsetData.SetFieldValue(offsetIndex, ColumnOrderDisp[col], value, OffsetDataBase.eSetFiledCaller.Normal, null);
						break;
					case CellType.CheckLabel:
						break;
					}
					// A too-high value cancels the edit without a message; other nonzero results,
					// except a PLC refusal, are shown in a message box.
					if (eOffsetResult == OffsetDataBase.eOffsetResult.NewValueIsTooHigh)
					{
						e.Cancel = true;
					}
					else if (eOffsetResult != OffsetDataBase.eOffsetResult.ModifyDisallowedByPLC && eOffsetResult != 0)
					{
						VELRETORMessageBox.Show(this, "Set Offset error: " + eOffsetResult, "Offset mod");
					}
				}
			}
			catch (Exception ex)
			{
				VELRETORMessageBox.Show(this, "Set Offset error: " + ex.Message, "Offset mod");
			}
		}

		private void GetParamValue()
		{
			if (COffsetInterface.ToolOffsetDIAMOfChannels[ChannelIndex])
			{
				diam = 2;
			}
			else
			{
				diam = 1;
			}
		}

		protected override void Params_EventParModified(int listindex, int valueindex)
		{
			// A negative listindex refreshes every derived value; otherwise only parameters 1402
			// and 1415 trigger updates here.
			if (listindex < 0 || listindex == 1402)
			{
				GetParamValue();
			}
			if (listindex < 0 || listindex == 1415)
			{
				// A positive channel limit gives a symmetric range, e.g. 0.5 gives -0.5 to 0.5.
				// Otherwise the config maximum is used, divided by 25.4 on inch channels.
				if (COffsetInterface.LimitOfWearChannels[ChannelIndex] > 0.0)
				{
					LimitWearMax = COffsetInterface.LimitOfWearChannels[ChannelIndex];
					LimitWearMin = -1.0 * LimitWearMax;
				}
				else
				{
					LimitWearMax = Config.LimitWearValueMax;
					if (Params.Channel[ChannelIndex].Inch)
					{
						LimitWearMax = Config.LimitWearValueMax / 25.4;
					}
					LimitWearMin = -1.0 * LimitWearMax;
				}
			}
			// The base handler runs after the limits are updated.
			base.Params_EventParModified(listindex, valueindex);
		}

		protected override void miofftblDim_Command()
		{
		}

		protected override void miofftblcpygrp_Command()
		{
			using (CopyForm copyForm = new CopyForm())
			{
				// The dialog is prefilled with the current row's offset ID and centred over this
				// control.
				copyForm.CopyIndexFrom = OffsetData.GetOffsetIDFromRowIndex(dataListViewTable.CurrentRowIndex);
				copyForm.ParentPanel = (VELRETORFormPanelBase)FindMyParentWin();
				copyForm.Location = new Point(TopLevelControl.Left + Left + (Width - copyForm.Width) / 2, TopLevelControl.Top + Top + (Height - copyForm.Height) / 2);
				if (copyForm.ShowDialog() == DialogResult.OK)
				{
					int copyIndexFrom = copyForm.CopyIndexFrom;
					int copyIndexTo = copyForm.CopyIndexTo;
					bool copyReplaceData = copyForm.CopyReplaceData;
					VELRETORDialogResult velreTorDialogResult = VELRETORDialogResult.Cancel;
					// Replace mode asks to confirm a swap (<->); otherwise it asks to confirm an
					// overwrite of the target.
					velreTorDialogResult = ((!copyReplaceData) ? VELRETORMessageBox.Show(this, COffset_Language.ReallyCopy + "\n" + "N" + copyIndexFrom + " -> N" + copyIndexTo + "\n" + string.Format(COffset_Language.ReallyRewrite, copyIndexTo), TelmeDor.CommonText.TextOverwrite, VELRETORMessageBoxButtons.YesNo) : VELRETORMessageBox.Show(this, COffset_Language.ReallyChange + "\n" + "N" + copyIndexFrom + " <-> N" + copyIndexTo, COffset_Language.Replace, VELRETORMessageBoxButtons.YesNo));
					if (velreTorDialogResult == VELRETORDialogResult.Yes && !OffsetData.CopyGroup(copyIndexFrom, copyIndexTo, copyReplaceData))
					{
						// A failed copy reports the valid range, 1 to the channel's tool offset
						// count.
						VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextDataInputError + "!\r\n" + COffset_Language.miwoffmix2_2.Replace("!", "") + " [1 - " + COffsetInterface.ToolOffsetOfChannels[ChannelIndex] + "]", TelmeDor.CommonText.TextError);
					}
				}
			}
			// The base command runs whatever the dialog outcome.
			base.miofftblcpygrp_Command();
		}

		protected override void miofftblswitch_Command()
		{
			SecondaryOffset = !SecondaryOffset;
			ReInitTable(ChannelIndex);
		}

		protected override void Dispose(bool disposing)
		{
			// Releases the designer container only when disposing from code, then lets the base
			// dispose.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the component container released in Dispose and sets font-based scaling.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.AutoScaleMode =System.Windows.Forms.AutoScaleMode.Font ;
		}
	}
}
