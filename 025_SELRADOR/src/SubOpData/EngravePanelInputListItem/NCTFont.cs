/*
 * Turns a string into engraving G-code using a built-in stroke font made of straight G1 lines and
 * radius-programmed G2/G3 arcs. GetThisTextGCode walks the text and asks GetThisCharGCode for one
 * block per character, placing characters 1.3 glyph widths apart. It joins the blocks and runs the
 * reader's CommaToDot over the whole result. Each supported glyph is sized from the character
 * height and drawn around its own center: a rapid to its first point, a plunge of the working axis
 * to minus depthOfCut, the strokes, and a rapid back to backDistance. The axis letters, the
 * diameter flag and the sign flag are fixed at construction and shared by every call, while
 * AddG52Line formats a single G52 line through the same reader.
 */
using SELRADOR.MachinePostProc;
using System.Windows.Forms;

namespace SELRADOR.SubOpData.EngravePanelInputListItem
{
    /// <summary>
    /// Holds fixed axis and sign settings and builds text from them; there is no per-call state
    /// besides the values passed in.
    /// </summary>
    public class NCTFont
    {
        /// <summary>
        /// Single reader instance shared by all methods; it supplies the comment line written
        /// before each glyph, and the CommaToDot pass applied to finished text and to G52 values.
        /// </summary>
        NCCodeRader reader = new NCCodeRader();

        /// <summary>
        /// When true, every second-axis coordinate is emitted with its sign flipped through g71mod;
        /// arc radii and the choice of G2 or G3 are not changed by it.
        /// </summary>
        bool G7_1;
        /// <summary>
        /// When true, every first-axis value (glyph center plus offset) is doubled through
        /// firstDiamInt; second-axis values, working-axis values and arc radii are left as they
        /// are.
        /// </summary>
        bool FirstAxDiam;


        /// <summary>
        /// Axis address letters are pasted directly in front of each number, so FirstAxis "X" and
        /// the value 3 give "X3"; no separator or check is added.
        /// </summary>
        private string FirstAxis { get; set; }
        private string SecondAxis { get; set; }
        /// <summary>
        /// WorkingAxis is the axis that plunges to minus depthOfCut and retracts to backDistance;
        /// the other two axes carry the glyph outline.
        /// </summary>
        private string WorkingAxis { get; set; }

        /// <summary>
        /// Only this constructor sets the flags and axis names, so they stay the same for the life
        /// of the object and for every text it formats.
        /// </summary>
        public NCTFont(string iFirstAxis, string iSecondAxis, string iWorkingAxis,bool isG7_1,bool iFirstAxDiam)
        {
            FirstAxis = iFirstAxis;
            SecondAxis = iSecondAxis;
            WorkingAxis = iWorkingAxis;

            G7_1 = isG7_1;
            FirstAxDiam = iFirstAxDiam;
        }

        /// <summary>
        /// Concatenates glyph blocks in text order and passes the loop index so each character
        /// lands in its own slot; firstAxPos is the offset subtracted from every slot. An empty
        /// text yields CommaToDot of an empty string, and a null text throws at text.Length.
        /// depthOfCut is emitted negated as the plunge target, backDistance as the retract value,
        /// and feedRate only on each glyph's first plunge line.
        /// </summary>
        public string GetThisTextGCode(string text, double iCharHeight, double depthOfCut,
            double backDistance, double feedRate, double firstAxPos, double secondAxPos)
        {
            string returnGC = "";
            for (int i = 0; i < text.Length; i++)
            {
                // The index i drives spacing: character 0 sits at minus firstAxPos, character 1
                // one pitch further, and so on, whether or not the character has strokes.
                returnGC += GetThisCharGCode(text[i], iCharHeight, depthOfCut,
                    backDistance, feedRate, i, firstAxPos, secondAxPos) ;
            }
            // Runs once over the whole program, including the CommentThis lines, after every
            // number has been turned into text by plain string concatenation, which formats
            // doubles with the current culture.
            returnGC = reader.CommaToDot(returnGC);
            return returnGC;
        }

