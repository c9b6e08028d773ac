/*
 * Classifies a chosen set of DXF drawing objects as circles, arcs, axis-aligned rectangles,
 * rectangles with rounded corners, tracks or unknown shapes, and measures the extents of one
 * connected contour. GetFeatureGeometry pairs the chosen objects with their Ids from the full
 * object list, checks whether they share one type and then tries the shape tests in a fixed order.
 * Most tests first split the objects into chains of end-to-end connected objects with
 * SeparateGeometries and write those chains into the caller's ref list. The chaining compares end
 * points after rounding with the given tolerance and records, for each object, whether the chain
 * walks it from end to start. The public measuring methods take one such chain plus the full
 * object list and pass each object through a TransformGraphObj built from the stored OrigoPoint.
 * They return min, max and rounded side lengths, and where the method handles them, a corner
 * radius or the bulge of arcs.
 */
using System;
using System.Collections.Generic;
using static TelmeDor.DxfConverter;
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData.ContourPanelInputlistItem;
using SELRADOR.SubOpData.Patterns;
using static SELRADOR.InputData.InputDataFeature;

namespace SELRADOR.SubOpData.DXFPanelInputListItem
{
    internal class FeatureGeometries
    {
        /// <summary>
        /// Handed to every TransformGraphObj that the measuring methods create, so all extents they
        /// return are in the transformed frame rather than in raw DXF coordinates.
        /// </summary>
        private CNCWord[] OrigoPoint;
        /// <summary>
        /// Shared rounding helper used by the end-point matching and by GetMinMaxPointFromContour;
        /// the other methods make their own NCCodeRader.
        /// </summary>
        private NCCodeRader reader = new NCCodeRader();
        /// <summary>
        /// Keeps the caller's array reference, so later changes to that array show up in later
        /// measurements.
        /// </summary>
        public FeatureGeometries(CNCWord[] iOrigoPoint)
        {
            OrigoPoint = iOrigoPoint;
        }
        /// <summary>
        /// The tests run in a fixed order and the first that passes decides the result. Each test
        /// that gets past its count check replaces iSeparatedGeometries, so the list holds the
        /// chains from the last such test. Example: eight Line objects forming two separate
        /// rectangles pass 8 % 4 == 0 and split into two 4-item chains. Each chain has two vertical
        /// and two horizontal sides, so the method returns RechTangle.
        /// </summary>
        public EGeometryTypes GetFeatureGeometry(List<GraphObject> fullDXFGraphObjList, List<DXFGraphObjData> geometryList, ref List<List<ConnectedGraphItem>> iSeparatedGeometries,
            int tolerance)
        {
            EGeometryTypes retType = EGeometryTypes.Unknown;
            DxfItemType geometryType = 0;
            // Ids come from geometryList and index straight into fullDXFGraphObjList; the order
            // follows geometryList.
            List<FeatureListWithID> geometryDXFGraphObjList = GetOnlyTheseObjectSorted(fullDXFGraphObjList, geometryList);
            // CheckSameItems leaves geometryType as the one shared type, or sets it to 0 when the
            // types differ, and returns true for any list, so the branches below decide the
            // result.
            if (CheckSameItems(geometryDXFGraphObjList, ref geometryType) == true)
            {
                if (geometryType == DxfItemType.Circle)
                {
                    // Each circle becomes its own one-item chain, added to whatever the list
                    // already holds instead of replacing it.
                    SeparateCircles(geometryDXFGraphObjList, ref iSeparatedGeometries);
                    retType = EGeometryTypes.Circle;
                }
                else if (geometryType == DxfItemType.Arc)
                {
                    retType = EGeometryTypes.Arc;
                    // Arcs are only chained; no shape test is made for them.
                    iSeparatedGeometries = SeparateGeometries(geometryDXFGraphObjList, tolerance);
                }
                else if (geometryType == DxfItemType.Line || geometryType == DxfItemType.Polyline)
                {
                    // Each test that passes its count check overwrites iSeparatedGeometries before
                    // it inspects the chains, and so does the final fallback.
                    if (CheckIsRechTangle(geometryDXFGraphObjList, ref iSeparatedGeometries, tolerance) == true)
                        retType = EGeometryTypes.RechTangle;
                    else if (CheckIsRechTangleWithRounder(geometryDXFGraphObjList, ref iSeparatedGeometries, tolerance) == true)
                        retType = EGeometryTypes.RechTangleWithRounder;
                    else if (CheckIsTrack(geometryDXFGraphObjList, ref iSeparatedGeometries, tolerance) == true)
                    {
                        retType = EGeometryTypes.Track;
                    }
                    else
                    {
                        iSeparatedGeometries = SeparateGeometries(geometryDXFGraphObjList, tolerance);
                        retType = EGeometryTypes.Unknown;
                    }
                }
                else if (CheckIsRechTangleWithRounder(geometryDXFGraphObjList, ref iSeparatedGeometries, tolerance) == true)
                    retType = EGeometryTypes.RechTangleWithRounder;
                else if (CheckIsTrack(geometryDXFGraphObjList, ref iSeparatedGeometries, tolerance) == true)
                {
                    retType = EGeometryTypes.Track;
                }
                else
                {
                    iSeparatedGeometries = SeparateGeometries(geometryDXFGraphObjList, tolerance);
                    retType = EGeometryTypes.Unknown;
                }
            }
            return retType;
        }

