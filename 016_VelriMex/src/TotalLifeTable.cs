/*
 * Shows one row per used entry of the summed tool life table and keeps it current on a timer with
 * an interval of 500. The constructor builds seven columns, sizes the form to fit them and starts
 * the timer. Each tick first adds or removes rows at the end so the list length equals the table's
 * used-row count. It then refills only the visible rows through GetData, which finds each table
 * entry from the number stored in the row's text. Style changes reapply the list colors through
 * SetMyFormStyle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalraDor;
using AlnoTo;
using TelmeDor;


namespace VelriMex
{
	/// <summary>
	/// TotalLife の概要の説明です。
	/// </summary>
	public class TotalLifeTable : TouchForm
    {
		#region Windows フォーム デザイナで生成されたコード 

        private System.ComponentModel.IContainer components;
        private DataListView dataListLife;
        private VelretorMenuItem menuItem1;
        private VelretorMenuItem menuItem2;
        private VelretorMenuItem menuItem3;
        private VelretorMenuItem menuItem4;
        private VelretorMenuItem menuItem5;
        private VelretorMenuItem menuItem6;
        private VelretorMenuItem menuItem7;
        private VelretorMenuItem menuItem8;
        private VelretorMenuItem menuItem9;

        /// <summary>
        /// Designer で必要とされるコンストラクタです。
        /// </summary>
		public TotalLifeTable()
		{
            ChannelIndex = -1;
            InitializeComponent();
            captionBar.MoveBtnVisible = true;

            VelriMex_Language.Culture = TelmeDor.Language.Culture;

            Caption = VelriMex_Language.totallife_window_title;
            this.Text = Caption;
            SetMultiChannel = false;
            MultiChannel = false;
            AutoDrawCaption = false;
            CloseReally = true;
            ServiceWindow = true;

            // キャプションバー
            this.dataListLife.CaptionVisible = false;
            this.dataListLife.Bounds = new Rectangle( 0, 0, ClientSizeMain.Width, ClientSizeMain.Height);
			this.dataListLife.SelectFullRow = true;
			int wide;
			// Columns 0 to 6 line up with SubItems 0 to 6, which GetData fills, so the count here
			// and the inner loop in the tick must stay equal.
			for( int i = 0; i < 7; i++ )
			{
				this.dataListLife.Columns.Add( new DataListView.DataColumnItem() );
			}
			this.dataListLife.Columns[0].Text	= VelriMex_Language.tool_tooltype;
			this.dataListLife.Columns[0].TextAlign	= TextAlignH.Center;
			this.dataListLife.Columns[1].Text	= VelriMex_Language.totallife_piece;
			this.dataListLife.Columns[1].TextAlign	= TextAlignH.Center;
			this.dataListLife.Columns[2].Text	= VelriMex_Language.totallife_remain;
			this.dataListLife.Columns[2].TextAlign	= TextAlignH.Right;
			this.dataListLife.Columns[3].Text	= VelriMex_Language.totallife_total + VelriMex_Language.tool_lifecount;
			this.dataListLife.Columns[3].TextAlign	= TextAlignH.Right;
			this.dataListLife.Columns[4].Text	= VelriMex_Language.totallife_total + VelriMex_Language.tool_lifemax;
			this.dataListLife.Columns[4].TextAlign	= TextAlignH.Right;
			this.dataListLife.Columns[5].Text	= VelriMex_Language.totallife_total + VelriMex_Language.tool_lifenotice;
			this.dataListLife.Columns[5].TextAlign	= TextAlignH.Right;
			this.dataListLife.Columns[6].Text	= VelriMex_Language.tool_lifestatus;
			this.dataListLife.Columns[6].TextAlign	= TextAlignH.Right;

			// The form width is the fixed row header width, plus 20, plus the width of each
			// visible column. For example, a 40 header and seven 80-wide columns give 620, and the
			// form becomes 624.
			wide = this.dataListLife.RowHeadersFixWidth +
				20; // スクロールバー幅
			for( int i = 0; i < this.dataListLife.Columns.Count; i++ )
			{
				if( this.dataListLife.Columns[i].Visible )
					wide += this.dataListLife.Columns[i].Width;
			}
			this.Width = wide  + 4 ;

			// Row count and values are refreshed only from this handler, so the list stays empty
			// until the first tick.
			TimerTick += new VELRETORFormPanel.TimerEvent(this.TotalLifeTable_TimerTick);
			TimerInterval = 500;
			TimerEnabled = true;
			SetMyFormStyle();
		}

        /// <summary>
        /// サイズの変更に対応
        /// </summary>
        public override void DoResizeControls()
        {
            //サイズの変更に対応する
        }

        /// <summary>
        /// 元のサイズを記憶
        /// </summary>
        public override void StoreOriginalSizes()
        {
            //元のサイズを記憶
        }

		//----------------------------
		private void TotalLifeTable_TimerTick(object sender, System.EventArgs e)
		{
			// データ数合わせ
			int count = this.dataListLife.Items.Count;
			// d is the used-row count minus the rows shown. With 5 used and 8 shown, d is -3 and
			// rows 7, 6 and 5 are removed. With 5 used and 2 shown, d is 3 and rows numbered 3, 4
			// and 5 are added.
			int d = AlnoTo.Direct.ToolManagement.SumLifeTable.get_NumbUsedRow() - count;
			if( d != 0 )
			{
				if( d < 0 )
				{
					d = -1 * d;
					for( int i = 1; i <= d; i++ )
					{
						// Rows are removed from the end, count - i, so each index stays inside the
						// shrinking list.
						this.dataListLife.Items.Remove( this.dataListLife.Items[ count - i ] );
					}
				}
				else
					if( 0 < d )
				{
					for( int i = 1; i <= d; i++ )
					{
						this.dataListLife.Items.Add( new DataListViewItem() );
						// The row text holds its 1-based position, and GetData parses that text as
						// the table entry number.
						this.dataListLife.Items[ count + ( i - 1 ) ].Text = ( count + i ).ToString();
						// Seven empty subitems are added so that GetData can assign SubItems[0] to
						// SubItems[6] by index.
						for( int j = 0; j < 7; j++ )
						{
							this.dataListLife.Items[ count + ( i - 1 ) ].SubItems.Add( "" );
						}
					}
				}
			}


			// 値チェック
			count = this.dataListLife.Items.Count;
			// Only rows between VisibleItemsMin and VisibleItemsMax are reread. The count bound
			// keeps the loop inside the list if that range runs past its end.
			for( int i = this.dataListLife.VisibleItemsMin; i < this.dataListLife.VisibleItemsMax && i < count ; i++ ) 
			{
				GetData( i );
			}

			// Both invalidations are needed so the refreshed text is repainted.
			this.dataListLife.InvalidateColumn();
			this.dataListLife.InvalidateData();            
		}

		//-----------------
		public override void SetFormStyle()
		{
			
			// The base style is applied first, then the list colors are set again over it.
			base.SetFormStyle();
			SetMyFormStyle();
		}

		//---------------------
		private void SetMyFormStyle()
		{
			// Layout is suspended while all fourteen colors are set, and resumed after.
			this.SuspendLayout();
			this.dataListLife.SetColors(
				Display.ColorActiveCaptionText,		// header text
				Display.ColorActiveCaption,			// header back  
				Display.ColorInactiveBack,			// select back
				Display.ColorActiveText,			// min unit text
				Display.ColorActiveBack,			// min unit back
				Display.ColorAlternateBack,			// max unit back
				Display.ColorActiveForm,			// back
				Display.ColorActiveCaptionText,		// caption text
				Display.ColorActiveCaption,			// caption back
				Display.ColorActiveBorder,			// border
				Display.ColorHeaderBorder,			// header border
				Display.ColorHeaderText,			// header text
				Display.ColorHeaderBack,			// header back
				Display.ColorAltHeaderBack );		// header shadow
			this.ResumeLayout();
		}

		//--------------------------------
		private void GetData( int row )
		{
            // 番号得る
            int n = Convert.ToInt32(this.dataListLife.Items[row].Text);

            long i = -1;
            long LifeMax = -1;
            long LifeNotice = -1;

			this.dataListLife.Items[row].SubItems[0].Text = AlnoTo.Direct.ToolManagement.SumLifeTable.get_ToolTypeNumb( n ).ToString();//toolindex
			this.dataListLife.Items[row].SubItems[1].Text = AlnoTo.Direct.ToolManagement.SumLifeTable.get_NumbOfTools(n).ToString();//toolnumb

			// 残り長さ
			AlnoTo.Direct.ToolManagement.SumLifeTable.get_LifeCount( n, ref i );
			AlnoTo.Direct.ToolManagement.SumLifeTable.get_LifeMax( n, ref LifeMax );
			AlnoTo.Direct.ToolManagement.SumLifeTable.get_LifeNotice( n, ref LifeNotice );
			// The remaining value is the maximum minus the count. For example, a maximum of 1000
			// and a count of 250 show 750.
			this.dataListLife.Items[row].SubItems[2].Text = ( LifeMax - i ).ToString();
			// トータル情報
			// 回数
			this.dataListLife.Items[row].SubItems[3].Text = i.ToString();
			this.dataListLife.Items[row].SubItems[4].Text = LifeMax.ToString();
			this.dataListLife.Items[row].SubItems[5].Text = LifeNotice.ToString();
			this.dataListLife.Items[row].SubItems[6].Text = AlnoTo.Direct.ToolManagement.SumLifeTable.get_LifeState( n ).ToString();
		}
		#endregion

		/// <summary>
		/// When disposing is true, the designer component container is released before the base
		/// class disposes the form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナのコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.dataListLife = new TelmeDor.DataListView();
			this.menuItem1 = new TelmeDor.VelretorMenuItem();
			this.menuItem2 = new TelmeDor.VelretorMenuItem();
			this.menuItem3 = new TelmeDor.VelretorMenuItem();
			this.menuItem4 = new TelmeDor.VelretorMenuItem();
			this.menuItem5 = new TelmeDor.VelretorMenuItem();
			this.menuItem6 = new TelmeDor.VelretorMenuItem();
			this.menuItem7 = new TelmeDor.VelretorMenuItem();
			this.menuItem8 = new TelmeDor.VelretorMenuItem();
			this.menuItem9 = new TelmeDor.VelretorMenuItem();
			this.ClientPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// captionBar
			// 
			this.captionBar.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
			this.captionBar.Size = new System.Drawing.Size(594, 32);
			this.captionBar.Text = "TotalLifeTable";
			// 
			// ClientPanel
			// 
			this.ClientPanel.Controls.Add(this.dataListLife);
			this.ClientPanel.Size = new System.Drawing.Size(594, 239);
			// 
			// mainMenuNCT
			// 
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem1);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem2);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem3);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem4);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem5);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem6);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem7);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem8);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem9);
			// 
			// dataListLife
			// 
			this.dataListLife.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataListLife.Location = new System.Drawing.Point(0, 0);
			this.dataListLife.Name = "dataListLife";
			this.dataListLife.Size = new System.Drawing.Size(594, 239);
			this.dataListLife.TabIndex = 0;
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "";
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "";
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "";
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "";
			// 
			// menuItem5
			// 
			this.menuItem5.Text = "";
			// 
			// menuItem6
			// 
			this.menuItem6.Text = "";
			// 
			// menuItem7
			// 
			this.menuItem7.Text = "";
			// 
			// menuItem8
			// 
			this.menuItem8.Text = "";
			// 
			// menuItem9
			// 
			this.menuItem9.Text = "";
			// 
			// TotalLifeTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(598, 275);
			this.ClientSizeMain = new System.Drawing.Size(594, 239);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "TotalLifeTable";
			this.Text = "TotalLifeTable";
			this.ClientPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
