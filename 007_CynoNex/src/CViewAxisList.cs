/*
 * Keeps a per-channel table of axis visibility flags, creates each channel's table on first
 * access, and raises an event whenever a flag is added or changes. FillViewAxisList syncs this
 * table with a form through form properties 10 plus the axis index. The first caller for a channel
 * seeds the table from its form, and later callers get the stored values. Listeners subscribe
 * through EventViewAxisList, which wraps the delegate field.
 */
using System;
using System.Collections.Generic;
using AlnoTo;
using TelmeDor;
namespace CynoNex
{
	public static class CViewAxisList
	{
		 //SortedList   = int:ChannelIndex
		 //lList        = int:LocalAxisIndex
		 //bool         = VisibleState
		static SortedList< int,  bool>[]	ViewAxisList					= new SortedList<int,  bool>[Config.NumberOfChannels];

		//Event ViewAxisList
		public delegate void				EventViewAxisListDelegate		(int chIndex, int localAxisIndex, EventArgs  e);
		/// <summary>
		/// Public, so code can also assign or invoke it directly without going through the event
		/// accessors.
		/// </summary>
		public static						EventViewAxisListDelegate		_rViewAxisList						= null;
		private static		void			ViewAxisListInit				(int chIndex)
		{
			// Array slots start null. A channel index outside Config.NumberOfChannels throws here.
			if (ViewAxisList[chIndex] == null)
				ViewAxisList[chIndex] = new SortedList<int, bool>();
		}
		public	static		void			SetViewAxisListItem				(int ChannelIndex , int LocalAxisIndex, bool Value)									
		{
			ViewAxisListInit(ChannelIndex);
			if (ViewAxisList[ChannelIndex].ContainsKey(LocalAxisIndex))	
			{
				// Writing an equal value returns before firing, so only new keys or changed values
				// raise the event.
				if (ViewAxisList[ChannelIndex][LocalAxisIndex] == Value)	return;
			   	ViewAxisList[ChannelIndex][LocalAxisIndex] = Value;
			}
			else														
				ViewAxisList[ChannelIndex].Add(LocalAxisIndex, Value);

			EventViewAxisListFire(ChannelIndex, LocalAxisIndex);
		}
		public	static		bool			GetViewAxisListItem				(int ChannelIndex , int LocalAxisIndex)												
		{
			ViewAxisListInit(ChannelIndex);
			if (ViewAxisList[ChannelIndex].ContainsKey(LocalAxisIndex)) return ViewAxisList[ChannelIndex][LocalAxisIndex];
			// Axes never set read as visible.
			return true;
		}
		public	static		int				GetViewAxisListCount			(int ChannelIndex)
		{
			ViewAxisListInit(ChannelIndex);
			return ViewAxisList[ChannelIndex].Count;
		}
		public	static		void			FillViewAxisList				(VELRETORFormPanel SenderForm, int chIndex)		
		{
			if (AlnoTo.Channel.Positions.ChannelAxisList.Count <= chIndex) return;

			ViewAxisListInit(chIndex);

			// A non-empty list means an earlier form already seeded this channel, so its values
			// are pushed to this form instead.
			if (GetViewAxisListCount(chIndex) > 0)		// other object already visited and materializated ViewAxis-list
			{
				for (int axIndex = 0; axIndex < AlnoTo.Channel.Positions.ChannelAxisList[chIndex].Count; axIndex++)
					SenderForm.SetFormProperties(10 + axIndex, Convert.ToString(GetViewAxisListItem(chIndex, axIndex)));		
			}
			else
			{
				for (int axIndex = 0; axIndex < AlnoTo.Channel.Positions.ChannelAxisList[chIndex].Count; axIndex++)
				{
					try
					{
						// For example, "False" stores false. An empty value stores true and writes
						// "True" back. Text like "abc" makes Convert.ToBoolean throw, and the
						// catch does the same as empty.
						if (SenderForm.GetFormProperties(10 + axIndex) != "")
							 SetViewAxisListItem(chIndex, axIndex, Convert.ToBoolean(SenderForm.GetFormProperties(10 + axIndex)));
						else { SetViewAxisListItem(chIndex, axIndex, true); SenderForm.SetFormProperties(10 + axIndex, GetViewAxisListItem(chIndex, axIndex).ToString()); }
					}
					catch { SetViewAxisListItem(chIndex, axIndex, true); SenderForm.SetFormProperties(10 + axIndex, GetViewAxisListItem(chIndex, axIndex).ToString()); }
				}
			}
		}

		/////////////////////////////////   event  ////////////////////////////////
		static		public				event				EventViewAxisListDelegate		EventViewAxisList
		{
			add		{	_rViewAxisList					+=	value;	}
			remove	{	_rViewAxisList					-=	value;	}
		}

		static		public				void				EventViewAxisListFire				(int chIndex, int localAxisIndex)				
		{
			// Handlers run synchronously on the caller's thread.
			if (_rViewAxisList != null) _rViewAxisList(chIndex, localAxisIndex, new EventArgs());		//EventArgs no matter, but must be
		}
	}
}
