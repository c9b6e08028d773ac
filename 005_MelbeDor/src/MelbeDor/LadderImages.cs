/*
 * Draws the toolbar's ladder-element pictures on demand and caches them. Each property passes a
 * fixed label to Get, which draws it the first time as black text centred on a white 48-pixel
 * square with a grey outline. Later reads of that label return the same bitmap. The cache is one
 * static dictionary keyed by the label, and Dispose frees and empties it.
 */
using System.Collections.Generic;
using System.Drawing;

namespace MelbeDor
{
    /// <summary>
    /// The toolbar's pictures of the ladder elements (no picture files came with the editor): each is drawn
    /// once from the element's sign or mnemonic and kept until Dispose.
    /// </summary>
    internal static class LadderImages
    {
        /// <summary>
        /// Keyed by the exact label string, which the default string comparer matches ordinally and
        /// case-sensitively; each entry lives until Dispose.
        /// </summary>
        private static readonly Dictionary<string, Bitmap> images = new Dictionary<string, Bitmap>();

        /// <summary>
        /// The returned bitmap is shared by every caller asking for the same text, so callers must
        /// not dispose it or draw on it.
        /// </summary>
        private static Bitmap Get(string text)
        {
            Bitmap bmp;
            // Only a miss draws, so each label is rendered once for each lifetime of the cache.
            if (!images.TryGetValue(text, out bmp))
            {
                bmp = new Bitmap(48, 48);
                // Font size falls as the label gets longer so the text fits: "ADD" (3 characters)
                // gets 16, "ALRF" or "FPADD" (4 or 5) gets 9, and "FPMULTIPLY" (10) gets 7. The
                // Graphics, Font and StringFormat are released at the end of this block; the
                // bitmap is kept.
                using (Graphics g = Graphics.FromImage(bmp))
                using (Font f = new Font(FontFamily.GenericSansSerif, text.Length > 5 ? 7 : text.Length > 3 ? 9 : 16))
                using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                {
                    // A new Bitmap starts transparent, so clearing to white gives the picture an
                    // opaque background.
                    g.Clear(Color.White);
                    // A width and height of 47 put the outline's right and bottom edges on pixel
                    // 47, the last one inside the 48-pixel image.
                    g.DrawRectangle(Pens.Gray, 0, 0, 47, 47);
                    // The layout rectangle covers the whole image and the format centres the text
                    // both ways, so labels of any length sit in the middle.
                    g.DrawString(text, f, Brushes.Black, new RectangleF(0, 0, 48, 48), sf);
                }
                // The bitmap is stored only after drawing finishes, so a label whose drawing
                // throws is not cached and is drawn again on the next request.
                images[text] = bmp;
            }
            return bmp;
        }

        /// <summary>
        /// Any bitmap a caller got earlier is disposed here too, so controls still showing one must
        /// read the property again afterwards.
        /// </summary>
        public static void Dispose()
        {
            foreach (Bitmap bmp in images.Values)
                bmp.Dispose();
            // Clearing the dictionary stops disposed bitmaps from being handed out; the next
            // property read draws a new one.
            images.Clear();
        }

