/*
 * Edits one tool's number in the ToolWidth combo (0–20) and the left/right pattern values that the
 * pattern table stores for that number. GetData builds one combo entry per number. It colours each
 * entry by whether its stored pattern passes the chain check for the current cartridge and pot,
 * and marks 0 and numbers held by other registered tools as not writable. Selection changes and
 * field validation then lock or recolour the two pattern boxes. SendData re-checks both sides,
 * writes the number and then the patterns, and reloads the panel through GetData. CartAndPotNum
 * must be set first, since every chain check reads it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlnoTo.Direct.ToolManagement;

namespace VelriMex
{
	namespace SingleEditPanels
	{
	
		/// <summary>
		///大径工具の欠損番号編集パネル
		/// </summary>
		/// <remarks>
		///欠損番号と、その左右方向のパターン値の編集を行う。
		/// </remarks>
		public class EditPanelFigure : EditPanelBase
		{
			/// <summary>
			/// One flag per entry 0–20, rebuilt by GetData; false means the pattern boxes stay
			/// read-only while that entry is selected.
			/// </summary>
			private bool[] ToolWidth_Writable = new bool[21];
			/// <summary>
			/// Background for each entry when ToolWidth_DrawItem paints the list: SpringGreen if
			/// the stored pattern passes the chain check, Tomato if it fails, White for the tool's
			/// current entry.
			/// </summary>
			private Color[] ToolWidth_BackColor = new Color[21];
			/// <summary>
			/// Last index handled by ToolWidth_SelectedIndexChanged; starts at 0, so selecting
			/// entry 0 first is treated as no change.
			/// </summary>
			private int ToolWidth_int;

			#region コンポーネント デザイナで生成されたコード 

			private TelmeDor.VELRETORPanel panel_toolwidth;
			private TelmeDor.NumericTextBox PatternRight;
			private Label lPatternRight;
			private TelmeDor.NumericTextBox PatternLeft;
			private Label lPatternLeft;
			private Label lToolWidth;
			private System.Windows.Forms.ComboBox ToolWidth;

			/// <summary> 
			/// 必要なデザイナ変数です。
			/// </summary>
			private System.ComponentModel.IContainer components = null;

			#endregion コンポーネント デザイナで生成されたコード 
			/// <summary>
			/// The culture is set before the label texts below are read, so they come out in the
			/// current language.
			/// </summary>
			public EditPanelFigure()
			{
				//
				// windows フォーム デザイナ サポートに必要です。
				//
				InitializeComponent();
				// 多言語対応オブジェクトのCULTUREを設定
				VelriMex_Language.Culture = TelmeDor.Language.Culture;

				//画面の位置を中央へ
				this.Location = CalraDor.Display.Center(this);

				//描画を中止する。
				this.SuspendLayout();

				// With DropDownList no text can be typed, so the selection is always a listed
				// entry and its index equals the number.
				ToolWidth.DropDownStyle = ComboBoxStyle.DropDownList;

				lToolWidth.Text = VelriMex_Language.cartridge_oversizetool_figure_no;
				lPatternLeft.Text = VelriMex_Language.pattern_left_direction;
				lPatternRight.Text = VelriMex_Language.pattern_right_direction;

				SetMyFormStyle();

				//描画を開始する。
				this.ResumeLayout();
			}

			#region プロパティ
			public override string EditColumnName
			{
				get
				{
					// The column caption is the same localized text as the combo's label.
					return VelriMex_Language.cartridge_oversizetool_figure_no;
				}
			}
			#region KeyPress
			private void ToolInfo_KeyPress(object sender, KeyPressEventArgs e)
			{
			}
			#endregion

			/// <summary>
			/// ﾌｫｰﾑｽﾀｲﾙの適用
			/// </summary>
			public override void SetMyFormStyle()
			{
				//描画を中止する。
				this.SuspendLayout();

				//ComboBox
				ToolWidth.BackColor = CalraDor.Display.ColorEditBack;
				ToolWidth.ForeColor = CalraDor.Display.ColorEditText;

				// This colour also serves as the locked background that read-only pattern boxes
				// take in SelectedIndexChanged and GetData.
				panel_toolwidth.BackColor = this.BackColor;
				panel_toolwidth.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle;
				panel_toolwidth.BorderColor = CalraDor.Display.ColorHeaderBorder;

				//描画を開始する。
				this.ResumeLayout();
			}
			#endregion
			#region イベントプロシージャ
			/// <summary>
			/// 欠損番号リストの項目描画
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void ToolWidth_DrawItem(object sender, DrawItemEventArgs e)
			{
				ComboBox cb = (ComboBox)sender;
				if (cb == null)
				{
					return;
				}

				// An index of -1 (no item, e.g. an empty list) draws nothing.
				if (e.Index >= 0)
				{
					// Only Tomato and SpringGreen are recognised; any other stored colour paints
					// white.
					if (ToolWidth_BackColor[e.Index] == Color.Tomato)
					{
						e.Graphics.FillRectangle(Brushes.Tomato, e.Bounds);
					}
					else if (ToolWidth_BackColor[e.Index] == Color.SpringGreen)
					{
						e.Graphics.FillRectangle(Brushes.SpringGreen, e.Bounds);
					}
					else
					{
						e.Graphics.FillRectangle(Brushes.White, e.Bounds);
					}

					Brush myBrush = SystemBrushes.ControlText;
					// Text is always drawn in ControlText whatever the background, then the focus
					// rectangle goes on top.
					e.Graphics.DrawString(cb.Items[e.Index].ToString(), cb.Font, myBrush, e.Bounds);
					e.DrawFocusRectangle();
				}
			}

			/// <summary>
			/// Raised both by the user and by GetData when it sets SelectedIndex, so this runs
			/// during every load.
			/// </summary>
			private void ToolWidth_SelectedIndexChanged(object sender, EventArgs e)
			{
				//トラブル表示
				bool setTrouble = false;

				//初期化する。
				sbyte pattern_left = -1;
				sbyte pattern_right = -1;

				// The table patterns are copied into the boxes only on a real change. Re-selecting
				// the same index keeps any typed text but still reads the table values for the
				// checks below.
				if (ToolWidth.SelectedIndex != ToolWidth_int)
				{
					ToolWidth_int = ToolWidth.SelectedIndex;

					//工具データチェック
					int tExist = SingleEditTool.testToolRow_dataInt(SingleEditTool.eDataTypes.tWidth, ToolWidth.SelectedIndex);

					//ツール形状取得
					pattern_left = AlnoTo.Direct.ToolManagement.PatternTable.getPattern_Left(ToolWidth.SelectedIndex);
					pattern_right = AlnoTo.Direct.ToolManagement.PatternTable.getPattern_Right(ToolWidth.SelectedIndex);
					// A non-zero result from testToolRow_dataInt leaves the boxes' old text and
					// forces them locked below.
					if (tExist == 0)
					{
						PatternLeft.Text = pattern_left.ToString();
						PatternRight.Text = pattern_right.ToString();
						PatternLeft.BackColor = PatternRight.BackColor = Color.White;
					}
					else
					{
						setTrouble = true;
					}
				}
				else
				{
					pattern_left = AlnoTo.Direct.ToolManagement.PatternTable.getPattern_Left(ToolWidth.SelectedIndex);
					pattern_right = AlnoTo.Direct.ToolManagement.PatternTable.getPattern_Right(ToolWidth.SelectedIndex);
				}

				// Read-only boxes take the panel background so they look inactive.
				if (ToolWidth_Writable[ToolWidth.SelectedIndex] == false || setTrouble)
				{
					PatternRight.ReadOnly = PatternLeft.ReadOnly = true;
					PatternRight.BackColor = PatternLeft.BackColor = panel_toolwidth.BackColor;
				}
				else
				{
					// If the full pair fails, each side is re-tested with the other side as 0 to
					// mark only the side that conflicts. Example: the pair (2,3) fails, (2,0)
					// passes and (0,3) fails, so only PatternRight turns Tomato. The boxes stay
					// editable in both branches.
					if (!CheckToolWidthChain(CartAndPotNum.CartridgeId, CartAndPotNum.PotId, pattern_left, pattern_right))
					{
						PatternRight.ReadOnly = PatternLeft.ReadOnly = false;
						if (!CheckToolWidthChain(CartAndPotNum.CartridgeId, CartAndPotNum.PotId, pattern_left, 0))
						{
							PatternLeft.BackColor = Color.Tomato;
						}
						else
						{
							PatternLeft.BackColor = Color.White;
						}

						if (!CheckToolWidthChain(CartAndPotNum.CartridgeId, CartAndPotNum.PotId, 0, pattern_right))
						{
							PatternRight.BackColor = Color.Tomato;
						}
						else
						{
							PatternRight.BackColor = Color.White;
						}
					}
					else
					{
						PatternRight.ReadOnly = PatternLeft.ReadOnly = false;
						PatternRight.BackColor = PatternLeft.BackColor = Color.White;
					}
				}
			}

			/// <summary>
			/// Cartridge ids outside 1–4 pass without any lookup, e.g. cartridge 5 returns true for
			/// any sizes. A negative global magazine index fails. Otherwise the result is whether
			/// getCartridgeRow_OSizePlaceChain returns 1.
			/// </summary>
			private bool CheckToolWidthChain(int iCartridgeId, int iPotId, sbyte iLeftSize, sbyte iRightSize)
			{
				if (iCartridgeId < 1 || 4 < iCartridgeId)
				{
					return true;
				}
				int idx = ToolGlobal.GetMagazineGlobalIndex(iCartridgeId, iPotId);
				if (idx < 0)
				{
					return false;
				}
				return CartridgeTable.getCartridgeRow_OSizePlaceChain(iCartridgeId, iPotId, iLeftSize, iRightSize) == 1;
			}

			#endregion
			#region パブリックメソッド

			/// <summary>
			///工具データ読み込み
			/// </summary>
			public override void GetData(int iToolRow)
			{
				ToolTable.sRowTransfer oneToolData = new ToolTable.sRowTransfer();

				// Same read as the base method, repeated here; the row is passed to the override
				// below.
				ToolTable.getToolRow_AllData(iToolRow, ref oneToolData);


				this.GetData(oneToolData, iToolRow);
			}
			/// <summary>
			///工具データ読み込み
			/// </summary>
			public override void GetData(ToolTable.sRowTransfer oneToolData, int iToolRow)
			{
				// Any exception, including a failed text conversion, shows a message box and
				// leaves the panel as far as it got.
				try
				{
					// The list is rebuilt on each load, with 21 entries whose index equals the
					// number.
					ToolWidth.Items.Clear();
					for (int iRow = 0; iRow <= 20; iRow++)
					{
						ToolWidth_Writable[iRow] = true;
						ToolWidth_BackColor[iRow] = Color.White;
						sbyte row_left = AlnoTo.Direct.ToolManagement.PatternTable.getPattern_Left(iRow);
						sbyte row_right = AlnoTo.Direct.ToolManagement.PatternTable.getPattern_Right(iRow);
						// Item text is number, then left and right pattern in brackets, e.g. "3
						// [1;2]" for left 1 and right 2; it is parsed back below.
						ToolWidth.Items.Add(iRow.ToString() + " [" + row_left.ToString() + ";" + row_right.ToString() + "]");
						if (CheckToolWidthChain(CartAndPotNum.CartridgeId, CartAndPotNum.PotId, row_left, row_right))
						{
							ToolWidth_BackColor[iRow] = Color.SpringGreen;
						}
						else
						{
							ToolWidth_BackColor[iRow] = Color.Tomato;
						}
					}
					// Entry 0 is never writable, so its pattern boxes are always locked.
					ToolWidth_Writable[0] = false;
					// The tool's current entry is painted White, overriding its chain colour.
					ToolWidth_BackColor[oneToolData.Width] = Color.White;		// 現在設定されている欠損番号

					{
						int i;

						// Rows start at 1 and the edited row is skipped. Another row locks its
						// number when the low bit of its info value is set, its id is non-zero and
						// its width is above 0. Such a number can still be selected, but its
						// patterns can't be edited.
						for (i = 1; i < ToolTable.getToolTableLength(); i++)
						{
							if (i != iToolRow)
							{
								bool have = (ToolTable.getToolRow_Info(i) & 0x01) != 0;
								int id = ToolTable.getToolRow_Id(i);
								int eft = ToolTable.getToolRow_Width(i);
								if (have && (id != 0) && (eft > 0))
								{
									ToolWidth_Writable[eft] = false;
								}
							}
						}
					}

					// Setting SelectedIndex raises SelectedIndexChanged before the lines below
					// run.
					ToolWidth.SelectedIndex = oneToolData.Width;
					// Example parse: "3 [1;2]" loses its spaces to give "3[1;2]", splits at '['
					// into "3" and "1;2]", then drops ']' and splits at ';' into "1" and "2".
					string[] v_width  = ToolWidth.SelectedItem.ToString().Replace(" ", "").Split('[');
					if (v_width.Length >= 2) {
						string[] v_pattern = v_width[1].ToString().Replace("]", "").Replace(" ", "").Split(';');
						if (v_pattern.Length >= 2) {
							PatternLeft.Text = v_pattern[0];
							PatternRight.Text = v_pattern[1];
						}
					}
					// Convert.ToSByte throws on empty or out-of-range text, which lands in the
					// catch.
					sbyte pattern_left = Convert.ToSByte(PatternLeft.Text);
					sbyte pattern_right = Convert.ToSByte(PatternRight.Text);

					// Same lock and colour rules as SelectedIndexChanged, but using the values now
					// in the boxes.
					if (ToolWidth_Writable[ToolWidth.SelectedIndex] == false)
					{
						PatternRight.ReadOnly = PatternLeft.ReadOnly = true;
						PatternRight.BackColor = PatternLeft.BackColor = panel_toolwidth.BackColor;
					}
					else
					{
						if (!CheckToolWidthChain(CartAndPotNum.CartridgeId, CartAndPotNum.PotId, pattern_left, pattern_right))
						{
							PatternRight.ReadOnly = PatternLeft.ReadOnly = false;
							if (!CheckToolWidthChain(CartAndPotNum.CartridgeId, CartAndPotNum.PotId, pattern_left, 0))
							{
								PatternLeft.BackColor = Color.Tomato;
							}
							else
							{
								PatternLeft.BackColor = Color.White;
							}

							if (!CheckToolWidthChain(CartAndPotNum.CartridgeId, CartAndPotNum.PotId, 0, pattern_right))
							{
								PatternRight.BackColor = Color.Tomato;
							}
							else
							{
								PatternRight.BackColor = Color.White;
							}
						}
						else
						{
							PatternRight.ReadOnly = PatternLeft.ReadOnly = false;
							PatternRight.BackColor = PatternLeft.BackColor = Color.White;
						}
					}

				} catch {
					TelmeDor.VELRETORMessageBox.Show(null, "Overload Exception");
				}
			}

			#region パブリックプロシージャー


			private void Data_Validating(object sender, EventArgs e)
			{
				DataValidating_Event(sender);
			}

			/// <summary>
			/// Return runs the same check as leaving the field.
			/// </summary>
			private void Data_KeyDown(object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Return)
				{
					DataValidating_Event(sender);
				}
			}

			#region 内部プロシージャー
			#region DataValidating_Event(sender)
			/// <summary>
			///値チェック
			/// </summary>
			/// <param name="sender"></param>
			private bool DataValidating_Event(object sender)
			{
				// Returns true once the checks finish and false if they throw; the catch paints
				// the sender Tomato.
				bool bCheck = false;
				try
				{
					int check = 0;

					string structure = "";
					string structure_value = "";

					// Senders of any other type leave the name empty, so no case below matches.
					if (sender is TelmeDor.NumericTextBox)
					{
						structure = ((TelmeDor.NumericTextBox)sender).Name;
						structure_value = ((TelmeDor.NumericTextBox)sender).Text;
					}
					else if (sender is ComboBox)
					{
						structure = ((ComboBox)sender).Name;
						structure_value = ((ComboBox)sender).Text;
					}

					// Only the first space-separated word of the control name is matched.
					string[] split_name = structure.Split(' ');
					bool isDiff = false;
					int iPattern = 0;
					bool isOverlap = false;
					switch (split_name[0])
					{
					case "PatternLeft":
						// A value equal to the table's value flags nothing, so the box goes White.
						iPattern = Convert.ToInt32(structure_value);
						if (AlnoTo.Direct.ToolManagement.PatternTable.getPattern_Left(ToolWidth.SelectedIndex) != iPattern) {
							isDiff = true;
							// For a changed value, testToolRow_dataInt is run on it and the chain
							// check pairs it with the other box's current value.
							check = SingleEditTool.testToolRow_dataInt(SingleEditTool.eDataTypes.tPatternDir, iPattern);
							isOverlap = !CheckToolWidthChain(CartAndPotNum.CartridgeId, CartAndPotNum.PotId, (sbyte)iPattern, Convert.ToSByte(PatternRight.Text));
						}
						break;
					case "PatternRight":
						iPattern = Convert.ToInt32(structure_value);
						if (AlnoTo.Direct.ToolManagement.PatternTable.getPattern_Right(ToolWidth.SelectedIndex) != iPattern) {
							isDiff = true;
							check = SingleEditTool.testToolRow_dataInt(SingleEditTool.eDataTypes.tPatternDir, iPattern);
							isOverlap = !CheckToolWidthChain(CartAndPotNum.CartridgeId, CartAndPotNum.PotId, Convert.ToSByte(PatternLeft.Text), (sbyte)iPattern);
						}
						break;
					}

					bCheck = true;
					// Only editable NumericTextBoxes are recoloured; a ComboBox sender (from
					// KeyDown) keeps isReadOnly true.
					bool isReadOnly = true;
					if (sender is TelmeDor.NumericTextBox)
					{
						isReadOnly = ((TelmeDor.NumericTextBox)sender).ReadOnly;
					}
					if (!isReadOnly)
					{
						// Example: the table holds left 1, the user enters 2, the test returns 0
						// and the chain passes, so the box turns SpringGreen; a failing test or
						// chain turns it Tomato.
						if ((check != 0) | isOverlap)
						{
							((Control)sender).BackColor = Color.Tomato;
						}
						else if (isDiff)
						{
							((Control)sender).BackColor = Color.SpringGreen;
						}
						else
						{
							((Control)sender).BackColor = Color.White;
						}
					}
				}
				catch
				{
					((Control)sender).BackColor = Color.Tomato;
				}
				return bCheck;
			}
			#endregion
			#endregion
			#endregion

			/// <summary>
			/// データチェック
			/// </summary>
			public override string CheckData()
			{
				// Nothing is checked here; SendData does its own checks before writing.
				return "";
			}
			/// <summary>
			///バスへの情報送信
			/// </summary>
			public override string SendData()
			{
				//例外ｴﾗｰ発生
				try
				{

					int check;

					{
						// Each side is checked alone against the chain with the other side as 0. A
						// failure returns a message naming that side, and nothing is written.
						sbyte pattern_left = Convert.ToSByte(PatternLeft.Text);
						sbyte pattern_right = Convert.ToSByte(PatternRight.Text);

						if (!CheckToolWidthChain(CartAndPotNum.CartridgeId, CartAndPotNum.PotId, pattern_left, 0))
						{
							return VelriMex_Language.pattern_left_direction + " " + VelriMex_Language.value_out_of_range + ".";
						}
						else if (!CheckToolWidthChain(CartAndPotNum.CartridgeId, CartAndPotNum.PotId, 0, pattern_right))
						{
							return VelriMex_Language.pattern_right_direction + " " + VelriMex_Language.value_out_of_range + ".";
						}
					}

					//欠損番号
					check = ToolTable.setToolRow_Width(CartAndPotNum.ToolRow, ToolWidth.SelectedIndex, true);
					// A non-zero result from the number write returns the out-of-range message
					// before any pattern is written.
					if (check != 0)
					{
						return VelriMex_Language.cartridge_oversizetool_figure_no + " " + VelriMex_Language.value_out_of_range + ".";
					}

					// For number 0, no pattern values are written.
					if (ToolWidth.SelectedIndex != 0)
					{
						//工具パターン左方向値
						check = AlnoTo.Direct.ToolManagement.PatternTable.setPattern_Left(ToolWidth.SelectedIndex, Convert.ToByte(PatternLeft.Text), true);
						// Convert.ToByte throws on a negative value that ToSByte accepted, which
						// lands in the catch. Writes happen in order: number, left, right. A later
						// failure leaves earlier writes stored.
						if (check != 0)
						{
							return VelriMex_Language.pattern_left_direction + " " + VelriMex_Language.value_out_of_range + ".";
						}

						//工具パターン右方向値
						check = AlnoTo.Direct.ToolManagement.PatternTable.setPattern_Right(ToolWidth.SelectedIndex, Convert.ToByte(PatternRight.Text), true);
						if (check != 0)
						{
							return VelriMex_Language.pattern_right_direction + " " + VelriMex_Language.value_out_of_range + ".";
						}
					}


					// Reloading from the table shows the stored values and recomputes all colours
					// and locks.
					this.GetData(CartAndPotNum.ToolRow);

					if (check != 0)
					{	// 入力値に問題があるとき
						this.GetData(CartAndPotNum.ToolRow);
						return "nomsg";
					}
					else
					{
						return "";
					}
				}
				catch
				{
					// On any exception the panel is reloaded, discarding the edits, and the
					// send-error text is returned.
					this.GetData(CartAndPotNum.ToolRow);
					//データが送信中にエラー
					return VelriMex_Language.data_sendingerror;
				}
			}
			#endregion

			protected override void OnKeyDown(KeyEventArgs e)
			{
				base.OnKeyDown(e);
			}

			#region イベントプロシージャ
			/// <summary>
			/// ダミー
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void btn1_Click(object sender, EventArgs e)
			{
			}
			#endregion

			/// <summary> 
			/// 使用されているリソースをすべてクリーンアップします。
			/// </summary>
			protected override void Dispose(bool disposing)
			{
				if (disposing)
				{
					if (components != null)
					{
						components.Dispose();
					}
				}
				base.Dispose(disposing);
			}

			#region Windows フォーム デザイナで生成されたコード 
			/// <summary> 
			/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
			/// コード エディタで変更しないでください。
			/// </summary>
			private void InitializeComponent()
			{
				components = new System.ComponentModel.Container();
				panel_toolwidth = new TelmeDor.VELRETORPanel(components);
				PatternRight = new TelmeDor.NumericTextBox();
				lPatternRight = new Label();
				PatternLeft = new TelmeDor.NumericTextBox();
				lPatternLeft = new Label();
				lToolWidth = new Label();
				ToolWidth = new System.Windows.Forms.ComboBox();
				panel_toolwidth.SuspendLayout();
				SuspendLayout();
				//
				// panel_toolwidth
				//
				panel_toolwidth.BorderColor = SystemColors.GrayText;
				panel_toolwidth.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.None;
				panel_toolwidth.Controls.Add(PatternRight);
				panel_toolwidth.Controls.Add(lPatternRight);
				panel_toolwidth.Controls.Add(PatternLeft);
				panel_toolwidth.Controls.Add(lPatternLeft);
				panel_toolwidth.Controls.Add(lToolWidth);
				panel_toolwidth.Controls.Add(ToolWidth);
				panel_toolwidth.Dock = DockStyle.Fill;
				panel_toolwidth.Location = new Point(0, 0);
				panel_toolwidth.Name = "panel_toolwidth";
				panel_toolwidth.Size = new Size(248, 70);
				panel_toolwidth.TabIndex = 1;
				//
				// PatternRight
				//
				PatternRight.AllEnabled = false;
				PatternRight.HideSelection = false;
				PatternRight.Location = new Point(210, 37);
				PatternRight.MaxLength = 1;
				PatternRight.Name = "PatternRight";
				PatternRight.Size = new Size(33, 20);
				PatternRight.TabIndex = 8;
				PatternRight.VisibleDecimal = true;
				PatternRight.VisibleHashMark = false;
				PatternRight.VisibleIncrement = false;
				PatternRight.VisibleNegative = true;
				PatternRight.WordWrap = false;
				PatternRight.KeyDown += Data_KeyDown;
				PatternRight.Validating += Data_Validating;
				//
				// lPatternRight
				//
				lPatternRight.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
				lPatternRight.Location = new System.Drawing.Point(127, 40);
				lPatternRight.Name = "lPatternRight";
				lPatternRight.Size = new System.Drawing.Size(80, 22);
				lPatternRight.TabIndex = 9;
				lPatternRight.TextAlign = System.Drawing.ContentAlignment.TopRight;
				lPatternRight.Text = "Right";
				//
				// PatternLeft
				//
				PatternLeft.AllEnabled = false;
				PatternLeft.HideSelection = false;
				PatternLeft.Location = new Point(88, 37);
				PatternLeft.MaxLength = 1;
				PatternLeft.Name = "PatternLeft";
				PatternLeft.Size = new Size(33, 20);
				PatternLeft.TabIndex = 7;
				PatternLeft.VisibleDecimal = true;
				PatternLeft.VisibleHashMark = false;
				PatternLeft.VisibleIncrement = false;
				PatternLeft.VisibleNegative = true;
				PatternLeft.WordWrap = false;
				PatternLeft.KeyDown += Data_KeyDown;
				PatternLeft.Validating += Data_Validating;
				//
				// lPatternLeft
				//
				lPatternLeft.Font = new Font("Tahoma", 10F, FontStyle.Bold);
				lPatternLeft.Location = new Point(3, 40);
				lPatternLeft.Name = "lPatternLeft";
				lPatternLeft.Size = new Size(80, 22);
				lPatternLeft.TabIndex = 10;
				lPatternLeft.TextAlign = ContentAlignment.TopRight;
				lPatternLeft.Text = "Left";
				//
				// lToolWidth
				//
				lToolWidth.Font = new Font("Tahoma", 10F, FontStyle.Bold);
				lToolWidth.Location = new Point(6, 9);
				lToolWidth.Name = "lToolWidth";
				lToolWidth.Size = new Size(135, 22);
				lToolWidth.TabIndex = 11;
				lToolWidth.Text = "ToolWidth";
				//
				// ToolWidth
				//
				ToolWidth.Font = new Font("Tahoma", 10F, FontStyle.Bold);
				ToolWidth.Location = new System.Drawing.Point(143, 6);
				ToolWidth.Name = "ToolWidth";
				ToolWidth.Size = new System.Drawing.Size(100, 25);
				ToolWidth.TabIndex = 6;
				ToolWidth.DrawMode = DrawMode.OwnerDrawVariable;
				this.ToolWidth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
				this.ToolWidth.SelectedIndexChanged += new System.EventHandler(this.ToolWidth_SelectedIndexChanged);
				this.ToolWidth.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ToolWidth_DrawItem);
				//
				// EditPanelFigure
				//
				AutoScaleDimensions = new SizeF(96F, 96F);
				AutoScaleMode = AutoScaleMode.Dpi;
				velretorPanel1.Controls.Add(panel_toolwidth);
				Name = "EditPanelFigure";
				Size = new Size(248, 70);
				panel_toolwidth.ResumeLayout(false);
				panel_toolwidth.PerformLayout();
				ResumeLayout(false);

			}
			#endregion

			/// <summary>
			///編集データ種別
			/// </summary>
			public enum eDataTypes
			{
				/// <summary>
				/// Values run from 1 to 15 in field order; the calls in this panel pass
				/// SingleEditTool.eDataTypes, not this nested type.
				/// </summary>
				tId							= 1			//工具番号
				,tInfo						= 2			//属性
				,tWidth						= 3			//欠損番号
				,tLifeState					= 4			//寿命状態
				,tLifeCount					= 5			//寿命値
				,tLifeMax					= 6			//寿命指標値
				,tLifeNotice				= 7			//寿命予告値
				,tH_index					= 8			//Ｈ
				,tD_index					= 9			//Ｄ
				,tG_index					= 10		//Ｇ
				,tW_index					= 11		//Ｗ
				,tSpindleSpeed				= 12		//主軸回転数
				,tFeedRate					= 13		//送り速度
				,tUserBit					= 14		//ユーザーデータ
				,tPatternDir				= 15		// パターン方向	
			}
		}
	}
}
