/*
 * Base user control for the single-tool edit panels. It wraps one bordered panel that fills the
 * control, exposes that panel's border style and colour, and holds the cartridge/pot reference
 * that derived panels share. It also defines the load, check, send and set hooks. GetData(int)
 * reads the row from the tool table and passes it to GetData(row data, row). The base versions of
 * that overload and of CheckData, SendData and SetData throw NotImplementedException, so a derived
 * panel that does not override one fails at its first call.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlnoTo.Direct.ToolManagement;

namespace VelriMex
{
	namespace SingleEditPanels
	{
		/// <summary>
		/// 工具データ編集パネルの基底クラス
		/// </summary>
		public class EditPanelBase : UserControl
		{
			#region コンポーネント デザイナで生成されたコード 

			/// <summary>
			/// Protected so derived panels can add their own controls inside it; EditPanelFigure
			/// adds its whole layout here.
			/// </summary>
			protected TelmeDor.VELRETORPanel velretorPanel1;

			/// <summary> 
			/// 必要なデザイナ変数です。
			/// </summary>
			private System.ComponentModel.IContainer components = null;

			#endregion コンポーネント デザイナで生成されたコード 

			// プロパティ値のメンバデータ
			private EditPanelToolPot _CartAndPotNum;

			public EditPanelBase()
			{
				//
				// windows フォーム デザイナ サポートに必要です。
				//
				InitializeComponent();
			}

			/// <summary>
			/// プロパティ：枠線スタイル
			/// </summary>
			public TelmeDor.VELRETORPanel.tBorderStyle BorderStyle
			{
				// Forwards to the inner panel, which InitializeComponent creates in the
				// constructor, so this works on any constructed instance.
				get { return velretorPanel1.BorderStyle; }
				set { velretorPanel1.BorderStyle = value; }
			}

			/// <summary>
			/// プロパティ：枠線色
			/// </summary>
			public Color BorderColor
			{
				get { return velretorPanel1.BorderColor; }
				set { velretorPanel1.BorderColor = value; }
			}

			/// <summary>
			/// プロパティ：カートリッジ・ポット番号
			/// </summary>
			public virtual EditPanelToolPot CartAndPotNum
			{
				get { return _CartAndPotNum; }
				set {
					// Stores the reference only and triggers no reload. Derived panels read
					// CartridgeId, PotId and ToolRow from it during GetData and SendData, so it
					// must be set before those run.
					_CartAndPotNum = value;
				}
			}

			/// <summary>
			/// ﾌｫｰﾑｽﾀｲﾙの適用
			/// </summary>
			public virtual void SetMyFormStyle()
			{
				this.SuspendLayout();
				// The inner panel fills the control, so its colour is what shows; this copies the
				// control's BackColor onto it.
				velretorPanel1.BackColor = this.BackColor;
				this.ResumeLayout();
			}


			/// <summary>
			///		工具データ読み込み
			/// </summary>
			/// <remarks>
			///		工具テーブルから指定の行のパラメータを取得し、編集画面に表示する
			/// </remarks>
			public virtual void GetData(int iToolRow)
			{
				ToolTable.sRowTransfer oneToolData = new ToolTable.sRowTransfer();

				// Fills oneToolData in place through the ref parameter before it is handed on.
				ToolTable.getToolRow_AllData(iToolRow, ref oneToolData);


				// Virtual dispatch sends this to the derived panel's override.
				this.GetData(oneToolData, iToolRow);
			}

			/// <summary>
			///工具データ読み込み
			/// </summary>
			/// <remarks>
			///取得済みの工具データを編集画面に表示する。派生クラスで定義する。
			/// </remarks>
			public virtual void GetData(ToolTable.sRowTransfer oneToolData, int iToolRow)
			{
				// The message names the concrete type, which shows which panel is missing the
				// override.
				throw new NotImplementedException(this.GetType().ToString() + "は、" + "\"GetData\"の派生クラスが定義されていません。");
			}

			/// <summary>
			/// データチェック
			/// </summary>
			/// <remarks>
			/// 表示中の数値情報をチェックする。派生クラスで定義する。
			/// </remarks>
			public virtual string CheckData()
			{
				throw new NotImplementedException(this.GetType().ToString());
			}

			/// <summary>
			///バスへの情報送信
			/// </summary>
			/// <remarks>
			///表示中の情報を送信する。派生クラスで定義する。
			/// </remarks>
			/// <returns>
			///"":正常終了、"nomsg":エラー、文字列ある場合は警告文字列
			/// </returns>
			public virtual string SendData()
			{
				throw new NotImplementedException(this.GetType().ToString());
			}

			#region プロパティ
			public virtual string EditColumnName {
				get {
					// Empty unless a derived panel supplies a column caption.
					return "";
				}
			}
			#endregion
			#region プロパティ

			/// <summary>
			///	編集画面用のパラメータをセットする。
			///</summary>
			public virtual int SetData(SingleEditTool.eDataTypes iElement, Object iData)
			{
				throw new NotImplementedException(this.GetType().ToString());
			}

			#endregion

			/// <summary> 
			/// 使用されているリソースをすべてクリーンアップします。
			/// </summary>
			protected override void Dispose(bool disposing)
			{
				// The designer container is disposed only on explicit disposal, not from a
				// finalizer.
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
				velretorPanel1 = new TelmeDor.VELRETORPanel(components);
				SuspendLayout();
				//
				// velretorPanel1
				//
				velretorPanel1.BorderColor = SystemColors.ActiveCaptionText;
				velretorPanel1.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle;
				velretorPanel1.Dock = DockStyle.Fill;
				velretorPanel1.Location = new Point(0, 0);
				velretorPanel1.Name = "velretorPanel1";
				velretorPanel1.Size = new Size(194, 83);
				velretorPanel1.TabIndex = 6;
				//
				// EditPanelBase
				//
				AutoScaleDimensions = new SizeF(6F, 13F);
				AutoScaleMode = AutoScaleMode.Font;
				Controls.Add(velretorPanel1);
				Name = "EditPanelBase";
				Size = new Size(194, 83);
				ResumeLayout(false);
			}
			#endregion
		}
	}
}