        /// <summary>
        /// Drawing happens on a property's first read, not when the class loads.
        /// </summary>
        internal static Bitmap ABMPIcon { get { return Get("\u251C"); } }
        internal static Bitmap AddIcon { get { return Get("ADD"); } }
        internal static Bitmap AlrIcon { get { return Get("ALR"); } }
        internal static Bitmap AlrfIcon { get { return Get("ALRF"); } }
        internal static Bitmap ArtlIcon { get { return Get("ARTL"); } }
        internal static Bitmap ArtrIcon { get { return Get("ARTR"); } }
        internal static Bitmap AshlIcon { get { return Get("ASHL"); } }
        internal static Bitmap AshrIcon { get { return Get("ASHR"); } }
        internal static Bitmap BBMPIcon { get { return Get("\u2524"); } }
        internal static Bitmap BCDIcon { get { return Get("BCD"); } }
        internal static Bitmap BINIcon { get { return Get("BIN"); } }
        internal static Bitmap CMPIcon { get { return Get("CMP"); } }
        internal static Bitmap CgeIcon { get { return Get("CGE"); } }
        internal static Bitmap CgtIcon { get { return Get("CGT"); } }
        internal static Bitmap CleIcon { get { return Get("CLE"); } }
        /// <summary>
        /// Contact and coil pictures use a five-character text made of dashes, bars and brackets,
        /// which is drawn at size 9.
        /// </summary>
        internal static Bitmap ClosedBMPIcon { get { return Get("-|/|-"); } }
        internal static Bitmap CltIcon { get { return Get("CLT"); } }
        internal static Bitmap CmpxIcon { get { return Get("CMPX"); } }
        internal static Bitmap CneIcon { get { return Get("CNE"); } }
        internal static Bitmap CprIcon { get { return Get("CPR"); } }
        internal static Bitmap DifdIcon { get { return Get("DIFD"); } }
        internal static Bitmap DifuIcon { get { return Get("DIFU"); } }
        internal static Bitmap DivideIcon { get { return Get("DIVIDE"); } }
        internal static Bitmap EndIcon { get { return Get("END"); } }
        internal static Bitmap FPAcosIcon { get { return Get("FPACOS"); } }
        internal static Bitmap FPAddIcon { get { return Get("FPADD"); } }
        internal static Bitmap FPAsinIcon { get { return Get("FPASIN"); } }
        internal static Bitmap FPAtanIcon { get { return Get("FPATAN"); } }
        internal static Bitmap FPCompareIcon { get { return Get("FPCOMPARE"); } }
        internal static Bitmap FPCosIcon { get { return Get("FPCOS"); } }
        /// <summary>
        /// "DEG&gt;RAD" has seven characters, so it falls in the smallest size, 7.
        /// </summary>
        internal static Bitmap FPDed2RadIcon { get { return Get("DEG>RAD"); } }
        internal static Bitmap FPDivideIcon { get { return Get("FPDIVIDE"); } }
        internal static Bitmap FPExpIcon { get { return Get("FPEXP"); } }
        internal static Bitmap FPFixIcon { get { return Get("FPFIX"); } }
        internal static Bitmap FPFltIcon { get { return Get("FPFLT"); } }
        internal static Bitmap FPMovIcon { get { return Get("FPMOV"); } }
        internal static Bitmap FPMultiplyIcon { get { return Get("FPMULTIPLY"); } }
        internal static Bitmap FPPwrIcon { get { return Get("FPPWR"); } }
        internal static Bitmap FPRad2DegIcon { get { return Get("RAD>DEG"); } }
        internal static Bitmap FPSinIcon { get { return Get("FPSIN"); } }
        internal static Bitmap FPSqrtIcon { get { return Get("FPSQRT"); } }
        internal static Bitmap FPSubtractIcon { get { return Get("FPSUBTRACT"); } }
        internal static Bitmap FPTanIcon { get { return Get("FPTAN"); } }
        internal static Bitmap FPlogIcon { get { return Get("FPLOG"); } }
        internal static Bitmap FleqIcon { get { return Get("FLEQ"); } }
        internal static Bitmap FlgeIcon { get { return Get("FLGE"); } }
        internal static Bitmap FlgtIcon { get { return Get("FLGT"); } }
        internal static Bitmap FlleIcon { get { return Get("FLLE"); } }
        internal static Bitmap FlltIcon { get { return Get("FLLT"); } }
        internal static Bitmap FlneIcon { get { return Get("FLNE"); } }
        internal static Bitmap JmeIcon { get { return Get("JME"); } }
        internal static Bitmap JmpIcon { get { return Get("JMP"); } }
        internal static Bitmap LBMPIcon { get { return Get("\u250C"); } }
        internal static Bitmap MReadIcon { get { return Get("MREAD"); } }
        internal static Bitmap MWriteIcon { get { return Get("MWRITE"); } }
        internal static Bitmap MacrIcon { get { return Get("MACR"); } }
        internal static Bitmap MacwIcon { get { return Get("MACW"); } }
        internal static Bitmap MaxWIcon { get { return Get("MAXW"); } }
        internal static Bitmap MovIcon { get { return Get("MOV"); } }
        /// <summary>
        /// "MOVECOMMAND", at eleven characters the longest label, is drawn at 7 as well.
        /// </summary>
        internal static Bitmap MoveCommandIcon { get { return Get("MOVECOMMAND"); } }
        internal static Bitmap MsgIcon { get { return Get("MSG"); } }
        internal static Bitmap MsgfIcon { get { return Get("MSGF"); } }
        internal static Bitmap MultiplyIcon { get { return Get("MULTIPLY"); } }
        internal static Bitmap MvnIcon { get { return Get("MVN"); } }
        internal static Bitmap NegIcon { get { return Get("NEG"); } }
        internal static Bitmap NewAddIcon { get { return Get("NEWADD"); } }
        internal static Bitmap NewAndIcon { get { return Get("NEWAND"); } }
        internal static Bitmap NewCntIcon { get { return Get("NEWCNT"); } }
        internal static Bitmap NewCntrIcon { get { return Get("NEWCNTR"); } }
        internal static Bitmap NewDivIcon { get { return Get("NEWDIV"); } }
        internal static Bitmap NewMulIcon { get { return Get("NEWMUL"); } }
        internal static Bitmap NewOrIcon { get { return Get("NEWOR"); } }
        internal static Bitmap NewSubIcon { get { return Get("NEWSUB"); } }
        internal static Bitmap NewXorIcon { get { return Get("NEWXOR"); } }
        internal static Bitmap NormalLIcon { get { return Get("\u2514"); } }
        internal static Bitmap OpenedBMPIcon { get { return Get("-| |-"); } }
        internal static Bitmap OutBmpIcon { get { return Get("-( )-"); } }
        internal static Bitmap OutNotIcon { get { return Get("-(/)-"); } }
        internal static Bitmap RETIcon { get { return Get("RET"); } }
        internal static Bitmap RegWIcon { get { return Get("REGW"); } }
        internal static Bitmap RemIcon { get { return Get("REM"); } }
        internal static Bitmap RemfIcon { get { return Get("REMF"); } }
        internal static Bitmap ResetIcon { get { return Get("-(R)-"); } }
        internal static Bitmap RotIcon { get { return Get("ROT"); } }
        internal static Bitmap SBNIcon { get { return Get("SBN"); } }
        internal static Bitmap SBSIcon { get { return Get("SBS"); } }
        internal static Bitmap SchWIcon { get { return Get("SCHW"); } }
        internal static Bitmap ScpIcon { get { return Get("SCP"); } }
        internal static Bitmap SectionIcon { get { return Get("SECTION"); } }
        internal static Bitmap SetIcon { get { return Get("-(S)-"); } }
        internal static Bitmap ShtrIcon { get { return Get("SHTR"); } }
        /// <summary>
        /// Single-character labels like this one are drawn at the largest size, 16.
        /// </summary>
        internal static Bitmap SimpleLineIcon { get { return Get("\u2500"); } }
        internal static Bitmap SubtractIcon { get { return Get("SUBTRACT"); } }
        internal static Bitmap TBMPIcon { get { return Get("\u252C"); } }
        internal static Bitmap TmdIcon { get { return Get("TMD"); } }
        internal static Bitmap TmrIcon { get { return Get("TMR"); } }
        internal static Bitmap TpulseIcon { get { return Get("TPULSE"); } }
        internal static Bitmap UpsideDnTBMPIcon { get { return Get("\u2534"); } }
        internal static Bitmap VerticalIcon { get { return Get("\u2502"); } }
    }
}
