/*
 * Holds pending events in ten ranked lists and hands them out one at a time. Queue routes each
 * event through QueueMap to its list and drops a non-UDE duplicate of one already waiting. Any
 * type not in the map, ReturnFlow included, falls into the Zero list. Next takes a list head
 * matching, in turn, the current event's window, then its procedure step, then a waiting return
 * flow for that step, and otherwise just the highest-ranked head. The indexer and Count read
 * across the same ranked lists without removing anything.
 */
using System;
using System.Collections;
using bravavia.gen.fmrt;

namespace bravavia.gen.amrt
{
	/// <summary>
	/// Add empties the list first, so values added through it leave only the most recent one held.
	/// </summary>
	internal class FlowList : System.Collections.ArrayList {
		public override int Add(object value) {
			Clear();
			return base.Add( value );
		}
	}

	[ Serializable() ]
	public class EventQueue
	{
		#region	Field "id"
		/// <summary>
		/// Don't use
		/// </summary>
		private int _Id;

		public int Id
		{
			get
			{
				return _Id;
			}
		}
		#endregion
		
		#region	Field "NegativeThree"
		private IList NegativeThree = new ArrayList();
		#endregion
		
		#region	Field "NegativeOne"
		private IList NegativeOne = new ArrayList();
		#endregion
		
		#region	Field "Zero"
		private IList Zero = new ArrayList();
		#endregion
		
		#region	Field "One"
		private IList One = new ArrayList();
		#endregion
		
		#region	Field "Two"
		private IList Two = new ArrayList();
		#endregion
		
		#region	Field "Three"
		private IList Three = new ArrayList();
		#endregion
		
		#region	Field "Four"
		private IList Four = new ArrayList();
		#endregion
		
		#region	Field "Five"
		private IList Five = new ArrayList();
		#endregion

		#region	Field "Six"
		private IList Six = new ArrayList();
		#endregion
		
		#region	Field "Seven"
		private IList Seven = new ArrayList();
		#endregion
		
		#region	Field "EventQueues"
		private IList EventQueues = new ArrayList();
		#endregion
		
		#region	Field "QueueMap"
		private Hashtable QueueMap = new Hashtable();
		#endregion
		
		#region	EventQueue
		public EventQueue( int id )
		{
			_Id = id;
			// Some types share a list: ScrollTop, ScrollBottom and DoubleClick all go to Two, so
			// among them order is first come, first served.
			QueueMap.Add( "Command", NegativeThree );
			QueueMap.Add( "Open", NegativeOne );
			QueueMap.Add( "Close", One );
			QueueMap.Add( "ScrollTop", Two );
			QueueMap.Add( "ScrollBottom", Two );
			QueueMap.Add( "DoubleClick", Two );
			QueueMap.Add( "GainFocus", Three );
			QueueMap.Add( "LoseFocus", Four );
			QueueMap.Add( "Changed", Five );
			QueueMap.Add( "Activated", Six );
			QueueMap.Add( "Deactivated", Seven );

			// This order is the ranking used by Next, the indexer and Count: Seven is checked
			// first and NegativeThree last, which puts Zero at index 7.
			EventQueues.Add( Seven );
			EventQueues.Add( Six );
			EventQueues.Add( Five );
			EventQueues.Add( Four );
			EventQueues.Add( Three );
			EventQueues.Add( Two );
			EventQueues.Add( One );
			EventQueues.Add( Zero );
			EventQueues.Add( NegativeOne );
			EventQueues.Add( NegativeThree );
		}
		#endregion
		
		#region	Queue
		public void Queue( Event evt )
		{
			// A UDE event is always appended; any other is skipped when IsQueued finds one of the
			// same type for the same window data, though for ReturnFlow IsQueued may first drop
			// the waiting one.
			if ( evt.IsUDE || ! IsQueued( evt ) )
			{
				GetQueue( evt.Type ).Add( evt );
			}
		}
		#endregion
		
