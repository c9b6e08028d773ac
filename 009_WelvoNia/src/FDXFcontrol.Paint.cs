/*
 * Paints the drawing control in layers: the cached bitmap, then zoom-area, grid, origin and
 * hand-selection overlays, and finally a bar of round tool buttons whose look reflects the current
 * mode in typeMod and several toggle flags. The whole layout is derived from one unit, widthZ,
 * with integer arithmetic. When bFixButtonBar and bVisSelChange are both set, the buttons sit in
 * one row along the top, and the bitmap is pushed down by topFixHeight to make room for them. When
 * only bVisSelChange is set, a single current-mode icon sits in the top-left corner, and while
 * bDrawChange is set a three-column grid of all buttons is drawn below it. Every button is a
 * filled circle, a border and a bitmap; an Active bitmap or a brushSel fill marks the chosen mode
 * or an enabled toggle.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Resources;
using CalraDor;
using TelmeDor;

namespace WelvoNia
{
    public partial class FDXFcontrol : TouchEventControl
    {
        /// <summary>
        /// Drawing order matters because later calls cover earlier ones: the bitmap comes first,
        /// the overlays next and the buttons last, so the buttons stay visible above the drawing.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The flag is set before any drawing, so it is already true for this pass even if a
            // later drawing call throws.
            bAfterPaint = true;

            // topFix is the y coordinate of the button row, and topFixHeight is the band kept free
            // above the bitmap. With widthZ = 48, topFix = 12 and topFixHeight = 48 + 16 + (16 -
            // 12) = 68. The 48-pixel circles then span y 12 to 60, and the bitmap starts at y 68.
            if (bFixButtonBar && bVisSelChange)
            {
                topFix = widthZ / 4;
                topFixHeight = widthZ + widthZ / 3 + (widthZ / 3 - widthZ / 4);
            }
            else
            {
                // Without the fixed row no band is reserved, so the bitmap starts at y 0 and any
                // corner buttons are drawn over it.
                topFix = 0;
                topFixHeight = 0;
            }

            // This step is skipped while there is no bitmap, but the overlays below still draw on
            // the bare background. The bitmap is only ever shifted downward, never sideways.
            if (bitmapBuffer0 != null)
                e.Graphics.DrawImage(bitmapBuffer0, 0, topFixHeight);

            // The overlays follow the bitmap so they land on top of it; the grid lines are
            // optional, while the origin markers are always drawn.
            DrawZoomArea(e);
            if (bVisGridLines)
                DrawGridLines(e);
            // The selected plane index is cast to a byte for DrawOrigo, so in the default
            // unchecked context any value above 255 wraps around.
            DrawOrigo(e, (byte)SelectedIndexPlane);

            // The graph origin is drawn after the plane origin, so it covers the plane origin
            // wherever the two overlap.
            DrawGraphOrigo(e);

            // The selection rectangle is shown only in Hand mode; every other mode leaves it out.
            if (typeMod == SelectTypeProperty.Hand)
                DrawSelectRect(e);

            // This falls back to false while fDxfTextGraph is null, so the direction button simply
            // shows as off instead of throwing. It is read once and reused for both the fill and
            // the icon.
            bool visSelDirActive = fDxfTextGraph != null ? fDxfTextGraph.GraphSelectListReverse : false;

            /// Vykreslenie status baru ******************************
            if (bVisSelChange)
            {
                // Fixed row: slot k starts at x = widthZ/3 + k·4·widthZ/3. With widthZ = 48 the
                // slots start at 16, 80, 144, 208, 272 and so on, 64 pixels apart. Each x below is
                // written as a multiple of widthZ plus a third or two thirds of it; for example,
                // widthZ * 5 + widthZ * 2 / 3 is slot 4.
                if (bFixButtonBar)
                {
                    // Maps the mode's enum value to the slot that gets the red frame. Values 0 to
                    // 2 move to slots 2 to 4, values 3 and 4 move to slots 0 and 1, and values of
                    // 5 or more keep their own number. For example, value 3 gives slot 0, where
                    // the first button is drawn.
                    int buttonIndex = (int)typeMod;
                    if (buttonIndex < 5)
                    {
                        if (buttonIndex > 2)
                            buttonIndex -= 3;
                        else
                            buttonIndex += 2;
                    }
                    // The frame starts 2 pixels left of and above the slot's circle and is 5
                    // pixels wider and 4 taller, so it rings the circle. With widthZ = 48 and slot
                    // 1, it spans x 78 to 131 around a circle at 80 to 128.
                    e.Graphics.DrawRectangle(Pens.Red, widthZ / 3 - 2 + (widthZ * 4 * buttonIndex / 3), topFix - 2, widthZ + 5, widthZ + 4);

                    // Every button follows the same three steps: fill the circle, draw its border,
                    // then draw the icon. The icon's left and top are the circle centre minus half
                    // of sizeSel, its drawn size comes from the button's own size field, and the
                    // source rectangle is the whole bitmap in pixels.
                    e.Graphics.FillEllipse(brushBack, widthZ / 3, topFix, widthZ, widthZ);
                    e.Graphics.DrawEllipse(penBorder, widthZ / 3, topFix, widthZ, widthZ);
                    // The Active bitmap replaces the plain one only while typeMod equals this
                    // button's mode; the fill stays brushBack either way.
                    if (typeMod == SelectTypeProperty.Zoom)
                        e.Graphics.DrawImage(bmpZoomActive, new Rectangle((widthZ / 3) + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeZoom.Width, sizeZoom.Height), 0, 0, sizeZoom.Width, sizeZoom.Height, GraphicsUnit.Pixel, imageAttrZ);
                    else
                        e.Graphics.DrawImage(bmpZoom, new Rectangle((widthZ / 3) + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeZoom.Width, sizeZoom.Height), 0, 0, sizeZoom.Width, sizeZoom.Height, GraphicsUnit.Pixel, imageAttrZ);

                    // Slot 1: with widthZ = 48 its x, widthZ + widthZ * 2 / 3, works out to 80.
                    e.Graphics.FillEllipse(brushBack, widthZ + widthZ * 2 / 3, topFix, widthZ, widthZ);
                    e.Graphics.DrawEllipse(penBorder, widthZ + widthZ * 2 / 3, topFix, widthZ, widthZ);
                    if (typeMod == SelectTypeProperty.Move)
                        e.Graphics.DrawImage(bmpMoveActive, new Rectangle((widthZ + widthZ * 2 / 3) + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeMove.Width, sizeMove.Height), 0, 0, sizeMove.Width, sizeMove.Height, GraphicsUnit.Pixel, imageAttrZ);
                    else
                        e.Graphics.DrawImage(bmpMove, new Rectangle((widthZ + widthZ * 2 / 3) + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeMove.Width, sizeMove.Height), 0, 0, sizeMove.Width, sizeMove.Height, GraphicsUnit.Pixel, imageAttrZ);

                    // The Hand button, slot 2, gets a brushSel background while bDxfMultiSel is
                    // set, whatever typeMod is; its icon, however, still follows typeMod.
                    if (bDxfMultiSel)
                        e.Graphics.FillEllipse(brushSel, (widthZ * 3), topFix, widthZ, widthZ);
                    else
                        e.Graphics.FillEllipse(brushBack, (widthZ * 3), topFix, widthZ, widthZ);
                    e.Graphics.DrawEllipse(penBorder, (widthZ * 3), topFix, widthZ, widthZ);
                    if (typeMod == SelectTypeProperty.Hand)
                        e.Graphics.DrawImage(bmpHandActive, new Rectangle((widthZ * 3) + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeHand.Width, sizeHand.Height), 0, 0, sizeHand.Width, sizeHand.Height, GraphicsUnit.Pixel, imageAttrZ);
                    else
                        e.Graphics.DrawImage(bmpHand, new Rectangle((widthZ * 3) + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeHand.Width, sizeHand.Height), 0, 0, sizeHand.Width, sizeHand.Height, GraphicsUnit.Pixel, imageAttrZ);

                    // Slots 3 and 4 hold the circle and points selection modes and follow the
                    // plain pattern: brushBack fill and a mode-driven icon.
                    e.Graphics.FillEllipse(brushBack, (widthZ * 4) + widthZ / 3, topFix, widthZ, widthZ);
                    e.Graphics.DrawEllipse(penBorder, (widthZ * 4) + widthZ / 3, topFix, widthZ, widthZ);
                    if (typeMod == SelectTypeProperty.SelectCircle)
                        e.Graphics.DrawImage(bmpHandCircleActive, new Rectangle((widthZ * 4) + widthZ / 3 + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeHandCircle.Width, sizeHandCircle.Height), 0, 0, sizeHandCircle.Width, sizeHandCircle.Height, GraphicsUnit.Pixel, imageAttrZ);
                    else
                        e.Graphics.DrawImage(bmpHandCircle, new Rectangle((widthZ * 4) + widthZ / 3 + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeHandCircle.Width, sizeHandCircle.Height), 0, 0, sizeHandCircle.Width, sizeHandCircle.Height, GraphicsUnit.Pixel, imageAttrZ);

                    e.Graphics.FillEllipse(brushBack, (widthZ * 5) + widthZ * 2 / 3, topFix, widthZ, widthZ);
                    e.Graphics.DrawEllipse(penBorder, (widthZ * 5) + widthZ * 2 / 3, topFix, widthZ, widthZ);
                    if (typeMod == SelectTypeProperty.SelectPoints)
                        e.Graphics.DrawImage(bmpHandPointsActive, new Rectangle((widthZ * 5) + widthZ * 2 / 3 + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeHandPoints.Width, sizeHandPoints.Height), 0, 0, sizeHandPoints.Width, sizeHandPoints.Height, GraphicsUnit.Pixel, imageAttrZ);
                    else
                        e.Graphics.DrawImage(bmpHandPoints, new Rectangle((widthZ * 5) + widthZ * 2 / 3 + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeHandPoints.Width, sizeHandPoints.Height), 0, 0, sizeHandPoints.Width, sizeHandPoints.Height, GraphicsUnit.Pixel, imageAttrZ);

                    // Slot 5 starts at exactly 7·widthZ, which is 336 for widthZ = 48.
                    e.Graphics.FillEllipse(brushBack, (widthZ * 7), topFix, widthZ, widthZ);
                    e.Graphics.DrawEllipse(penBorder, (widthZ * 7), topFix, widthZ, widthZ);
                    if (typeMod == SelectTypeProperty.ChangeWP)
                    {
                        e.Graphics.DrawImage(bmpChangeActive, new Rectangle((widthZ * 7) + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeChange.Width, sizeChange.Height), 0, 0, sizeChange.Width, sizeChange.Height, GraphicsUnit.Pixel, imageAttrZ);
                        // While ChangeWP is the mode, a red digit chosen by FirstClickToWP is
                        // written at the slot's left edge. Its y of -1 is fixed and does not move
                        // with topFix.
                        if (FirstClickToWP == true)
                            e.Graphics.DrawString("1", Font, brushRed, widthZ * 7, -1f);
                        else
                            e.Graphics.DrawString("2", Font, brushRed, widthZ * 7, -1f);
                    }
                    else
                    {
                        e.Graphics.DrawImage(bmpChange, new Rectangle((widthZ * 7) + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeChange.Width, sizeChange.Height), 0, 0, sizeChange.Width, sizeChange.Height, GraphicsUnit.Pixel, imageAttrZ);
                    }

                    // Slots 6 and 7 repeat the plain pattern for ChangeCircleWP and ChangeWPback.
                    e.Graphics.FillEllipse(brushBack, (widthZ * 8) + widthZ / 3, topFix, widthZ, widthZ);
                    e.Graphics.DrawEllipse(penBorder, (widthZ * 8) + widthZ / 3, topFix, widthZ, widthZ);
                    if (typeMod == SelectTypeProperty.ChangeCircleWP)
                        e.Graphics.DrawImage(bmpChangeCircleActive, new Rectangle((widthZ * 8) + widthZ / 3 + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeChangeCircle.Width, sizeChangeCircle.Height), 0, 0, sizeChangeCircle.Width, sizeChangeCircle.Height, GraphicsUnit.Pixel, imageAttrZ);
                    else
                        e.Graphics.DrawImage(bmpChangeCircle, new Rectangle((widthZ * 8) + widthZ / 3 + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeChangeCircle.Width, sizeChangeCircle.Height), 0, 0, sizeChangeCircle.Width, sizeChangeCircle.Height, GraphicsUnit.Pixel, imageAttrZ);

                    e.Graphics.FillEllipse(brushBack, (widthZ * 9) + widthZ * 2 / 3, topFix, widthZ, widthZ);
                    e.Graphics.DrawEllipse(penBorder, (widthZ * 9) + widthZ * 2 / 3, topFix, widthZ, widthZ);
                    if (typeMod == SelectTypeProperty.ChangeWPback)
                        e.Graphics.DrawImage(bmpChangeResetActive, new Rectangle((widthZ * 9) + widthZ * 2 / 3 + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeChangeReset.Width, sizeChangeReset.Height), 0, 0, sizeChangeReset.Width, sizeChangeReset.Height, GraphicsUnit.Pixel, imageAttrZ);
                    else
                        e.Graphics.DrawImage(bmpChangeReset, new Rectangle((widthZ * 9) + widthZ * 2 / 3 + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeChangeReset.Width, sizeChangeReset.Height), 0, 0, sizeChangeReset.Width, sizeChangeReset.Height, GraphicsUnit.Pixel, imageAttrZ);

                    // Slots 8 to 10 are toggles for chain, multi selection and direction. They are
                    // driven by flags rather than by typeMod, and show their state through both
                    // the brushSel fill and the Active bitmap.
                    if (bSelChain)
                        e.Graphics.FillEllipse(brushSel, (widthZ * 11), topFix, widthZ, widthZ);
                    else
                        e.Graphics.FillEllipse(brushBack, (widthZ * 11), topFix, widthZ, widthZ);
                    e.Graphics.DrawEllipse(penBorder, (widthZ * 11), topFix, widthZ, widthZ);
                    // For these toggle icons the destination is a square whose side is
                    // sizeSel.Width, while the source rectangle uses the bitmap's full width and
                    // height.
                    if (bSelChain)
                        e.Graphics.DrawImage(bmpSelChainActive, new Rectangle((widthZ * 11) + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeSel.Width, sizeSel.Width), 0, 0, sizeSel.Width, sizeSel.Height, GraphicsUnit.Pixel, imageAttrZ);
                    else
                        e.Graphics.DrawImage(bmpSelChain, new Rectangle((widthZ * 11) + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeSel.Width, sizeSel.Width), 0, 0, sizeSel.Width, sizeSel.Height, GraphicsUnit.Pixel, imageAttrZ);

                    // Slot 9 reflects the same bDxfMultiSel flag that colours the Hand button in
                    // slot 2.
                    if (bDxfMultiSel)
                        e.Graphics.FillEllipse(brushSel, (widthZ * 12) + widthZ / 3, topFix, widthZ, widthZ);
                    else
                        e.Graphics.FillEllipse(brushBack, (widthZ * 12) + widthZ / 3, topFix, widthZ, widthZ);
                    e.Graphics.DrawEllipse(penBorder, (widthZ * 12) + widthZ / 3, topFix, widthZ, widthZ);
                    if (bDxfMultiSel)
                        e.Graphics.DrawImage(bmpSelMultiActive, new Rectangle((widthZ * 12) + widthZ / 3 + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeSel.Width, sizeSel.Width), 0, 0, sizeSel.Width, sizeSel.Height, GraphicsUnit.Pixel, imageAttrZ);
                    else
                        e.Graphics.DrawImage(bmpSelMulti, new Rectangle((widthZ * 12) + widthZ / 3 + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeSel.Width, sizeSel.Width), 0, 0, sizeSel.Width, sizeSel.Height, GraphicsUnit.Pixel, imageAttrZ);

                    // Slot 10 uses the value read from fDxfTextGraph before the bar was drawn;
                    // with no graph object it always shows as off.
                    if (visSelDirActive)
                        e.Graphics.FillEllipse(brushSel, (widthZ * 13) + widthZ * 2 / 3, topFix, widthZ, widthZ);
                    else
                        e.Graphics.FillEllipse(brushBack, (widthZ * 13) + widthZ * 2 / 3, topFix, widthZ, widthZ);
                    e.Graphics.DrawEllipse(penBorder, (widthZ * 13) + widthZ * 2 / 3, topFix, widthZ, widthZ);
                    if (visSelDirActive)
                        e.Graphics.DrawImage(bmpSelDirActive, new Rectangle((widthZ * 13) + widthZ * 2 / 3 + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeSel.Width, sizeSel.Width), 0, 0, sizeSel.Width, sizeSel.Height, GraphicsUnit.Pixel, imageAttrZ);
                    else
                        e.Graphics.DrawImage(bmpSelDir, new Rectangle((widthZ * 13) + widthZ * 2 / 3 + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeSel.Width, sizeSel.Width), 0, 0, sizeSel.Width, sizeSel.Height, GraphicsUnit.Pixel, imageAttrZ);


                    // Slots 11 to 13 are the one-step selection modes; only their icon changes
                    // with typeMod, and the fill stays brushBack.
                    e.Graphics.FillEllipse(brushBack, (widthZ * 15), topFix, widthZ, widthZ);
                    e.Graphics.DrawEllipse(penBorder, (widthZ * 15), topFix, widthZ, widthZ);
                    if (typeMod == SelectTypeProperty.SelectOneNext)
                        e.Graphics.DrawImage(bmpSelNextActive, new Rectangle((widthZ * 15) + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeSel.Width, sizeSel.Width), 0, 0, sizeSel.Width, sizeSel.Height, GraphicsUnit.Pixel, imageAttrZ);
                    else
                        e.Graphics.DrawImage(bmpSelNext, new Rectangle((widthZ * 15) + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeSel.Width, sizeSel.Width), 0, 0, sizeSel.Width, sizeSel.Height, GraphicsUnit.Pixel, imageAttrZ);


                    // Slot 12: with widthZ = 48 its x, 16·48 + 16, is 784.
                    e.Graphics.FillEllipse(brushBack, (widthZ * 16) + widthZ / 3, topFix, widthZ, widthZ);
                    e.Graphics.DrawEllipse(penBorder, (widthZ * 16) + widthZ / 3, topFix, widthZ, widthZ);
                    if (typeMod == SelectTypeProperty.SelectOneBack)
                        e.Graphics.DrawImage(bmpSelPrevActive, new Rectangle((widthZ * 16) + widthZ / 3 + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeSel.Width, sizeSel.Width), 0, 0, sizeSel.Width, sizeSel.Height, GraphicsUnit.Pixel, imageAttrZ);
                    else
                        e.Graphics.DrawImage(bmpSelPrev, new Rectangle((widthZ * 16) + widthZ / 3 + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeSel.Width, sizeSel.Width), 0, 0, sizeSel.Width, sizeSel.Height, GraphicsUnit.Pixel, imageAttrZ);

                    e.Graphics.FillEllipse(brushBack, (widthZ * 17) + widthZ * 2 / 3, topFix, widthZ, widthZ);
                    e.Graphics.DrawEllipse(penBorder, (widthZ * 17) + widthZ * 2 / 3, topFix, widthZ, widthZ);
                    if (typeMod == SelectTypeProperty.SelectOneAnother)
                        e.Graphics.DrawImage(bmpSelWayActive, new Rectangle((widthZ * 17) + widthZ * 2 / 3 + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeSel.Width, sizeSel.Width), 0, 0, sizeSel.Width, sizeSel.Height, GraphicsUnit.Pixel, imageAttrZ);
                    else
                        e.Graphics.DrawImage(bmpSelWay, new Rectangle((widthZ * 17) + widthZ * 2 / 3 + widthZ / 2 - sizeSel.Width / 2, topFix + widthZ / 2 - sizeSel.Height / 2, sizeSel.Width, sizeSel.Width), 0, 0, sizeSel.Width, sizeSel.Height, GraphicsUnit.Pixel, imageAttrZ);

                    // The freehand button is slot 14, at 19·widthZ (912 for widthZ = 48), and is
                    // drawn only while bVisFreehand is set. Its icon is centred using sizeFreeHand
                    // and drawn with imageAttrZ1 instead of imageAttrZ.
                    if (bVisFreehand)
                    {
                        if (typeMod == SelectTypeProperty.FreeHand)
                            e.Graphics.FillEllipse(brushSel, (widthZ * 19), topFix, widthZ, widthZ);
                        else
                            e.Graphics.FillEllipse(brushBack, (widthZ * 19), topFix, widthZ, widthZ);
                        e.Graphics.DrawEllipse(penBorder, (widthZ * 19), topFix, widthZ, widthZ);
                        if (typeMod == SelectTypeProperty.FreeHand)
                            e.Graphics.DrawImage(bmpFreeHandActive, new Rectangle((widthZ * 19) + widthZ / 2 - sizeFreeHand.Width / 2, topFix + widthZ / 2 - sizeFreeHand.Height / 2, sizeFreeHand.Width, sizeFreeHand.Width), 0, 0, sizeFreeHand.Width, sizeFreeHand.Height, GraphicsUnit.Pixel, imageAttrZ1);
                        else
                            e.Graphics.DrawImage(bmpFreeHand, new Rectangle((widthZ * 19) + widthZ / 2 - sizeFreeHand.Width / 2, topFix + widthZ / 2 - sizeFreeHand.Height / 2, sizeFreeHand.Width, sizeFreeHand.Width), 0, 0, sizeFreeHand.Width, sizeFreeHand.Height, GraphicsUnit.Pixel, imageAttrZ1);
                    }
                }
                else
                {
                    // Corner mode: topFix is 0 here, so only the current mode's Active icon is
                    // drawn, stretched to a widthZ square at (widthZ/4, widthZ/4). For enum values
                    // below Zoom, a brushSel disc is drawn behind the icon while multi selection
                    // is on.
                    if (bDxfMultiSel && typeMod < SelectTypeProperty.Zoom)
                        e.Graphics.FillEllipse(brushSel, widthZ / 4, widthZ / 4, widthZ, widthZ);
                    // Modes without their own case fall to default, including Hand and the
                    // SelectOne modes.
                    switch (typeMod)
                    {
                        case SelectTypeProperty.Zoom:
                            // Every case draws into the same widthZ square, so bitmaps of any
                            // other size are scaled to fit it.
                            e.Graphics.DrawImage(bmpZoomActive, new Rectangle(widthZ / 4, widthZ / 4, widthZ, widthZ), 0, 0, sizeZoom.Width, sizeZoom.Height, GraphicsUnit.Pixel, imageAttrZ);
                            break;
                        case SelectTypeProperty.Move:
                            e.Graphics.DrawImage(bmpMoveActive, new Rectangle(widthZ / 4, widthZ / 4, widthZ, widthZ), 0, 0, sizeMove.Width, sizeMove.Height, GraphicsUnit.Pixel, imageAttrZ);
                            break;
                        case SelectTypeProperty.ChangeWP:
                            e.Graphics.DrawImage(bmpChangeActive, new Rectangle(widthZ / 4, widthZ / 4, widthZ, widthZ), 0, 0, sizeChange.Width, sizeChange.Height, GraphicsUnit.Pixel, imageAttrZ);
                            // The digit's x is 0 on the CE platform and -1 elsewhere; its y of -1
                            // is the same on both.
                            int xdraw = 0;
                            if (!Config.GetPlatformCE)
                                xdraw = -1;
                            if (FirstClickToWP == true)
                                e.Graphics.DrawString("1", Font, brushRed, xdraw, -1f);
                            else
                                e.Graphics.DrawString("2", Font, brushRed, xdraw, -1f);
                            break;
                        case SelectTypeProperty.ChangeCircleWP:
                            e.Graphics.DrawImage(bmpChangeCircleActive, new Rectangle(widthZ / 4, widthZ / 4, widthZ, widthZ), 0, 0, sizeChangeCircle.Width, sizeChangeCircle.Height, GraphicsUnit.Pixel, imageAttrZ);
                            break;
                        case SelectTypeProperty.ChangeWPback:
                            e.Graphics.DrawImage(bmpChangeResetActive, new Rectangle(widthZ / 4, widthZ / 4, widthZ, widthZ), 0, 0, sizeChangeReset.Width, sizeChangeReset.Height, GraphicsUnit.Pixel, imageAttrZ);
                            break;
                        case SelectTypeProperty.SelectCircle:
                            e.Graphics.DrawImage(bmpHandCircleActive, new Rectangle(widthZ / 4, widthZ / 4, widthZ, widthZ), 0, 0, sizeHandCircle.Width, sizeHandCircle.Height, GraphicsUnit.Pixel, imageAttrZ);
                            break;
                        case SelectTypeProperty.SelectPoints:
                            e.Graphics.DrawImage(bmpHandPointsActive, new Rectangle(widthZ / 4, widthZ / 4, widthZ, widthZ), 0, 0, sizeHandPoints.Width, sizeHandPoints.Height, GraphicsUnit.Pixel, imageAttrZ);
                            break;
                        case SelectTypeProperty.FreeHand:
                            // Freehand uses imageAttrZ1 here as well, matching the fixed row.
                            e.Graphics.DrawImage(bmpFreeHandActive, new Rectangle(widthZ / 4, widthZ / 4, widthZ, widthZ), 0, 0, sizeFreeHand.Width, sizeFreeHand.Height, GraphicsUnit.Pixel, imageAttrZ1);
                            break;
                        default:
                            // The default case shows the multi-selection icon while bDxfMultiSel
                            // is set, and the hand icon otherwise; both use sizeHand as the source
                            // size.
                            if (bDxfMultiSel)
                                e.Graphics.DrawImage(bmpSelMultiActive, new Rectangle(widthZ / 4, widthZ / 4, widthZ, widthZ), 0, 0, sizeHand.Width, sizeHand.Height, GraphicsUnit.Pixel, imageAttrZ);
                            else
                                e.Graphics.DrawImage(bmpHandActive, new Rectangle(widthZ / 4, widthZ / 4, widthZ, widthZ), 0, 0, sizeHand.Width, sizeHand.Height, GraphicsUnit.Pixel, imageAttrZ);
                            break;
                    }

                    // Open menu: buttons form three columns at x widthZ/3, widthZ + 2/3·widthZ and
                    // 3·widthZ, in rows 4/3·widthZ apart starting at widthZ/3. With widthZ = 48
                    // the columns are at 16, 80 and 144 and the rows at 16, 80, 144, 208, 272 and
                    // 336. The first row skips column one, where the current-mode icon already
                    // sits.
                    if (bDrawChange == true)
                    {
                        // Pri zobrazeni pod kuzelkou
                        // Zoom
                        e.Graphics.FillEllipse(brushBack, widthZ + widthZ * 2 / 3, widthZ / 3, widthZ, widthZ);
                        // The mode buttons in this grid always use their plain bitmaps stretched
                        // to fill the circle, whatever typeMod is; the icon in the corner is the
                        // only one that marks the active mode.
                        e.Graphics.DrawEllipse(penBorder, widthZ + widthZ * 2 / 3, widthZ / 3, widthZ, widthZ);
                        e.Graphics.DrawImage(bmpZoom, new Rectangle(widthZ + widthZ * 2 / 3, widthZ / 3, widthZ, widthZ), 0, 0, sizeZoom.Width, sizeZoom.Height, GraphicsUnit.Pixel, imageAttrZ);
                        // Move
                        e.Graphics.FillEllipse(brushBack, widthZ * 3, widthZ / 3, widthZ, widthZ);
                        e.Graphics.DrawEllipse(penBorder, widthZ * 3, widthZ / 3, widthZ, widthZ);
                        e.Graphics.DrawImage(bmpMove, new Rectangle(widthZ * 3, widthZ / 3, widthZ, widthZ), 0, 0, sizeMove.Width, sizeMove.Height, GraphicsUnit.Pixel, imageAttrZ);
                        // Hand
                        e.Graphics.FillEllipse(brushBack, widthZ / 3, widthZ + widthZ * 2 / 3, widthZ, widthZ);
                        e.Graphics.DrawEllipse(penBorder, widthZ / 3, widthZ + widthZ * 2 / 3, widthZ, widthZ);
                        e.Graphics.DrawImage(bmpHand, new Rectangle(widthZ / 3, widthZ + widthZ * 2 / 3, widthZ, widthZ), 0, 0, sizeHand.Width, sizeHand.Height, GraphicsUnit.Pixel, imageAttrZ);
                        // HandCircle
                        e.Graphics.FillEllipse(brushBack, widthZ + widthZ * 2 / 3, widthZ + widthZ * 2 / 3, widthZ, widthZ);
                        e.Graphics.DrawEllipse(penBorder, widthZ + widthZ * 2 / 3, widthZ + widthZ * 2 / 3, widthZ, widthZ);
                        e.Graphics.DrawImage(bmpHandCircle, new Rectangle(widthZ + widthZ * 2 / 3, widthZ + widthZ * 2 / 3, widthZ, widthZ), 0, 0, sizeHandCircle.Width, sizeHandCircle.Height, GraphicsUnit.Pixel, imageAttrZ);
                        // HandPoints
                        e.Graphics.FillEllipse(brushBack, widthZ * 3, widthZ + widthZ * 2 / 3, widthZ, widthZ);
                        e.Graphics.DrawEllipse(penBorder, widthZ * 3, widthZ + widthZ * 2 / 3, widthZ, widthZ);
                        e.Graphics.DrawImage(bmpHandPoints, new Rectangle(widthZ * 3, widthZ + widthZ * 2 / 3, widthZ, widthZ), 0, 0, sizeHandPoints.Width, sizeHandPoints.Height, GraphicsUnit.Pixel, imageAttrZ);
                        // ChangeWP
                        e.Graphics.FillEllipse(brushBack, widthZ / 3, widthZ * 3, widthZ, widthZ);
                        e.Graphics.DrawEllipse(penBorder, widthZ / 3, widthZ * 3, widthZ, widthZ);
                        // The ChangeWP entry here carries no digit; only the corner icon shows the
                        // first or second click.
                        e.Graphics.DrawImage(bmpChange, new Rectangle(widthZ / 3, widthZ * 3, widthZ, widthZ), 0, 0, sizeChange.Width, sizeChange.Height, GraphicsUnit.Pixel, imageAttrZ);
                        // ChangeCircleWP
                        e.Graphics.FillEllipse(brushBack, widthZ + widthZ * 2 / 3, widthZ * 3, widthZ, widthZ);
                        e.Graphics.DrawEllipse(penBorder, widthZ + widthZ * 2 / 3, widthZ * 3, widthZ, widthZ);
                        e.Graphics.DrawImage(bmpChangeCircle, new Rectangle(widthZ + widthZ * 2 / 3, widthZ * 3, widthZ, widthZ), 0, 0, sizeChangeCircle.Width, sizeChangeCircle.Height, GraphicsUnit.Pixel, imageAttrZ);
                        //ChangWPback
                        e.Graphics.FillEllipse(brushBack, widthZ * 3, widthZ * 3, widthZ, widthZ);
                        e.Graphics.DrawEllipse(penBorder, widthZ * 3, widthZ * 3, widthZ, widthZ);
                        e.Graphics.DrawImage(bmpChangeReset, new Rectangle(widthZ * 3, widthZ * 3, widthZ, widthZ), 0, 0, sizeChangeReset.Width, sizeChangeReset.Height, GraphicsUnit.Pixel, imageAttrZ);
                        // SelectLoop
                        if (bSelChain)
                            e.Graphics.FillEllipse(brushSel, widthZ / 3, widthZ * 4 + widthZ / 3, widthZ, widthZ);
                        else
                            e.Graphics.FillEllipse(brushBack, widthZ / 3, widthZ * 4 + widthZ / 3, widthZ, widthZ);
                        e.Graphics.DrawEllipse(penBorder, widthZ / 3, widthZ * 4 + widthZ / 3, widthZ, widthZ);
                        // From this row onward, icons keep their natural size and are centred in
                        // the circle. The toggles show their state through both the fill and the
                        // Active bitmap, as in the fixed row.
                        if (bSelChain)
                            e.Graphics.DrawImage(bmpSelChainActive, new Rectangle(widthZ / 3 + widthZ / 2 - sizeSel.Width / 2, widthZ * 4 + widthZ / 3 + widthZ / 2 - sizeSel.Height / 2, sizeSel.Width, sizeSel.Width), 0, 0, sizeSel.Width, sizeSel.Height, GraphicsUnit.Pixel, imageAttrZ);
                        else
                            e.Graphics.DrawImage(bmpSelChain, new Rectangle(widthZ / 3 + widthZ / 2 - sizeSel.Width / 2, widthZ * 4 + widthZ / 3 + widthZ / 2 - sizeSel.Height / 2, sizeSel.Width, sizeSel.Width), 0, 0, sizeSel.Width, sizeSel.Height, GraphicsUnit.Pixel, imageAttrZ);
                        // SelectMulti
                        if (bDxfMultiSel)
                            e.Graphics.FillEllipse(brushSel, widthZ + widthZ * 2 / 3, widthZ * 4 + widthZ / 3, widthZ, widthZ);
                        else
                            e.Graphics.FillEllipse(brushBack, widthZ + widthZ * 2 / 3, widthZ * 4 + widthZ / 3, widthZ, widthZ);
                        e.Graphics.DrawEllipse(penBorder, widthZ + widthZ * 2 / 3, widthZ * 4 + widthZ / 3, widthZ, widthZ);
                        if (bDxfMultiSel)
                            e.Graphics.DrawImage(bmpSelMultiActive, new Rectangle(widthZ + widthZ * 2 / 3 + widthZ / 2 - sizeSel.Width / 2, widthZ * 4 + widthZ / 3 + widthZ / 2 - sizeSel.Height / 2, sizeSel.Width, sizeSel.Width), 0, 0, sizeSel.Width, sizeSel.Height, GraphicsUnit.Pixel, imageAttrZ);
                        else
                            e.Graphics.DrawImage(bmpSelMulti, new Rectangle(widthZ + widthZ * 2 / 3 + widthZ / 2 - sizeSel.Width / 2, widthZ * 4 + widthZ / 3 + widthZ / 2 - sizeSel.Height / 2, sizeSel.Width, sizeSel.Width), 0, 0, sizeSel.Width, sizeSel.Height, GraphicsUnit.Pixel, imageAttrZ);
                        // SelectDir
                        if (visSelDirActive)
                            e.Graphics.FillEllipse(brushSel, widthZ * 3, widthZ * 4 + widthZ / 3, widthZ, widthZ);
                        else
                            e.Graphics.FillEllipse(brushBack, widthZ * 3, widthZ * 4 + widthZ / 3, widthZ, widthZ);
                        e.Graphics.DrawEllipse(penBorder, widthZ * 3, widthZ * 4 + widthZ / 3, widthZ, widthZ);
                        // As in the fixed row, the direction toggle depends on visSelDirActive, so
                        // it shows as off while fDxfTextGraph is null.
                        if (visSelDirActive)
                            e.Graphics.DrawImage(bmpSelDirActive, new Rectangle(widthZ * 3 + widthZ / 2 - sizeSel.Width / 2, widthZ * 4 + widthZ / 3 + widthZ / 2 - sizeSel.Height / 2, sizeSel.Width, sizeSel.Width), 0, 0, sizeSel.Width, sizeSel.Height, GraphicsUnit.Pixel, imageAttrZ);
                        else
                            e.Graphics.DrawImage(bmpSelDir, new Rectangle(widthZ * 3 + widthZ / 2 - sizeSel.Width / 2, widthZ * 4 + widthZ / 3 + widthZ / 2 - sizeSel.Height / 2, sizeSel.Width, sizeSel.Width), 0, 0, sizeSel.Width, sizeSel.Height, GraphicsUnit.Pixel, imageAttrZ);
                        // SelectOne - next
                        e.Graphics.FillEllipse(brushBack, widthZ / 3, widthZ * 5 + widthZ * 2 / 3, widthZ, widthZ);
                        e.Graphics.DrawEllipse(penBorder, widthZ / 3, widthZ * 5 + widthZ * 2 / 3, widthZ, widthZ);
                        // The one-step selection buttons in this row never show an Active variant
                        // in the grid.
                        e.Graphics.DrawImage(bmpSelNext , new Rectangle(widthZ / 3 + widthZ / 2 - sizeSel.Width / 2, widthZ * 5 + widthZ * 2 / 3 + widthZ / 2 - sizeSel.Height / 2,
                            sizeSel.Width, sizeSel.Width), 0, 0, sizeSel.Width, sizeSel.Height, GraphicsUnit.Pixel, imageAttrZ);

                        // SelectPrev
                        e.Graphics.FillEllipse(brushBack, widthZ + widthZ * 2 / 3, widthZ * 5 + widthZ * 2 / 3, widthZ, widthZ);
                        e.Graphics.DrawEllipse(penBorder, widthZ + widthZ * 2 / 3, widthZ * 5 + widthZ * 2 / 3, widthZ, widthZ);
                        e.Graphics.DrawImage(bmpSelPrev, new Rectangle(widthZ + widthZ * 2 / 3 + widthZ / 2 - sizeSel.Width / 2, widthZ * 5 + widthZ * 2 / 3 + widthZ / 2 - sizeSel.Height / 2,
                            sizeSel.Width, sizeSel.Width), 0, 0, sizeSel.Width, sizeSel.Height, GraphicsUnit.Pixel, imageAttrZ);

                        // SelectAnother
                        e.Graphics.FillEllipse(brushBack, widthZ * 3, widthZ * 5 + widthZ * 2 / 3, widthZ, widthZ);
                        e.Graphics.DrawEllipse(penBorder, widthZ * 3, widthZ * 5 + widthZ * 2 / 3, widthZ, widthZ);
                        e.Graphics.DrawImage(bmpSelWay, new Rectangle(widthZ * 3 + widthZ / 2 - sizeSel.Width / 2, widthZ * 5 + widthZ * 2 / 3 + widthZ / 2 - sizeSel.Height / 2,
                            sizeSel.Width, sizeSel.Width), 0, 0, sizeSel.Width, sizeSel.Height, GraphicsUnit.Pixel, imageAttrZ);

                        // FreeHand
                        if (bVisFreehand)
                        {
                            // Freehand gets its own row at 7·widthZ, which is 336 for widthZ = 48,
                            // and only while bVisFreehand is set.
                            e.Graphics.FillEllipse(brushBack, widthZ / 3, widthZ * 7, widthZ, widthZ);
                            e.Graphics.DrawEllipse(penBorder, widthZ / 3, widthZ * 7, widthZ, widthZ);
                            e.Graphics.DrawImage(bmpFreeHand, new Rectangle(widthZ / 3 + widthZ / 2 - sizeFreeHand.Width / 2, widthZ * 7 + widthZ / 2 - sizeFreeHand.Height / 2, sizeFreeHand.Width, sizeFreeHand.Width), 0, 0, sizeFreeHand.Width, sizeFreeHand.Height, GraphicsUnit.Pixel, imageAttrZ1);
                        }
                    }

                }
            }

            // This is called last, so handlers attached to the Paint event draw on top of the
            // finished control and its buttons.
            base.OnPaint(e);
        }
    }
}
