namespace ZentaDex
{
    partial class Form3
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.function1 = new TelmeDor.Function();
            this.Koordinatarendszer = new System.Windows.Forms.Button();
            this.Sinus = new System.Windows.Forms.Button();
            this.Cosinus = new System.Windows.Forms.Button();
            this.MSinus = new System.Windows.Forms.Button();
            this.WidhtMinus = new System.Windows.Forms.Button();
            this.WidhtPlus = new System.Windows.Forms.Button();
            this.HeightMinus = new System.Windows.Forms.Button();
            this.HeightPlus = new System.Windows.Forms.Button();
            this.Ures1 = new System.Windows.Forms.Button();
            this.Ures2 = new System.Windows.Forms.Button();
            this.Offset3Plus = new System.Windows.Forms.Button();
            this.Offset3Minus = new System.Windows.Forms.Button();
            this.Offset2Plus = new System.Windows.Forms.Button();
            this.Offset2Minus = new System.Windows.Forms.Button();
            this.Offset1Plus = new System.Windows.Forms.Button();
            this.Offset1Minus = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // function1
            // 
            this.function1.ForeColor = System.Drawing.Color.Black;
            this.function1.Location = new System.Drawing.Point(46, 30);
            this.function1.Name = "function1";
            this.function1.Size = new System.Drawing.Size(200, 100);
            this.function1.TabIndex = 0;
            // 
            // Koordinatarendszer
            // 
            this.Koordinatarendszer.Location = new System.Drawing.Point(46, 292);
            this.Koordinatarendszer.Name = "Koordinatarendszer";
            this.Koordinatarendszer.Size = new System.Drawing.Size(132, 31);
            this.Koordinatarendszer.TabIndex = 1;
            this.Koordinatarendszer.Text = "Koordinátarendszer";
            this.Koordinatarendszer.Click += new System.EventHandler(this.button1_Click);
            // 
            // Sinus
            // 
            this.Sinus.Location = new System.Drawing.Point(184, 292);
            this.Sinus.Name = "Sinus";
            this.Sinus.Size = new System.Drawing.Size(132, 31);
            this.Sinus.TabIndex = 4;
            this.Sinus.Text = "Szinuszfüggvény";
            this.Sinus.Click += new System.EventHandler(this.button2_Click);
            // 
            // Cosinus
            // 
            this.Cosinus.Location = new System.Drawing.Point(46, 329);
            this.Cosinus.Name = "Cosinus";
            this.Cosinus.Size = new System.Drawing.Size(132, 31);
            this.Cosinus.TabIndex = 5;
            this.Cosinus.Text = "Coszinusfüggvény";
            this.Cosinus.Click += new System.EventHandler(this.button3_Click);
            // 
            // MSinus
            // 
            this.MSinus.Location = new System.Drawing.Point(184, 329);
            this.MSinus.Name = "MSinus";
            this.MSinus.Size = new System.Drawing.Size(132, 31);
            this.MSinus.TabIndex = 6;
            this.MSinus.Text = "Mínuszszinusz";
            this.MSinus.Click += new System.EventHandler(this.button4_Click);
            // 
            // WidhtMinus
            // 
            this.WidhtMinus.Location = new System.Drawing.Point(46, 366);
            this.WidhtMinus.Name = "WidhtMinus";
            this.WidhtMinus.Size = new System.Drawing.Size(132, 31);
            this.WidhtMinus.TabIndex = 7;
            this.WidhtMinus.Text = "WidhtMinus";
            this.WidhtMinus.Click += new System.EventHandler(this.button5_Click);
            // 
            // WidhtPlus
            // 
            this.WidhtPlus.Location = new System.Drawing.Point(184, 366);
            this.WidhtPlus.Name = "WidhtPlus";
            this.WidhtPlus.Size = new System.Drawing.Size(132, 31);
            this.WidhtPlus.TabIndex = 8;
            this.WidhtPlus.Text = "WidhtPlus";
            this.WidhtPlus.Click += new System.EventHandler(this.button6_Click);
            // 
            // HeightMinus
            // 
            this.HeightMinus.Location = new System.Drawing.Point(46, 403);
            this.HeightMinus.Name = "HeightMinus";
            this.HeightMinus.Size = new System.Drawing.Size(132, 31);
            this.HeightMinus.TabIndex = 10;
            this.HeightMinus.Text = "HeightMinus";
            this.HeightMinus.Click += new System.EventHandler(this.button7_Click);
            // 
            // HeightPlus
            // 
            this.HeightPlus.Location = new System.Drawing.Point(184, 403);
            this.HeightPlus.Name = "HeightPlus";
            this.HeightPlus.Size = new System.Drawing.Size(132, 31);
            this.HeightPlus.TabIndex = 9;
            this.HeightPlus.Text = "HeightPlus";
            this.HeightPlus.Click += new System.EventHandler(this.button8_Click);
            // 
            // Ures1
            // 
            this.Ures1.Location = new System.Drawing.Point(322, 403);
            this.Ures1.Name = "Ures1";
            this.Ures1.Size = new System.Drawing.Size(132, 31);
            this.Ures1.TabIndex = 18;
            this.Ures1.Text = "Üres1";
            // 
            // Ures2
            // 
            this.Ures2.Location = new System.Drawing.Point(460, 403);
            this.Ures2.Name = "Ures2";
            this.Ures2.Size = new System.Drawing.Size(132, 31);
            this.Ures2.TabIndex = 17;
            this.Ures2.Text = "Üres2";
            // 
            // Offset3Plus
            // 
            this.Offset3Plus.Location = new System.Drawing.Point(460, 366);
            this.Offset3Plus.Name = "Offset3Plus";
            this.Offset3Plus.Size = new System.Drawing.Size(132, 31);
            this.Offset3Plus.TabIndex = 16;
            this.Offset3Plus.Text = "Offset3Plus";
            this.Offset3Plus.Click += new System.EventHandler(this.Offset3Plus_Click);
            // 
            // Offset3Minus
            // 
            this.Offset3Minus.Location = new System.Drawing.Point(322, 366);
            this.Offset3Minus.Name = "Offset3Minus";
            this.Offset3Minus.Size = new System.Drawing.Size(132, 31);
            this.Offset3Minus.TabIndex = 15;
            this.Offset3Minus.Text = "Offset3Minus";
            this.Offset3Minus.Click += new System.EventHandler(this.Offset3Minus_Click);
            // 
            // Offset2Plus
            // 
            this.Offset2Plus.Location = new System.Drawing.Point(460, 329);
            this.Offset2Plus.Name = "Offset2Plus";
            this.Offset2Plus.Size = new System.Drawing.Size(132, 31);
            this.Offset2Plus.TabIndex = 14;
            this.Offset2Plus.Text = "Offset2Plus";
            this.Offset2Plus.Click += new System.EventHandler(this.Offset2Plus_Click);
            // 
            // Offset2Minus
            // 
            this.Offset2Minus.Location = new System.Drawing.Point(322, 329);
            this.Offset2Minus.Name = "Offset2Minus";
            this.Offset2Minus.Size = new System.Drawing.Size(132, 31);
            this.Offset2Minus.TabIndex = 13;
            this.Offset2Minus.Text = "Offset2Minus";
            this.Offset2Minus.Click += new System.EventHandler(this.Offset2Minus_Click);
            // 
            // Offset1Plus
            // 
            this.Offset1Plus.Location = new System.Drawing.Point(460, 292);
            this.Offset1Plus.Name = "Offset1Plus";
            this.Offset1Plus.Size = new System.Drawing.Size(132, 31);
            this.Offset1Plus.TabIndex = 12;
            this.Offset1Plus.Text = "Offset1Plus";
            this.Offset1Plus.Click += new System.EventHandler(this.Offset1Plus_Click);
            // 
            // Offset1Minus
            // 
            this.Offset1Minus.Location = new System.Drawing.Point(322, 292);
            this.Offset1Minus.Name = "Offset1Minus";
            this.Offset1Minus.Size = new System.Drawing.Size(132, 31);
            this.Offset1Minus.TabIndex = 11;
            this.Offset1Minus.Text = "Offset1Minus";
            this.Offset1Minus.Click += new System.EventHandler(this.Offset1Minus_Click);
            // 
            // Form3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Controls.Add(this.Ures1);
            this.Controls.Add(this.Ures2);
            this.Controls.Add(this.Offset3Plus);
            this.Controls.Add(this.Offset3Minus);
            this.Controls.Add(this.Offset2Plus);
            this.Controls.Add(this.Offset2Minus);
            this.Controls.Add(this.Offset1Plus);
            this.Controls.Add(this.Offset1Minus);
            this.Controls.Add(this.HeightMinus);
            this.Controls.Add(this.HeightPlus);
            this.Controls.Add(this.WidhtPlus);
            this.Controls.Add(this.WidhtMinus);
            this.Controls.Add(this.MSinus);
            this.Controls.Add(this.Cosinus);
            this.Controls.Add(this.Sinus);
            this.Controls.Add(this.function1);
            this.Controls.Add(this.Koordinatarendszer);
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button Koordinatarendszer;
        private TelmeDor.Function function1;
        private System.Windows.Forms.Button Sinus;
        private System.Windows.Forms.Button Cosinus;
        private System.Windows.Forms.Button MSinus;
        private System.Windows.Forms.Button WidhtMinus;
        private System.Windows.Forms.Button WidhtPlus;
        private System.Windows.Forms.Button HeightMinus;
        private System.Windows.Forms.Button HeightPlus;
        private System.Windows.Forms.Button Ures1;
        private System.Windows.Forms.Button Ures2;
        private System.Windows.Forms.Button Offset3Plus;
        private System.Windows.Forms.Button Offset3Minus;
        private System.Windows.Forms.Button Offset2Plus;
        private System.Windows.Forms.Button Offset2Minus;
        private System.Windows.Forms.Button Offset1Plus;
        private System.Windows.Forms.Button Offset1Minus;
    }
}