		#region	Next
		public Event Next( Event CurrentEvent )
		{
			// Only the head of each list is looked at, so an event deeper in a list never goes
			// ahead of the one before it in that list.
			for ( int I = 0; I < EventQueues.Count; I++ )
			{
				IList Q = EventQueues[ I ] as IList;
				if ( Q.Count > 0 ) 
				{
					Event e = Q[ 0 ] as Event;
					if ( CurrentEvent != null && CurrentEvent.WindowData != null &&
						 e.WindowData != null && e.WindowData.Equals( CurrentEvent.WindowData ) )
					{
						Q.RemoveAt( 0 );
						return e;
					}
				}
			}
			// With no current event or no window data the step id stays 0, so the second pass then
			// takes a head whose ProcedureStepId is 0.
			int adsoId = 0;
			if ( CurrentEvent != null && CurrentEvent.WindowData != null )
			{
				adsoId = CurrentEvent.WindowData.ProcedureStepId;
			}
			for ( int I = 0; I < EventQueues.Count; I++ )
			{
				IList Q = EventQueues[ I ] as IList;
				if ( Q.Count > 0 ) 
				{
					Event e = Q[ 0 ] as Event;
					if ( e.WindowData != null && e.WindowData.ProcedureStepId == adsoId )
					{
						Q.RemoveAt( 0 );
						return e;
					}
				}
			}
			// Index 7 is the Zero list, which receives ReturnFlow events because that type has no
			// QueueMap entry.
			IList rfq = EventQueues[ 7 ] as IList;
			if ( rfq.Count > 0 )
			{
				Event e = rfq[ 0 ] as Event;
				if ( e.IsEventReturnFlow() )
				{
					ReturnFlow retFlow  = e as ReturnFlow;
					if ( retFlow != null && retFlow.Current == adsoId )
					{
						rfq.RemoveAt( 0 );
						return e;
					}
				}
			}
			// The head of the highest-ranked non-empty list is taken regardless of window; null
			// comes back only when every list is empty.
			for ( int I = 0; I < EventQueues.Count; I++ )
			{
				IList Q = EventQueues[ I ] as IList;
				if ( Q.Count > 0 ) 
				{
					Event e = Q[ 0 ] as Event;
					Q.RemoveAt( 0 );
					return e;
				}
			}
			return null;
		}
		#endregion
		
		#region	IsQueued
		private bool IsQueued( Event evt )
		{
			IList q = GetQueue( evt.Type );
			for ( int I = 0; I < q.Count; I++ )
			{
				Event e = ( Event ) q[ I ];
				// Window data is compared by reference here, unlike the Equals used in Next.
				if ( e.WindowData == evt.WindowData &&
					 e.Type.Equals( evt.Type ) )
				{
					// A ReturnFlow whose class differs from the waiting one removes it and counts
					// as not queued, so Queue appends the new one at the tail instead.
					if ( evt.Type.Equals( "ReturnFlow" ) && 
						 ! e.GetType().Equals( evt.GetType() ) )
					{
						q.RemoveAt( I );
						return false;
					}
					return true;
				}
			}
			return false;
		}
		#endregion
		
		#region	GetQueue
		private IList GetQueue( string eventType )
		{
			// Any type missing from QueueMap goes to Zero.
			return QueueMap[ eventType ] != null ? ( IList ) QueueMap[ eventType ] : Zero;
		}
		#endregion

		#region	Indexer
		public Event this[ int index ]
		{
			get
			{
				// Positions run through the lists in ranking order: with Seven holding 1 event and
				// Two holding 2, index 0 is the Seven event and index 2 is the second event in
				// Two. A negative or too-large index returns null.
				int capacity = 0; int I = 0;
				for ( ; I < EventQueues.Count; I++ )
				{
					IList EQ = EventQueues[ I ] as IList;
					for ( int J = 0; J < EQ.Count; J++ )
					{
						if ( index == capacity++ )
						{
							return ( Event ) EQ[ J ];
						}
					}
				}
				return null;
			}
		}
		#endregion

		#region	Count
		public int Count
		{
			get
			{
				int I = 0;
				// The total is the sum of all ten list sizes.
				for ( int J = 0; J < EventQueues.Count; J++ ) I += ( ( IList ) EventQueues[ J ] ).Count;
				return I;
			}
		}
		#endregion
		
		#region	Clear
		public void Clear()
		{
			foreach( IList q in EventQueues ) {
				q.Clear();
			}
		}
		#endregion
	}
}
