/*
 * Shows a message box to a browser user by exposing its settings as ready-made HTML and script
 * fragments. On the threaded path it also parks the box in a session-keyed table around a call to
 * the session semaphore's PulseBlock. DoMessageBox loads the trimmed settings, registers the box
 * under the session ID, brackets PulseBlock with IsBlocked, then removes the box and returns the
 * posted mbResult value. The static Get, Add and Remove share one synchronized table across all
 * instances, so code holding a session ID can reach that session's pending box.
 */
using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using bravavia.gen.fmrt;
using bravavia.gen.wmrt;
using System.Web;

namespace bravavia.gen.aspx.browser
{
	/// <summary>
	/// Implements a Standard Message Box for English Gateway
	/// </summary>
	[Serializable]
	public class ASPXMessageBox : IWindowMessageBox
	{
		//The handler that spawned this messagebox - page initialized when threaded to answer to a client
		[NonSerialized]
		private ResponseHandler _Handler; 

		//The WinMgr if not threaded, will be used to display a DLG MsgBox
		[NonSerialized]
		private IWindowManager _WindowManager;

		#region Properties
		/// <summary>
		/// Set only by the constructor; the backing field is NonSerialized, so a deserialized copy
		/// reads null here, yet DoMessageBox needs it for the session ID and the posted result.
		/// </summary>
		public ResponseHandler Handler
		{
			get
			{
				return _Handler;
			}
		}

		public IWindowManager WindowManager
		{
			get
			{
				return _WindowManager;
			}
			set
			{
				_WindowManager = value;
			}
		}

		/// <summary>
		/// Null when no manager is set or the manager does not implement IInputWindowManger.
		/// </summary>
		public IInputWindowManger InputWindowManager
		{
			get
			{
				return (_WindowManager as IInputWindowManger);
			}
		}

		private string _Message;
		public string Message
		{
			get
			{
				return _Message;
			}
		}

		private string _Title;
		public string Title
		{
			get
			{
				return _Title;
			}
		}

