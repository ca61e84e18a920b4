/*
 * Queues browser events in a session list stored under "BrowserEvents", created on first use. A
 * type string may carry, after TOKENIZER, comma-separated pairs of control name and event value.
 * Each pair is resolved against the parent window's controls and queued before the main event.
 * Load(RawEvent) copies a stored event's fields onto a RawEvent.
 */
using System;
using System.Collections;
using System.Web;
using bravavia.gen.fmrt;
using bravavia.gen.wmrt;

namespace bravavia.gen.aspx.browser
{
	[Serializable()]
	public class BrowserEvent
	{
		
		private int _ControlId;
		private int _WindowId;
		private string _Type;

		public int ControlId
		{
			get 
			{ 
				return _ControlId; 
			}
		}

		public int WindowId
		{
			get 
			{ 
				return _WindowId; 
			}
		}

		public string Type
		{
			get 
			{ 
				return _Type; 
			}
		}
		
		/// <summary>
		/// Separates the event type from the pair list; RCID and Load split on its first
		/// occurrence.
		/// </summary>
		public static string TOKENIZER = "#@AFG@#";

		public BrowserEvent(int controlid, int windowid, string type)
		{
			_Type = type;
			_ControlId = controlid;
			_WindowId = windowid;
		}

		public RawEvent Load(RawEvent e)
		{
			e.EventType = _Type;
			e.ControlId = _ControlId;
			e.WindowId = _WindowId;
			return e;
		}


		public static string RCID(string type)
		{
			string _RCID = type;
			if (type.IndexOf(TOKENIZER) != -1)
			{
				// E.g. "click#@AFG@#a,x" gives "click"; strings without the marker come back
				// unchanged.
				_RCID = _RCID.Substring(0, _RCID.IndexOf(TOKENIZER));
			}
			return _RCID;
		}

		public static void Load(HttpContext context, string type, int controlid, int windowid, Window parentWindow)
		{
			IList list = context.Session["BrowserEvents"] as IList;
			if ( list == null )
			{
				list = new ArrayList();
				context.Session["BrowserEvents"] = list;
			}


			//If this is RCID event then handle dynamic controlID.
			if (type.IndexOf(TOKENIZER) != -1)
			{
				string _RCIDSTRING = type;
				type = _RCIDSTRING.Substring(0, _RCIDSTRING.IndexOf(TOKENIZER));	
			
				_RCIDSTRING = _RCIDSTRING.Substring(_RCIDSTRING.IndexOf(TOKENIZER) + TOKENIZER.Length);				
				// Pairs are read two at a time: i++ takes the key and the loop's i++ skips the
				// value, so "b1,click,t2,change" yields (b1,click) and (t2,change).
				string[] pairArr = _RCIDSTRING.Split(',');
				for (int i = 0; i < pairArr.Length; i++) 
				{
					string key = pairArr[i++];
					string eventValue = pairArr[i];
					ControlList clist = parentWindow.WindowData.ControlList;
					if (clist != null)
					{
						//First check the event is on the parent window.
						ControlData dcd = clist[key];
						if (dcd != null)
						{
							list.Add(new BrowserEvent(Convert.ToInt32(dcd.Id), windowid, eventValue));
						}
						else
						{
							//Then check for children of the controls.
							bool bevent;
							// A name not found directly is matched against children, and the event
							// goes to the first parent holding it.
							foreach( ControlData cd in clist.Controls)
							{
								bevent = false;
								foreach(ControlData cdchild in cd.Children)
								{
									if (cdchild.Name.Equals(key))
									{
										list.Add(new BrowserEvent(Convert.ToInt32(cd.Id), windowid, eventValue));
										bevent = true;
										break;
									}
								}
								if (bevent)
								{
									break;
								}
							}
						}
					}

				}
			}
			

			// Added after any pair events, with the suffix already stripped from type.
			list.Add(new BrowserEvent(controlid, windowid, type));
		}
	}
}