        /// <summary>
        /// Needs a multiple of four objects, and then every chain must be a track. One failing
        /// chain makes the whole list fail, but the chains stay in iSeparatedGeometries either way.
        /// </summary>
        private bool CheckIsTrack(List<FeatureListWithID> geometryDXFGraphObjList, ref List<List<ConnectedGraphItem>> iSeparatedGeometries,
            int tolerance)
        {
            bool retBool = true;
            if (geometryDXFGraphObjList.Count % 4 != 0)
                return false;
            
            iSeparatedGeometries = SeparateGeometries(geometryDXFGraphObjList, tolerance);
            for (int i = 0; i < iSeparatedGeometries.Count; i++)
                if (!CheckIsTrack(geometryDXFGraphObjList, iSeparatedGeometries[i]))
                    retBool = false;
            
            return retBool;
        }

        /// <summary>
        /// A track chain is exactly four objects. From the second item on, each item must be a line
        /// or an arc, and every arc must sweep 180 degrees (360 / 2). The chain must also hold
        /// exactly two arcs that pass ArcsMakeACircle.
        /// </summary>
        private static bool CheckIsTrack(List<FeatureListWithID> geometryDXFGraphObjList,
            List<ConnectedGraphItem> oneTracklist)
        {
            // Puts the chain's objects in chain order and drops Ids not found, so a missing Id
            // shows up as a count other than four.
            List<FeatureListWithID> oneTrackGraphList = GetOnlyTheseObjectSorted(geometryDXFGraphObjList, oneTracklist);
            if (oneTrackGraphList.Count != 4)
                return false;

            if (!CheckOneLineOneCircle(oneTrackGraphList, 2))
                return false;

            if (!ArcsMakeACircle(oneTrackGraphList, 2))
                return false;

            return true;
        }

        /// <summary>
        /// Same pattern as the track test, in blocks of eight. An empty list passes, since 0 % 8 ==
        /// 0 and there are no chains to reject.
        /// </summary>
        private bool CheckIsRechTangleWithRounder(List<FeatureListWithID> geometryDXFGraphObjList,
            ref List<List<ConnectedGraphItem>> iSeparatedGeometries, int tolerance)
        {
            bool retBool = true;
            if (geometryDXFGraphObjList.Count % 8 != 0)
                return false;
            
            iSeparatedGeometries = SeparateGeometries(geometryDXFGraphObjList, tolerance);
            for (int i = 0; i < iSeparatedGeometries.Count; i++)
                if (!CheckIsRechTangleWithR(geometryDXFGraphObjList, iSeparatedGeometries[i]))
                    retBool = false;
            
            return retBool;
        }

        /// <summary>
        /// A rounded-rectangle chain is eight objects. Its arcs sweep 90 degrees (360 / 4), and it
        /// holds exactly four arcs and exactly four lines, two vertical and two horizontal.
        /// </summary>
        private static bool CheckIsRechTangleWithR(List<FeatureListWithID> geometryDXFGraphObjList,
            List<ConnectedGraphItem> oneRechTanglelist)
        {
            List<FeatureListWithID> oneRechTangleGraphList = GetOnlyTheseObjectSorted(geometryDXFGraphObjList, oneRechTanglelist);

            if (oneRechTangleGraphList.Count != 8)
                return false;
            if (!CheckOneLineOneCircle(oneRechTangleGraphList, 4)) 
                return false;
            if (!ArcsMakeACircle(oneRechTangleGraphList, 4))
                return false;
            if (!FourLineParalell(oneRechTangleGraphList))
                return false;
            
            return true;
        }
        /// <summary>
        /// Only line and polyline items are collected; arcs are ignored here. Exactly four lines
        /// are required, two with equal rounded start and end X and two with equal rounded start
        /// and end Y.
        /// </summary>
        private static bool FourLineParalell(List<FeatureListWithID> oneRechTangleGraphList)
        {
            bool retBool = true;
            List<FeatureListWithID> lineGraphList = new List<FeatureListWithID>();
            for (int j = 0; j < oneRechTangleGraphList.Count; j++)
            {
                DxfItemType objType = oneRechTangleGraphList[j].graObj.Type;
                if (objType == DxfItemType.Line || objType == DxfItemType.Polyline)
                    lineGraphList.Add(oneRechTangleGraphList[j]);
            }
            if (lineGraphList.Count != 4)
                retBool = false;
            else if (!CheckGraphObjIsParalellXY(lineGraphList))
                retBool = false;
            return retBool;
        }
        /// <summary>
        /// Requires exactly arcCount arc or polyarc items. For each neighbouring pair in chain
        /// order it fails only when the radii, rounded to 4 decimals, differ while the later arc's
        /// absolute sweep equals 360 / arcCount. With arcCount 4 that value is 90, and with 2 it is
        /// 180.
        /// </summary>
        private static bool ArcsMakeACircle(List<FeatureListWithID> oneRechTangleGraphList, int arcCount)
        {
            bool retBool = true;

            List<FeatureListWithID> arcGraphList = new List<FeatureListWithID>();
            for (int j = 0; j < oneRechTangleGraphList.Count; j++)
            {
                DxfItemType objType = oneRechTangleGraphList[j].graObj.Type;
                if (objType == DxfItemType.Arc || objType == DxfItemType.Polyarc)
                    arcGraphList.Add(oneRechTangleGraphList[j]);
            }
            if (arcGraphList.Count != arcCount)
                retBool = false;
            else
            {
                // Starts at 1 so that each arc is compared with the arc before it, with any lines
                // between them skipped.
                for (int j = 1; j < arcGraphList.Count; j++)
                {
                    double prevRad = Math.Round(arcGraphList[j].graObj.Radius, 4);
                    double pPrevRad = Math.Round(arcGraphList[j - 1].graObj.Radius, 4);
                    // 360 / arcCount is integer division, which is exact for the counts 2 and 4
                    // used here.
                    if (prevRad != pPrevRad && Math.Abs(arcGraphList[j].graObj.DeltaAngle) == 360 / arcCount)
                    {
                        retBool = false;
                        break;
                    }
                }
            }

            return retBool;
        }