		private string _ButtonStyle;
		/// <summary>
		/// Each branch names its inputs BUTTON1, BUTTON2, BUTTON3 in order, which the focus script
		/// in DefaultButton relies on. A style outside the six known names returns null, because
		/// the local starts null and no branch appends to it.
		/// </summary>
		public string ButtonStyle
		{
			get
			{
				string sbuttonstyle = null;
				if (_ButtonStyle == "OK")
				{
					sbuttonstyle += "<TD WIDTH=15%>&nbsp</TD>";					
					sbuttonstyle += "<TD WIDTH=10%>&nbsp</TD>";					
					sbuttonstyle += "<TD>&nbsp</TD>";
					sbuttonstyle += "<TD ALIGN=CENTER VALIGN=BOTTOM>";
					sbuttonstyle += "<INPUT NAME=BUTTON1 TYPE=BUTTON VALUE=OK OnClick=\"href=doClick('OK');\" style=\"width:60; height:32;\">";
					sbuttonstyle += "</TD>";
					sbuttonstyle += "<TD>&nbsp</TD>";					
					sbuttonstyle += "<TD WIDTH=25%>&nbsp</TD>";
				}
				else if (_ButtonStyle == "OKCancel")
				{											
					sbuttonstyle += "<TD WIDTH=15%>&nbsp</TD>";					
					sbuttonstyle += "<TD WIDTH=10%>&nbsp</TD>";					
					sbuttonstyle += "<TD WIDTH=0%></TD>";
					sbuttonstyle += "<TD ALIGN=RIGHT VALIGN=BOTTOM>";
					sbuttonstyle += "<INPUT NAME=BUTTON1 TYPE=BUTTON VALUE=OK OnClick=\"href=doClick('OK');\" style=\"width:60; height:32;\">";
					sbuttonstyle += "</TD>";
					sbuttonstyle += "<TD ALIGN=LEFT VALIGN=BOTTOM>";
					sbuttonstyle += "<INPUT NAME=BUTTON2 TYPE=BUTTON VALUE=Cancel OnClick=\"href=doClick('Cancel');\" style=\"width:60; height:32;\">";
					sbuttonstyle += "</TD>";
					sbuttonstyle += "<TD WIDTH=25%>&nbsp</TD>";
				}
				else if (_ButtonStyle == "YesNo")
				{						
					sbuttonstyle += "<TD WIDTH=15%>&nbsp</TD>";					
					sbuttonstyle += "<TD WIDTH=10%>&nbsp</TD>";					
					sbuttonstyle += "<TD ALIGN=RIGHT VALIGN=BOTTOM>";
					sbuttonstyle += "<INPUT NAME=BUTTON1 TYPE=BUTTON VALUE=Yes OnClick=\"href=doClick('Yes');\" style=\"width:60; height:32;\">";
					sbuttonstyle += "</TD>";
					sbuttonstyle += "<TD WIDTH=0%></TD>";
					sbuttonstyle += "<TD ALIGN=LEFT VALIGN=BOTTOM>";
					sbuttonstyle += "<INPUT NAME=BUTTON2 TYPE=BUTTON VALUE=No OnClick=\"href=doClick('No');\" style=\"width:60; height:32;\">";
					sbuttonstyle += "</TD>";
					sbuttonstyle += "<TD WIDTH=25%>&nbsp</TD>";
				}					
				else if (_ButtonStyle == "AbortRetryIgnore")				
				{					
					sbuttonstyle += "<TD WIDTH=15%>&nbsp</TD>";					
					sbuttonstyle += "<TD WIDTH=10%>&nbsp</TD>";					
					sbuttonstyle += "<TD ALIGN=CENTER VALIGN=BOTTOM>";
					sbuttonstyle += "<INPUT NAME=BUTTON1 TYPE=BUTTON VALUE=Abort OnClick=\"href=doClick('Abort');\" style=\"width:60; height:32;\">";
					sbuttonstyle += "</TD>";
					sbuttonstyle += "<TD ALIGN=CENTER VALIGN=BOTTOM>";
					sbuttonstyle += "<INPUT NAME=BUTTON2 TYPE=BUTTON VALUE=Retry OnClick=\"href=doClick('Retry');\" style=\"width:60; height:32;\">";
					sbuttonstyle += "</TD>";
					sbuttonstyle += "<TD ALIGN=CENTER VALIGN=BOTTOM>";
					sbuttonstyle += "<INPUT NAME=BUTTON3 TYPE=BUTTON VALUE=Ignore OnClick=\"href=doClick('Ignore');\" style=\"width:60; height:32;\">";
					sbuttonstyle += "</TD>";
					sbuttonstyle += "<TD WIDTH=25%>&nbsp</TD>";
				}
				else if (_ButtonStyle == "YesNoCancel")
				{
					sbuttonstyle += "<TD WIDTH=15%>&nbsp</TD>";					
					sbuttonstyle += "<TD WIDTH=10%>&nbsp</TD>";					
					sbuttonstyle += "<TD ALIGN=CENTER VALIGN=BOTTOM>";
					sbuttonstyle += "<INPUT NAME=BUTTON1 TYPE=BUTTON VALUE=Yes OnClick=\"href=doClick('Yes');\" style=\"width:60; height:32;\">";
					sbuttonstyle += "</TD>";
					sbuttonstyle += "<TD ALIGN=CENTER VALIGN=BOTTOM>";
					sbuttonstyle += "<INPUT NAME=BUTTON2 TYPE=BUTTON VALUE=No OnClick=\"href=doClick('No');\" style=\"width:60; height:32;\">";
					sbuttonstyle += "</TD>";
					sbuttonstyle += "<TD ALIGN=CENTER VALIGN=BOTTOM>";
					sbuttonstyle += "<INPUT NAME=BUTTON3 TYPE=BUTTON VALUE=Cancel OnClick=\"href=doClick('Cancel');\" style=\"width:60; height:32;\">";
					sbuttonstyle += "</TD>";
					sbuttonstyle += "<TD WIDTH=25%>&nbsp</TD>";
				}	
				else if (_ButtonStyle == "RetryCancel")
				{					
					sbuttonstyle += "<TD WIDTH=15%>&nbsp</TD>";					
					sbuttonstyle += "<TD WIDTH=10%>&nbsp</TD>";					
					sbuttonstyle += "<TD ALIGN=RIGHT VALIGN=BOTTOM>";
					sbuttonstyle += "<INPUT NAME=BUTTON1 TYPE=BUTTON VALUE=Retry OnClick=\"href=doClick('Retry');\" style=\"width:60; height:32;\">";
					sbuttonstyle += "</TD>";
					sbuttonstyle += "<TD WIDTH=0%></TD>";
					sbuttonstyle += "<TD ALIGN=LEFT VALIGN=BOTTOM>";
					sbuttonstyle += "<INPUT NAME=BUTTON2 TYPE=BUTTON VALUE=Cancel OnClick=\"href=doClick('Cancel');\" style=\"width:60; height:32;\">";
					sbuttonstyle += "</TD>";
					sbuttonstyle += "<TD WIDTH=25%>&nbsp</TD>";					
				}
				return sbuttonstyle;
			}								
		}		

