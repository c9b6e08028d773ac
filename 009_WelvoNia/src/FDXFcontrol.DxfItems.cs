/*
 * Keeps the control's drawing objects, layers and selection in step with one shared FDxfTextGraph
 * instance, fDxfTextGraph. Most public entry points create that instance on demand through
 * InitDxfTextGraph before using it. After a change they either rebuild the view with
 * CalcGraphObjectList(true, true, false) or raise the DxfChange or LayerChange load event. The
 * selection is held as two parallel lists on the graph: GraphSelectListIndex (object indices) and
 * GraphSelectList (one bool direction flag per entry). Every add and remove here touches both
 * lists at the same position, so they stay the same length. The Command_ methods switch the
 * interaction mode (typeMod), working-point flags and origin, and run the selection presets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using TelmeDor;
using static TelmeDor.DxfConverter;
using CalraDor;

namespace WelvoNia
{
	/// <summary>
	/// UserControl 
	/// </summary>
	public partial class FDXFcontrol : TouchEventControl
	{
    #region PUBLIC
    /// <summary>
    /// Clears the loaded DXF reference and all graph objects, and optionally the layers. A running
    /// graph worker is stopped before its list is emptied. When refresh is true the empty view is
    /// rebuilt; any exception is reported through the message event and not rethrown.
    /// </summary>
    public void RemoveDxfAll(bool refresh, bool layerToo = false)
		{
			if     (Config.GetDebug) Config.Debug.Write("RemoveDxfAll " + refresh.ToString()+ " " + DateTime.Now.ToString("mm:ss.ffff" ) );
			     
			try
			{
			  // Setting bDrawFromList to false marks that the content no longer comes from objects
			  // added through the Add methods below, which set it back to true.
			  if (DXFfile != null) DXFfile = null;
			  bDrawFromList = false;
			 
			  // Layers are kept unless layerToo is set, so items added later to the same layer
			  // names find them already registered.
			  if( layerToo ) 
			  {
			    if( LayerList != null && LayerList.Count > 0 )
			    {
			      LayerList.Clear();
            EventLoadDxfFileFire(ChangeIndex.LayerChange, false, true);
			    }
			    try
			    { 
			      if( EnumLayerList != null )
			      {
			        // The enumerator is taken again from the now empty list, because an enumerator
			        // taken before Clear cannot be used once the collection has changed.
			        if(LayerList != null ) EnumLayerList = LayerList.GetEnumerator();
			        else  EnumLayerList.Reset();	
			      }
			    }catch{ }
			  }

			  // A missing graph is created first so that the WorkRun check and the list clearing
			  // below always have an instance to work on.
			  if (fDxfTextGraph == null) InitDxfTextGraph("", bVisItemCount);
			  else if (fDxfTextGraph.WorkRun)
			  {
					// WorkBreak asks the worker to stop by itself. The loop then waits in 1 ms
					// steps, pumping UI messages so the worker can finish. It runs 16 passes at
					// most (iw goes from 1 to 16) before giving up.
					fDxfTextGraph.WorkBreak = true;
					int iw = 0;
					do
					{
						++iw;
						Thread.Sleep(1);
						Application.DoEvents();
					} while (iw <= 15 && fDxfTextGraph.WorkRun);
					// If the worker still reports WorkRun after the wait, its thread tDxfTextGraph
					// is aborted so the list below is not cleared while it is in use.
					if (fDxfTextGraph.WorkRun) tDxfTextGraph.Abort();
			  }
				if (fDxfTextGraph == null) InitDxfTextGraph("", bVisItemCount);

        // The DxfChange event fires only when objects were actually removed; an empty list leaves
        // listeners untouched.
        if (fDxfTextGraph.GraphObjectList != null && fDxfTextGraph.GraphObjectList.Count > 0)
				{
					fDxfTextGraph.RemoveGraphObjectListAll();	
					EventLoadDxfFileFire(ChangeIndex.DxfChange, false, true);
				}
				// The three flags passed here are the same in every call in this file, so all
				// redraws go through one path.
				if (refresh) CalcGraphObjectList(true, true, false);
			}
			catch (Exception ex)
			{
				string sEr = ex.Message;
				// Errors are sent to the shared message channel with the DXF sender code and not
				// shown in a dialog, so a failed clear only shows up in the log.
				VELRETOREventClass.EventSetMsgFromCSharpFire((int)EEventSender.DXF, (int)EEvent.ERR_INFO, (int)ECodeErrInfo.Other,
				  "Dxfcontrol RemoveAll:" + sEr);
				return ;
			}
		}
		
		/// <summary>
		/// Измяна данные за точката index.
		/// </summary> 
		/// <param name="index">Индекс на елемент в масива</param>   
    /// <param name="draw">Перегрфжда цел графичен обект</param>   
		/// <param name="newitem">Item нов обект за index</param>   

    public bool ChangeDxfItem(int index, bool draw, GraphObject newitem)
		{
			bool 
			  ret = false;;
			
			// Returns false and changes nothing when no graph exists yet. Otherwise the graph
			// decides whether index is valid. A successful change is followed by a full redraw or
			// only a DxfChange event, depending on draw.
			if (fDxfTextGraph != null) ret = fDxfTextGraph.ChangeDxfItem(index, newitem);

			if (ret)
			{
				if( draw)
				{
          CalcGraphObjectList(true, true, false);
				}
				else EventLoadDxfFileFire(ChangeIndex.DxfChange, false, true);
			}
			return ret;
		}

		/// <summary>
		/// Отстранява обект от масива.
		/// </summary> 
		/// <param name="index">Индекс на елемент в масива</param>   
    /// <param name="draw">Перегрфжда цел графичен обект</param>   

    public bool RemoveDxfItem(int index, bool draw )
		{
			bool 
			  ret = false;;
			
			// Same flow as ChangeDxfItem. Removing shifts later object indices, but the stored
			// selection indices are not adjusted here.
			if (fDxfTextGraph != null) ret = fDxfTextGraph.RemoveGraphObjectOneItem(index);

			if (ret)
			{
				if( draw)
				{
          CalcGraphObjectList(true, true, false);
				}
				else EventLoadDxfFileFire(ChangeIndex.DxfChange, false, true);
			}
			return ret;
		}

		/// <summary>
		/// Инициализира класа за надписи.
		/// </summary> 
		/// <param name="strInit">Строка за начална инициализация:  "w,x,y"</param>   
    /// <param name="bVisCt">Visual Count показваме броя обекти изградени</param>   
		private void InitDxfTextGraph(string strInit, bool bVisCt)
    {
      // Builds a new graph bound to this control and copies the control's current cutting mode,
      // angle and value tolerances and grid setting into it. A graph made earlier keeps the values
      // it was built with.
      fDxfTextGraph = new FDxfTextGraph(this, strInit, bVisCt);
      fDxfTextGraph.CuttingMode = bCuttingMode;
      fDxfTextGraph.minAngleStep = minTolAngleStep;
      fDxfTextGraph.minValueDiff = minToleranceValue;
      fDxfTextGraph.VisibleGridLines = bVisGridLines;
    }

		/// <summary>
		/// Добавя нов обект за графична построния.
		/// </summary> 
    /// <param name="draw">Перегрфжда цел графичен обект</param>    
		/// <param name="item">Нов графичен обект</param>   
    public void AddDxfItem( bool draw, GraphObject item)
		{
			// Marks the content as list-driven before adding, the same way AddDxfPoint, AddDxfLine
			// and AddDxfArc do.
			bDrawFromList = true;
			if(fDxfTextGraph == null) InitDxfTextGraph("", bVisItemCount);
			
			// An empty layer name is allowed and registers no layer; a non-empty unknown name is
			// added first so the item's layer can be looked up later.
			if(item.Layer.Length > 0 && !(LayerList.ContainsKey(item.Layer)))
			  AddNewLayer(item.Layer);
			
			// Every Add method in this file passes -1 as the second argument of
			// AddGraphObjectList.
			fDxfTextGraph.AddGraphObjectList(item, -1);

			if( draw)
			{
				CalcGraphObjectList(true, true, false);
			}
			else EventLoadDxfFileFire(ChangeIndex.DxfChange, false, true);
		}

    /// <summary> Добавя слой в системата</summary>  	
    /// <param name="layerName">Име на слой</param>   
    /// <param name="visible">Видим</param>   
    /// <param name="strContinouis">смяна на типа линия</param>    
    /// <param name="colorInd">цвят на слой</param>    
    /// <returns>true добавен, false съществуващ</returns>
    public bool AddDxfLayer(string layerName, bool visible, string strContinouis = "Continouis", int colorInd = 0)
		{
			bool ret = false;
			try
			{
				if (fDxfTextGraph == null) InitDxfTextGraph("", bVisItemCount);
				
				// A null name returns false before the dictionary is touched. An existing name
				// also returns false, so true means a layer was really created.
				if (layerName == null) return ret;
				


				if (!LayerList.ContainsKey(layerName))
				{
					ret = true;

					// The layer is built with 0 as its first argument and the given line type
					// name. Visibility and default colour index are set afterwards.
					LayerProperties layer = new LayerProperties(0, strContinouis, layerName);

          layer.Visible = visible; 
					layer.DefaultColorIndex = colorInd;
					LayerList.Add(layerName, layer);
					
					// bWasShowChange only ever becomes true here. Once any layer has been added
					// hidden, SelectAll starts checking layer visibility for every object.
					if(!visible && !bWasShowChange) bWasShowChange = true;

					// The cached enumerator is rebuilt after the Add so that it includes the new
					// layer before LayerChange is raised.
					EnumLayerList = LayerList.GetEnumerator();
					EventLoadDxfFileFire(ChangeIndex.LayerChange, false, true);
				}
			}
			catch
			{
 			}
			return  ret;
		}

    /// <summary> Добавя point в системата</summary>  	
    /// <param name="draw">Перезареждане на графиоa</param>   
    /// <param name="xpoint">X координта</param>   
    /// <param name="ypoint">Y координта</param>
    /// <param name="layerName">Име на слой</param>
    public void AddDxfPoint(bool draw, double xpoint, double ypoint, string layerName = null)
		{
			bDrawFromList = true;
			if(fDxfTextGraph == null) InitDxfTextGraph("", bVisItemCount);
			// Objects added without a layer name go to a layer named "General", which is created
			// on first use like any other layer.
			if (layerName == null) layerName = "General";

			if(!(LayerList.ContainsKey(layerName)))
			  AddNewLayer(layerName);
			
			GraphObject polObject = new GraphObject("Point", DxfItemType.Point);

			polObject.Layer				= layerName;
			polObject.StartPoint	= new DoublePoint(xpoint, ypoint);
			// A point has no extent, so start, end and centre all hold the same DoublePoint.
			polObject.EndPoint		= polObject.StartPoint;
			polObject.CenterPoint = polObject.StartPoint;

			fDxfTextGraph.AddGraphObjectList(polObject, -1);
			if( draw)
			{
				CalcGraphObjectList(true, true, false);
			}
			else EventLoadDxfFileFire(ChangeIndex.DxfChange, false, true);
		}

    /// <summary> Добавя Line в системата</summary>  	
    /// <param name="draw">Перезареждане на графиоa</param>   
    /// <param name="startx">X координта</param>   
    /// <param name="starty">Y координта</param>
    /// <param name="endx">X координта</param>   
    /// <param name="endy">Y координта</param>
    /// <param name="layerName">Име на слой</param>
    public void AddDxfLine(bool draw, double startx, double starty, double endx, double endy, string layerName = null)
		{
			bDrawFromList = true;
			if(fDxfTextGraph == null) InitDxfTextGraph("", bVisItemCount);
			if (layerName == null) layerName = "General";

			if(!(LayerList.ContainsKey(layerName)))
			  AddNewLayer(layerName);
			
			GraphObject polObject = new GraphObject("Line", DxfItemType.Line);

			polObject.Layer				= layerName;
			polObject.StartPoint	= new DoublePoint(startx, starty);
			polObject.EndPoint		= new DoublePoint(endx, endy);
			// The centre is the midpoint: a line from (0,0) to (4,2) gets centre (2,1).
			polObject.CenterPoint = new DoublePoint((startx + endx) / 2, (starty + endy) / 2);

			fDxfTextGraph.AddGraphObjectList(polObject, -1);
			
			if( draw)
			{
				CalcGraphObjectList(true, true, false);
			}
			else EventLoadDxfFileFire(ChangeIndex.DxfChange, false, true);
		}

    /// <summary> Добавя arc или circle в системата</summary>  	
    /// <param name="draw">Перезареждане на графиоa</param>   
    /// <param name="centerx">X координта</param>   
    /// <param name="centery">Y координта</param>
    /// <param name="radius">Радиус</param>   
    /// <param name="startAngle">Начален ъгъл</param>
    /// <param name="endAngle">Краен ъгъл</param>   
    /// <param name="layerName">Име на слой</param>
    public void AddDxfArc(bool draw, double centerx, double centery, double radius, double startAngle,
		double endAngle, string layerName = null)
		{
			bDrawFromList = true;
			if(fDxfTextGraph == null) InitDxfTextGraph("", bVisItemCount);
			if (layerName == null) layerName = "General";
			
			if(!(LayerList.ContainsKey(layerName)))
			AddNewLayer(layerName);
			  
			GraphObject polObject = new GraphObject("Arc", DxfItemType.Arc);
			polObject.Layer				= layerName;
			polObject.CenterPoint= new DoublePoint(centerx, centery);
			polObject.Radius			= radius;
			
			// Angles are in degrees and converted to radians for Cos and Sin. With centre (0,0),
			// radius 10 and startAngle 90, the start point is about (0,10).
			double endX = centerx + Math.Cos((Math.PI * startAngle) / 180 ) * radius;
			double endY = centery + Math.Sin((Math.PI * startAngle) / 180 ) * radius;
			polObject.StartPoint	= new DoublePoint(endX, endY);
			polObject.StartAngle	= startAngle;

			endX	= centerx + Math.Cos((Math.PI * endAngle) / 180 ) * radius;
			endY	= centery	+ Math.Sin((Math.PI * endAngle) / 180 ) * radius;
			polObject.EndPoint		= new DoublePoint(endX, endY);
			polObject.EndAngle		= endAngle;

			// DeltaAngle is taken from the raw angles before they are reduced. Start 0 and end 360
			// gives 360 and becomes a Circle, while start 0 and end 720 gives 720, stays an Arc,
			// and its end angle is reduced to 0.
			polObject.DeltaAngle = polObject.EndAngle - polObject.StartAngle;

			// Only values beyond ±360 are reduced with %, which keeps the sign: 450 becomes 90 and
			// -450 becomes -90. Exactly 360 or -360 is left as it is.
			if (polObject.EndAngle > 360.0 || polObject.EndAngle < -360.0) polObject.EndAngle = polObject.EndAngle % 360;
			if (polObject.StartAngle > 360.0 || polObject.StartAngle < -360.0) polObject.StartAngle = polObject.StartAngle % 360;
			// A full turn in either direction turns the object into a Circle, changing both its
			// Type and the Name that the selection presets match on.
			if( Math.Abs( polObject.DeltaAngle) == 360 ) 
			{
				polObject.Type = DxfItemType.Circle;
				polObject.Name = "Circle";
			}
			fDxfTextGraph.AddGraphObjectList(polObject, -1);
			if( draw)
			{
				CalcGraphObjectList(true, true, false);
			}
			else EventLoadDxfFileFire(ChangeIndex.DxfChange, false, true);
		}

    /// <summary> Добавя arc или circle в системата</summary>  	
    /// <param name="draw">Перезареждане на графиоa</param>   
    /// <param name="centerx">X координта</param>   
    /// <param name="centery">Y координта</param>
    /// <param name="startx">X координта</param>   
    /// <param name="starty">Y координта</param>
    /// <param name="endx">X координта</param>   
    /// <param name="endy">Y координта</param>
    /// <param name="dirPositive">Посока на Arc Trigo или ~Trigo</param>
    /// <param name="layerName">Име на слой</param>
    public void AddDxfArc(bool draw, double centerx, double centery, double startx, double starty,
		double endx, double endy, bool dirPositive, string layerName = null)
		{
			bDrawFromList = true;
			if(fDxfTextGraph == null) InitDxfTextGraph("", bVisItemCount);
			if (layerName == null) layerName = "General";
			
			if(!(LayerList.ContainsKey(layerName)))
			AddNewLayer(layerName);
			
			GraphObject polObject = new GraphObject("Arc", DxfItemType.Arc);
			
			polObject.Layer			  = layerName;
			polObject.CenterPoint = new DoublePoint(centerx, centery);
			
			double sX = startx - centerx;
			double Y  = starty - centery; 
			// The radius is the distance from the centre to the start point; the end point is used
			// only for its angle. Start (3,4) with centre (0,0) gives radius 5.
			double radius = Math.Sqrt((sX * sX) +	(Y * Y));
			
			polObject.Radius			= radius;
			polObject.StartPoint	= new DoublePoint(startx, starty);
			double sngAngBeg      = 0;
			// Atan of Y/sX gives -90..90 degrees and 180 is added when sX is negative. Start
			// (-1,1) around (0,0): atan(-1) is -45, plus 180 gives 135. A vertical offset (sX ==
			// 0) gives 90 above the centre and 270 below.
			if (sX != 0)
			{			
				sngAngBeg = Math.Atan(Y / sX);
				sngAngBeg =(sngAngBeg / Math.PI * 180);
			}			
			else
			{
				sngAngBeg		= 90;
				if(Y < 0)		sngAngBeg = 270;	
			}
			// In the fourth quadrant the angle stays negative here, for example -45 for (1,-1). It
			// is moved to 315 only when StartAngle is normalised further down; the local value is
			// not.
			if(sX < 0)  sngAngBeg += 180;
			
			polObject.StartAngle = sngAngBeg;
 
			polObject.EndPoint	= new DoublePoint(endx, endy);
			
			double sngAngEnd  = 0;			
			
			sX = endx - centerx;
			Y  = endy - centery; 

			if (sX != 0)
			{
				sngAngEnd = Math.Atan(Y / sX);
				sngAngEnd = sngAngEnd / Math.PI * 180;
			}			
			else
			{
				sngAngEnd		= 90;
				if(Y < 0)		sngAngEnd = 270;	
			}
			
			if (sX < 0) sngAngEnd += 180;
	
			polObject.EndAngle = sngAngEnd;

			// When dirPositive is true, the angles and the points are swapped, so the stored arc
			// starts at the given end and ends at the given start. A begin angle of 0 with an end
			// angle of at least 180 is first lifted to 360. Start (1,0), end (-1,0) around (0,0)
			// is therefore stored as 180 to 360.
			if( dirPositive)
			{
			  // ако Start = 0  и END > 180
			  if (sngAngBeg == 0 && sngAngEnd >= 180) 	sngAngBeg = 360; 
			  polObject.EndAngle  = sngAngBeg;
			  polObject.StartAngle= sngAngEnd;

			  DoublePoint dpoint  = polObject.EndPoint;
			  polObject.EndPoint = polObject.StartPoint;
			  polObject.StartPoint = dpoint;
			}
			else
			{
			  // In the other direction an end angle of 0 after a begin angle of 180 or more is
			  // stored as 360, so that the end angle is not smaller than the start angle.
			  if (sngAngEnd == 0 && sngAngBeg >= 180) polObject.EndAngle  = 360; 
			}

			// A negative sweep gets 360 added. Start 270 and end 90 without the swap gives -180,
			// which becomes 180. The stored angles are then moved into 0..360 the same way.
			polObject.DeltaAngle = polObject.EndAngle - polObject.StartAngle;
		  if( polObject.DeltaAngle < 0.0 ) polObject.DeltaAngle += 360;
			if( polObject.StartAngle < 0.0 )	polObject.StartAngle += 360;
			if( polObject.EndAngle < 0.0 )	polObject.EndAngle += 360;
			
		 
			if ( Math.Abs(polObject.DeltaAngle) == 360 ) 
			{
				polObject.Type = DxfItemType.Circle;
				polObject.Name = "Circle";
			}

			fDxfTextGraph.AddGraphObjectList(polObject, -1);

			if(draw)
			{
				CalcGraphObjectList(true, true, false);
			}
			else EventLoadDxfFileFire(ChangeIndex.DxfChange, false, true);
		}
		
    /// <summary>дава Item по дадения индекс </summary>  	
    /// <param name="index">Индекс на елемент в масива</param>   
    /// <param name="item">Копие на намерения обект</param>   
    /// <returns>true - намерен</returns>
    public bool GetGraphObjectItem(int index, ref GraphObject item )
		{
			bool ret = false;
			try
			{
				// The bound comes from GetGraphObjectItemsCount, which returns 0 when there is no
				// graph, so any index is rejected then.
				if (index >= 0 && index < GetGraphObjectItemsCount())
				{
					ret = true;
					// The caller receives a clone from GetItemClone, not the list entry. To change
					// the stored object, use ChangeDxfItem.
					item = fDxfTextGraph.GetItemClone(index);
				}
			}
			catch
			{
			  ret = false;
			}
			return ret;
		}

    /// <summary>Връща броят обекти от масива </summary>  
    /// <returns>Броят обекти от масива GraphObject</returns>
    public int GetGraphObjectItemsCount()
		{
			if (fDxfTextGraph == null || fDxfTextGraph.GraphObjectList == null) return 0;
			return fDxfTextGraph.GraphObjectList.Count;
		}


    /// <summary> Задава цвят setcolor на масив от обекти listItems</summary>  	
    /// <param name="setcolor">Цвят за изписване на обекта</param>   
    /// <param name="listItems">Списък на обекти</param>   
    /// <returns>true or false</returns>
    public bool SetDxfColorItems(Color setcolor, List<GraphObject> listItems)
    {
      bool ret = false;
			if( fDxfTextGraph != null && listItems != null)
			{
				// The result starts true only for a non-empty list. &= always evaluates its right
				// side, so every item is coloured even after one fails. The call returns true only
				// if all items succeed; an empty list returns false.
				if(listItems.Count > 0) ret = true;
				fDxfTextGraph.ResetColorLastIndex();
			
				// The batch is bracketed by ResetColorLastIndex calls on both sides, so every call
				// starts and leaves the graph in the same reset state.
				foreach (GraphObject item in listItems)
			     ret &= fDxfTextGraph.SetDxfColorItem(setcolor, item);
			
						
				fDxfTextGraph.ResetColorLastIndex();
			}
			return ret;
		}
		
    /// <summary> Задава цвят setcolor на маркирано с SelectDxfItem(false...)</summary>  	
    /// <param name="setcolor">Цвят за изписване на обекта</param>   
    /// <returns>true or false</returns>
		public bool ResetDxfColorItems(Color setcolor)
		{
			bool ret = false;
			if (fDxfTextGraph != null)
			{
				ret = fDxfTextGraph.ResetDxfColorItems(setcolor);
			}
			return ret;
		}
		
    /// <summary>Задава обекта за селекциране или деселекциране</summary>  
    /// <param name="bRedraw">Redraw екрана след промяна</param>   
    /// <param name="select">true - select или false - unselect</param>
    /// <param name="index">Индекса на обекта в масива</param>
    public bool SelectDxfItem(bool bRedraw, bool select, int index)
    {
      bool ret = false;
			try
			{
	      // If fDxfTextGraph or its object list is null, the exception is swallowed by the empty
	      // catch and the method returns false.
	      if( fDxfTextGraph.GraphObjectList.Count > 0 )
	      {
	        if( fDxfTextGraph.GraphSelectList == null )fDxfTextGraph.GraphSelectList = new List<bool>();
	        if( fDxfTextGraph.GraphSelectListIndex == null )fDxfTextGraph.GraphSelectListIndex = new List<int>();
	  	
	        if (index > -1 && index < fDxfTextGraph.GraphObjectList.Count)
	        {
	        	// IndexOf finds the entry's position in GraphSelectListIndex, which is also the
	        	// position of its flag in GraphSelectList.
	        	int findIndex = fDxfTextGraph.GraphSelectListIndex.IndexOf(index);
	        	
	        if (select)
	        {
	          // Selecting an index that is already selected returns false without a redraw, so no
	          // duplicate entries come from this method.
	          if (findIndex > -1) return ret; // match
	          
	          fDxfTextGraph.GraphSelectListIndex.Add(index);
	          fDxfTextGraph.GraphSelectList.Add(true);
	        }
	        else
	        {
	          if (findIndex < 0) return ret ;
	          
	          // Remove(index) deletes the first match, which is at findIndex, so
	          // RemoveAt(findIndex) on the flag list removes the partner entry.
	          fDxfTextGraph.GraphSelectListIndex.Remove(index);
	          fDxfTextGraph.GraphSelectList.RemoveAt(findIndex);
	        }
	        if (bRedraw) CalcGraphObjectList(true, true, false);
	        ret = true;
	      }
	      }
			}catch{} 
			
			return ret;
		}
		
		/// <summary>
		/// Wrapper that passes redraw through and returns DeSelectAll's result.
		/// </summary>
		public bool DeselectDxfItems(bool redraw)
		{
			return DeSelectAll(redraw);
		}

		public void Command_DeSelectAll()
    {
      DeSelectAll(false);
    }

    /// <summary> De Селекциране на всички обекти</summary>  
    /// <param name="redraw">Redraw екрана след промяна</param>   
    /// <returns>true - successes</returns>
		 private bool DeSelectAll(bool redraw)
		 {
			 bool ret = false;
			try
			{
				if (fDxfTextGraph != null && fDxfTextGraph.GraphObjectList != null && fDxfTextGraph.GraphObjectList.Count > 0
					&& fDxfTextGraph.GraphSelectList != null && fDxfTextGraph.GraphSelectListIndex != null)
				{
				 
					// With entries present, both lists and the reverse flag are cleared and the
					// view is always redrawn, whatever redraw says. With nothing selected it
					// redraws only on request. The return is true whenever a redraw happened.
					if (fDxfTextGraph.GraphSelectListIndex.Count > 0)
					{
						fDxfTextGraph.GraphSelectListIndex.Clear();
						fDxfTextGraph.GraphSelectList.Clear();
						fDxfTextGraph.GraphSelectListReverse = false;
						CalcGraphObjectList(true, true, false);
						ret = true;
					}
					else if (redraw)
					{
						CalcGraphObjectList(true, true, false);
						ret = true;
					}
				}
			}
			catch { }
			return ret;
		 }
		
		public void Command_SelectAll()
    {
      SelectAll();
    }

    /// <summary> Селекциране на всички обекти</summary>  
    /// <returns>true - successes</returns>
    private bool SelectAll()
    {
      bool ret = false;
			try
			{
	      if( fDxfTextGraph.GraphObjectList.Count > 0 )
	      {
	        int i = 0;
	        string laname = null;
	        if( fDxfTextGraph.GraphSelectList == null )fDxfTextGraph.GraphSelectList = new List<bool>();
	        if( fDxfTextGraph.GraphSelectListIndex == null )fDxfTextGraph.GraphSelectListIndex = new List<int>();
	        // Returns false without a redraw when every object is already selected. A partial
	        // selection is extended with only the missing indices and keeps its current order.
	        if(fDxfTextGraph.GraphSelectListIndex.Count == fDxfTextGraph.GraphObjectList.Count) return ret;
	  	
	        // When nothing is selected yet, the per-object Contains search is skipped.
	        bool clear = fDxfTextGraph.GraphSelectListIndex.Count == 0;
	        
	        for (i = 0; i < fDxfTextGraph.GraphObjectList.Count; ++i)
	        {
	        	if(clear || !(fDxfTextGraph.GraphSelectListIndex.Contains(i)))
	        	{
	        	  // laname is only read while bWasShowChange is set. Until then it stays null, so
	        	  // objects are selected whatever their layer's visibility. Afterwards, objects on
	        	  // a hidden known layer are left out.
	        	  if(bWasShowChange) laname = fDxfTextGraph.GraphObjectList[i].Layer;
	          if (laname == null || !LayerList.ContainsKey(laname) || LayerList[laname].Visible )
	          {
	        
	        // Ellipses and polylines with a negative DeltaAngle get the false direction flag;
	        // every other object gets true.
	        if((fDxfTextGraph.GraphObjectList[i].Type == DxfItemType.Ellipse || 
	        fDxfTextGraph.GraphObjectList[i].Type == DxfItemType.Polyline) && fDxfTextGraph.GraphObjectList[i].DeltaAngle < 0.0)
	          fDxfTextGraph.GraphSelectList.Add(false);
	          else fDxfTextGraph.GraphSelectList.Add(true);
	          	
	      	    fDxfTextGraph.GraphSelectListIndex.Add(i);
	          }
	        }
	        }
	        // iLastFound is moved to 0 only when it is negative; an existing value is kept.
	        if(iLastFound < 0)  iLastFound = 0;
	        
	        CalcGraphObjectList(true, true, false);
	        ret = true;
	      }  
			}catch{}
			
			return ret;
		}
		
		/// <summary>
		/// Replaces the whole selection with every object whose Name is "Point". iLastFound is set
		/// to the first match only if it was negative. The view is redrawn even when nothing
		/// matched.
		/// </summary>
		private void SelectAllPoint(int pType)
		{
			if( fDxfTextGraph != null && fDxfTextGraph.GraphObjectList.Count > 0 )
	    {
	        fDxfTextGraph.GraphSelectListReverse = false;
	        
	        fDxfTextGraph.GraphSelectListIndex.Clear();
	        fDxfTextGraph.GraphSelectList.Clear();

	        fDxfTextGraph.CircleOnlyCenter = false;

	        		for (int i = 0; i < fDxfTextGraph.GraphObjectList.Count; ++i)
	        		{
	        		if(fDxfTextGraph.GraphObjectList[i].Name == "Point")
	        		{
	        		  if(iLastFound < 0) iLastFound = i;
	        		  fDxfTextGraph.GraphSelectListIndex.Add(i);
	          		fDxfTextGraph.GraphSelectList.Add(true);
	        		}
	        		}
	        	
	      
	      CalcGraphObjectList(true, true, false);
	    }
		}

		/// <summary>
		/// Replaces the selection with circles or arcs in a diameter range widened by
		/// minToleranceValue on each side. With dMin = dMax = 10 and tolerance 0.01, a radius of 5
		/// (diameter 10) matches. CircleOnlyCenter is set to true, whereas the point preset sets it
		/// to false.
		/// </summary>
		void SelectCircleCenter(double dMin, double dMax, double dMinAng, double dMaxAng)
		{
			if( fDxfTextGraph != null && fDxfTextGraph.GraphObjectList.Count > 0 )
	    {
			fDxfTextGraph.GraphSelectListReverse = false;

			fDxfTextGraph.GraphSelectListIndex.Clear();
			fDxfTextGraph.GraphSelectList.Clear();

      fDxfTextGraph.CircleOnlyCenter = true;
			


      dMin = dMin - minToleranceValue;
			dMax = dMax + minToleranceValue;

			GraphObject gObj;
			// Both angles being exactly 360 selects only objects named "Circle". Otherwise arcs
			// and circles also need StartAngle >= dMinAng and EndAngle <= dMaxAng.
			bool bCircle = dMinAng == 360 && dMinAng == dMaxAng ;

			for (int i = 0; i < fDxfTextGraph.GraphObjectList.Count; ++i)
      {
				gObj = fDxfTextGraph.GraphObjectList[i] ;

				if(bCircle)
				{
					if(gObj.Name == "Circle")
					{
						if((gObj.Radius * 2 >= dMin && gObj.Radius * 2 <= dMax))
						{
							if(iLastFound < 0) iLastFound = i;
						  fDxfTextGraph.GraphSelectListIndex.Add(i);
						  fDxfTextGraph.GraphSelectList.Add(true);
						}
					}
				}
				else
				{
					if(gObj.Name == "Arc" || gObj.Name == "Circle")
					{
						if(gObj.Radius * 2 >= dMin && gObj.Radius * 2 <= dMax &&
						gObj.StartAngle >= dMinAng && gObj.EndAngle <= dMaxAng)
						{
							if(iLastFound < 0) iLastFound = i;
						  fDxfTextGraph.GraphSelectListIndex.Add(i);
						  fDxfTextGraph.GraphSelectList.Add(true);
						}
					}
				}
			}
	      CalcGraphObjectList(true, true, false);
	    }
		}

		/// <summary>
		/// Търси обекти с радиус Min - Max
		/// </summary>
		public void Command_DxfSelectCirc()
		{
		
			try
			{
		using (SelectCCform scform = new SelectCCform(this))
		{
			// The dialog is prefilled from the most recently selected object. If that index is
			// outside the object list, a default GraphObject is used and its type decides whether
			// anything is prefilled.
			if( fDxfTextGraph != null && fDxfTextGraph.GraphSelectListIndex != null && fDxfTextGraph.GraphSelectListIndex.Count > 0)
			{
					GraphObject gObj = new GraphObject();
					if( fDxfTextGraph.GraphObjectList.Count > 0 && 
						fDxfTextGraph.GraphObjectList.Count > 
						fDxfTextGraph.GraphSelectListIndex[
						fDxfTextGraph.GraphSelectListIndex.Count - 1]
						)	gObj = fDxfTextGraph.GraphObjectList[
						fDxfTextGraph.GraphSelectListIndex[
							fDxfTextGraph.GraphSelectListIndex.Count - 1]];
					
					if(gObj.Type == DxfItemType.Arc || gObj.Type == DxfItemType.Circle)
					{
						scform.MaxDiam = gObj.Radius * 2;
						scform.MinDiam = scform.MaxDiam;
						
						// A selected arc sets both diameter limits to its own diameter and the
						// angles to 0..360, so the bCircle branch is not taken and arcs are
						// matched too. For a circle the dialog's own angle values are kept.
						if(gObj.Type == DxfItemType.Arc )
						{
							scform.MinAngle = 0.0;
							scform.MaxAngle = 360.0;
						}
					}			
			}
			// Only OK runs the selection. The dialog is disposed by the using block whatever the
			// result.
			if(scform.ShowDialog() == DialogResult.OK)
			{
			  typeMod = SelectTypeProperty.Select;
		  	SelectCircleCenter(scform.MinDiam, scform.MaxDiam, scform.MinAngle , scform.MaxAngle);
			}

		}
	    // The mode goes back to Select and position freezing is released after every run, and the
	    // catch block resets the mode as well.
	    typeMod = SelectTypeProperty.Select;
			EventPositionFreezingFire(false);
		}
		catch(Exception ex)
		{
		   typeMod = SelectTypeProperty.Select;
		    string strEr = "SelectError: " + Config.GetMemoryException(ex);
        VELRETOREventClass.EventSetMsgFromCSharpFire((int)EEventSender.DXF, (int)EEvent.ERR_INFO, (int)ECodeErrInfo.Other,
		  "Dxfcontrol: " + strEr);
		  VELRETORMessageBox.Show(this, strEr);
		}
		}

		/// <summary>
		/// Runs the point preset and reports any exception, for example from null selection lists,
		/// to the message channel and in a message box.
		/// </summary>
		public void Command_DxfSelectPoint()
		{
			try
			{
				SelectAllPoint(0);
		}
		catch(Exception ex)
		{
		    string strEr = "SelectError: " + Config.GetMemoryException(ex);
        VELRETOREventClass.EventSetMsgFromCSharpFire((int)EEventSender.DXF, (int)EEvent.ERR_INFO, (int)ECodeErrInfo.Other,
		  "Dxfcontrol: " + strEr);
		  VELRETORMessageBox.Show(this, strEr);
		}
		}



    /// <summary>Забранява движението по Z</summary>   
    public bool SetParamDisableMovementZ
    {
			// Write-only setting. It is stored in TypeNoZmove and passed to the graph only if one
			// exists right now.
			set
      {
        TypeNoZmove = value;
        if(fDxfTextGraph != null) fDxfTextGraph.DisableMovementZ = value;
			}
		}

    /// <summary>Задава обекта за селекциране</summary>  
    /// <param name="setindex">Индекса на обекта в масива</param>
    /// <param name="bway">Направление движение TRUE/FALSE</param>
    public bool SetSelectedDxfItemIndex( int setindex, bool bway = true )
    {
      bool ret = false;
			try
			{
	      // Returns false when there is no graph or it has no objects. Any exception is swallowed
	      // and also gives false.
	      if(fDxfTextGraph == null || fDxfTextGraph.GraphObjectList.Count == 0) return ret;
	        
	        // A negative index clears the selection with a redraw. An index at or past the end is
	        // ignored but still returns true.
	        if( setindex < 0 )
	        {
	        	if(fDxfTextGraph.GraphSelectListIndex.Count > 0 ) DeSelectAll(true);
	        } 
	        else if( fDxfTextGraph.GraphObjectList.Count > setindex)
	        {
	         // The index is appended without a duplicate check and without a redraw; bway becomes
	         // its direction flag.
	         fDxfTextGraph.GraphSelectListIndex.Add(setindex);
	         fDxfTextGraph.GraphSelectList.Add(bway);
	        }
	        ret = true;
			}catch{}
	     
	     return ret;
    }

	public void SetPolyChain( bool set )
	{
	  bSelChainPoly = set;
	}

	public void SetSelectChain( bool set )
	{
	  bSelChain = set;
	}

	/// <summary>
	/// bLastPolyBtn records that the plain Next button was used last, so Command_DxfSelAnother
	/// repeats the search in non-polyline mode.
	/// </summary>
	public void Command_DxfSelNext()
	{
	  bLastPolyBtn = false;
	  SetClickNextPoint(true, false);
	}

	/// <summary>
	/// Removes only the newest selection entry from both lists, then redraws.
	/// </summary>
	public void Command_DxfSelBack()
    {
      if(fDxfTextGraph == null || fDxfTextGraph.GraphSelectListIndex.Count == 0) return;
	      
        fDxfTextGraph.GraphSelectListIndex.RemoveAt( fDxfTextGraph.GraphSelectListIndex.Count - 1); 
        fDxfTextGraph.GraphSelectList.RemoveAt(fDxfTextGraph.GraphSelectList.Count - 1); 
       
				CalcGraphObjectList(true, true, false);
    }

    public void Command_DxfSelPolyNext()
	{
	  	bLastPolyBtn = true;
	  	SetClickNextPoint(true, true);
	}

	/// <summary>
	/// Removes the newest entry, then also trims the consecutive segments of the same polyline that
	/// sit just before it at the end of the selection.
	/// </summary>
	public void Command_DxfSelPolyBack()
    {
      if(fDxfTextGraph == null || fDxfTextGraph.GraphSelectListIndex.Count == 0) return;
       try
       {
          int actdel = fDxfTextGraph.GraphSelectListIndex[ fDxfTextGraph.GraphSelectListIndex.Count - 1];
	      
        fDxfTextGraph.GraphSelectListIndex.RemoveAt( fDxfTextGraph.GraphSelectListIndex.Count - 1); 
        fDxfTextGraph.GraphSelectList.RemoveAt(fDxfTextGraph.GraphSelectList.Count - 1);
        
        // The trimming runs only when something is still selected and the removed object belongs
        // to a polyline (PolyIndex >= 0); the two conditions on PolyIndex are the same.
        if( fDxfTextGraph.GraphSelectListIndex.Count > 0 && fDxfTextGraph.GraphObjectList[actdel].PolyIndex >= 0 &&
         fDxfTextGraph.GraphObjectList[actdel].PolyIndex >= 0) 
         {
           DelPolyLineIndexsFromSelectList(actdel);
         }
       
				CalcGraphObjectList(true, true, false);
       }catch{}
    }

    /// <summary>
    /// actdel is the object index just removed. Its PolyIndex is the starting position and its
    /// SplineDef.CtrlNum is the value that later entries must match.
    /// </summary>
    private void DelPolyLineIndexsFromSelectList(int actdel)
    {
      int ipolyIndx = fDxfTextGraph.GraphObjectList[actdel].PolyIndex;
      int ipolyNum  = fDxfTextGraph.GraphObjectList[actdel].SplineDef.CtrlNum;
      int isTotal   = fDxfTextGraph.GraphSelectListIndex.Count;
      int iptr =  fDxfTextGraph.GraphSelectListIndex[ fDxfTextGraph.GraphSelectListIndex.Count - 1];
      
      // Stops at once if the new last entry is not a polyline segment or has a different CtrlNum.
      if(fDxfTextGraph.GraphObjectList[iptr].SplineDef.CtrlNum != ipolyNum || 
      	fDxfTextGraph.GraphObjectList[iptr].PolyIndex  < 0)  return;
      	
      // The direction is read from the remaining neighbour: a lower PolyIndex means walking
      // downwards (iadd = -1). For example, after removing segment 5 with a tail of 2, 3, 4, the
      // loop removes 4, then 3, then 2.
      bool dir = fDxfTextGraph.GraphObjectList[iptr].PolyIndex < ipolyIndx; 
        int iadd = 1;
      if(dir) iadd = -1;
      for(int i = 0; i < isTotal; ++i)
      {      
        iptr =  fDxfTextGraph.GraphSelectListIndex[ fDxfTextGraph.GraphSelectListIndex.Count - 1];
        // An entry is removed only if its PolyIndex is exactly the next one in the walk (ipolyIndx
        // + (i+1)*iadd); any gap or change of CtrlNum ends the loop.
        if(fDxfTextGraph.GraphObjectList[iptr].PolyIndex <  0  || 
        fDxfTextGraph.GraphObjectList[iptr].SplineDef.CtrlNum != ipolyNum || 
        fDxfTextGraph.GraphObjectList[iptr].PolyIndex != ipolyIndx  + ((i + 1) * iadd)) break;
        
        fDxfTextGraph.GraphSelectListIndex.RemoveAt( fDxfTextGraph.GraphSelectListIndex.Count - 1); 
        fDxfTextGraph.GraphSelectList.RemoveAt(fDxfTextGraph.GraphSelectList.Count - 1);
        
        // The walk also ends after removing PolyIndex 0 when moving down, or PolyIndex equal to
        // CtrlNum when moving up. isTotal caps the number of passes.
        if(( dir && fDxfTextGraph.GraphObjectList[iptr].PolyIndex == 0) || 
        (!dir &&fDxfTextGraph.GraphObjectList[iptr].PolyIndex == ipolyNum)) break;

      }
    }

	/// <summary>
	/// Uses the mode of the last Next button pressed. A false result from SetClickNextPoint shows
	/// the localized "no other element" message.
	/// </summary>
	public void Command_DxfSelAnother()
	{
	  	if(!SetClickNextPoint(false, bLastPolyBtn))
	  	VELRETORMessageBox.Show(this, FDXFConvert_Language.WindowElementNoOther);
	}

	public void Command_DxfGraph()
	{
	  if(fDxfTextGraph != null )
	  {
	   // Redraws only when VerifySize returns false for ClientSizeMain.
	   if(!fDxfTextGraph.VerifySize(ClientSizeMain))CalcGraphObjectList(true, true, false);
	  }
	}


	/// <summary>
	/// With exactly one selected entry, its own direction flag is flipped. Otherwise the whole
	/// selection's GraphSelectListReverse flag is toggled. Either way the view is redrawn.
	/// </summary>
	public void Command_DxfWay()
    {
       if( fDxfTextGraph != null && fDxfTextGraph.GraphObjectList.Count > 0 )
	     {
			  if( fDxfTextGraph.GraphSelectList != null && fDxfTextGraph.GraphSelectList.Count == 1)
		    {
			   fDxfTextGraph.GraphSelectList[0] = !fDxfTextGraph.GraphSelectList[0];
		    }
		    else fDxfTextGraph.GraphSelectListReverse = !fDxfTextGraph.GraphSelectListReverse;
		       
		       CalcGraphObjectList(true, true, false);
	     }
    }


	/// <summary>
	/// Setting DxfWPSet switches to ChangeWP mode. Clearing it leaves ChangeWP for Select but keeps
	/// any other mode. FirstClickToWP always follows DxfWPSet.
	/// </summary>
	public void Command_DxfWPSet()
    {
      	if(DxfWPSet)
      	{
      		typeMod = SelectTypeProperty.ChangeWP ;
      	}
      	else if(typeMod == SelectTypeProperty.ChangeWP )
      	{
      		typeMod = SelectTypeProperty.Select;
      	}

      	FirstClickToWP = DxfWPSet;

       EventPositionFreezingFire(false);
    }

	/// <summary>
	/// Acts as a toggle: it enters ChangeCircleWP mode. Pressed again, it falls back to ChangeWP
	/// while DxfWPSet is on, or to Select otherwise.
	/// </summary>
	public void Command_DxfWPSetArc()
	{
	  if(typeMod != SelectTypeProperty.ChangeCircleWP)
      	{
      		typeMod = SelectTypeProperty.ChangeCircleWP ;
      	}
      	else if(DxfWPSet)
      	{
      		typeMod = SelectTypeProperty.ChangeWP;
      	}
      	else
      	{
      		typeMod = SelectTypeProperty.Select;
      	}

       EventPositionFreezingFire(false);
	}


	/// <summary>
	/// Clears both working-point flags and sends EnabledCheckedChangeFire with 10 and 11 before
	/// touching the origin.
	/// </summary>
	public void Command_DxfWPReset()
    {
			try
			{
	      DxfWPSet       = false;
	      DxfWPSetArc    = false;
	      EnabledCheckedChangeFire(false, 10, false);
	      EnabledCheckedChangeFire(false, 11, false);

	      if(fDxfTextGraph != null )
	      {
	         // The origin reset, the _eZP event and the redraw run only if the origin is not
	         // already at (0,0).
	         if(fDxfTextGraph.OrigoPoint.X != 0 || fDxfTextGraph.OrigoPoint.Y != 0)
	         {
	           fDxfTextGraph.SetOrigo(true);
	      
	           if(_eZP != null) _eZP(this, new EventArgs());
	      	     CalcGraphObjectList(true, true, false);
	         }
	      }
			}
			catch(Exception ex)
			{
			    string strEr = "WPReset: " + Config.GetMemoryException(ex);
        VELRETOREventClass.EventSetMsgFromCSharpFire((int)EEventSender.DXF, (int)EEvent.ERR_INFO, (int)ECodeErrInfo.Other,
		  "Dxfcontrol: " + strEr);
		  VELRETORMessageBox.Show(this, strEr);
			}
    }

	/// <summary>
	/// Pops the last value from GraphSelUndoList and removes selection entries from the end up to
	/// and including the first one that equals it. With selection [3,7,8,9] and undo value 7, the
	/// entries 9, 8 and 7 are removed, leaving [3].
	/// </summary>
	public void GraphSelUndoList()
	{
	  try
	  {
      if( fDxfTextGraph != null && fDxfTextGraph.GraphSelUndoList.Count > 0 )
      {
       int count = fDxfTextGraph.GraphSelUndoList.Count;
       int iind  = fDxfTextGraph.GraphSelUndoList[count - 1];
        fDxfTextGraph.GraphSelUndoList.RemoveAt(count - 1);
      	// If the undo value is not in the selection, the loop empties the whole selection.
      	while( fDxfTextGraph.GraphSelectListIndex.Count > 0)
      	{      	
      	  bool last = fDxfTextGraph.GraphSelectListIndex[fDxfTextGraph.GraphSelectListIndex.Count - 1] == iind;
      	  
      	  fDxfTextGraph.GraphSelectListIndex.RemoveAt(fDxfTextGraph.GraphSelectListIndex.Count - 1);
       		fDxfTextGraph.GraphSelectList.RemoveAt(fDxfTextGraph.GraphSelectList.Count - 1);
       		if(last) break;
       	}
      	CalcGraphObjectList(true, true, false);
      }
	  }catch(Exception E)
	  {

 VELRETOREventClass.EventSetMsgFromCSharpFire((int)EEventSender.DXF, (int)EEvent.ERR_INFO, (int)ECodeErrInfo.Other,
        "Dxfcontrol undo error:" + E.Message);
	       VELRETORMessageBox.Show(this,"Dxf undo error:\r\n" + E.Message);
	  }
	}


		#endregion
	}
}