        /// <summary>
        /// Walks the chain from its second item, so the first item's type and sweep are not
        /// examined. Every later item must be a line/polyline or an arc/polyarc. Each arc's rounded
        /// absolute sweep must equal 360 / arcs, for example 90 when arcs is 4.
        /// </summary>
        private static bool CheckOneLineOneCircle(List<FeatureListWithID> oneRechTangleGraphList, int arcs)
        {
            bool retB = true;
            NCCodeRader reader = new NCCodeRader();
            IntersectionsDecoder intSecDec = new IntersectionsDecoder();
            for (int i = 1; i < oneRechTangleGraphList.Count; i++)
            {
                DxfItemType currObjtype = oneRechTangleGraphList[i].graObj.Type;
                DxfItemType prevObjtype = oneRechTangleGraphList[i - 1].graObj.Type;
                bool currIsALine = currObjtype == DxfItemType.Line || currObjtype == DxfItemType.Polyline;
                bool currIsAnArc = currObjtype == DxfItemType.Arc || currObjtype == DxfItemType.Polyarc;
                bool prevIsALine = prevObjtype == DxfItemType.Line || prevObjtype == DxfItemType.Polyline;
                bool prevIsAnArc = prevObjtype == DxfItemType.Arc || prevObjtype == DxfItemType.Polyarc;
                if ((currIsALine && currIsAnArc) || (!currIsALine && !currIsAnArc))
                {
                    retB = false;
                    break;
                }
                double delta = Math.Abs(oneRechTangleGraphList[i].graObj.DeltaAngle);
                if (currIsAnArc)
                {
                    // Rounder is called here without a tolerance, unlike in the end-point
                    // matching.
                    if (reader.Rounder(delta) != 360 / arcs)
                    {
                        retB = false;
                        break;
                    }
                }
            }
            return retB;
        }

        /// <summary>
        /// One chain per circle, holding the circle's Id and a forward direction flag; circles are
        /// never joined to each other.
        /// </summary>
        private static void SeparateCircles(List<FeatureListWithID> geometryDXFGraphObjList,
            ref List<List<ConnectedGraphItem>> iSeparatedGeometries)
        {
            for (int i = 0; i < geometryDXFGraphObjList.Count; i++)
            {
                List<ConnectedGraphItem> sepGraphList = new List<ConnectedGraphItem>();
                ConnectedGraphItem conGP = new ConnectedGraphItem(geometryDXFGraphObjList[i].Id, false);
                sepGraphList.Add(conGP);
                iSeparatedGeometries.Add(sepGraphList);
            }
        }

        /// <summary>
        /// An Id outside the range of fullDXFGraphObjList throws ArgumentOutOfRangeException from
        /// the list indexer.
        /// </summary>
        private static List<FeatureListWithID> GetOnlyTheseObjectSorted(List<GraphObject> fullDXFGraphObjList, List<DXFGraphObjData> geometryList)
        {
            List<FeatureListWithID> onlyTheseObjects = new List<FeatureListWithID>();
            for (int i = 0; i < geometryList.Count; i++)
                onlyTheseObjects.Add(new FeatureListWithID
                {
                    Id = geometryList[i].GraObjId,
                    graObj = fullDXFGraphObjList[geometryList[i].GraObjId]
                });
            return onlyTheseObjects;
        }
        /// <summary>
        /// Matches by Id with a linear scan and keeps the order of geometryList. A duplicated Id is
        /// returned twice and an unknown Id is dropped.
        /// </summary>
        private static List<FeatureListWithID> GetOnlyTheseObjectSorted(List<FeatureListWithID> fullDXFGraphObjList,
            List<ConnectedGraphItem> geometryList)
        {
            List<FeatureListWithID> onlyTheseObjects = new List<FeatureListWithID>();
            for (int i = 0; i < geometryList.Count; i++)
                for (int j = 0; j < fullDXFGraphObjList.Count; j++)
                    if (geometryList[i].Id == fullDXFGraphObjList[j].Id)
                    {
                        onlyTheseObjects.Add(fullDXFGraphObjList[j]);
                        break;
                    }
            return onlyTheseObjects;
        }

        /// <summary>
        /// Plain index lookup that keeps the order of geometryList.
        /// </summary>
        private static List<GraphObject> GetOnlyTheseObject(List<GraphObject> fullDXFGraphObjList, List<int> geometryList)
        {
            List<GraphObject> onlyTheseObjects = new List<GraphObject>();
            for (int i = 0; i < geometryList.Count; i++)
                onlyTheseObjects.Add(fullDXFGraphObjList[geometryList[i]]);
            return onlyTheseObjects;
        }

        /// <summary>
        /// Same structure as the other two tests: a multiple of four objects, then every chain must
        /// be a four-sided figure with two vertical and two horizontal sides.
        /// </summary>
        private bool CheckIsRechTangle(List<FeatureListWithID> geometryDXFGraphObjList,
            ref List<List<ConnectedGraphItem>> separatedGeometryList, int tolerance)
        {
            bool retBool = true;
            if (geometryDXFGraphObjList.Count % 4 != 0)
                return false;

            separatedGeometryList = SeparateGeometries(geometryDXFGraphObjList, tolerance);
            for (int i = 0; i < separatedGeometryList.Count; i++)
                if (!CheckIsRechTangle(geometryDXFGraphObjList, separatedGeometryList[i]))
                    retBool = false;

            return retBool;
        }

