using SELRADOR.SubOpData.ContourPanelInputlistItem;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    /// <summary>
    /// Klass för att abandon och approach på öppna konturer
    /// </summary>
    public class OpenContourAbandon : ContourAbandon
    {
        /// <summary>
        /// Konstructor which calls the parent class
        /// </summary>
        /// <param name="iAxs"></param>
        public OpenContourAbandon(MachinePostProc.AxesSpindles iAxs) : base(iAxs)
        {
        }

        /// <summary>
        /// Public method åstakomma vanlig linje med approach
        /// </summary>
        /// <param name="convertedPocketNCCodeList">Lista med alla rader i konturen</param>
        /// <param name="g41g42Temp"> g41 g42 som ska användas fir approach/abandon som temporär variabel</param>
        /// <param name="approachVal"> Vilken av approach metoderna som ska användas</param>
        /// <param name="diamVal"> Verktgsdiameterns stolek</param>
        /// <param name="m3Rotation"> Är spindeln aktiv</param>
        /// <param name="downMilling"> Nedfräsning eller uppfräsning används</param>
        /// <param name="approachID"> Vilken sida av konturen approach ska skapas på</param>
        /// <param name="approachOverlap"> hur mycket approach fasen ska övelappar abandon</param>
        public void GetOpenLineCode(ref List<ContourLine> convertedPocketNCCodeList, string g41g42Temp,
        double approachVal, double diamVal, Boolean m3Rotation, Boolean downMilling, int approachID,
        double approachOverlap, double nrOfPasses, string approachDirection, Boolean abandonIsG0, int correctionNumber)
        {
            // setFirst and approachOnce are fixed here, so every call generates one approach as
            // the first one.
            int setFirst = 1;
            Boolean approachOnce = true;
            // Ska bara göras ifall approach fas ska räknas med
            int iapproachRowID = 0;
            // approachID is passed on as the row ID and is also used below to pick the side. A
            // value of -1 or less skips both the extension and the approach.
            iapproachRowID = approachID;

            // Vilken tabell har fått nåd av approach
            if (iapproachRowID > -1)
            {

                // Vilken sida av konturen ska approach/abandon fasen göras med
                Boolean outsideContour = false;
                // Only 1 selects the outside of the contour. Every other non-negative value means
                // the inside.
                if (approachID == 1) { outsideContour = true; }

                // Extendar konturen om approach overlap har valts
                if (approachOverlap > 0)
                {
                    // The contour is extended before the approach is generated, so the approach
                    // attaches to the extended ends.
                    ExtendContour extendLine = new ExtendContour(g41g42Temp, iapproachRowID, convertedPocketNCCodeList,
                    approachOverlap, outsideContour, FirstAxis, SecondAxis);
                    // The list is replaced rather than edited. Because the parameter is ref, the
                    // caller sees the new list.
                    convertedPocketNCCodeList = extendLine.GetExtendedLine();
                }

                GenerateApproachAbandon approachAbandon = new GenerateApproachAbandon(Axs);

                convertedPocketNCCodeList = approachAbandon.GenerateApproachAbandonOnLine(convertedPocketNCCodeList,
                iapproachRowID, g41g42Temp, diamVal,
                approachVal, approachID, setFirst, approachOnce,
                approachOverlap, nrOfPasses, approachDirection, abandonIsG0, correctionNumber);
            }
        }
        /// <summary>
        /// Public method åstakomma Cirkeln med approach
        /// </summary>
        /// <param name="convertedPocketNCCodeList">Lista med alla rader i konturen</param>
        /// <param name="g41g42Temp"> g41 g42 som ska användas fir approach/abandon som temporär variabel</param>
        /// <param name="approachVal"> Vilken av approach metoderna som ska användas</param>
        /// <param name="diamVal"> Verktgsdiameterns stolek</param>
        /// <param name="m3Rotation"> Är spindeln aktiv</param>
        /// <param name="downMilling"> Nedfräsning eller uppfräsning används</param>
        /// <param name="approachID"> Vilken sida av konturen approach ska skapas på</param>
        /// <param name="approachOverlap"> hur mycket approach fasen ska övelappar abandon</param>
        public void GetOpenArcCode(ref List<ContourLine> convertedPocketNCCodeList, string g41g42Temp,
        double approachVal, double diamVal, Boolean m3Rotation, Boolean downMilling, int approachID, double approachOverlap,
        double nrOfPasses, string approachDirection, Boolean abandonIsG0, int correctionNumber)
        {


            int setFirst = 1;
            Boolean approachOnce = true;

            // Ska bara göras ifall approach fas ska räknas med
            int iapproachRowID = 0;
            iapproachRowID = approachID;

            // Vilken tabell har fått nåd av approach
            if (iapproachRowID > -1)
            {

                // Vilken sida av konturen ska approach/abandon fasen göras med
                Boolean outsideContour = false;
                if (approachID == 1) { outsideContour = true; }
                GenerateApproachAbandon approachAbandon = new GenerateApproachAbandon(Axs);


                // Ifall approach overlap valts ska konturen göras längre på sidan om konturen ska göras
                if (approachOverlap > 0)
                {
                    ExtendContour extendArc = new ExtendContour(g41g42Temp, iapproachRowID, convertedPocketNCCodeList, approachOverlap, outsideContour, FirstAxis, SecondAxis);

                    // Får den utökade linjen i konturen
                    convertedPocketNCCodeList = extendArc.GetExtendedArc();

                    // Själva Approach/abandon fasen skapas i koden
                    convertedPocketNCCodeList = approachAbandon.GenerateApproachAbandonOnLine(convertedPocketNCCodeList, iapproachRowID + 1,
                    g41g42Temp, diamVal, approachVal, approachID,
                    setFirst, approachOnce, approachOverlap, nrOfPasses, approachDirection, abandonIsG0, correctionNumber);
                }

                // Ifall approachOverlap är 0 ska approach fasen läggas till konturen
                else
                {
                    // The arc variant is used only when there is no overlap. An overlap of 0 or
                    // less leaves the contour unextended.
                    convertedPocketNCCodeList = approachAbandon.GenerateApproachAbandonOnArc(convertedPocketNCCodeList, iapproachRowID,
                    g41g42Temp, diamVal, approachVal, approachID,
                    setFirst, approachOnce, false, approachOverlap, 0, nrOfPasses, approachDirection, abandonIsG0, correctionNumber);
                }
            }
        }
    }

    /// <summary>
    /// Klass för att vända en kontur
    /// </summary>
    public class ReverseContour
    {
        public List<ContourLine> convertedPocketNCCodeList { get; set; }
        public double g41g42Val { get; set; }
        public string FirstAxis { get; set; }
        public string SecondAxis { get; set; }
        public ReverseContour(List<ContourLine> iconvertedPocketNCCodeList, double ig41g42Val, string iFirstAxis, string iSecondAxis)
        {
            convertedPocketNCCodeList = iconvertedPocketNCCodeList;
            g41g42Val = ig41g42Val;
            FirstAxis = iFirstAxis;
            SecondAxis = iSecondAxis;
        }


        /// <summary>
        /// Metod for att vanda en hel linje
        /// </summary>
        /// <param name="convertedPocketNCCodeList">Konturlinjen som ska vändas</param>
        /// <returns> Returnerar den vända linjen</returns>
        public List<ContourLine> ReverseThisContour(List<ContourLine> convertedPocketNCCodeList, double g41g42Val)
        {
            // Lista som ska innehålla den omvända konturen
            List<ContourLine> convertedReverseLines = new List<ContourLine>();

            // Loopen körs igenom första gången för att se säkerställa att det finns kordinater i alla rader i konturen
            for (int i = 0; i < convertedPocketNCCodeList.Count; i++)
            {
                // Ifall raden saknar värden ska null retuneras
                if (convertedPocketNCCodeList[i].CurrentContour.Count() == 0)
                {
                    ErrorFeedback(i);
                    return null;
                }
            }


            // Denna loop körs igenom andra gången för att vända på linjen
            for (int i = 0; i < convertedPocketNCCodeList.Count(); i++)
            {
                // En kopia med samma innehåll som den kopierade linjen
                // Denna innehåller mat och andra värden som inte ska vändas men som ska vara med i den vända linjen som retuneras
                ContourLine tempLine = new ContourLine(new SortedList<string, double>(), convertedPocketNCCodeList[i].LType, convertedPocketNCCodeList[i].additionalText);

                // Loopar igenom raden i alla keys i raden
                foreach (string key in convertedPocketNCCodeList[i].CurrentContour.Keys)
                {

                    //Får innehållet i raden
                    tempLine.CurrentContour.Add(key, convertedPocketNCCodeList[i].CurrentContour[key]);
                }

                // Den här tempLinen innehåller endast värderna som koden ska vända på
                ContourLine fromPreLine = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default, "");

                // Ifall den första iterationen ska fromPreLine få innehållet i den sista linjen i kopian (som är en kopia av orginallinjen)
                if (i == 0)
                {
                    // fromPreLine refers to the last entry of the input list itself, not a copy.
                    // The Add calls below therefore write the missing axes into the caller's list.
                    fromPreLine = convertedPocketNCCodeList[convertedPocketNCCodeList.Count() - 1];
                    // Orginalet linjentypen i den andra iterationen för reverse int fungerar
                    fromPreLine.LType = convertedPocketNCCodeList[convertedPocketNCCodeList.Count() - 1].LType;

                    // Ifall Första värdet eller sista värdet inte finns med i den sista radens innehåll
                    if (convertedPocketNCCodeList.Count > 1)
                    {
                        if (!fromPreLine.CurrentContour.ContainsKey(FirstAxis))
                        {
                            // A line may omit an axis it does not move. In that case the value is
                            // taken from the nearest earlier line that contains that axis.
                            fromPreLine.CurrentContour.Add(FirstAxis, GetLastAxisValue(convertedPocketNCCodeList, convertedPocketNCCodeList.Count() - 2, FirstAxis));
                        }
                        if (!fromPreLine.CurrentContour.ContainsKey(SecondAxis))
                        {
                            fromPreLine.CurrentContour.Add(SecondAxis, GetLastAxisValue(convertedPocketNCCodeList, convertedPocketNCCodeList.Count() - 2, SecondAxis));
                        }
                    }
                }
                // Ifall inte den första iterationen ska fromPreline bli till värdena från föregående rad
                else
                {
                    // An axis missing from the previous line is taken from the nearest earlier
                    // line that holds it.
                    fromPreLine = convertedPocketNCCodeList[i - 1];
                    // Orginalet linjentypen i den andra iterationen för reverse int fungerar
                    fromPreLine.LType = convertedPocketNCCodeList[i - 1].LType;
                }

                // X värdet från fromPreline
                double xTarget = fromPreLine.CurrentContour.ContainsKey(FirstAxis) ? fromPreLine.CurrentContour[FirstAxis] : GetLastAxisValue(convertedPocketNCCodeList, i - 1, FirstAxis);
                // Y värdet från fromPreline
                double yTarget = fromPreLine.CurrentContour.ContainsKey(SecondAxis) ? fromPreLine.CurrentContour[SecondAxis] : GetLastAxisValue(convertedPocketNCCodeList, i - 1, SecondAxis);

                ContourLine optimisedLine = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default, "");
                // Om linjen inte har någon g kod ska den ändras till g = 1 (Linjär)
                if (!tempLine.CurrentContour.ContainsKey("G"))
                {
                    // This default is applied only to the copy. A line with no G is treated as a
                    // linear move.
                    tempLine.CurrentContour["G"] = 1;
                }

                // Ifall linjen är linjär ska denna göras enligt koden nedan
                if (tempLine.CurrentContour["G"] == 0 || tempLine.CurrentContour["G"] == 1)
                {
                    optimisedLine = GetReversedLines(tempLine, xTarget, yTarget, g41g42Val);
                    // Det blir en slags optimering här med Reverse.Contour, då koden istället för att plocka ut orginallinjerna
                    // Lädger in dem från slutet i listan också byter koden plats på de värden som får vektorköminstruktionerna(g41 g42)
                    // Att byta compcontrol
                    convertedReverseLines.Insert(0, optimisedLine);
                }
                // Ifall linjen är en cirkelbåge ska den vändas som en cirkel
                else if (tempLine.CurrentContour["G"] == 2 || tempLine.CurrentContour["G"] == 3)
                {
                    optimisedLine = GetReversedCircles(tempLine, xTarget, yTarget);
                    convertedReverseLines.Insert(0, optimisedLine);

                }

                // Ifall konturen är kluven ska denna linje ska i vissa fall placeras in en gång till för att konturen ska stänga
                if (i == convertedPocketNCCodeList.Count() - 1 && convertedReverseLines.Count() > 0)
                {
                    convertedReverseLines.Insert(0, convertedReverseLines[convertedReverseLines.Count() - 1]);
                    convertedReverseLines.RemoveAt(convertedReverseLines.Count() - 1);
                }
            }
            return convertedReverseLines;
        }


        /// <summary>
        /// metoden roterar en vanlig linje (retunerar x,y värdena från föregående rad
        /// </summary>
        /// <param name="currentLine"></param>
        /// <param name="xTarget"></param>
        /// <param name="yTarget"></param>
        /// <returns></returns>
        private ContourLine GetReversedLines(ContourLine currentLine, double xTarget, double yTarget, double g41g42Val)
        {
            // The key includes a leading space, so this branch only acts on entries stored under "
            // G", not under "G".
            string axiselement = " G";
            if (currentLine.CurrentContour.ContainsKey(axiselement))
            {
                // Hanterar spegelingen för reverseContour då 41 och 42 behöver bytas om de blir påverkande av det
                if (currentLine.CurrentContour[axiselement] == 41 || currentLine.CurrentContour[axiselement] == 42)
                {
                    currentLine.CurrentContour.Remove(axiselement);
                    currentLine.CurrentContour.Add(axiselement, 40);
                }
                else if (currentLine.CurrentContour[axiselement] == 40 && g41g42Val == 41)
                {
                    currentLine.CurrentContour.Remove(axiselement);
                    currentLine.CurrentContour.Add(axiselement, 42);
                }
                else if (currentLine.CurrentContour[axiselement] == 40 && g41g42Val == 42)
                {
                    currentLine.CurrentContour.Remove(axiselement);
                    currentLine.CurrentContour.Add(axiselement, 41);
                }                
            }

            // Ta bort värdena i key FirstAxis
            currentLine.CurrentContour.Remove(FirstAxis);
            // Ta bort värdena i key SecondAxis
            currentLine.CurrentContour.Remove(SecondAxis);
            // Lägg till värdet från föregående Rad i koden
            currentLine.CurrentContour.Add(FirstAxis, xTarget);
            // Lägg till värdet från föregående Rad i koden
            currentLine.CurrentContour.Add(SecondAxis, yTarget);

            return currentLine;
        }

        /// <summary>
        /// Roterar raden ifall raden har en cirkelbåge
        /// </summary>
        /// <param name="currentLine"></param>
        /// <param name="xTarget"></param>
        /// <param name="yTarget"></param>
        /// <returns></returns>
        private ContourLine GetReversedCircles(ContourLine currentLine, double xTarget, double yTarget)
        {
            // A new line is built, so LType, additionalText and any key other than G, the two
            // axes, I/J/K/R and F are dropped from arcs.
            ContourLine reversedLine = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);
            double calculatedI = 0;
            double calculatedJ = 0;
            double calculatedK = 0;
            if (currentLine.CurrentContour.ContainsKey("I") && currentLine.CurrentContour.ContainsKey("J"))
            {
                calculatedI = xTarget + currentLine.CurrentContour["I"] - currentLine.CurrentContour[FirstAxis];
                calculatedJ = yTarget + currentLine.CurrentContour["J"] - currentLine.CurrentContour[SecondAxis];
            }
            else if (currentLine.CurrentContour.ContainsKey("I") && currentLine.CurrentContour.ContainsKey("K"))
            {
                calculatedI = xTarget + currentLine.CurrentContour["I"] - currentLine.CurrentContour[FirstAxis];
                // K is paired with SecondAxis, so the arc plane is the one spanned by FirstAxis
                // and SecondAxis.
                calculatedK = yTarget + currentLine.CurrentContour["K"] - currentLine.CurrentContour[SecondAxis];
            }
            // Ifall g koden i raden är 2 ska denna bytas ut till 3 och tvärtom.
            // detta sker för att cirkelbågen ska vara riktiga I andra delar av settupen
            if (currentLine.CurrentContour["G"] == 2)
            {
                reversedLine.CurrentContour.Add("G", 3);
            }
            else
            {
                reversedLine.CurrentContour.Add("G", 2);
            }

            reversedLine.CurrentContour.Add(FirstAxis, xTarget);
            reversedLine.CurrentContour.Add(SecondAxis, yTarget);

            // Eftersom kompenseringen är beroende på mittpunkten för cirkeln ska den I raden ändras i negativ riktning ifall koden är G2 eller G3
            if (currentLine.CurrentContour.ContainsKey("I") && currentLine.CurrentContour.ContainsKey("J"))
            {
                reversedLine.CurrentContour.Add("I", calculatedI);
                reversedLine.CurrentContour.Add("J", calculatedJ);
            }
            else if (currentLine.CurrentContour.ContainsKey("I") && currentLine.CurrentContour.ContainsKey("K"))
            {
                reversedLine.CurrentContour.Add("I", calculatedI);
                reversedLine.CurrentContour.Add("K", calculatedK);
            }
            else if (currentLine.CurrentContour.ContainsKey("R"))
            {
                // R is copied unchanged. Swapping both the end points and the direction keeps the
                // same arc.
                reversedLine.CurrentContour.Add("R", currentLine.CurrentContour["R"]);
            }

            // Om raden innehåller värdet för hastigheten F ska denna också läggas till i denna raden
            if (currentLine.CurrentContour.ContainsKey("F"))
            {
                reversedLine.CurrentContour.Add("F", currentLine.CurrentContour["F"]);
            }

            return reversedLine;
        }

        private double GetLastAxisValue(List<ContourLine> lines, int fromIndex, string axis)
        {
            for (int k = fromIndex; k >= 0; k--)
            {
                if (lines[k].CurrentContour.ContainsKey(axis))
                {
                    return lines[k].CurrentContour[axis];
                }
            }
            throw new KeyNotFoundException(axis);
        }

        /// <summary>
        /// Metod som används ifall värdet som ska roteras råkar vara noll vilket skulle orsaka omvänt blanksnitt i koden
        /// </summary>
        /// <param name="contourNro"></param>
        /// <returns></returns>
        private void ErrorFeedback(int contourNro)
        {
        }
    }
}
