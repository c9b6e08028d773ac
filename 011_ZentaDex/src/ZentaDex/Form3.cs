/*
 * Drives a demo of the function-plotting control function1: one button sets up its axes, three
 * buttons build sample series (sine, cosine, negated sine) and hand them to the control, and the
 * rest resize the control or shift a named series up or down. The coordinate-system button sets
 * the width, height and abscissa range, so pressing it before adding series gives the plot its
 * intended layout. All three series handlers fill the same shared FunctionDatas and FData objects
 * before passing them on.
 */
using TelmeDor;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CalraDor;

namespace ZentaDex
{
    public partial class Form3 : VELRETORForm
    {
        /// <summary>
        /// Scratch sample created once in the constructor and refilled for every point in each
        /// series loop.
        /// </summary>
        FData fdata;
        /// <summary>
        /// Single series descriptor shared by the three series handlers; each handler gives it a
        /// fresh list and overwrites every field before calling AddFunctionList.
        /// </summary>
        FunctionDatas function;

        public Form3()
        {
            // Must run first, because it creates function1 and the buttons that the handlers below
            // use.
            InitializeComponent();
            SetMultiChannel = false;
            MultiChannel = false;
            AutoDrawCaption = false;
            function = new FunctionDatas();
            fdata = new FData();
        }
        /// <summary>
        /// Centres a 570-pixel-wide plot horizontally; for example, a form 650 wide gives x = (650
        /// - 570) / 2 = 40.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            function1.controlwidth = 480 + 90;
            function1.Location = new Point(((this.Width) - (480 + 90)) / 2, 10);                        

            // 15 * 14 + 30 = 240 pixels high.
            function1.controlheight = (15 * 14) + 30;
            function1.BorderStyle = BorderStyle.None;

            function1.minabcisszavalue = -120;
            function1.maxabcisszavalue = 120;


            // Abscissa marks every 30 units across the 240-unit span from -120 to 120.
            function1.abcisszamarkvalue = 30;

            function1.TitleText = "Függvényrajzoló control";
            function1.MarkDraw();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            function.dataslist = new List<FData>();

            // Takes 200 samples, a = -100 to 99, which all lie inside the -120..120 abscissa range
            // set by button1_Click.
            for (int a = -100; a < 100; a++)
            {
                fdata.abcisszadata = a;

                // The double literal 20.0 forces floating-point division; with 20 the integer
                // quotient would make a stepped curve. The argument runs from -5 to 4.95 radians.
                fdata.ordinatadata = Math.Sin(a / 20.0);

                function.dataslist.Add(fdata);
            }

            function.name = "Sinus";

            function.color = Color.DarkBlue;

            function.comment = "Sinus";

            // Ordinate range of -2..2 leaves headroom around the ±1 peaks.
            function.maxordinata = 2.0;

            function.minordinata = -2.0;

            function.ordinatamark = 0.5;

            function1.AddFunctionList(function);
        }

        private void button3_Click(object sender, EventArgs e)
        {
            function.dataslist = new List<FData>();

            for (int a = -100; a < 100; a++)
            {
                fdata.abcisszadata = a;

                fdata.ordinatadata = Math.Cos(a / 20.0);

                function.dataslist.Add(fdata);
            }

            function.name = "Cosinus";

            function.color = Display.ColorError;

            function.comment = "Cosinus";

            function.maxordinata = 2.0;

            function.minordinata = -2.0;

            function.ordinatamark = 0.8;

            function1.AddFunctionList(function);
        }

        private void button5_Click(object sender, EventArgs e)
        {
            // Steps from the control's current Width, not from the last controlwidth set, so each
            // click moves 10 pixels from the actual size.
            function1.controlwidth = function1.Width-10;
        }

        private void button6_Click(object sender, EventArgs e)
        {
            function1.controlwidth = function1.Width+10;
        }

        private void button7_Click(object sender, EventArgs e)
        {
            function1.controlheight = function1.Height - 10;
        }

        private void button8_Click(object sender, EventArgs e)
        {
            function1.controlheight = function1.Height + 10;
        }

        private void button4_Click(object sender, EventArgs e)
        {
            function.dataslist = new List<FData>();

            for (int a = -100; a < 100; a++)
            {
                fdata.abcisszadata = a;

                fdata.ordinatadata = -1 * Math.Sin(a / 20.0);

                function.dataslist.Add(fdata);
            }

            function.name = "MSinus";

            function.color = Color.Green;

            function.comment = "MSinus";

            function.maxordinata = 2.0;

            function.minordinata = -2.0;

            function.ordinatamark = 0.5;

            function1.AddFunctionList(function);
        }

        /// <summary>
        /// The name strings must match the function.name values set in the series handlers, or the
        /// shift targets no series.
        /// </summary>
        private void Offset1Minus_Click(object sender, EventArgs e)
        {
            function1.SetOrdinataShift("Sinus", -0.1);
        }

        private void Offset1Plus_Click(object sender, EventArgs e)
        {
            function1.SetOrdinataShift("Sinus", 0.1);
        }

        private void Offset2Minus_Click(object sender, EventArgs e)
        {
            function1.SetOrdinataShift("Cosinus", -0.1);
        }

        private void Offset2Plus_Click(object sender, EventArgs e)
        {
            function1.SetOrdinataShift("Cosinus", 0.1);
        }

        private void Offset3Minus_Click(object sender, EventArgs e)
        {
            function1.SetOrdinataShift("MSinus", -0.1);
        }

        private void Offset3Plus_Click(object sender, EventArgs e)
        {
            function1.SetOrdinataShift("MSinus", 0.1);
        }
    }
}
