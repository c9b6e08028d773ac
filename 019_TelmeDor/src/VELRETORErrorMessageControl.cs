/*
 * Shows error messages in a drop-down-only combo box, each item tagged with an integer id held at
 * the same position in a parallel list. Add looks up the message text in a resource manager and
 * passes it to AddItem, which replaces an entry with the same id in place or appends a new one.
 * Remove, ClearMessageAll and the Next/Previous cycling keep both lists in step. Resizing and font
 * changes stretch the combo box to the control's width and centre it vertically.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using AlnoTo;

namespace TelmeDor
{
	public class VELRETORErrorMessageControl : System.Windows.Forms.UserControl
	{
		private int oldWidth;
		private int oldHeight;
		private System.Windows.Forms.ComboBox comboBoxMessage;
		/// <summary> 必要なデザイナ変数です。 </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Ids in the same order as comboBoxMessage.Items; every add or remove changes both, so an
		/// index found here also addresses the matching combo item.
		/// </summary>
		private ArrayList idList;
        protected System.Resources.ResourceManager resourceManager;

		public VELRETORErrorMessageControl()
		{
			InitializeComponent();

			comboBoxMessage.DropDownStyle=ComboBoxStyle.DropDownList;
			idList=new ArrayList();
            resourceManager = ResourceTest.ResourceManager;   

			// Re-raises the inner combo box's key presses as this control's own KeyDown, so a
			// parent listening on the control sees them.
			comboBoxMessage.KeyDown+=new KeyEventHandler(comboBoxMessage_KeyDown);
        }

		private void comboBoxMessage_KeyDown(object sender, KeyEventArgs e)
		{
			this.OnKeyDown(e);
		}
		public System.Resources.ResourceManager MainResourceManager
		{
			set
			{
				// A null value is ignored, so this property never clears the current manager.
				if(value!=null){
					resourceManager=value;
				}
			}
			get
			{
				return resourceManager;
			}
		}
		public int Count
		{//エラーメッセージ数を返す
			get
			{
				return idList.Count;
			}
		}
		public string SelectedItem
		{
			get
			{
				if(comboBoxMessage.SelectedItem==null) return string.Empty;
				return comboBoxMessage.SelectedItem.ToString();
			}
		}
		public int SelectedItemID
		{
			get
			{
				int ret=comboBoxMessage.SelectedIndex;
				// Maps the selected position to its id through the parallel list; with nothing
				// selected the result stays -1.
				if(ret!=-1) ret=(int)idList[ret];

				return ret;
			}
		}
        //********************************************************************
        //*  表示するすべてのエラーメッセージを消去する。
        //********************************************************************
		public void ClearMessageAll() 
		{
			comboBoxMessage.Items.Clear();
			idList.Clear();
		}
        //********************************************************************
        //*  表示している次のエラーメッセージを表示する。
        //********************************************************************
		public void MessageNext()
		{
			if(comboBoxMessage.Items.Count>0){
                // Cycles forward and wraps: with 3 items, index 2 goes to 0, and no selection (-1)
                // goes to 0.
                if (comboBoxMessage.SelectedIndex < comboBoxMessage.Items.Count - 1)
                {
                    comboBoxMessage.SelectedIndex++;
                }
                else
                {
                    comboBoxMessage.SelectedIndex = 0;
                }
			}
		}
        //********************************************************************
        //*  表示している前のエラーメッセージを表示する。
        //********************************************************************
		public void MessagePrevious()
		{
			if(comboBoxMessage.Items.Count>0){
                // Cycles backward and wraps: index 0, or no selection (-1), jumps to the last
                // item.
                if (comboBoxMessage.SelectedIndex > 0)
                {
                    comboBoxMessage.SelectedIndex--;
                }
                else
                {
                    comboBoxMessage.SelectedIndex = comboBoxMessage.Items.Count - 1;
                }
			}
		}
		private void AddItem(int id,string strMessage,DateTime dateTime)
		{
			int index=idList.IndexOf(id);

			if(index!=-1){//すでに同じエラー番号が登録されていた時
                // For an id that is already listed, the new text goes in just after the old entry
                // and the old entry is then removed. The entry keeps its position, so idList needs
                // no change: an id at index 2 gets its new text at 3, and removing 2 moves it back
                // to 2. Both branches then select the first item, not the one just added.
                comboBoxMessage.Items.Insert(index + 1, id.ToString() + ":" + strMessage + " - " + dateTime.ToString());
				comboBoxMessage.Items.RemoveAt(index);
				comboBoxMessage.SelectedIndex=0;
			}else{
				idList.Add(id);
                comboBoxMessage.Items.Add(id.ToString()+":" + strMessage + " - " + dateTime.ToString());

				comboBoxMessage.SelectedIndex=0;
			}
		}
		public void Add(int id,DateTime dateTime)
		{
			string strMessage=null;

            if (resourceManager != null)
            {
                // The key is "C" plus the decimal id, so id 12 reads "C12"; if the key is missing,
                // nothing is added.
                strMessage = resourceManager.GetString("C" + id);
            }

			if(strMessage!=null){
				AddItem(id,strMessage,dateTime);
			}
		}
		public void Add(int id,DateTime dateTime,double dbValue)
		{
			string strMessage=null;
			string viewMessage=" ";
            if (resourceManager != null)
            {
                strMessage = resourceManager.GetString("C" + id);
            }
            if (strMessage != null)
            {
                try
                {
                    // The resource text is used as a composite format with dbValue as {0}. If
                    // formatting throws, the raw text is shown instead. If no text is found, a
                    // single space is still added under the id.
                    viewMessage = string.Format(strMessage, dbValue);
                }
                catch
                {
                    viewMessage = strMessage;
                }
            }
            AddItem(id, viewMessage, dateTime);
		}
		public void Remove(int id)
		{
			int index=idList.IndexOf(id);

			if(index!=-1){
				idList.RemoveAt(index);
				comboBoxMessage.Items.RemoveAt(index);
				// The first remaining item is selected; an emptied list leaves the selection to
				// the combo box.
				if(idList.Count!=0){
					comboBoxMessage.SelectedIndex=0;
				}
			}
		}
		/// <summary>
		/// Font
		/// </summary>
		public override System.Drawing.Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				// When the CE flag is set, the font is applied only if its name, size or style
				// differs; when it is not set, every assignment is applied.
				if(!AlnoTo.Direct.Config.GetPlatformCE || base.Font.Name !=value.Name ||
					base.Font.Size!=value.Size || base.Font.Style!=value.Style){
					base.Font=value;

					comboBoxMessage.Font=value;

					// The control grows to the box's height but is never shrunk here.
					if(this.Height < comboBoxMessage.Height){
						this.Height=comboBoxMessage.Height;
					}
					ComboBoxLocation();
				}
			}
		}
		private void ComboBoxLocation()
		{
			// Integer centring: a control height of 30 and a box height of 23 give y = 3, and a
			// taller box sits at 0.
			int iy=this.Height-comboBoxMessage.Height;

			if(iy<0) iy=0;
			iy/=2;
			comboBoxMessage.Location=new Point(0,iy);
		}
		#region UserControlイベント
		/// <summary>
		/// OnResize:Resizeイベント ( 上記のイベント処理 )
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnResize(EventArgs e)
		{
            // Acts only on a real size change, so Resize is raised only then.
            if (this.oldWidth != this.Width || this.oldHeight != this.Height)
            {
                oldWidth = this.Width;
                oldHeight = this.Height;
                comboBoxMessage.Size = new Size(this.Width, this.Height);
                ComboBoxLocation();

                base.OnResize(e);
            }
		}
		#endregion

		#region コンポーネント デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.comboBoxMessage = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// comboBoxMessage
			// 
			this.comboBoxMessage.Location = new System.Drawing.Point(0, 0);
			this.comboBoxMessage.Name = "comboBoxMessage";
			this.comboBoxMessage.Size = new System.Drawing.Size(150, 23);
			this.comboBoxMessage.TabIndex = 0;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.comboBoxMessage);
			this.Name = "VELRETORErrorMessageControl";
			this.Size = new System.Drawing.Size(150, 23);
			this.ResumeLayout(false);
		}
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing )
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion
	}
}