        /// <summary>
        /// Emits one glyph as a comment line followed by G0, G1, G2 and G3 blocks. Coordinate pairs
        /// in the case comments below are (first-axis offset, second-axis offset) from the glyph
        /// center, before firstDiamInt and g71mod are applied. Lines that name only one axis leave
        /// the others at their last value, so the line order inside a case defines the stroke path;
        /// reordering lines changes the drawing.
        /// </summary>
        private string GetThisCharGCode(char c, double iCharHeight, double depthOfCut,
            double backDistance, double feedRate,int idOfChar,double idTextStartXPos,
            double idTextStartYPos)
        {
            string returnv = "";

            // Every plunge is written as m * dof, so a positive depthOfCut cuts toward the
            // negative side of the working axis.
            double dof = depthOfCut;
            double bd = backDistance;

            // All glyph dimensions scale from the character height. With ch = 10: w = 6, hW2 = 3,
            // hC2 = 5, hCW5 = 2, hC5 = 2.5, w12 = 0.5, hW4 = 1.5, w13 = 7.8, hC7 = 3.5, hW11 =
            // 1.65, ch75 = 7.5, ch10 = 1.
            double ch = iCharHeight;
            // The glyph cell is 0.6 of the height wide, and outlines span from minus hW2 to plus
            // hW2 around the center.
            double w = ch * 0.6;
            double hW2 = w * 0.5;
            double hC2 = ch * 0.5;
            double f = feedRate;
            double hCW5 = hC2 * 0.4;
            double hC5 = hC2 * 0.5;
            double w12 = w / 12;
            double hW4 = hW2 * 0.5;
            // w13 is the character pitch; neighbouring glyphs of width w leave a gap of 0.3 w
            // between them, 1.8 for ch = 10.
            double w13 = w * 1.3;
            double hC7 = hC2 * 0.7;
            double hW11 = hW4 * 1.1;
            double ch75 = ch * 0.75;
            double ch10 = ch * 0.1;
            // fB equals backDistance, and some cases use it for their first retract instead of
            // backDistance; both produce the same number.
            double fB = backDistance;

            // f0 is the zero offset used for points on the glyph's center lines; multiplying it by
            // firstDiamInt only changes the center term.
            double f0 = 0;
            // The feed word is written only on the first plunge of each glyph; later G1 lines rely
            // on the feed staying modal.
            string F = "F";

            string R = "R";
            // m mirrors an offset to the other side of the center; for ch = 10, m * hW2 is the
            // left edge at -3.
            double m = -1;

            // firstDiamInt multiplies the whole first-axis position, not only the offset: with
            // FirstAxDiam, a center at 10.6 and an offset of -hW2 = -3, the word becomes 2 * 7.6 =
            // 15.2.
            int firstDiamInt = 1;
            if (FirstAxDiam) { firstDiamInt = 2; }
            // g71mod multiplies every second-axis value, so with G7_1 a point at +hC2 = 5 is
            // written as -5 and the glyph is mirrored across the center line.
            int g71mod = 1;
            double g71mul = 1;
            if (G7_1)
            {
                g71mul *= 123;

                g71mod = -1;
            }

            // The comment line is written before the switch, so every character, supported or not,
            // yields at least this line.
            returnv += reader.CommentThis(c)+"\r\n";

            // Center of this glyph on the first axis is index times pitch minus the start value.
            // For ch = 10, idOfChar = 2 and idTextStartXPos = 5, this gives 2 * 7.8 - 5 = 10.6. A
            // larger start value moves the whole text toward negative values.
            double firstAxPos = ((double)idOfChar * w13) - idTextStartXPos;
            // Matching is exact and case-sensitive: only uppercase Latin letters, the listed
            // accented capitals, digits and '-', '/', ',' have strokes, so lowercase letters fall
            // through to default.
            switch (c)
            {
                // Both legs are cut in one pass from (-hW2, -hC2) through the apex (0, hC2) to
                // (hW2, -hC2). After a retract, a rapid goes to (-hW4, 0) and the crossbar is cut
                // to (hW4, 0).
                case 'A':
                    returnv += "G0 "+FirstAxis + (firstDiamInt*((firstAxPos)+(m * hW2)))+" "
                        +SecondAxis + (g71mod * m * hC2) + "\r\nG0 "
                        +WorkingAxis + fB +"\r\nG1 " + WorkingAxis + (m * dof) + " "
                        + F + f + "\r\nG1 " + FirstAxis + firstDiamInt * ((firstAxPos) + f0)+" "
                        + SecondAxis + g71mod * hC2+"\r\nG1 " + FirstAxis + firstDiamInt * ((firstAxPos) + hW2)+" "
                        + SecondAxis + (g71mod * m * hC2) +"\r\nG0 "+WorkingAxis + fB+"\r\nG0 "+FirstAxis+
                         firstDiamInt*((firstAxPos)+(m * hW4))+" "+SecondAxis+g71mod*f0 +"\r\nG1 "
                        +WorkingAxis+ (m * dof) + "\r\nG1 "
                        +FirstAxis + firstDiamInt * ((firstAxPos)+hW4)
                        + "\r\nG0 "+WorkingAxis + backDistance +"\r\n";
                    break;
                // The stem runs from (-hW2, -hC2) up to hC2, then the top bar goes to the center.
                // A G2 of radius hC5 runs down to (0, 0) for the upper bowl, the path returns
                // along the middle to the stem and out to w12, a second G2 of radius hC5 runs to
                // (w12, -hC2), and the bottom bar goes back to -hW2. With ch = 10, each bowl has
                // radius 2.5 over a chord of 5, a half circle.
                case 'B':
                    returnv += "G0 "+FirstAxis + (firstDiamInt*((firstAxPos) + (m * hW2)))+" "
                        +SecondAxis + (g71mod * m * hC2) + "\r\nG0 "
                        +WorkingAxis + fB +"\r\nG1 " + WorkingAxis + (m * dof) + " "
                        + F + f + "\r\nG1 "+ SecondAxis +  (g71mod * hC2)+ "\r\nG1 " + FirstAxis + firstDiamInt * ((firstAxPos) + f0)
                        + "\r\nG2 "+FirstAxis+ firstDiamInt*((firstAxPos)+f0)+" "+SecondAxis+ g71mod *f0+" "+R +
                        hC5+ "\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW2))+
                        "\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+(w12))+
                        "\r\nG2 "+FirstAxis+ firstDiamInt*((firstAxPos)+(w12))+" "+SecondAxis+ g71mod*(m*hC2)+" "+R+hC5+ 
                        "\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW2))+"\r\nG0 "+WorkingAxis+ backDistance+        
                        "\r\n";
                    
                    break;
                // Starts on the right at (hW2, hCW5) and cuts a G3 of radius hW2 over the top to
                // (-hW2, hCW5). It then goes straight down the left side to -hCW5 and cuts a G3
                // around the bottom to (hW2, -hCW5). Each arc's chord is w, twice the radius, so
                // both arcs are half circles, and the right side stays open.
                case 'C':
                    returnv += "G0 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+ g71mod*(hCW5)+"\r\nG0 "
                        +WorkingAxis+ fB +"\r\nG1 " + WorkingAxis + (m * dof) +" "+F+f+
                    "\r\nG3 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+ g71mod*(hCW5) +
                        " "+R+hW2+ "\r\nG1 "+SecondAxis+g71mod*(m*hCW5)+
                    "\r\nG3 "+FirstAxis+ firstDiamInt*((firstAxPos)+(hW2))+" "+SecondAxis + g71mod*(m*hCW5) +" "+ 
                    R+hW2+"\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    
                    break;
                // The stem goes up the left side and the top bar runs to the center. A G2 of
                // radius hW2 runs from (0, hC2) to (hW2, hCW5), the right side runs down to -hCW5,
                // a G2 returns to (0, -hC2), and the bottom bar goes back to the stem. For ch = 10
                // the first arc runs from (0, 5) to (3, 2) with radius 3, a quarter circle.
                case 'D':
                     returnv += "G0 "+FirstAxis+ firstDiamInt*((firstAxPos)+
                        (m*hW2))+" "+SecondAxis+g71mod*(m*hC2)+"\r\nG0 "+WorkingAxis+
                        backDistance +"\r\nG1 " +
                        WorkingAxis + (m * dof) + " " + F + f + "\r\nG1 "+SecondAxis+
                        g71mod*hC2+"\r\nG1 "+
                        FirstAxis+ firstDiamInt*((firstAxPos)+f0)+"\r\nG2 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+
                        " "+SecondAxis+g71mod*(hCW5)+" "+R+hW2+"\r\nG1 "+SecondAxis+g71mod*(m*hCW5)+
                        "\r\nG2 "+FirstAxis+ firstDiamInt*((firstAxPos)+f0)+" "+SecondAxis+ g71mod*
                        (m*hC2)+" "+R+hW2+"\r\nG1 "+
                        FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW2))+
                        "\r\nG0 "+
                        WorkingAxis+ backDistance +"\r\n";
                    break;
                // The bottom, left side and top are cut in one pass starting at the lower right
                // (hW2, -hC2). A separate middle bar then runs from (-hW2, 0) only to hW4, so it
                // is shorter than the outer bars.
                case 'E':
                    returnv += 
                        "G0 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+ g71mod*(m*hC2)+
                        "\r\nG0 "+WorkingAxis+ backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+
                        F+f +"\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW2))+"\r\nG1 "+SecondAxis+g71mod*(hC2)+
                        "\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+
                        "\r\nG0 "+WorkingAxis+ backDistance +"\r\nG0 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+
                        g71mod*(f0)+"\r\nG1 "+WorkingAxis+ (m * dof) + "\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW4)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // The stem runs up from the lower left and the top bar out to hW2, then a separate
                // middle bar runs from (-hW2, 0) to hW4; there is no bottom bar.
                case 'F':
                    returnv +=
                         "G0 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+ g71mod*(m*hC2) +
                         "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG1 "+SecondAxis+g71mod*(hC2)+
                         "\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+"\r\nG0 "+WorkingAxis+backDistance+
                         "\r\nG0 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*(f0)+"\r\nG1 "+WorkingAxis+(m*dof)+
                         "\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW4)+"\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // Uses the same opening arcs as C, then cuts up the right side to the center line
                // and inward to hW4 for the spur.
                case 'G':
                    