        /// <summary>
        /// Exactly four objects in one chain, two with constant X and two with constant Y after
        /// rounding.
        /// </summary>
        private static bool CheckIsRechTangle(List<FeatureListWithID> geometryDXFGraphObjList,
            List<ConnectedGraphItem> oneRechTanglelist)
        {
            List<FeatureListWithID> oneRechTangleGraphList = GetOnlyTheseObjectSorted(geometryDXFGraphObjList, oneRechTanglelist);

            if (oneRechTangleGraphList.Count != 4)
                return false;

            if (!CheckGraphObjIsParalellXY(oneRechTangleGraphList))
                return false;

            return true;
        }

        /// <summary>
        /// An object counts as X-parallel when its rounded start and end X agree, otherwise as
        /// Y-parallel when the Y values agree. The method fails at the first object that is
        /// neither. A zero-length object counts as X-parallel. Exactly two of each kind are needed.
        /// Example: (0,0)-(100,0) counts for Y and (100,0)-(100,50) counts for X.
        /// </summary>
        private static bool CheckGraphObjIsParalellXY(List<FeatureListWithID> graphObjectList)
        {
            int xParalelItem = 0;
            int yParalelItem = 0;
            for (int g = 0; g < graphObjectList.Count; g++)
            {
                GraphObject grObj = graphObjectList[g].graObj;
                NCCodeRader reader = new NCCodeRader();
                if (reader.Rounder(grObj.StartPoint.X) == reader.Rounder(grObj.EndPoint.X))
                    xParalelItem++;
                else if (reader.Rounder(grObj.StartPoint.Y) == reader.Rounder(grObj.EndPoint.Y))
                    yParalelItem++;
                else
                    return false;
            }
            if (xParalelItem != 2 || yParalelItem != 2)
                return false;

            return true;
        }

        /// <summary>
        /// Builds chains of connected objects. A chain is seeded with the first unused Id, running
        /// from its start to its end. Forward search looks for an unused object touching lastPoint.
        /// When none is found, the search runs from the chain's start point and prepends the match.
        /// Example: for A (0,0)-(10,0), B (10,0)-(10,5), C (0,5)-(10,5) and D (0,5)-(0,0), A seeds
        /// the chain and B joins forward. C joins at its end and is flagged reversed. D joins and
        /// touches (0,0), which closes the chain as [A, B, C, D].
        /// </summary>
        private List<List<ConnectedGraphItem>> SeparateGeometries(List<FeatureListWithID> geometryDXFGraphObjList, int tolerance)
        {
            // Ids not yet placed in a chain; removing an Id marks it as used.
            List<int> Ids = GetGraphsIntIds(geometryDXFGraphObjList);

            ConnectedGraphItem firstId = null;
            List<List<ConnectedGraphItem>> separatedGeometryList = new List<List<ConnectedGraphItem>>();
            List<ConnectedGraphItem> oneSepratedGeometryList = new List<ConnectedGraphItem>();
            GraphObject lastObj = new GraphObject();
            MyVector lastPoint = new MyVector();
            MyVector firstPoint = new MyVector();
            bool reversedDir = false;
            // Counts down once per pass and stops the loop at zero, which bounds the number of
            // passes. The chain being built is still stored after the loop.
            int fakeFail = -PatternBase.fakeNumber;
            while (Ids.Count > 0)
            {
                fakeFail--;
                if (fakeFail == 0)
                    break;

                bool breakInSearch = false;
                // Start of a new chain: its seed object runs from firstPoint, its start, to
                // lastPoint, its end.
                if (firstId == null)
                {
                    GetGraphOBJFromId(geometryDXFGraphObjList, Ids[0], ref lastObj);
                    firstId = new ConnectedGraphItem(Ids[0], false);
                    firstPoint = new MyVector(lastObj.StartPoint.X, lastObj.StartPoint.Y);
                    lastPoint = new MyVector(lastObj.EndPoint.X, lastObj.EndPoint.Y);
                    oneSepratedGeometryList.Add(firstId);
                    Ids.Remove(Ids[0]);
                }
                ConnectedGraphItem newObj = null;
                // Copy of the chain's start for the reverse search. That search moves the point it
                // is given to the far end of the match, and firstPoint must stay put for the
                // closure test.
                MyVector currentPoint = new MyVector(firstPoint.x, firstPoint.y);
                // On success lastPoint moves to the far end of the matched object, and newObj
                // carries its Id and its direction flag.
                bool checkConnectionOk = CheckConnenctions(geometryDXFGraphObjList, firstId, ref newObj, ref lastPoint, Ids, reversedDir, tolerance);
                if (checkConnectionOk)
                {
                    ConnectedGraphItem connectedId = newObj;
                    // After a reversal the open end being extended is the front of the chain, so
                    // new items go in at index 0.
                    if (reversedDir)
                        oneSepratedGeometryList.Insert(0, connectedId);
                    else
                        oneSepratedGeometryList.Add(connectedId);
                    
                    firstId = connectedId;
                    Ids.Remove(newObj.Id);
                    GraphObject nextObj = new GraphObject();
                    GetGraphOBJFromId(geometryDXFGraphObjList, newObj.Id, ref nextObj);
                    bool reversedDirNewObj = false;
                    // Closure test: if the new object also touches firstPoint, the chain is
                    // complete. A match moves firstPoint, but firstPoint is set afresh when the
                    // next chain is seeded.
                    if (CheckTwoObjectCommonPoint(nextObj, ref firstPoint, ref reversedDirNewObj, tolerance))
                    {
                        // Closed Object
                        breakInSearch = true;
                    }
                }
                else if (CheckConnenctions(geometryDXFGraphObjList, firstId, ref newObj, ref currentPoint, Ids, true, tolerance))
                {
                    // Reversing
                    reversedDir = true;
                    // From here on lastPoint tracks the far end of the prepended object, so later
                    // forward searches extend the front of the chain. No closure test is made on
                    // this step.
                    lastPoint = currentPoint;
                    ConnectedGraphItem connectedIds = newObj;
                    oneSepratedGeometryList.Insert(0, connectedIds);
                    firstId = connectedIds;
                    Ids.Remove(newObj.Id);
                    GraphObject nextObj = new GraphObject();
                    GetGraphOBJFromId(geometryDXFGraphObjList, newObj.Id, ref nextObj);
                    
                }
                else
                {
                    //Ingen chainkoppling fungerade
                    separatedGeometryList.Add(oneSepratedGeometryList);
                    // The open chain has just been stored; clearing the state lets the next pass
                    // seed a new chain from the first unused Id.
                    reversedDir = false;
                    oneSepratedGeometryList = new List<ConnectedGraphItem>();
                    firstId = null;
                    continue;
                }

                // A closed chain is stored and the state is cleared the same way as for an open
                // chain.
                if (breakInSearch)
                {
                    breakInSearch = false;
                    separatedGeometryList.Add(oneSepratedGeometryList);
                    reversedDir = false;
                    oneSepratedGeometryList = new List<ConnectedGraphItem>();
                    firstId = null;
                }
            }
            // Keeps a chain that was still open when the Ids ran out or the countdown stopped the
            // loop. A single object with no neighbours was already stored in the branch above, so
            // its empty successor is skipped here.
            if (oneSepratedGeometryList.Count > 0)
                separatedGeometryList.Add(oneSepratedGeometryList);
            return separatedGeometryList;
        }