		private int _DefaultButton;
		/// <summary>
		/// Also rewrites _DefaultButton in place when the stored position is out of range.
		/// </summary>
		public string DefaultButton
		{
			get
			{					
				// An unknown style counts as one button. Example: YesNo with a requested default
				// of 3 gives buttonCount 2, so _DefaultButton becomes 1 and BUTTON1 gets focus.
				int buttonCount = 1;				
				if (_ButtonStyle == "OK")
					buttonCount = 1;
				else if (_ButtonStyle == "OKCancel" || _ButtonStyle == "YesNo" || _ButtonStyle == "RetryCancel")
					buttonCount = 2;
				else if (_ButtonStyle == "AbortRetryIgnore" || _ButtonStyle == "YesNoCancel")
					buttonCount = 3;
					
				//If user specified default button to nonexisting button or buttonpos = 0 
				if (_DefaultButton == 0 || _DefaultButton > buttonCount)
					_DefaultButton = 1;
				
				
				string myCommand = "dialogArguments.frames[0].genGetElementById('mbResult')." +
									"value='" + _DefaultButtonText + "';dialogArguments.mbClicked=";
				// False only for YesNo and AbortRetryIgnore, the styles with no button matching
				// the preset text "Cancel". Because showModalDialog receives parent as
				// dialogArguments, the WindowHandle loop then keeps reopening the dialog until
				// something sets mbClicked true.
				myCommand += 
					(_ButtonStyle.Equals("YesNo") || _ButtonStyle.Equals("AbortRetryIgnore")) 
					? "false;" : "true;"; 

				myCommand +=  "document.FORM1.BUTTON"	+ _DefaultButton + ".focus();";

				return myCommand;
			}
		}

		private string _IconStyle;
		/// <summary>
		/// Any name other than the four known ones, including the empty default, yields a
		/// non-breaking space instead of an image.
		/// </summary>
		public string IconStyle
		{
			get
			{			
				if (_IconStyle.Equals("Critical"))
					return "<IMG src=ief_critical.gif>";
				else if (_IconStyle.Equals("Question"))
					return "<IMG src=ief_question.gif>";
				else if (_IconStyle.Equals("Exclamation"))
					return "<IMG src=ief_exclamation.gif>";
				else if (_IconStyle.Equals("Information"))
					return "<IMG src=ief_information.gif>";	
				else 
					return "&nbsp";
			}
		}

		private string _Modality;
		public string Modality
		{
			get
			{
				return _Modality;
			}
		}

		/// <summary>
		/// Returns script, not a handle: it opens the message page modally with parent as its
		/// arguments and reopens it while parent.mbClicked stays false.
		/// </summary>
		public string WindowHandle
		{
			get
			{
				//very simple
				//Call the dialog and loop around until the result is updated by the user
				//mbClicked will equal true at that point since the MessageBox MUST have been clicked...
				return "do{parent.showModalDialog('Ief_MessageBox.aspx',parent,'dialogHeight:10;dialogWidth:25;help:0');}while(!parent.mbClicked);";
			}			
		}

		private int _WindowHandle;

		private bool _Beep;		
		public bool Beep
		{
			get
			{
				return _Beep;
			}
		}

		#endregion Properties

