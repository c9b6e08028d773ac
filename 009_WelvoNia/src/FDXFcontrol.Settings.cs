/*
 * Partial class members that hold the display and conversion settings of the DXF control. The
 * machine type, plane and diameter choice are turned into axis labels and scale factors. Limits,
 * origin, rotation, scale and tolerances are kept in fields and, where the fDxfTextGraph object
 * exists, passed on to it. Spline objects are converted into line buffers. Click selection runs on
 * a worker thread started from a timer, and the UI parts it changes are updated through Invoke.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;


namespace WelvoNia
{
    public partial class FDXFcontrol : TelmeDor.TouchEventControl
    {
        /// <summary>
        /// Nastaví typ programování - zda soustruh nebo frézka
        /// a rovinu (do panelu Selekce) 
        ///  POZOR, od verze 4.14.9 je toto nutný nastavení podle typu programu
        /// </summary>
        /// <param name="bLathe">True-Soustruh, False-frézka</param>
        /// <param name="iPlane">Rovina</param>
        /// <param name="iDiam">Diameter</param>
        /// <param name="iIncSys">Inkrementální systém (mm, 1/coulse) nebo -1, pokud se neřeší</param>
        public void SetMillLatheType(bool bLathe, PlaneProperty iPlane, DiamProperty iDiam, int iIncSys)
        {
            // bLathe is stored in TypeModeMill unchanged, so the flag's meaning follows the
            // parameter: true for lathe.
            this.TypeModeMill = bLathe;
            // Values outside the FirstDiam..BothRadius range fall back to BothRadius. Values
            // outside G17XY..G19CZ fall back to G17XY on the next line.
            if (iDiam < DiamProperty.FirstDiam || iDiam > DiamProperty.BothRadius) iDiam = DiamProperty.BothRadius;
            if (iPlane < PlaneProperty.G17XY || iPlane > PlaneProperty.G19CZ) iPlane = PlaneProperty.G17XY;
            // -1 leaves incSys as it is. Any other value outside 0..9 is stored as 0.
            if (iIncSys != -1)
            {
                if (iIncSys < 0 || iIncSys > 9) iIncSys = 0;
                this.incSys = iIncSys;
            }
            // The fields are written before the properties. The property setters then see no
            // change and skip SetAxToPlane, so the explicit call at the end is what rebuilds the
            // axis labels exactly once.
            this.iIndexDiam = iDiam;
            this.iIndexPlane = iPlane;
            this.SelectedIndexDiam = iDiam;
            this.SelectedIndexPlane = iPlane;
            this.SetAxToPlane();
        }

        /// <summary>
        ///  Nastaví příslušné osy podle roviny
        /// </summary>
        private void SetAxToPlane()
        {
            // Builds strAx1/strAx2 (axis labels with an optional "Ø" prefix) and ddiam1/ddiam2
            // (factor 2 for an axis shown as a diameter, otherwise 1). The first switch works on
            // the two positions in diameter terms; the second maps them onto the plane's axes.
            string strsetStart1 = "";
            string strsetStart2 = "";
            ddiam1 = 1;
            ddiam2 = 1;
            // Any diameter value other than the three cases below, such as BothRadius, leaves both
            // prefixes empty and both factors at 1.
            switch (iIndexDiam)
            {
                case DiamProperty.FirstDiam:
                    strsetStart1 = "Ø";
                    ddiam1 = 2;
                    break;
                case DiamProperty.SecondDiam:
                    strsetStart2 = "Ø";
                    ddiam2 = 2;
                    break;
                case DiamProperty.BothDiam:
                    strsetStart1 = "Ø";
                    strsetStart2 = "Ø";
                    ddiam1 = 2;
                    ddiam2 = 2;
                    break;
            }
            // A plane value matching no case leaves strAx1 and strAx2 as they were; only the
            // factors were reset above.
            switch (iIndexPlane)
            {
                case PlaneProperty.G17XY:
                    strAx1 = strsetStart1 + "X";
                    strAx2 = strsetStart2 + "Y";
                    break;
                // In ZX the axes are swapped: Z takes the second setting and X the first, so the
                // factors are recomputed to follow the labels. Example with FirstDiam: strAx1 =
                // "Z", strAx2 = "ØX", ddiam1 = 1, ddiam2 = 2.
                case PlaneProperty.G18ZX:
                    strAx1 = strsetStart2 + "Z";
                    strAx2 = strsetStart1 + "X";
                    if (strsetStart2.Length == 0) ddiam1 = 1;
                    else ddiam1 = 2;
                    if (strsetStart1.Length == 0) ddiam2 = 1;
                    else ddiam2 = 2;
                    break;
                case PlaneProperty.G19YZ:
                    strAx1 = strsetStart1 + "Y";
                    strAx2 = strsetStart2 + "Z";
                    break;
                case PlaneProperty.G17XC:
                    strAx1 = strsetStart1 + "X";
                    strAx2 = strsetStart2 + "C";
                    break;
                case PlaneProperty.G19CZ:
                    strAx1 = strsetStart1 + "C";
                    strAx2 = strsetStart2 + "Z";
                    break;
            }
        }
        
        /// <summary>
        /// Nastaví min a max hodnoty kontejneru 
        /// </summary>
        /// <param name="setXmax">Max X</param>
        /// <param name="setXmin">Min X</param>
        /// <param name="setYmax">Max Y</param>
        /// <param name="setYmin">Min Y</param>
        public void InitMinMaxValueSet(double setXmax, double setXmin, double setYmax, double setYmin)
        {
            // The limits are kept in the control even when no graph exists yet. They are forwarded
            // only if fDxfTextGraph is already created.
            maxX = setXmax;
            minX = setXmin;
            maxY = setYmax;
            minY = setYmin;
            if (this.fDxfTextGraph != null)
            {
                this.fDxfTextGraph.InitMinMaxValueSet(maxX, minX, maxY, minY);
            }
        }
        /// <summary>
        /// Resetuje min a max hodnoty do výchozího stavu
        /// </summary>
        public void InitMinMaxValueReset()
        {
            // NaN marks all four limits as unset.
            maxX = double.NaN;
            minX = double.NaN;
            maxY = double.NaN;
            minY = double.NaN;
            if (this.fDxfTextGraph != null)
            {
                this.fDxfTextGraph.InitMinMaxValueReset();
            }
        }
        /// <summary>
        /// Pøevede bitmapu do pamìti jako spojitou èáru
        /// </summary>
        /// <returns>Vrací bitmapu (kopii)s vykreslenou polyliní</returns>
        public Bitmap GetBitmapGraph()
        {
            // Returns a clone of the buffer, so the caller owns the result and can dispose it
            // without touching the control's buffer. Returns null before any buffer exists.
            if (bitmapBuffer0 != null)
            {
                return (Bitmap)bitmapBuffer0.Clone();
            }
            return null;
        }

        /// <summary>
        /// Vrátí prostor pro další vykreslování
        /// </summary>
        public int GetHeight
        {
            get
            {
                // The fixed top bar height is subtracted only when the bar is both fixed and
                // visible. The status bar height is always subtracted.
                if (this.bFixButtonBar && this.bVisSelChange)
                {
                    return this.ClientSize.Height - this.topFixHeight - this.iHeightStBar;
                }
                return this.ClientSize.Height - this.iHeightStBar; ;
            }
        }
        /// <summary>
        /// Vrátí indexy roviny a diametru
        /// </summary>
        public DiamProperty SelectedIndexDiam
        {
            get { return iIndexDiam; }
            set
            {
                // SetAxToPlane runs only on a real change, so setting the same value does not
                // rebuild the labels.
                if (this.iIndexDiam != value)
                {
                    this.iIndexDiam = value;
                    this.SetAxToPlane();
                }
            }
        }

        /// <summary>
        /// Vrátí indexy roviny a diametru
        /// </summary>
        public PlaneProperty SelectedIndexPlane
        {
            get { return iIndexPlane; }
            set
            {
                // Same change check as for the diameter: assigning the current plane does nothing.
                if (this.iIndexPlane != value)
                {
                    this.iIndexPlane = value;
                    this.SetAxToPlane();
                }
            }
        }
        /// <summary>
        /// Pøevede string s definicemi pro funkci Property
        /// </summary>
        /// <returns>Definice properties</returns>
        public string GetItemsProperty()
        {
            // "---" is returned when no graph object exists.
            if (fDxfTextGraph != null)
            {
                return fDxfTextGraph.GetProperty();
            }
            else return "---";
        }
        /// <summary>
        /// Vrací Flag, že načtený DXF soubor má nějakyé bloky
        /// </summary>
        /// <returns>True - obsahuje blok, False - neobsahuje</returns>
        public bool GetHasDxfBlocks()
        {
            if (fDxfTextGraph != null)
            {
                return fDxfTextGraph.GetHasDxfBlocks();
            }
            return false;
        }
        /// <summary>
        /// Vrátí aktuální pozici origa
        /// </summary>
        /// <param name="origoGet">Objekt s pozicí (bude vyplněn)</param>
        /// <returns>True - proveedena změna, Flase=žádná nebo chyba</returns>
        public bool GetOrigoPoint(ref TelmeDor.DxfConverter.DoublePoint origoGet)
        {
            // Returns true whenever the graph exists, whether or not the point changed. Without a
            // graph, origoGet is left untouched and false is returned.
            bool retBool = false;
            if (fDxfTextGraph != null)
            {
                origoGet = fDxfTextGraph.OrigoPoint;
                retBool = true;
            }
            return retBool;

        }

        /// <summary>
        /// Nastaví origo na zadaný bod
        /// </summary>
        /// <param name="origoSet">Pozice origa</param>
        /// <returns>True - proveedena změna, Flase=žádná nebo chyba</returns>
        public bool SetOrigoPoint(TelmeDor.DxfConverter.DoublePoint origoSet)
        {
            bool retBool = false;
            if (fDxfTextGraph != null)
            {
                // True only when the new point differs from the current one. An equal point skips
                // SetOrigo and the repaint.
                retBool = !fDxfTextGraph.OrigoPoint.Equals(origoSet);
                if (retBool)
                {
                    fDxfTextGraph.OrigoPoint = origoSet;
                    fDxfTextGraph.SetOrigo(false);
                    // A repaint is requested only once the control has painted at least once
                    // (bAfterPaint).
                    if (this.bAfterPaint)
                    {
                        this.Invalidate();
                    }
                }
            }
            return retBool;          
        }

        /// <summary>
        /// Nastaví stav, že rotace obsanuje pøi rotacích i pøepoèítání pozice WP
        /// </summary>
        public bool SetChangeWPwithRotation
        {
            // The flag is only stored here. SetBasicRotationValue hands it to the graph before
            // each rotation change.
            get { return this.bChangeWProt; }
            set
            {
                this.bChangeWProt = value; 
            }
        }

        /// <summary>
        /// Vrátí hodnotu zadané rotace celého kontejneru
        /// </summary>
        /// <param name="getRotValue">Stupně nastavené rotace</param>
        /// <returns>Vrací true, pokud doijde ke zmìèe</returns>
        public bool GetBasicRotationValue(ref double getRotValue)
        {
            // As with GetOrigoPoint, the result means "graph exists", not "value changed".
            bool retBool = false;
            if (fDxfTextGraph != null)
            {
                getRotValue = fDxfTextGraph.RotationValue;
                retBool = true;
            }
            return retBool;
        }

        /// <summary>
        /// Nastaví hodnotu zadané rotace celého kontejneru
        /// </summary>
        /// <param name="setRotValue">Stupně rotace</param>
        /// <returns>Vrací true, pokud doijde ke zmìèe</returns>
        public bool SetBasicRotationValue(double setRotValue)
        {
            bool retBool = false;
            if (fDxfTextGraph != null)
            {
                // Exact comparison: a rotation equal to the current one does nothing and returns
                // false.
                retBool = !fDxfTextGraph.RotationValue.Equals(setRotValue);
                if (retBool)
                {
                    // A rotation change during work-point editing (ChangeWP or ChangeCircleWP)
                    // cancels that editing first. The mode returns to Select, the pending WP flags
                    // are cleared, the status shows ready, and the freezing event is raised with
                    // true.
                    if (this.typeMod == SelectTypeProperty.ChangeWP || this.typeMod == SelectTypeProperty.ChangeCircleWP)
                    {
                        this.typeMod = SelectTypeProperty.Select;
                        this.DxfWPSet = false;
                        this.DxfWPSetArc = false;
                        this.FirstClickToWP = false;
                        this.labelStatus.Text = this.strReady;
                        this.Invalidate();
                        this.EventPositionFreezingFire(true);         // od 4.16.0.31

                    }
                    // The flag must reach the graph before RotationValue is assigned, so the
                    // rotation uses the current setting.
                    fDxfTextGraph.SetChangeWPwithRotation = this.bChangeWProt;
                    fDxfTextGraph.RotationValue = setRotValue;
                    this.LabelPosStatusRefresh(false);
                    this.EventDxfRotationChangeFire();      // Nutno dát tady, jinak to nevyvolá přepočet canonických bodů
                    if (fDxfTextGraph != null)
                    {
                        // The extra notification is raised only when the origin is away from
                        // (0,0).
                        if (fDxfTextGraph.OrigoPoint.X != 0 || fDxfTextGraph.OrigoPoint.Y != 0)
                        {
                            if (this._eZP != null) this._eZP.Invoke(this, new EventArgs());
                        }
                    }
                }
            }
            return retBool;
        }
        /// <summary>
        /// Nastavuje defaultní měřítko (od verze 4.14.7)
        /// </summary>
        public double DefaultScale
        {
            get
            {
                return dDefScale;
            }
            set
            {
                // Zero and NaN are ignored, keeping the previous scale.
                if (value != 0 && !double.IsNaN(value))
                {
                    // Recorded before the assignment so the label refresh can be told whether the
                    // scale really changed. The refresh runs only after the first paint.
                    bool bChgScale = dDefScale != value;
                    dDefScale = value;
                    if (fDxfTextGraph != null)
                    {
                        fDxfTextGraph.DefaultScale = dDefScale;
                    }
                    if (bAfterPaint)
                    {
                        this.LabelPosStatusRefresh(bChgScale);
                    }
                }
            }
        }
        /// <summary>
        /// Vraci procentovou hodnotu prekonvertovanych bloku, splajnu a textu
        /// </summary>
        public float GetOpenProgressPercent
        {
            get
            {
                // 0 is reported while no graph exists.
                if (fDxfTextGraph == null) return 0;
                return fDxfTextGraph.GetOpenProgressPercent;
            }
        }

        /// <summary>
        /// Transformtije objekt okolo polohy WP o úhel RotationValue 
        /// </summary>
        /// <param name="objectGraph">Objekt pro transformaci</param>
        /// <returns>True - transformace proběhla, False - neprěběhla</returns>
        public bool GetTransformRotObject(ref TelmeDor.DxfConverter.GraphObject objectGraph)
        {
            bool retBool = false;
            try
            {
                if (fDxfTextGraph == null) return false;
                // With rotation 0 and scale 1, the object is returned unchanged, yet the method
                // still reports true. The control's scale is pushed into the graph before
                // transforming, so a setting made on this control is what gets used.
                if (fDxfTextGraph.RotationValue != 0 || dDefScale != 1)
                {
                    fDxfTextGraph.DefaultScale = dDefScale;
                    // The ref argument is replaced with the transformed object returned by the
                    // graph. Any exception is swallowed and yields false.
                    objectGraph = fDxfTextGraph.GetTransformObject(objectGraph, 1);
                }
                retBool = true;
            }
            catch { }
            return retBool;
        }


        /// <summary>
        /// Prevadi spline na LWPolyline - od 4.12.34
        /// </summary>
        /// <param name="objectSpline">Objekt se splinem</param>
        /// <param name="tolerance">Toleranční hodnota (větší je jemnější). Obvykle 22</param>
        /// <param name="buflen">Navartuje se počet prvků bufferu, vrací se počet vytvořených - 1</param>
        /// <param name="buf">Je vytvořen / nebo modifikován buffer na xy body kontaktního papíru</param>
        /// <returns>die Anzahl der LWPila Linien erstellt oder Fehlercode (minus)</returns>
        public int GetLinesFromSpline(TelmeDor.DxfConverter.GraphObject objectSpline, double tolerance, ref int buflen, ref DxfSplineConvert.t_xyz[] buf)
        {
            try
            {
                // Only object types in the DXFSpline..DXFSpline_2013 range are converted; others
                // return -1. An exception later in the method returns -2. Otherwise the result is
                // whatever the chosen SplineToLines returns.
                if (objectSpline.Type < TelmeDor.DxfConverter.ObjectType.DXFSpline ||
                    objectSpline.Type > TelmeDor.DxfConverter.ObjectType.DXFSpline_2013) return -1;
                DxfSplineConvert dxfAlgoritms = new DxfSplineConvert();
                // The knot values are copied into a plain array, because both converters take a
                // double[].
                double[] knotValues = new double[objectSpline.SplineDef.KnotNum];
                if (objectSpline.SplineDef.KnotNum > 0)
                {
                    for (int i = 0; i < knotValues.Length; i++)
                        knotValues[i] = objectSpline.SplineDef.KnotPoints[i];
                }
                //// Zkusím interpolovaný algoritmus (od 18.2.2017)
                if (objectSpline.SplineDef.FitNum > 0  && objectSpline.SplineDef.CtrlNum == 0)
                {
                    // Fit-point path: used only when the spline has fit points and no control
                    // points. The new converter gets just the fit points; the old one also gets
                    // the degree and knots.
                    DxfSplineConvert.t_xyz[] SplinePoints = new DxfSplineConvert.t_xyz[objectSpline.SplineDef.FitNum];
                    for (int i = 0; i < objectSpline.SplineDef.FitNum; i++)
                    {
                        SplinePoints[i] = new DxfSplineConvert.t_xyz(objectSpline.SplineDef.FitPoints[i].X,objectSpline.SplineDef.FitPoints[i].Y,objectSpline.SplineDef.FitPoints[i].Z);
                    }
                    // SplineCalcNew chooses between DxfSplineConvert and DxfSplineConvert_old in
                    // both paths.
                    if (FDxfTextGraph.SplineCalcNew)
                    {
                        return dxfAlgoritms.SplineToLines(8, objectSpline.SplineDef.FitNum, SplinePoints, ref buflen, ref buf, tolerance);
                    }
                    else
                    {
                        return new DxfSplineConvert_old().SplineToLines(8, objectSpline.SplineDef.Degree, knotValues.Length,
                            objectSpline.SplineDef.FitNum, knotValues, SplinePoints, ref buflen, ref buf, tolerance);
                    }
                }
                // Klasický výpočet
                if (objectSpline.SplinePoints == null) return -1;
                // Control-point path: the array is sized from SplinePoints.Count, while the
                // converters are passed CtrlNum as the point count.
                DxfSplineConvert.t_xyz[] SplinePoints2 = new DxfSplineConvert.t_xyz[objectSpline.SplinePoints.Count];
                for (int i = 0; i < SplinePoints2.Length; i++)
                {
                    SplinePoints2[i] = new DxfSplineConvert.t_xyz(objectSpline.SplinePoints[i].PointX, objectSpline.SplinePoints[i].PointY, objectSpline.SplinePoints[i].PointZ);
                }
                if (FDxfTextGraph.SplineCalcNew)
                {
                    return dxfAlgoritms.SplineToLines(8, objectSpline.SplineDef.Degree, knotValues.Length,
                    objectSpline.SplineDef.CtrlNum, knotValues, SplinePoints2, ref buflen, ref buf, tolerance);
                }
                else
                {
                    return new DxfSplineConvert_old().SplineToLines(8, objectSpline.SplineDef.Degree, knotValues.Length,
                        objectSpline.SplineDef.CtrlNum, knotValues, SplinePoints2, ref buflen, ref buf, tolerance);
                }
            }
            catch (Exception)
            {
            }
            return -2;
        }

        /// <summary>
        /// Zapne a vypne režim zobrazení
        /// </summary>
        /// <param name="active">True - Aktivuje zobrazení. False - Vypne zobrazení</param>
        public void SetActive(bool active)
        {
            // Deactivation clears both pressed flags, so a press in progress is not continued.
            // Activation changes nothing here.
            if (!active)
            {
                bDown = active;
                bDownMouse = active;
            }
            // A pending drawing change is dropped and the control repainted once, only when
            // deactivating.
            if (bDrawChange && !active)
            {
                bDrawChange = false;
                Invalidate();
            }
        }

        /// <summary>
        /// Defaultní hodnota před desetinnou čárkou
        /// </summary>
        public int ToleranceDigitValue
        {
            get
            {
                // Number of decimal places implied by the tolerance: log10(1/tolerance), rounded
                // by Convert.ToInt32. Example: 0.001 gives log10(1000) = 3.
                return Convert.ToInt32((Math.Log(1.0 / minToleranceValue))/Math.Log(10));
            }
            set
            {
                // The sign is ignored and values above 11 are rejected. Example: 4 stores 10^-4 =
                // 0.0001, and 0 stores 1.
                if (value < 0) value = (-1) * value;
                if (value > 11) return;
                minToleranceValue = Math.Pow(10, (-value));
            }
        }

        /// <summary>
        /// Tolerance 
        /// </summary>
        public double ToleranceValue
        {
            get
            {
                return this.minToleranceValue;
            }
            set
            {
                // The sign is ignored. Values of 1 or more are rejected, leaving the tolerance
                // unchanged.
                if (value < 0) value = (-1) * value;
                if (value >= 1) return;
                minToleranceValue = value;
            }
        }
        /// <summary>
        /// tolerance pro krok uhlu pri konvertu spline prikazu
        /// </summary>
        public double ToleranceAngleStep
        {
            get
            {
                return this.minTolAngleStep;
            }
            set
            {
                // Only the sign is normalised; there is no upper limit.
                if (value < 0) value = (-1) * value;
                minTolAngleStep = value;
            }
        }
        /// <summary>
        /// Jedna se o soustruh ?? TRUE Ano G2/G3
        /// </summary>
        public bool SettingsCCabsValue
        {
            get
            {
                return this.bCCabsValue;
            }
            set
            {
                this.bCCabsValue = value;
            }
        }
        /// <summary>
        /// Nastartuje thread výběru - 4.12.19
        /// </summary>
        private void timerMain_Tick(object sender, EventArgs e)
        {
            try
            {
                // If the status bar is normally hidden, it is shown just for the duration of the
                // selection. The worker thread hides it again.
                if (!this.bStatusBar)
                {
                    this.panelStatus.Visible = true;
                }

                // The progress text is not shown during work-point editing, so that mode's own
                // status text stays.
                if (this.typeMod != SelectTypeProperty.ChangeWP && this.typeMod != SelectTypeProperty.ChangeCircleWP)
                {
                    this.labelStatus.Text = FDXFConvert_Language.SelectionProgress;
                }

                // Each tick starts a new thread running StartClickThread, so the hit test runs off
                // the UI thread. Start failures are reported through the message event rather than
                // thrown.
                Thread threadClickPoint = new Thread(new ThreadStart(StartClickThread));
                threadClickPoint.Priority = ThreadPriority.Normal;
                threadClickPoint.Name = "threadClickPoint";
                threadClickPoint.Start();
            }
            catch (Exception ex)
            {
                TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(12, 9, 902, 
                     "Dxfcontrol MainTick error:" + ex.Message);
            }
        }

        /// <summary>
        /// Nastartuje thread výběru prvního segumentu - 4.12.19
        /// </summary>
        private void StartClickFirstThread()
        {
            try
            {
                // Runs the hit test with the first-segment flag true. The drawing position is the
                // stored offset plus the graph's minimum X/Y. The origin found is recorded in
                // OrigoChange for later change checks.
                this.SetClickPoint(this.stX, this.stY, this.dsX + this.fDxfTextGraph.minX, this.dsY + this.fDxfTextGraph.minY, this.stendX, this.stendY, true);
                this.OrigoChange = fDxfTextGraph.Origo2Point;
                if (!this.bStatusBar)
                {
                    // Control properties are changed through Invoke when called off the UI thread.
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new Action(() =>
                        {
                            this.panelStatus.Visible = false;
                        }));
                    }
                    else
                    {
                        this.panelStatus.Visible = false;
                    }
                }
                // ClickFinished is run synchronously on the UI thread with true and the found
                // index. Any exception in this method, including from that call, goes to the
                // message event.
                base.Invoke(this.ClickFinished, new object[] { true, this.foundIndex });
            }
            catch (Exception ex)
            {
                TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(12, 9, 902, 
                     "Dxfcontrol Thread error:" + ex.Message);
            }
        }

        /// <summary>
        /// Worker body for ordinary clicks: runs the hit test with the first-segment flag false,
        /// then restores the status UI. It repaints only if the origin moved since the last
        /// recorded value.
        /// </summary>
        private void StartClickThread()
        {
            try
            {
                this.SetClickPoint(this.stX, this.stY, this.dsX + this.fDxfTextGraph.minX, this.dsY + this.fDxfTextGraph.minY, this.stendX, this.stendY, false);

                // With the status bar hidden, the temporary panel is hidden again; otherwise the
                // ready text is restored, except in work-point editing.
                if (!this.bStatusBar)
                {
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new Action(() =>
                        {
                            this.panelStatus.Visible = false;
                        }));
                    }
                    else
                    {
                        this.panelStatus.Visible = false;
                    }
                }
                else
                {
                    if (this.typeMod != SelectTypeProperty.ChangeWP && this.typeMod != SelectTypeProperty.ChangeCircleWP)
                    {
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new Action(() =>
                            {
                                this.labelStatus.Text = strReady;
                            }));
                        }
                        else
                        {
                            this.labelStatus.Text = strReady;
                        }
                    }
                }
                // OrigoChange is updated before Invalidate, so the next click repaints only on a
                // further change.
                if (!this.fDxfTextGraph.Origo2Point.Equals(OrigoChange))
                {
                    OrigoChange = this.fDxfTextGraph.Origo2Point;
                    this.Invalidate();
                }

            }
            catch (Exception ex)
            {
                // Errors from the hit test or UI updates are not rethrown, because an unhandled
                // exception on this thread would end the process. They are passed to the message
                // event instead.
                TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(12, 9, 902, 
                     "Dxfcontrol Thread error:" + ex.Message);
            }
        }

    }
}