                   returnv += "G0 "+FirstAxis + firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*(hCW5)+
                       "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG3 "+
                   FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+ g71mod*(hCW5) +" "+R+hW2+"\r\nG1 "+
                   SecondAxis+g71mod*(m*(hCW5))+"\r\nG3 "+ FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+ g71mod*(m*hCW5) +
                   " "+R+hW2+
                   "\r\nG1 "+SecondAxis+g71mod*(f0)+"\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+hW4)+
                   "\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // Cuts the left stem upward. After the retract only the first axis moves to hW2,
                // so the right stem starts at the top and is cut downward. The crossbar is cut
                // last, along the center line.
                case 'H':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+(m * hW2))+" "+SecondAxis+ g71mod*(m*hC2) +
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG1 "+SecondAxis+g71mod*(hC2)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG0 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+"\r\nG1 "+WorkingAxis+(m*dof)+
                        "\r\nG1 "+SecondAxis+g71mod*(m*hC2)+"\r\n"+"G0 "+WorkingAxis+backDistance+"\r\nG0 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW2))+
                        " "+SecondAxis+g71mod*f0+"\r\nG1 "+WorkingAxis+(m*dof)+"\r\n"+"G1 "+FirstAxis+firstDiamInt*((firstAxPos)+hW2)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // A single vertical stroke on the glyph's center line from -hC2 to hC2.
                case 'I':
                    returnv += "G0 "+
                        FirstAxis+firstDiamInt*((firstAxPos)+(f0))+" "+SecondAxis+g71mod*(m*hC2)+
                        "\r\nG0 "+WorkingAxis+ backDistance+
                        "\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+
                        "\r\nG1 "+SecondAxis+g71mod*(hC2)+
                        "\r\n"+
                        "G0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // Starts at (hW4, hC2), cuts down to -hC7, then a G2 of radius hW4 to (-hW4,
                // -hC7). With ch = 10 this is a half circle of radius 1.5 from (1.5, -3.5) to
                // (-1.5, -3.5).
                case 'J':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+hW4)+" "+SecondAxis+g71mod*hC2+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG1 "+SecondAxis+
                        g71mod*(m*hC7)+"\r\nG2 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW4))+" "+SecondAxis+g71mod*(m*hC7)+" "+R+hW4+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // Cuts the stem up first. The second rapid moves only the second axis, to -hW11, a
                // width-derived value (-1.65 for ch = 10), so the upper arm cuts from (-hW2,
                // -hW11) to (hW2, hC2). The lower leg runs from (-hW4, 0) to (hW2, -hC2).
                case 'K':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*(m*hC2)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG1 "+SecondAxis+g71mod*hC2+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG0 "+SecondAxis+g71mod*(m*hW11)+"\r\nG1 "+WorkingAxis+(m*dof)+"\r\nG1 "+FirstAxis+
                        firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*hC2+"\r\nG0 "+WorkingAxis+backDistance+
                        "\r\nG0 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW4))+" "+SecondAxis+g71mod*f0+"\r\nG1 "+WorkingAxis+ (m * dof) + 
                        "\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*(m*hC2)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // A single cut from the top left down the stem and along the bottom to hW2.
                case 'L':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*hC2+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG1 "+SecondAxis+g71mod*(m*hC2)+
                        "\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+hW2)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // One path: up the left stem, diagonally to the center (0, 0), diagonally to the
                // top right, then down the right stem.
                case 'M':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*(m*hC2)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG1 "+SecondAxis+g71mod*hC2+
                        "\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+f0)+" "+SecondAxis+g71mod*(f0)+"\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+hW2)+
                        " "+SecondAxis+g71mod*(hC2)+
                        "\r\nG1 "+SecondAxis+g71mod*(m*(hC2))+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // Up the left stem, diagonally to the lower right, then up the right stem, all in
                // one cut.
                case 'N':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*(m*hC2)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG1 "+SecondAxis+g71mod*(hC2)+
                        "\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*(m*hC2)+
                        "\r\nG1 "+SecondAxis+g71mod*(hC2)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // Follows C's path plus a final G1 up the right side to hCW5, which closes the
                // loop where it started.
                case 'O':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*(hCW5)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+
                        "\r\nG3 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+ g71mod*(hCW5) +
                        " "+R+hW2+"\r\nG1 "+SecondAxis+g71mod*(m*hCW5)+
                        "\r\nG3 "+FirstAxis+firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*(m*hCW5) +" "+R+hW2 +
                        "\r\nG1 "+SecondAxis+g71mod*hCW5+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // Cuts the stem up and the top bar to w12. A G2 of radius hC5 runs down to (w12,
                // 0) as the bowl, then the cut goes back along the center line to the stem.
                case 'P':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*(m*hC2)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG1 "+SecondAxis+g71mod*hC2+
                        "\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+w12)+"\r\nG2 "+FirstAxis+firstDiamInt*((firstAxPos)+w12)+" "+SecondAxis+g71mod*f0+
                        " "+R+hC5+"\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // Cuts O's closed loop, then a separate tail from (hW4, -hC7) to (hW2, -hC2); for
                // ch = 10 that is from (1.5, -3.5) to (3, -5).
                case 'Q':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*(hCW5)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+
                        "\r\nG3 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+ g71mod*(hCW5) +" "+R+hW2+"\r\nG1 "+
                        SecondAxis+g71mod*(m*hCW5)+"\r\nG3 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+ g71mod*(m*hCW5) + " "+
                        R+hW2+"\r\nG1 "+SecondAxis+g71mod*hCW5+
                        "\r\nG0 "+WorkingAxis+backDistance
                        +"\r\nG0 "+FirstAxis+firstDiamInt*((firstAxPos)+hW4)+" "+SecondAxis+g71mod*(m*hC7)+
                        "\r\nG1 "+WorkingAxis+ (m * dof) +
                        "\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*(m*hC2)
                        +"\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // Follows P's path, then turns back along the center line to -hW4 and cuts the
                // diagonal leg to (hW2, -hC2). The stretch between -hW2 and -hW4 is cut twice.
                case 'R':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*(m*hC2)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG1 "+SecondAxis+g71mod*hC2+
                        "\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+w12)+
                        "\r\nG2 "+FirstAxis+ firstDiamInt*((firstAxPos)+w12)+" "+SecondAxis+g71mod*f0+" "+R+hC5+"\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+
                        "\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW4))+"\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*(m*hC2)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // Four arcs of radius hC5 joined by short bars of length 2 * w12. The path is a G3
                // from (hC5, hC5) to (0, hC2), a bar to -w12, a G3 to (-w12, 0), a bar to w12, a
                // G2 to (w12, -hC2), a bar to -w12, and a G2 ending at (-hW2, -hC5). The start
                // point uses hC5, a height-derived value, on the first axis.
                case 'S':
                    returnv += "G0 "+FirstAxis+ firstDiamInt*((firstAxPos)+hC5)+" "+SecondAxis+g71mod*(hC5)+"\r\nG0 "+WorkingAxis+backDistance+
                        "\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+ "\r\nG3 "+FirstAxis+ firstDiamInt*((firstAxPos)+f0)+" "+SecondAxis+g71mod*hC2+" "+R+hC5+
                        "\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*w12))+"\r\nG3 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*w12))+" "+SecondAxis+g71mod*f0+
                        " "+R+hC5+"\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+w12)+"\r\nG2 "+FirstAxis+firstDiamInt*((firstAxPos)+w12)+" "+SecondAxis+
                        g71mod*(m*hC2)+" "+R+hC5+"\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*w12))+"\r\nG2 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW2))+
                        " "+SecondAxis+g71mod*(m*hC5)+" "+R+hC5+"\r\nG0 "+WorkingAxis+backDistance+"\r\n";

                    break;
                // Cuts the stem up the center line from -hC2 to hC2 first. After a retract only
                // the first axis moves to -hW2, so the top bar is cut at hC2 from -hW2 to hW2.
                case 'T':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+f0)+" "+SecondAxis+g71mod*(m*hC2)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) +  " "+F+f +"\r\nG1 "+SecondAxis+g71mod*hC2+
                        "\r\nG0 "+WorkingAxis+backDistance+
                        "\r\nG0 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+"\r\nG1 "+WorkingAxis+ (m * dof) +
                        "\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // Cuts down the left side from hC2 to -hCW5, then a G3 of radius hW2 around the
                // bottom to (hW2, -hCW5), then up the right side to hC2.
                case 'U':
                    returnv += "G0 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*hC2+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + 
                        " "+F+f +
                        "\r\nG1 "+SecondAxis+g71mod*(m*hCW5)+
                        "\r\nG3 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*(m*hCW5) +" "+R +
                        hW2+"\r\nG1 "+SecondAxis+g71mod*hC2+"\r\nG0 "+WorkingAxis+backDistance+"\r\n";

                    break;
                // Two strokes in one cut: from the top left down to (0, -hC2) and back up to the
                // top right.
                case 'V':
                    returnv += "G0 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*hC2+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f +
                        "\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+f0)+" "+SecondAxis+g71mod*(m*hC2)+
                        "\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*hC2+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // Four strokes in one cut through (-hW4, -hC2), the center (0, 0) and (hW4, -hC2),
                // ending at the top right.
                case 'W':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*hC2+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f 
                        +"\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW4))+" "+SecondAxis+g71mod*(m*hC2)+
                        "\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+f0)+" "+SecondAxis+g71mod*f0+"\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW4)+" "+
                        SecondAxis+g71mod*(m*hC2)+"\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*hC2+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // The first diagonal runs from the top left to the bottom right. The next rapid
                // moves only the first axis back to -hW2, so the second diagonal starts at (-hW2,
                // -hC2) and ends at (hW2, hC2).
                case 'X':
                    returnv += "G0 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*hC2+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+
                        "\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*(m*hC2)+"\r\nG0 "+WorkingAxis+backDistance+
                        "\r\nG0 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW2))+"\r\nG1 "+WorkingAxis+ (m * dof) +
                        "\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*hC2+"\r\nG0 "+WorkingAxis+backDistance +"\r\n";
                    break;
                // Cuts from the top left to the center and on to the top right, then a separate
                // stem from the center down to -hC2.
                case 'Y':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*hC2+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+
                        "\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+f0)+" "+SecondAxis+g71mod*f0+"\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+hW2)+
                        " "+SecondAxis+g71mod*hC2+"\r\nG0 "+WorkingAxis+backDistance+"\r\nG0 "+FirstAxis+ firstDiamInt*((firstAxPos)+f0)+" "+SecondAxis+
                        g71mod*f0+"\r\nG1 "+WorkingAxis+ (m * dof) + "\r\nG1 "+SecondAxis+g71mod*(m*hC2)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // The top bar, the diagonal to the bottom left and the bottom bar are all cut in
                // one pass.
                case 'Z':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*hC2+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+
                        "\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+"\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+
                        SecondAxis+g71mod*(m*hC2)+"\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+(hW2))+"\r\nG0 "+
                        WorkingAxis+backDistance +"\r\n";
                    break;
                // Cuts A's strokes, then an accent from (0, w) to (w12, ch75). The accent sits
                // above the letter body because w and ch75 both exceed hC2; for ch = 10 it runs
                // from (0, 6) to (0.5, 7.5).
                case 'Á':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*(m*hC2)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\n"+"G1 "+WorkingAxis+ (m * dof) + " "+F+f+
                        "\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+f0)+" "+SecondAxis+g71mod*hC2+
                        "\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*(m*hC2)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG0 "+FirstAxis+firstDiamInt*((firstAxPos)+
                        (m*hW4))+" "+SecondAxis+g71mod*f0+"\r\nG1 "+WorkingAxis+ (m * dof) + "\r\nG1 "+
                        FirstAxis+ firstDiamInt*((firstAxPos)+hW4)+"\r\nG0 "+WorkingAxis
                        +backDistance+"\r\nG0 "+FirstAxis+firstDiamInt*((firstAxPos)+f0)+
                        " "+SecondAxis+g71mod*(w)+"\r\nG1 "+WorkingAxis+ (m * dof) +
                        "\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+w12)+" "+SecondAxis
                        +g71mod*(ch75)+"\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // E's strokes in the same order, followed by the accent stroke described for Á.
                case 'É':
                    returnv += "G0 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*(m*hC2)+
                        "\r\nG0 "+WorkingAxis+backDistance+
                        "\r\n"+"G1 "+WorkingAxis+ (m * dof) + 
                        " "+F+f+"\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+
                        "\r\nG1 "+SecondAxis+g71mod*hC2+"\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+hW2)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG0 "+FirstAxis+
                        firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*f0+"\r\nG1 "+
                        WorkingAxis+ (m * dof) + "\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+hW4)+"\r\nG0 "+WorkingAxis+backDistance+
                        "\r\nG0 "+FirstAxis+firstDiamInt*((firstAxPos)+f0)+" "+SecondAxis+g71mod*(w)+
                        "\r\nG1 "+WorkingAxis+ (m * dof) + "\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+w12)+" "+SecondAxis+g71mod*ch75+
                        "\r\nG0 "+WorkingAxis+backDistance +"\r\n";
                    break;
                // I's center stem followed by the same accent stroke from (0, w) to (w12, ch75).
                case 'Í':
                    returnv += "G0 "+FirstAxis+ firstDiamInt*((firstAxPos)+f0)+" "+SecondAxis+g71mod*(m*hC2)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\n"+"G1 "+WorkingAxis+ (m * dof) + " "+F +f +
                        "\r\nG1 "+SecondAxis+g71mod*hC2+"\r\nG0 "+WorkingAxis+backDistance+"\r\nG0 "+FirstAxis+
                        firstDiamInt*((firstAxPos)+f0)+" "+SecondAxis+g71mod*(w)+"\r\nG1 "+WorkingAxis+(m*dof)+"\r\nG1 "+FirstAxis+
                        firstDiamInt*((firstAxPos)+w12)+" "+SecondAxis+g71mod*ch75+"\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // O's closed loop followed by the same accent stroke from (0, w) to (w12, ch75).
                case 'Ó':
                    returnv += "G0 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*(hCW5)+"\r\nG0 "+WorkingAxis+backDistance+
                        "\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG3 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*(hCW5)+
                        " "+R+hW2+
                        "\r\nG1 "+SecondAxis+g71mod*(m*(hCW5))+"\r\nG3 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*(m*hCW5) +
                        " "+R+hW2+
                        "\r\nG1 "+SecondAxis+g71mod*hCW5+"\r\nG0 "+WorkingAxis+backDistance+"\r\nG0 "+FirstAxis+firstDiamInt*((firstAxPos)+f0)+" "+SecondAxis+g71mod*(w)+
                        "\r\nG1 "+WorkingAxis+ (m * dof) + "\r\n"+"G1 "+FirstAxis+firstDiamInt*((firstAxPos)+w12)+" "+SecondAxis+g71mod*ch75+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // Cuts O's loop, then two dots. At (-hW4, w) and at (hW4, w) the tool plunges and
                // retracts with no sideways move, so each dot is only the tool's footprint.
                case 'Ö':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*(hCW5)+"\r\nG0 "+WorkingAxis+backDistance+
                        "\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG3 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*(hCW5)+
                        " "+R+hW2+
                        "\r\nG1 "+SecondAxis+g71mod*(m*(hCW5))+"\r\nG3 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*(m*hCW5) +
                        " "+R+hW2+"\r\nG1 "+SecondAxis+g71mod*hCW5+"\r\nG0 "+WorkingAxis+backDistance+
                        "\r\nG0 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW4))+" "+SecondAxis+g71mod*(w)+"\r\nG1 "+WorkingAxis+ (m * dof) + "\r\nG0 "+WorkingAxis+backDistance+
                        "\r\nG0 "+FirstAxis+firstDiamInt*((firstAxPos)+hW4)+" "+SecondAxis+g71mod*(w)+"\r\nG1 "+WorkingAxis+ (m * dof) + "\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // Cuts O's loop plus two accent strokes shifted by hW4 to either side: from (-hW4,
                // w) to (-hW4 + w12, ch75) and from (hW4, w) to (hW4 + w12, ch75).
                case 'Ő':
                    returnv += "G0 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*(hCW5)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+
                        "\r\nG3 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*(hCW5)+
                        " "+R+hW2+"\r\nG1 "+SecondAxis+g71mod*(m*(hCW5))//2. nokta
                        +"\r\nG3 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*(m*hCW5) + " "+R+hW2
                        +"\r\nG1 "+SecondAxis+g71mod*hCW5+"\r\nG0 "+WorkingAxis+backDistance
                        +"\r\nG0 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW4))+" "+SecondAxis+g71mod*(w)+"\r\nG1 "+WorkingAxis+ (m * dof) + 
                        "\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW4)+w12)+" "+SecondAxis+g71mod*(ch75)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG0 "+FirstAxis+
                        firstDiamInt*((firstAxPos)+(hW4))+" "+SecondAxis+g71mod*(w)+"\r\nG1 "+WorkingAxis+ (m * dof) + "\r\nG1 "+
                        FirstAxis+ firstDiamInt*((firstAxPos)+hW4+w12)+" "+SecondAxis+g71mod*(ch75)+"\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // U's path followed by the single accent stroke from (0, w) to (w12, ch75).
                case 'Ú':
                    returnv += "G0 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*hC2+"\r\nG0 "
                        +WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+
                        "\r\nG1 "+SecondAxis+g71mod*(m*hCW5)+"\r\nG3 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+
                        " "+SecondAxis+ g71mod*(m*hCW5) +" "+R+hW2+"\r\nG1 "+SecondAxis+g71mod*hC2+"\r\nG0 "+WorkingAxis+
                        backDistance+"\r\nG0 "+FirstAxis+firstDiamInt*((firstAxPos)+f0)+
                        " "+SecondAxis+g71mod*(w)+"\r\nG1 "+WorkingAxis+ (m * dof) +
                        "\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+w12)+
                        " "+SecondAxis+g71mod*(ch75)+"\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // U's path followed by the two plunge-only dots at (-hW4, w) and (hW4, w), as in
                // Ö.
                case 'Ü':
                     returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*hC2+"\r\nG0 "+
                         WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG1 "+SecondAxis+g71mod*(m*hCW5)+
                         "\r\nG3 "+FirstAxis+firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+ g71mod*(m*hCW5) +" "
                         +R+hW2+"\r\nG1 "+SecondAxis+g71mod*hC2+"\r\nG0 "+WorkingAxis+backDistance+"\r\nG0 "+
                         FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW4))+" "+SecondAxis+g71mod*(w)+
                         "\r\nG1 "+WorkingAxis+ (m * dof) +"\r\nG0 "+WorkingAxis+backDistance
                         +"\r\nG0 "+FirstAxis+ firstDiamInt*((firstAxPos)+(hW4))+" "+
                         SecondAxis+g71mod*(w)+"\r\nG1 "+WorkingAxis+ (m * dof) +"\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // U's path followed by the two shifted accent strokes used in Ő.
                case 'Ű':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*hC2+"\r\nG0 "+
                        WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f
                        +"\r\nG1 "+SecondAxis+g71mod*(m*hCW5)+"\r\nG3 "+FirstAxis
                        + firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+ g71mod*(m*hCW5) +" "+R+hW2+"\r\nG1 "+SecondAxis+g71mod*hC2+"\r\nG0 "+
                        WorkingAxis+backDistance+"\r\nG0 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW4))+" "+SecondAxis+g71mod*(w)+
                        "\r\nG1 "+WorkingAxis+ (m * dof) + "\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW4)+w12)
                        +" "+SecondAxis+g71mod*(ch75)+"\r\nG0 "+WorkingAxis+backDistance+"\r\nG0 "+FirstAxis+
                        firstDiamInt*((firstAxPos)+(hW4))+" "+SecondAxis+g71mod*(w)+"\r\nG1 "+WorkingAxis+ (m * dof) + "\r\nG1 "
                        +FirstAxis+firstDiamInt*((firstAxPos)+hW4+w12)+" "+SecondAxis+g71mod*(ch75)+"\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // Starts at (-hW4, hCW5) and cuts a G3 of radius hC2 up to the top (0, hC2) for
                // the flag, then the stem down the center line to -hC2.
                case '1':
                    returnv += "G0 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW4))+" "+SecondAxis+g71mod*hCW5+"\r\nG0 "+
                        WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG3 "+FirstAxis+firstDiamInt*((firstAxPos)+f0)+" "+SecondAxis+
                        g71mod*(hC2)+" "+R+(hC2)+
                        "\r\nG1 "+SecondAxis+g71mod*(m*(hC2))+"\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // Cuts a G2 of radius hW2 over the top from (-hW2, hCW5) to (hW2, hCW5), then a
                // smaller G2 of radius hW4 to (hC5, ch10), a diagonal to the bottom left, and the
                // base to hW2. With ch = 10 the second arc goes from (3, 2) to (2.5, 1).
                case '2':
                    returnv += "G0 "+
                        FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*(hCW5)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG2 "+FirstAxis+firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*hCW5+" "+R+hW2+
                        "\r\nG2 "+FirstAxis+ firstDiamInt*((firstAxPos)+hC5)+" "+SecondAxis+g71mod*(ch10)+" "+R+hW4+
                        "\r\nG1 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*(m*(hC2))+
                        "\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+hW2)+"\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // Two bowls of radius hC5 starting at (-hW2, hC5). The path is a G2 to (-w12,
                // hC2), a bar to w12, a G2 to (w12, 0), a bar back to -w12 and forward again to
                // w12, a G2 to (w12, -hC2), a bar to -w12, and a G2 ending at (-hW2, -hC5). The
                // middle segment between -w12 and w12 is cut twice.
                case '3':
                    returnv += "G0 "
                        +FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*hC5+"\r\nG0 "+WorkingAxis+backDistance+
                        "\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG2 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*w12))+" "+SecondAxis+g71mod*hC2+" "
                        +R+hC5+
                        "\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+w12)
                        +"\r\nG2 "+FirstAxis+firstDiamInt*((firstAxPos)+w12)+" "+SecondAxis+g71mod*f0
                        +" "+R+hC5+"\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*w12))+"\r\nG1 "+FirstAxis
                        +firstDiamInt*((firstAxPos)+w12)+"\r\nG2 "+FirstAxis+firstDiamInt*((firstAxPos)+w12) 
                        +" "+SecondAxis+g71mod*(m*hC2)+
                        " "+R+hC5+"\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*w12))+"\r\nG2 "+FirstAxis
                        +firstDiamInt*((firstAxPos)+(m*hW2))+ " "+SecondAxis+g71mod*(m * hC5)+" "+R+hC5
                        +"\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // A diagonal from (-w12, hC2) to (-hW2, 0) and the crossbar to hW2 are cut
                // together. A separate stem then runs from (0, ch10) down to -hC2.
                case '4':
                    returnv +=
                        "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*w12))+" "+SecondAxis+g71mod*hC2
                        +"\r\nG0 "+WorkingAxis+backDistance
                        +"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f +"\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*f0
                        +"\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+hW2)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\n"+
                        "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+f0)+" "+SecondAxis+g71mod*(ch10)
                        +"\r\nG1 "+WorkingAxis+ (m * dof) +"\r\nG1 "+SecondAxis+g71mod*(m*hC2)
                        +"\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // The top bar runs from right to left and the left side down to the center line.
                // Three G2 arcs follow: radius w to (0, ch10), radius hW2 to (0, -hC2), and radius
                // hW2 to (-hW2, -hCW5).
                case '5':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*(hC2)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG1 "+FirstAxis+
                        firstDiamInt*((firstAxPos)+(m*hW2))+"\r\nG1 "+SecondAxis+g71mod*(f0)
                        +"\r\nG2 "+FirstAxis+ firstDiamInt*((firstAxPos)+f0)+" "+SecondAxis+g71mod*ch10
                        +" "+R+w
                        +"\r\nG2 "+FirstAxis+firstDiamInt*((firstAxPos)+f0)+" "+SecondAxis+g71mod*(m*hC2)+" "
                        +R+hW2
                        +"\r\nG2 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*(m*hCW5)+
                        " "+R+hW2+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // Follows C's path, then one more G3 of radius hW2 from (hW2, -hCW5) back to
                // (-hW2, -hCW5), which closes the lower part into a loop.
                case '6':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*(hCW5)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG3 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+
                        " "+SecondAxis+g71mod*(hCW5)+" "+R+hW2+
                        "\r\nG1 "+SecondAxis+g71mod*(m*hCW5)+"\r\nG3 "+FirstAxis+
                        firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+ g71mod*(m*hCW5) +
                        " "+R+hW2+"\r\nG3 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*(m*hCW5)+" "+R+hW2+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // The top bar is cut from left to right, then a diagonal runs down to the bottom
                // center (0, -hC2).
                case '7':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*hC2+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG1 "+FirstAxis+
                        firstDiamInt*((firstAxPos)+hW2)+
                        "\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+f0)+" "+SecondAxis+g71mod*(m*hC2)+"\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // The upper loop starts at the center (0, 0) as two G2 half circles of radius hC5
                // through (0, hC2). Then come a bar to -w12, a G3 to (-w12, -hC2), a bar to w12, a
                // G3 back to (w12, 0), and a last step to the center. For ch = 10 each upper half
                // circle spans a chord of 5 with radius 2.5.
                case '8':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+f0)+" "+SecondAxis+g71mod*(f0)+"\r\nG0 "+WorkingAxis+backDistance+
                        "\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG2 "+FirstAxis+ firstDiamInt*((firstAxPos)+f0)+
                        " "+SecondAxis+g71mod*(hC2)+" "+R+hC5+"\r\nG2 "+FirstAxis+firstDiamInt*((firstAxPos)+f0)+" "+
                        SecondAxis+g71mod*(f0)+" "+R+hC5+"\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*w12))+"\r\nG3 "+FirstAxis+
                        firstDiamInt*((firstAxPos)+(m*w12))+" "+SecondAxis+g71mod*(m*hC2)+" "+R+hC5+"\r\nG1 "+FirstAxis+
                        firstDiamInt*((firstAxPos)+w12)+"\r\nG3 "+FirstAxis+ firstDiamInt*((firstAxPos)+w12)+" "+SecondAxis+
                        g71mod*(f0) +" "+R+hC5+
                        "\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+f0)+"\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // The upper loop starts at (hW2, hCW5) as a G2 of radius hW2 to (-hW2, hCW5) and a
                // G2 back, two half circles forming a full loop. The right side then runs down to
                // -hCW5, followed by a G2 to (-hW2, -hCW5).
                case '9':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*(hCW5)+"\r\nG0 "+WorkingAxis+backDistance+
                        "\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG2 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*(hCW5)+" "+R+hW2+
                        "\r\nG2 "+FirstAxis+firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*(hCW5)+" "+R+hW2+
                        "\r\nG1 "+SecondAxis+g71mod*(m*hCW5)+"\r\nG2 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*(m*hCW5)+
                        " "+R+hW2+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // A horizontal stroke on the center line from -hW2 to hW2.
                case '-':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*(f0)+"\r\nG0 "+WorkingAxis+backDistance
                        +"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG1 "+FirstAxis+firstDiamInt*((firstAxPos)+(hW2))+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // A single diagonal from the bottom left to the top right.
                case '/':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*(m*hC2)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+"\r\nG1 "+FirstAxis+
                        firstDiamInt*((firstAxPos)+(hW2))+" "+SecondAxis+g71mod*(hC2)
                        +"\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // Starts at (0, -w), below the -hC2 line used by the letters, and cuts along the
                // second axis to -hC7; for ch = 10 that is from -6 to -3.5.
                case ',':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+f0)+" "+SecondAxis+g71mod*(m*w)+
                        "\r\nG0 "+WorkingAxis+backDistance+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f
                        +"\r\nG1 "+SecondAxis+g71mod*(m*(hC7))+"\r\nG0 "+WorkingAxis+backDistance+"\r\n";
                    break;
                // The oval is a G2 top arc from (-hW2, hCW5) to (hW2, hCW5), the right side down,
                // and a G2 bottom arc to (-hW2, -hCW5). After a retract and rapids, the left side
                // is cut separately from hCW5 down to -hCW5.
                case '0':
                    returnv += "G0 "+FirstAxis+firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*hCW5+"\r\nG1 "+WorkingAxis+ (m * dof) + " "+F+f+
                        "\r\nG2 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*hCW5+
                        " "+R+hW2+"\r\nG1 "+SecondAxis+g71mod*(m*hCW5)+"\r\n"+"G2 "+FirstAxis+
                        firstDiamInt*((firstAxPos)+(m*hW2))+" "+SecondAxis+g71mod*(m*hCW5)+" "+R+hW2+
                        "\r\n"+"G0 "+WorkingAxis+backDistance+"\r\n"+"G0 "+FirstAxis+ firstDiamInt*((firstAxPos)+hW2)+" "+SecondAxis+g71mod*hCW5+"\r\n"+"G0 "+WorkingAxis+
                        backDistance+"\r\n"+"G0 "+FirstAxis+ firstDiamInt*((firstAxPos)+(m*hW2))+"\r\n"+"G1 "+WorkingAxis+(m*dof)+"\r\n"+
                        "G1 "+SecondAxis+g71mod*(m*hCW5)+"\r\n"+"G0 "+WorkingAxis+backDistance+"\r\n"+"";
                    break;
                // Any other character, including space and lowercase letters, adds nothing here,
                // but the loop index still advances, so it leaves a blank slot one pitch wide.
                default:
                    break;
            }



            // The returned text still holds culture-formatted numbers; GetThisTextGCode applies
            // CommaToDot to the joined result afterwards.
            return returnv;
        }
        public string AddG52Line(string iAxis, bool iIncrement,double iVal,string secAx,double secVal)
        {
            string sec = "";
            // The second axis word is added only when secAx has text. secVal passes through
            // CommaToDot before it is appended.
            if (secAx != "")
            {
                sec = " " + secAx + reader.CommaToDot(secVal);
            }
            string inc = "";
            if(iIncrement)
            {
                inc = 'I'.ToString();
            }
            // iVal also passes through CommaToDot here. The line ends with CRLF, like the glyph
            // lines.
            return "G52 " + iAxis + inc + reader.CommaToDot(iVal) + sec + "\r\n";
        }
    }
}
