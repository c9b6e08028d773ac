/*
 * Shows one axis's compensation error as a value per scale length, where the length is the number
 * typed into the text box. Every property setter and every text change goes through RefreshValue,
 * which reparses the box, rebuilds the labels and raises ScaleChanged with the current divider.
 */
using System;
using System.Windows.Forms;


namespace CalvoLio
{
	public class CompenAxValCtrl : UserControl
	{
		private int fNumbOfDigits = 4;
		private double fAngleErrorValue = 1.0;
		private bool fIsInch;
		private int fScaleDivider = 1000;
		private string fAxisName = "X";

		public CompenAxValCtrl()
		{
			InitializeComponent();
		}


		public delegate void tScaleChanged(int iScaleVal);

		private event tScaleChanged fScaleChanged;

		public event tScaleChanged ScaleChanged
		{
			add { fScaleChanged += value; }
			remove { fScaleChanged -= value; }
		}


		public bool IsInch
		{
			get
			{
				return fIsInch;
			}
			set
			{
				fIsInch = value;
				RefreshValue();
			}
		}
		public int NumbOfDigits
		{
			get
			{
				return fNumbOfDigits;
			}
			set
			{
				// Only 2 to 6 decimal places are accepted; any other value is ignored and nothing
				// is refreshed.
				if ((value > 1) && (value <= 6))
				{
					fNumbOfDigits = value;
					RefreshValue();
				}
			}
		}

		private string DimensionStr
		{
			get
			{
				if (IsInch)
					return "Inch";
				else
					return "mm";
			}
		}


		public double AngleErrorValue
		{
			get
			{
				return fAngleErrorValue;
			}
			set
			{
				fAngleErrorValue = value;
				RefreshValue();
			}
		}
		public bool EditEnabled
		{
			get
			{
				return ((textBox1 == null) || (! textBox1.ReadOnly));
			}
			set
			{
				if (textBox1 != null)
					textBox1.ReadOnly = !value;
			}
		}
		public int ScaleDivider
		{
			get
			{
				return fScaleDivider;
			}
			set
			{
				// Values outside 1..9999, or equal to the current one, are ignored. The equality
				// check ends the loop in which writing the box fires TextChanged, which calls
				// RefreshValue and then this setter again.
				if ((value > 0) && ( value < 10000 && fScaleDivider != value))
				{
					fScaleDivider = value;
					textBox1.Text = (fScaleDivider).ToString();
					RefreshValue();
				}
			}
		}


		private void RefreshValue()
		{
			try
			{
				labelRotAx1.Text = AxisName + " dir.:";
				if ((textBox1 != null) && EditEnabled)
					ScaleDivider = Convert.ToInt32(textBox1.Text);
				if (ScaleDivider > 0)
				{
					// The error is stored per 1000 units and is rescaled to the divider. For
					// example, 1.0 with divider 500 gives 1.0 / 2 = "0.5000" at four digits, and
					// commas become dots whatever the culture.
					labelAngleErr.Text = (fAngleErrorValue / (1000.0 / ScaleDivider)).ToString("F" + NumbOfDigits).Replace(',', '.') + 
						" " + DimensionStr + "/";
					label2.Text = DimensionStr;
					// Because the setter above can trigger a nested refresh, one edit can raise
					// ScaleChanged more than once.
					if (fScaleChanged != null)
						fScaleChanged(ScaleDivider);
				}
			}
			catch(Exception)
			{
			}
		}

		private void textBox1_TextChanged(object sender, EventArgs e)
		{
			RefreshValue();
		}


		public string AxisName
		{
			get { return fAxisName; }
			set
			{
				fAxisName = value;
				RefreshValue();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label labelAngleErr;
		private System.Windows.Forms.Label labelRotAx1;

		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode f端r die Designerunterst端tzung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor ge輦dert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.label2 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.labelAngleErr = new System.Windows.Forms.Label();
			this.labelRotAx1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Courier New", 10F);
			this.label2.Location = new System.Drawing.Point(231, 0);
			this.label2.Margin = new System.Windows.Forms.Padding(0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(42, 23);
			this.label2.TabIndex = 9;
			this.label2.Text = "Inch";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox1
			// 
			this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBox1.Font = new System.Drawing.Font("Courier New", 10F);
			this.textBox1.Location = new System.Drawing.Point(186, 1);
			this.textBox1.Margin = new System.Windows.Forms.Padding(0);
			this.textBox1.MaxLength = 4;
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(40, 23);
			this.textBox1.TabIndex = 8;
			this.textBox1.Text = "1000";
			this.textBox1.WordWrap = false;
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			// 
			// labelAngleErr
			// 
			this.labelAngleErr.Font = new System.Drawing.Font("Courier New", 10F);
			this.labelAngleErr.Location = new System.Drawing.Point(61, 0);
			this.labelAngleErr.Margin = new System.Windows.Forms.Padding(0);
			this.labelAngleErr.Name = "labelAngleErr";
			this.labelAngleErr.Size = new System.Drawing.Size(124, 23);
			this.labelAngleErr.TabIndex = 7;
			this.labelAngleErr.Text = "0.999999 Inch/";
			this.labelAngleErr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelRotAx1
			// 
			this.labelRotAx1.Font = new System.Drawing.Font("Courier New", 10F);
			this.labelRotAx1.Location = new System.Drawing.Point(0, 0);
			this.labelRotAx1.Margin = new System.Windows.Forms.Padding(0);
			this.labelRotAx1.Name = "labelRotAx1";
			this.labelRotAx1.Size = new System.Drawing.Size(70, 23);
			this.labelRotAx1.TabIndex = 6;
			this.labelRotAx1.Text = "X dir.:";
			this.labelRotAx1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CompenAxValCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.labelAngleErr);
			this.Controls.Add(this.labelRotAx1);
			this.Name = "CompenAxValCtrl";
			this.Size = new System.Drawing.Size(276, 26);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
