/*
 * Wraps a modal font-selection form in a component that keeps the chosen font between calls. The
 * constructor used decides the owner: a form, a panel, or none. On every call, ShowDialog builds a
 * fresh VELRETORFontForm for that owner and copies its font into FontSelect on OK. It then asks
 * the owner to show its window again, unless the owner reports that it has been disposed.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace TelmeDor
{
	public class VELRETORFontDialog : System.ComponentModel.Component
	{
		#region フォント設定
		public Font FontSelect{
			get{ return selectFont;}
			set{ selectFont=value;}
		}
		#endregion

		#region メンバ-変数

		VELRETORFontForm fontForm;
		/// <summary>
		/// VELRETORFontForm の親フォーム
		/// </summary>
		VELRETORFormBase	parentForm;
		VELRETORFormPanelBase parentPanel;
		Font selectFont;
		private System.ComponentModel.IContainer components = null;
		#endregion
		#region 基本的な処理
		public VELRETORFontDialog()
		{
			// この呼び出しはデザイナで必要です。
			InitializeComponent();

		}
		public VELRETORFontDialog(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();

		}

		public VELRETORFontDialog(TelmeDor.VELRETORFormBase ParentForm)
		{
			// この呼び出しはデザイナで必要です。
			InitializeComponent();

			parentForm=ParentForm;
			parentPanel=null;
		}
		public VELRETORFontDialog(TelmeDor.VELRETORFormPanelBase ParentPanel)
		{
			// この呼び出しはデザイナで必要です。
			InitializeComponent();

			parentForm=null;
			parentPanel=ParentPanel;
		}
		/// <summary> 
		/// VELRETORFontDialog で使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			if(disposing)
			{
				parentForm=null;
				parentPanel=null;

				// The last form built by ShowDialog is kept until the next call or until disposal,
				// and it is released here.
				if (fontForm != null)
					fontForm.Dispose();
				fontForm = null;
			}
			base.Dispose( disposing );
		}
		#endregion
		/// <summary>
		/// ユーザ画面の表示。
		/// </summary>
		public DialogResult ShowDialog()
		{
			//ここでダイアログを作成します。
			if(fontForm!=null) fontForm.Dispose();

			DialogResult dlg=DialogResult.Cancel;

			// A form owner takes precedence; the else branch covers both a panel owner and no
			// owner at all.
			if(parentForm!=null){
				fontForm=new VELRETORFontForm(parentForm);

				dlg=fontForm.ShowDialog();
				if(dlg==DialogResult.OK){
					selectFont=fontForm.GetFont;
				}
				if(parentForm !=null && parentForm.DisposedForm==false)
					parentForm.ShowWindow();
			}else{
				fontForm=new VELRETORFontForm(parentPanel);

				// The stored font seeds the form only when neither owner was set, as with the
				// parameterless or container constructor.
				if(parentPanel==null) fontForm.SetFont=selectFont;
				dlg=fontForm.ShowDialog();
				if(dlg==DialogResult.OK){
					selectFont=fontForm.GetFont;
				}
				if(parentPanel !=null && parentPanel.DisposedForm==false)
					parentPanel.ShowWindow();
			}
			return dlg;
		}

		#region Component デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