        /// <summary>
        /// Copies the Ids in list order; SeparateGeometries seeds each chain from the first
        /// remaining one.
        /// </summary>
        private static List<int> GetGraphsIntIds(List<FeatureListWithID> geometryDXFGraphObjList)
        {
            List<int> retIds = new List<int>();
            for (int i = 0; i < geometryDXFGraphObjList.Count; i++)
                retIds.Add(geometryDXFGraphObjList[i].Id);
            return retIds;
        }

        /// <summary>
        /// Linear search by Id. On no match it returns false and leaves iGrObj as it was passed.
        /// </summary>
        private static bool GetGraphOBJFromId(List<FeatureListWithID> iGeometryDXFGraphObjList,
            int iId, ref GraphObject iGrObj)
        {
            for (int i = 0; i < iGeometryDXFGraphObjList.Count; i++)
            {
                if (iGeometryDXFGraphObjList[i].Id == iId)
                {
                    iGrObj = iGeometryDXFGraphObjList[i].graObj;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Scans the objects in list order and considers only Ids still in checkerGraphObjectList
        /// other than iLastId. It takes the first object touching currentPoint, so where a contour
        /// branches, the object listed earlier wins. With reverseDir the direction flag is
        /// inverted, because the chain is being walked backwards from its start.
        /// </summary>
        private bool CheckConnenctions(List<FeatureListWithID> iGeometryDXFGraphObjList, ConnectedGraphItem iLastId,
            ref ConnectedGraphItem iConnectedObj, ref MyVector currentPoint, List<int> checkerGraphObjectList, bool reverseDir, int tolerance)
        {
            bool retBool = false;
            GraphObject lastObj = new GraphObject();

            if (GetGraphOBJFromId(iGeometryDXFGraphObjList, iLastId.Id, ref lastObj))
            {
                for (int i = 0; i < iGeometryDXFGraphObjList.Count; i++)
                {
                    GraphObject currenObj = iGeometryDXFGraphObjList[i].graObj;
                    int currId = iGeometryDXFGraphObjList[i].Id;
                    if (checkerGraphObjectList.Contains(currId))
                    {
                        if(iLastId.Id != currId)
                        {
                            bool dirReverse = false;
                            if (CheckTwoObjectCommonPoint(currenObj, ref currentPoint, ref dirReverse, tolerance))
                            {
                                if (reverseDir)
                                    dirReverse = !dirReverse;
                                iConnectedObj = new ConnectedGraphItem(currId, dirReverse);
                                retBool = true;
                                break;
                            }
                        }
                    }
                }
            }
            return retBool;
        }

        /// <summary>
        /// The end point is tested first. A match there means the object is entered at its end, so
        /// the point moves to its start and dirReverse becomes true. A start match moves the point
        /// to the end with dirReverse false. Both coordinates are compared after Rounder with the
        /// tolerance. Example: point (10,0) and object (0,0)-(10,0) match at the end, and the point
        /// becomes (0,0).
        /// </summary>
        private bool CheckTwoObjectCommonPoint(GraphObject currentObj, ref MyVector iCurrentPoint, ref bool dirReverse, int tolerance)
        {
            if (reader.Rounder(iCurrentPoint.x, tolerance) == reader.Rounder(currentObj.EndPoint.X, tolerance) &&
                reader.Rounder(iCurrentPoint.y, tolerance) == reader.Rounder(currentObj.EndPoint.Y, tolerance))
            {
                iCurrentPoint = new MyVector(currentObj.StartPoint.X, currentObj.StartPoint.Y);
                dirReverse = true;
                return true;
            }
            if (reader.Rounder(iCurrentPoint.x, tolerance) == reader.Rounder(currentObj.StartPoint.X, tolerance) &&
                reader.Rounder(iCurrentPoint.y, tolerance) == reader.Rounder(currentObj.StartPoint.Y, tolerance))
            {
                iCurrentPoint = new MyVector(currentObj.EndPoint.X, currentObj.EndPoint.Y);
                dirReverse = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Records the first item's type and sets it to 0 at the first item of a different type. An
        /// empty list leaves graphObjType as passed. The method returns true in every case.
        /// </summary>
        private static bool CheckSameItems(List<FeatureListWithID> geometryDXFGraphObjList, ref DxfItemType graphObjType)
        {
            for (int i = 0; i < geometryDXFGraphObjList.Count; i++)
            {
                if (i == 0)
                    graphObjType = geometryDXFGraphObjList[i].graObj.Type;
                else
                {
                    if (graphObjType != geometryDXFGraphObjList[i].graObj.Type)
                    {
                        graphObjType = 0;
                        break;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the box from the transformed start point of each object in one chain. When the
        /// transformed sides are vertical and horizontal, the two vertical sides supply the X
        /// extremes and the two horizontal sides the Y extremes, whatever each side's direction.
        /// Side lengths are rounded with Rounder, while min and max are returned unrounded.
        /// </summary>
        public void GetRechTangledata(ref DoublePoint min, ref DoublePoint max, ref DoublePoint length,
            List<ConnectedGraphItem> separatedGeometries, List<GraphObject> fullDXFGraphObjList)
        {
            min.X = -PatternBase.fakeNumber;
            min.Y = -PatternBase.fakeNumber;
            max.X = PatternBase.fakeNumber;
            max.Y = PatternBase.fakeNumber;
            TransformGraphObj tr = new TransformGraphObj(OrigoPoint);
            for (int i = 0; i < separatedGeometries.Count; i++)
            {
                // The chain's Ids index the full list directly, so the chain must come from Ids of
                // that same list.
                GraphObject grObjjJ = tr.GetRotGrapObj(fullDXFGraphObjList[separatedGeometries[i].Id]);
                if (grObjjJ.StartPoint.X < min.X)
                    min.X = grObjjJ.StartPoint.X;
                if (grObjjJ.StartPoint.Y < min.Y)
                    min.Y = grObjjJ.StartPoint.Y;
                if (grObjjJ.StartPoint.X > max.X)
                    max.X = grObjjJ.StartPoint.X;
                if (grObjjJ.StartPoint.Y > max.Y)
                    max.Y = grObjjJ.StartPoint.Y;
            }
            NCCodeRader rader = new NCCodeRader();
            length.X = Math.Abs(max.X - min.X);
            length.X = rader.Rounder(length.X);
            length.Y = Math.Abs(max.Y - min.Y);
            length.Y = rader.Rounder(length.Y);
        }

        /// <summary>
        /// Like GetRechTangledata, but only line and polyline start points feed the box, and
        /// rounder takes the radius of the last arc in the chain, then gets rounded. Example: a 100
        /// by 50 rectangle with radius 5 has sides starting at, say, (5,0), (100,5), (95,50) and
        /// (0,45). That gives min (0,0), max (100,50) and lengths 100 and 50. With no arcs, rounder
        /// keeps the caller's value.
        /// </summary>
        public void GetRechTangleDataWithRounder(ref DoublePoint min, ref DoublePoint max, ref DoublePoint length,
            ref double rounder, List<ConnectedGraphItem> separatedGeometries, List<GraphObject> fullDXFGraphObjList)
        {
            min.X = -PatternBase.fakeNumber;
            min.Y = -PatternBase.fakeNumber;
            max.X = PatternBase.fakeNumber;
            max.Y = PatternBase.fakeNumber;
            GraphObject grObj;
            TransformGraphObj tr = new TransformGraphObj(OrigoPoint);
            for (int i = 0; i < separatedGeometries.Count; i++)
            {
                grObj = tr.GetRotGrapObj(fullDXFGraphObjList[separatedGeometries[i].Id]);
                if (grObj.Type == DxfItemType.Line || grObj.Type == DxfItemType.Polyline)
                {
                    if (grObj.StartPoint.X < min.X)
                        min.X = grObj.StartPoint.X;
                    if (grObj.StartPoint.Y < min.Y)
                        min.Y = grObj.StartPoint.Y;
                    if (grObj.StartPoint.X > max.X)
                        max.X = grObj.StartPoint.X;
                    if (grObj.StartPoint.Y > max.Y)
                        max.Y = grObj.StartPoint.Y;
                }
                else if (grObj.Type == DxfItemType.Arc || grObj.Type == DxfItemType.Polyarc)
                {
                    rounder = grObj.Radius;
                }
            }
            NCCodeRader rader = new NCCodeRader();
            length.X = Math.Abs(max.X - min.X);
            length.X = rader.Rounder(length.X);
            length.Y = Math.Abs(max.Y - min.Y);
            length.Y = rader.Rounder(length.Y);
            rounder = rader.Rounder(rounder);
        }

        /// <summary>
        /// Gives the same result as GetRechTangledata, except that a new TransformGraphObj is made
        /// for each object.
        /// </summary>
        public void GetOneRechTangledata(ref DoublePoint min, ref DoublePoint max, ref DoublePoint length,
            List<ConnectedGraphItem> separatedGeometries, List<GraphObject> fullDXFGraphObjList)
        {
            min.X = -PatternBase.fakeNumber;
            min.Y = -PatternBase.fakeNumber;
            max.X = PatternBase.fakeNumber;
            max.Y = PatternBase.fakeNumber;
            for (int i = 0; i < separatedGeometries.Count; i++)
            {
                TransformGraphObj tr = new TransformGraphObj(OrigoPoint);
                GraphObject grObjjJ = tr.GetRotGrapObj(fullDXFGraphObjList[separatedGeometries[i].Id]);
                if (grObjjJ.StartPoint.X < min.X)
                    min.X = grObjjJ.StartPoint.X;
                if (grObjjJ.StartPoint.Y < min.Y)
                    min.Y = grObjjJ.StartPoint.Y;
                if (grObjjJ.StartPoint.X > max.X)
                    max.X = grObjjJ.StartPoint.X;
                if (grObjjJ.StartPoint.Y > max.Y)
                    max.Y = grObjjJ.StartPoint.Y;
            }
            NCCodeRader rader = new NCCodeRader();
            length.X = Math.Abs(max.X - min.X);
            length.X = rader.Rounder(length.X);
            length.Y = Math.Abs(max.Y - min.Y);
            length.Y = rader.Rounder(length.Y);
        }

        /// <summary>
        /// Unlike the other measuring methods, min and max are not reset here. The caller's values
        /// are the starting extremes, so repeated calls widen one box. Lines add both end points,
        /// circles add centre plus or minus radius, and arcs add their end points plus any axis
        /// extreme they pass. An object of another type sets errText and a message, and the loop
        /// goes on with the rest.
        /// </summary>
        public void GetMinMaxPointFromContour(ref DoublePoint min, ref DoublePoint max,
            ref DoublePoint length, List<ConnectedGraphItem> separatedGeometries,
            List<GraphObject> fullDXFGraphObjList, ref string errText)
        {
            GraphObject grObjjJ;
            TransformGraphObj tr = new TransformGraphObj(OrigoPoint);
            for (int i = 0; i < separatedGeometries.Count; i++)
            {
                grObjjJ = tr.GetRotGrapObj(fullDXFGraphObjList[separatedGeometries[i].Id]);
                if (grObjjJ.Type == DxfItemType.Line || grObjjJ.Type == DxfItemType.Polyline)
                {
                    CheckThisPointIsLower(grObjjJ.StartPoint, ref min);
                    CheckThisPointIsLower(grObjjJ.EndPoint, ref min);
                    CheckThisPointIsGreater(grObjjJ.StartPoint, ref max);
                    CheckThisPointIsGreater(grObjjJ.EndPoint, ref max);
                }
                else if (grObjjJ.Type == DxfItemType.Arc || grObjjJ.Type == DxfItemType.Polyarc)
                {
                    // Arcs are taken as running counter-clockwise from StartAngle to EndAngle, as
                    // in DXF. The quarters tell which of the 0, 90, 180 and 270 degree points lie
                    // on the arc.
                    double startAngle = grObjjJ.StartAngle;
                    double endAngle = grObjjJ.EndAngle;
                    int startQuarter = 0;
                    int endQuarter = 0;
                    GetAngleQuarter(startAngle, ref startQuarter);
                    GetAngleQuarter(endAngle, ref endQuarter);
                    // A start lying exactly on an axis moves back one quarter, so 90 counts as
                    // quarter 1 and 0 as quarter 4. The axis point it sits on is the start point
                    // itself, which is already in the box.
                    GetStartQuarterShift(startAngle, ref startQuarter);
                    CheckThisPointIsLower(grObjjJ.StartPoint, ref min);
                    CheckThisPointIsLower(grObjjJ.EndPoint, ref min);

                    CheckThisPointIsGreater(grObjjJ.StartPoint, ref max);
                    CheckThisPointIsGreater(grObjjJ.EndPoint, ref max);
                    CheckArcCases(grObjjJ, startQuarter, endQuarter, ref min, ref max);
                }
                else if (grObjjJ.Type == DxfItemType.Circle)
                {
                    // A full circle reaches centre plus or minus radius on both axes. Example:
                    // centre (20,10) with radius 5 gives x 15 to 25 and y 5 to 15.
                    double centerX = grObjjJ.CenterPoint.X;
                    double centerY = grObjjJ.CenterPoint.Y;
                    double radius = grObjjJ.Radius;
                    CheckMinX(centerX, radius, ref min);
                    CheckMaxX(centerX, radius, ref max);
                    CheckMinY(centerY, radius, ref min);
                    CheckMaxY(centerY, radius, ref max);
                }
                else
                {
                    // The message text goes to myMessage together with 600, and errText gets the
                    // message plus the contact line. The object adds nothing to the box.
                    string valMess = lorleToLang.Message_BoundingBoxError;
                    myMessage.SetMessage("FeatureGeometries", valMess, 600);
                    errText = valMess + "\r\n" + lorleToLang.Message_Contact;
                }
            }
            // Only the lengths are rounded; min and max keep full precision.
            length.X = Math.Abs(max.X - min.X);
            length.X = reader.Rounder(length.X);
            length.Y = Math.Abs(max.Y - min.Y);
            length.Y = reader.Rounder(length.Y);
        }

        /// <summary>
        /// Lowers min.X to the leftmost point of the circle when that lies further left; the other
        /// three Check methods do the same for their own edge.
        /// </summary>
        private void CheckMinX(double centerX, double radius, ref DoublePoint min)
        {
            if (centerX - radius < min.X)
                min.X = centerX - radius;
        }
        private void CheckMaxX(double centerX, double radius, ref DoublePoint max)
        {
            if (centerX + radius > max.X)
                max.X = centerX + radius;

        }
        private void CheckMinY(double centerY, double radius, ref DoublePoint min)
        {
            if (centerY - radius < min.Y)
                min.Y = centerY - radius;
        }
        private void CheckMaxY(double centerY, double radius, ref DoublePoint max)
        {
            if (centerY + radius > max.Y)
                max.Y = centerY + radius;
        }

        /// <summary>
        /// Each case lists the axis points passed counter-clockwise between the start and end
        /// quarters. Example: start 45 and end 135 give quarters 1 and 2, which cross 90 degrees,
        /// so max.Y may rise to centerY + radius. In the same quarter with the end before the
        /// start, the arc wraps almost fully round and takes all four extremes. In the same quarter
        /// with the end after the start, nothing is added.
        /// </summary>
        private void CheckArcCases(GraphObject grObj, int startQuarter, int endQuarter, ref DoublePoint min, ref DoublePoint max)
        {
            double centerX = grObj.CenterPoint.X;
            double centerY = grObj.CenterPoint.Y;
            double startAngle = grObj.StartAngle;
            double endAngle = grObj.EndAngle;
            double radius = grObj.Radius;
            if (startQuarter == 1 && endQuarter == 2)
            {
                CheckMaxY(centerY, radius, ref max);
            }
            else if (startQuarter == 2 && endQuarter == 3)
            {
                CheckMinX(centerX, radius, ref min);
            }
            else if (startQuarter == 3 && endQuarter == 4)
            {
                CheckMinY(centerY, radius, ref min);
            }
            else if (startQuarter == 4 && endQuarter == 1)
            {
                CheckMaxX(centerX, radius, ref max);
            }
            else if (startQuarter == 1 && endQuarter == 3)
            {
                CheckMinX(centerX, radius, ref min);
                CheckMaxY(centerY, radius, ref max);
            }
            else if (startQuarter == 2 && endQuarter == 4)
            {
                CheckMinX(centerX, radius, ref min);
                CheckMinY(centerY, radius, ref min);
            }
            else if (startQuarter == 3 && endQuarter == 1)
            {
                CheckMaxX(centerX, radius, ref max);
                CheckMinY(centerY, radius, ref min);
            }
            else if (startQuarter == 4 && endQuarter == 2)
            {
                CheckMaxX(centerX, radius, ref max);
                CheckMaxY(centerY, radius, ref max);
            }
            else if (startQuarter == 1 && endQuarter == 4)
            {
                CheckMinX(centerX, radius, ref min);
                CheckMinY(centerY, radius, ref min);
                CheckMaxY(centerY, radius, ref max);
            }
            else if (startQuarter == 2 && endQuarter == 1)
            {
                CheckMinX(centerX, radius, ref min);
                CheckMaxX(centerX, radius, ref max);
                CheckMinY(centerY, radius, ref min);
            }
            else if (startQuarter == 3 && endQuarter == 2)
            {
                CheckMaxX(centerX, radius, ref max);
                CheckMinY(centerY, radius, ref min);
                CheckMaxY(centerY, radius, ref max);
            }
            else if (startQuarter == 4 && endQuarter == 3)
            {
                CheckMinX(centerX, radius, ref min);
                CheckMaxX(centerX, radius, ref max);
                CheckMaxY(centerY, radius, ref max);
            }
            else if (startQuarter == endQuarter && endAngle < startAngle)
            {
                CheckMinX(centerX, radius, ref min);
                CheckMaxX(centerX, radius, ref max);
                CheckMinY(centerY, radius, ref min);
                CheckMaxY(centerY, radius, ref max);
            }
        }

        /// <summary>
        /// Works on the quarter from GetAngleQuarter. A quarter of 0 wraps to 4, whether it comes
        /// from the decrement at 0 degrees or from a start angle outside 0 to 360.
        /// </summary>
        private void GetStartQuarterShift(double angle, ref int quarter)
        {
            if (angle == 0 || angle == 90 || angle == 180 || angle == 270)
                quarter--;
            if (quarter == 0)
                quarter = 4;
        }
        /// <summary>
        /// The ranges are half-open, so 90 belongs to quarter 2 and 0 to quarter 1. Angles such as
        /// 360 or negatives leave quarter as passed.
        /// </summary>
        private void GetAngleQuarter(double angle, ref int quarter)
        {
            if (angle >= 0 && angle < 90)
                quarter = 1;
            else if (angle >= 90 && angle < 180)
                quarter = 2;
            else if (angle >= 180 && angle < 270)
                quarter = 3;
            else if (angle >= 270 && angle < 360)
                quarter = 4;
        }
        /// <summary>
        /// Moves each coordinate of min down on its own, so min may combine X and Y taken from
        /// different points.
        /// </summary>
        private void CheckThisPointIsLower(DoublePoint startPoint, ref DoublePoint min)
        {
            if (startPoint.X < min.X)
                min.X = startPoint.X;
            if (startPoint.Y < min.Y)
                min.Y = startPoint.Y;
        }

        private void CheckThisPointIsGreater(DoublePoint startPoint, ref DoublePoint max)
        {
            if (startPoint.X > max.X)
                max.X = startPoint.X;
            if (startPoint.Y > max.Y)
                max.Y = startPoint.Y;
        }

        /// <summary>
        /// Pairs an object with its Id, which is the object's index in the full DXF list. As a
        /// struct it is copied by value into each filtered list.
        /// </summary>
        private struct FeatureListWithID
        {
            public int Id;
            public GraphObject graObj;
        }
    }

}