		#region Constructor
		/// <summary>
		/// String fields start empty rather than null, so the getters that call Equals do not throw
		/// on a box that has not been loaded.
		/// </summary>
		public ASPXMessageBox(ResponseHandler handler)
		{
			_Handler = handler;
			_Message = "";
			_Title = "";
			_ButtonStyle = "";
			_IconStyle = "";
			_Modality = "";
			_DefaultButtonText = "";
		}
		#endregion Constructor

		#region IWindowMessageBox Implementation
		
		/// <summary>
		/// DoMessageBox
		/// </summary>
		/// <param name="message"></param>
		/// <param name="title"></param>
		/// <param name="buttonStyle"></param>
		/// <param name="defaultButton"></param>
		/// <param name="iconStyle"></param>
		/// <param name="modality"></param>
		/// <param name="windowHandle"></param>
		/// <param name="beep"></param>
		/// <returns></returns>
		public string DoMessageBox(
			string message,
			string title,
			string buttonStyle,
			int defaultButton,
			string iconStyle,
			string modality,
			int windowHandle,
			bool beep
			)
		{
			string returnDialog = "";

			// Outside threaded mode nothing is stored and the empty string is returned.
			if (Application.IsThreaded())
			{	
				
				// Settings are loaded before the box is published, so anything fetching it through
				// Get sees them filled in.
				LoadProperties(message, title, buttonStyle, defaultButton, iconStyle, modality, windowHandle, beep);

				// A second box for the same session replaces the first in the table.
				Add(Handler.Context.Session.SessionID, this);

                ASPXSemaphore s = ASPXSemaphore.Get(Handler.Context.Session.SessionID);
				s.IsBlocked = true;
				s.PulseBlock();
                s.IsBlocked = false;
				
				// The box is removed before the result is read, so Get returns null for this
				// session from here on.
				Remove(Handler.Context.Session.SessionID);
                // Read from the same mbResult field that DefaultButton's script presets; null if
                // the request carries no such parameter.
                returnDialog = Handler.Context.Request.Params["mbResult"];
            }

			return returnDialog;
		}
		#endregion IWindowMessageBox Implementation

		#region Locally defined properties
		/// <summary>
		/// Set by LoadProperties to "OK" for the OK style and "Cancel" for every other style,
		/// unknown ones included.
		/// </summary>
		private string _DefaultButtonText;
		#endregion Locally defined properties

		private void LoadProperties(
								string message,
								string title,
								string buttonStyle,
								int defaultButton,
								string iconStyle,
								string modality,
								int windowHandle,
								bool beep
								)
		{			
			// Every string argument is trimmed, so none may be null. Example: " YesNo " trims to
			// "YesNo" and matches its style branch.
			_Message = message.Trim();
			_Title = title.Trim();
			_ButtonStyle = buttonStyle.Trim();
			_DefaultButton = defaultButton;
			_IconStyle = iconStyle.Trim();
			_Modality = modality.Trim();
			_WindowHandle = windowHandle;
			_Beep = beep;
			_DefaultButtonText = ("OK".Equals(_ButtonStyle)) ? "OK" : "Cancel";
		}

		//Keep MessageBoxes
		private static Hashtable MessageBoxes = Hashtable.Synchronized(new Hashtable());

		/// <summary>
		/// Get the MessageBox
		/// </summary>
		/// <param name="lookup"></param>
		/// <returns></returns>
		public static ASPXMessageBox Get(string lookup)
		{
			// Null both when the key is absent and when the stored value is not an ASPXMessageBox.
			return MessageBoxes[lookup] as ASPXMessageBox;
		}

		/// <summary>
		/// Add the Message Box
		/// </summary>
		/// <param name="lookup"></param>
		/// <param name="box"></param>
		public static void Add(string lookup, ASPXMessageBox box)
		{
			// The indexer replaces an existing entry where Hashtable.Add would throw on a repeated
			// key.
			MessageBoxes[lookup] = box;
		}

		/// <summary>
		/// Remove the MessageBox
		/// </summary>
		/// <param name="lookup"></param>
		public static void Remove(string lookup)
		{
			MessageBoxes.Remove(lookup);
		}
	}
}
