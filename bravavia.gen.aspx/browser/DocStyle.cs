/*
 * Builds the client-side head material for one rendered window: CSS rules gathered in a buffer, a
 * title-and-direction script, and startup script blocks for enable/disable rules, field
 * validation, a default button, delayed image clicks and focus restore. The constructor opens a
 * style element, SetBodyStyle and outside callers add rules through the Append methods, and Render
 * closes the element and writes everything in a fixed order. ThisWindow supplies most values read
 * here and must be set before SetBodyStyle or Render. Its setter also fills ThisUserExit, whose
 * locale values and message file shape the validation script, while ThisLoadModule fills
 * ThisUserExit only when it is still null. Script blocks go through the page's ClientScript under
 * fixed type and key pairs, so repeated registrations add no copies, and text given to
 * AppendScript is kept apart and comes out only through RenderFooterScript.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using bravavia.gen.wmrt;
using bravavia.gen.exits.amrt;
using bravavia.gen.vwrt;
using System.Text;
using bravavia.gen.fmrt;


namespace bravavia.gen.aspx.browser
{
	/// <summary>
	/// This class generates client style for a document in the ASPX environmnt.
	/// </summary>
	public class DocStyle : System.Web.UI.WebControls.WebControl, INamingContainer
	{
		/// <summary>
		/// Starts false. It can only be written, through TableIsSet, and AppendTablePrefix is its
		/// only reader: that method skips its rule while the flag is true.
		/// </summary>
		private bool       _TableIsSet;

		// General Font Label used in App Design CSS generation
		public const string GenericFont = "Arial, sans-serif, serif, monospace, cursive, fantasy";

		// Contains the style attribute information associated with this document.
		public StringBuilder OutStyle
		{
			// Hands out the live buffer rather than a snapshot, since StringBuilder is a reference
			// type. Text a caller appends through it lands in the same style output that Render
			// writes, after whatever the Append methods have already added.
			get
			{
				return _OutStyle;
			}		
		}
		/// <summary>
		/// Starts with room for 200 characters and grows as rules are added. By the time the
		/// constructor returns, it already holds the opening style tag.
		/// </summary>
		private StringBuilder _OutStyle       = new StringBuilder(200);
	
		// Holds script code to execute after the page loads.
		private StringBuilder _OutScript      = new StringBuilder(200);


		/// <summary>
		/// Static and not readonly, so one value is shared by every DocStyle in the application
		/// domain, and any assignment changes it for all of them at once.
		/// </summary>
		public  static string IdName                = "DocStyle";

		/// <summary>
		/// The parameterless WebControl base makes this control render as a span element.
		/// base.Render later writes that span around the child controls, after the style element
		/// and head script.
		/// </summary>
		public  DocStyle()                 : base()
		{
			// The style element opens here. Every Append call adds inside it until Render closes
			// it.
			AppendStyle("\n<style type='text/css'>");
		}

		/// <summary>
		/// This is a flag indicating whether the table style has already been added.
		/// </summary>
		public bool TableIsSet
		{
			// Write-only: there is no getter, so other code can raise or lower the flag but cannot
			// read it back.
			set
			{
				// Setting true makes every later AppendTablePrefix call write nothing. Setting
				// false lets the next call write its rule again.
				_TableIsSet = value;
			}		
		}
	
		/// <summary>
		/// Opens one CSS rule: a newline and a space, then tag and subtag joined with no separator,
		/// then an opening brace. AppendPrefix(".bodyLayer", "") writes a newline, a space and
		/// ".bodyLayer{". A subtag such as " td" or ":hover" must carry its own leading space or
		/// colon, because nothing is inserted between the two parts.
		/// </summary>
		public void AppendPrefix(string tag, string subtag)
		{
			// The newline and space keep each rule on its own line in the page source, which makes
			// the generated style element readable.
			_OutStyle.Append("\n ");
			_OutStyle.Append(tag);
			_OutStyle.Append(subtag);
			_OutStyle.Append("{");		
		}

		/// <summary>
		/// Closes the rule opened by AppendPrefix. Nothing tracks whether a prefix is open, so each
		/// prefix needs exactly one suffix from the caller, or the braces in the style element stop
		/// matching.
		/// </summary>
		public void AppendSuffix()
		{
			_OutStyle.Append("}");
		}

		/// <summary>
		/// Appends text verbatim, with no separator and no escaping. Besides declarations, it also
		/// writes the opening and closing style tags themselves, so whatever is passed here ends up
		/// inside or around the style element exactly as given.
		/// </summary>
		public void AppendStyle(string tableColumnStyle)
		{
			_OutStyle.Append(tableColumnStyle);
		}

		/// <summary>
		/// Writes a whole rule in one call. AppendStyle("td", ".grid", "color:#000000;") produces a
		/// new line holding " td.grid{color:#000000;}". The declarations are not checked, so the
		/// caller supplies the semicolons.
		/// </summary>
		public void AppendStyle(string tag, string subtag, string style)
		{
			AppendPrefix(tag, subtag);
			AppendStyle(style);
			AppendSuffix();
		}

		/// <summary>
		/// The flag is not changed here. Keeping the table rule to one copy therefore relies on the
		/// caller setting TableIsSet to true after the first call; until then, every call writes
		/// another copy.
		/// </summary>
		public void AppendTablePrefix(string tag, string subtag, string style)
		{
			// The table style is written only while TableIsSet is false, which keeps it to one
			// copy per document.
			if (!_TableIsSet) { AppendStyle(tag, subtag, style); }
		}

		/// <summary>
		/// Collects footer script text with no wrapping of its own. Render never writes this
		/// buffer, so the text reaches the page only through the string RenderFooterScript returns.
		/// </summary>
		public void AppendScript(string script)
		{
			_OutScript.Append(script);		
		}


		/// <summary>
		/// This function generates the html for client side javascript to execute after the page loads.
		/// If there is no javascript defined to be executed then this method returns an empty string.
		/// </summary>
		/// <returns>Script code which will be executed on page load for this window</returns>
		public String RenderFooterScript()
		{
		    // The script tags are inserted into the buffer itself, so each call wraps it once
		    // more. Call this once per render.
		    _OutScript.Insert(0,"\n<script>\n");
			// After this call the buffer itself holds the wrapped text. Any later AppendScript
			// call therefore adds its text after the closing script tag.
			_OutScript.Append("\n</script>");			
			return _OutScript.ToString();				
		}


		/// <summary>
		/// The output goes out in this order: the closed style element, the head script, this
		/// control's own tag with its children, a newline, and then any head-located html text. The
		/// disabled-by block is registered before the child controls render, and the validation,
		/// default-button, delayed-click and focus blocks are registered afterwards. ThisWindow
		/// must already be set, since GenScriptForHead reads its title right after the styles are
		/// written.
		/// </summary>
		protected override void Render(System.Web.UI.HtmlTextWriter output)
		{
			// Render closes the style element before writing the buffer, so styles appended after
			// this point land outside it.
			AppendStyle("\n</style>\n");
			// HtmlTextWriter.Write takes the StringBuilder as an object and writes its ToString()
			// text, so the whole buffer, closing tag included, goes out in one write.
			output.Write(_OutStyle);
			// The title and direction script comes right after the styles and before the child
			// controls render.
			output.Write(GenScriptForHead());
			
			// The block defines disabledBy(name, type, info), where each AND entry is an
			// ANDLIST(state, disablingName, isNumeric). getControlState tests each named control.
			// For text inputs and spans, '0' means blank (or zero when isNumeric) and '1' means
			// filled; for checkboxes and radios they mean unchecked and checked. Dropdowns add '4'
			// for no data and '8' for data, counting a first option with an empty value as a blank
			// row. Listboxes add '2' for several selected rows. Every element disabledBy disables
			// is remembered, so enableDisabledByObject can re-enable them all later.
			if (ThisWindow.HasDisabledBy)		      DisabledbyScript();       // set jsdisabledby.js
			// WebControl.Render writes this control's span tag with its attributes, then the child
			// controls inside it, then the end tag.
			base.Render(output);
			// Separates the control's closing tag from the head html text written next.
			output.Write("\n");
			// The flag only decides whether the loop runs. The location check inside still picks
			// which items are written.
			if (ThisWindow.HasHeadHtmlText)
			{
				// Walks the window's child controls, not this control's own Controls collection,
				// and writes the matching items in collection order.
				foreach (System.Web.UI.Control c in ThisWindow.ChildControls)
				{ 
					// The as-cast yields null for any control that is not an ASPXHtmlText, so
					// those controls are skipped without an exception.
					ASPXHtmlText htmlTextC = c as ASPXHtmlText;
					// Only html text whose location is "H" is written here, after the child
					// controls.
					if ((htmlTextC != null) && htmlTextC.TextLocation.Equals("H"))  output.Write(htmlTextC.HtmlCode);   
				}					
			}
			// On the client, validate_EP keeps the last checked field in the globals fieldName and
			// errMsg. While one field's error is pending, validating any other field returns true
			// without checking it, and revalidating the same field with unchanged text only
			// reselects it. A successful check clears errMsg and window.status; a failed check
			// writes errMsg to window.status before Validate alerts it. ThisUserExit has to be set
			// by now, because the generator reads its message file and separators.
			if (ThisWindow.HasClientValidation)  GenValidationScript();    // load client validation related JS
			// ThisWindow.DefaultButtonId is read and embedded in the script, so it must be
			// non-null whenever this flag is set.
			if (ThisWindow.HasDefaultButton)	  DefaultButtonScript();
			// This registration defines delayClick only. Nothing in this class attaches it to an
			// element, so it takes effect only when some element's handler calls it.
			if (ThisWindow.DelayImgClick)	          DelayImgClick();          // double-click suppression
			// Focus restore is registered on every render, regardless of the window flags.
			UpdateFocusScript();
		}
        
		/// <summary>
		/// Must be assigned before SetBodyStyle, Render or any of the generators runs, since they
		/// read it without a null check. Assigning null throws in the setter when it reads
		/// UserExit.
		/// </summary>
		public Window       ThisWindow
		{
			 get{
				 return _ThisWindow;
			 }
			 set{
				 _ThisWindow = value;
				 // Setting the window always replaces the UserExit with the window's own.
				 // ThisLoadModule creates one only when none exists, so setting ThisWindow last
				 // makes the window's UserExit the one in effect.
				 ThisUserExit = _ThisWindow.UserExit;
			 }
		 }
		/// <summary>
		/// Backing field; it stays null until the property is assigned.
		/// </summary>
		private Window       _ThisWindow;

		/*
		 *              Style Details for Application Design
		 */
		// Set the style for the current document (Body and OutputLayer)
		public void SetBodyStyle()
		{
			// Opens the body rule. The empty subtag leaves just the element name as the selector.
			AppendPrefix("Body","");                                
			// Returns an empty string when the window has no bitmap, so the rule then starts
			// directly with the colours.
			AppendStyle(WindowBackgroundImage());              // window background bitmap
			// The colours are written with a '#' prefix, so the window values have to be hex
			// digits without one.
			AppendStyle("color:#"+ThisWindow.ForegroundColor + "; " );         // window color: <FG Class>
			// Concatenated as stored: a value of FFFFFF gives background-color:#FFFFFF; followed
			// by a space.
			AppendStyle("background-color:#"+ThisWindow.BackgroundColor+ "; " ); //<BG Clas>
			// Font style, size in points and a quoted family come out as one run of declarations.
			// With FontStyle "B", FontSize 10 and Font F, it writes font-style:normal;
			// font-weight:bold; font-size:10pt; font-family:'F',Arial, sans-serif, serif,
			// monospace, cursive, fantasy;. The inline fallback list has the same text as
			// GenericFont.
			AppendStyle(WindowFontStyle(ThisWindow.FontStyle)+
			            "font-size:"+ThisWindow.FontSize+
				    "pt; font-family:'"+ThisWindow.Font+"',Arial, sans-serif, serif, monospace, cursive, fantasy;");
			// Ends the Body rule before the layer rule starts, so the two stay separate blocks.
			AppendSuffix();
			// The .bodyLayer class rule repeats the font declarations but carries no colour or
			// background, so elements with that class take only their fonts from here.
			AppendPrefix(".bodyLayer","");
			AppendStyle(WindowFontStyle(ThisWindow.FontStyle)+
			            "font-size:"+ThisWindow.FontSize+
				    "pt; font-family:'"+ThisWindow.Font+"',Arial, sans-serif, serif, monospace, cursive, fantasy;");
			//<Font & Font Size>
			AppendSuffix();
		}
		
		/// <summary>
		/// Builds the background declarations for the Body rule, or returns an empty string when
		/// the window has no bitmap.
		/// </summary>
		private string WindowBackgroundImage() 
		{
			// When this flag is false, the bitmap name and usage are never read.
			if (ThisWindow.HasBackgroundBitmap) 
			{
				StringBuilder windowStyles = new StringBuilder();
				// The bitmap is resolved under the application's /images/ folder.
				windowStyles.Append("background-image: url("+Page.Request.ApplicationPath + "/images/");
				// The name is appended as given, with no quotes, after ApplicationPath. For an
				// application at /app and a name logo.gif, the result is
				// url(/app/images/logo.gif).
				windowStyles.Append( ThisWindow.BackgroundBitmapName );
				windowStyles.Append(");  "); 
					
				// 'S' pins one copy top left and 'C' centres one copy. 'T' or any other value adds
				// nothing, so the browser tiles by default.
				char  bmpUsage = ThisWindow.BackgroundBitmapUsage;
				// 'S'  indicates single --> W3 has no means to force 1 and only 1 occurrence
				if (bmpUsage=='S')
				{
					// Single use: the image is not repeated and is anchored at the top-left
					// corner.
					windowStyles.Append("background-repeat: no-repeat; ");
					windowStyles.Append("background-position: top left; "); 
				}
					// 'C' indicates centered single --> W3 has no means to force 1 and only 1 occurrence				
				else if (bmpUsage=='C')
				{
					// Centred use: the image is not repeated and is placed at the centre both
					// ways.
					windowStyles.Append("background-repeat: no-repeat; ");
					windowStyles.Append("background-position: center center; "); 
				}
				// 'T' indicates tiled and is the default
				else if (bmpUsage =='T')
				{}
				// Written for every usage, tiled included, and ends the background part before the
				// colour declarations that follow in the Body rule.
				windowStyles.Append("\n");
				return  windowStyles.ToString();
			}
			else
				return "";
		}

		/// <summary>
		/// Maps the window's font style code to CSS declarations. "I" gives italic at normal
		/// weight, "B" gives bold in normal style, and any text containing "I B", such as "X I B",
		/// gives italic bold. "B I" does not contain "I B" and gets nothing.
		/// </summary>
		private string WindowFontStyle(string style)
		{ 
            if (style!=null)
			{
				// Only exactly "I", exactly "B", or text containing "I B" set a style. Anything
				// else, including null, returns empty and keeps the browser defaults.
				if (style.Equals("I")) return "font-style:italic; font-weight: normal; ";
				else if (style.Equals("B")) return "font-style:normal; font-weight:bold; ";
				else if (style.IndexOf("I B")>=0) return "font-style:italic; font-weight: bold; ";
			}	
			return "";
		}

		/// <summary>
		/// Builds a small inline script that sets the parent frame's title and text direction. For
		/// a title Orders in left-to-right mode, it produces parent.document.title ='Orders'; and
		/// then parent.document.dir = 'ltr';, each followed by a space and a newline, between
		/// script tags.
		/// </summary>
		private string GenScriptForHead()
		{
			StringBuilder textBuilder = new StringBuilder();
			textBuilder.Append("<script> \n");
			// When the page is not inside a frame, parent is the window itself, so the title and
			// direction then land on this document.
			textBuilder.Append("parent.document.title ='" + ThisWindow.Title + "'; \n" );
			// Right-to-left sets both the parent document and this one. Left-to-right sets only
			// the parent.
			if (ThisWindow.RightToLeft) textBuilder.Append("parent.document.dir = 'rtl'; \ndocument.dir = 'rtl'; \n");
			else textBuilder.Append("parent.document.dir = 'ltr'; \n");
			textBuilder.Append("</script> \n");
			return textBuilder.ToString();
		}


		/// <summary>
		/// Sets the disabledby script/function in the HTML rendering client
		/// </summary>
		protected void DisabledbyScript()
		{
		   // disabledBy evaluates an OR of AND lists. The control is disabled when every condition
		   // in any one list holds. When disabledbyArrayInfo[0] is false, the control is left
		   // exactly as it is.
		   string disabledby_script = @"
<script language='javascript'>
var ie4 = (navigator.appName.indexOf('Internet Explorer') !=-1) ? true: false;
var ns6 = ((navigator.appName.indexOf('Netscape') !=-1) && (navigator.appVersion.substring(0,1) > 4)) ? true : false;
function ANDLIST(state, disablingName, isNumeric)
{
  this.state = state;
  this.disablingName = disablingName;
  this.isNumeric = isNumeric;
}

var disabledObjectsArray;
function addDisabledObject(disabledObject) {
  if (typeof disabledObjectsArray == 'undefined') {
    disabledObjectsArray = new Array();
  }
  
  disabledObjectsArray[disabledObject.name] = disabledObject;
}

function deleteDisabledObject(disabledObject) {
  if (typeof disabledObjectsArray == 'undefined') {
     return;
  }
  
  if (disabledObjectsArray[disabledObject.name] != undefined) {
     delete disabledObjectsArray[disabledObject.name];
  }
}

function enableDisabledByObject() {
  if (typeof disabledObjectsArray == 'undefined') {
     return;
  }
  for (var i in disabledObjectsArray) {
     enabledObject = disabledObjectsArray[i];
     if (enabledObject.nodeType == 1 /*Node.ELEMENT_NODE*/  // Check if nodeObject is an Element
         && typeof enabledObject.disabled == 'boolean'
         && enabledObject.disabled == true) {
        enabledObject.disabled = false;
        delete disabledObjectsArray[i];
     }
  }
}

/* called by control's onKeyup, onChang or onClick event and window's onload */
function disabledBy(name, type, disabledbyArrayInfo)
{  
  var disabledbyObj = null;  
  if (type == 'menuitem')
     disabledbyObj = parent.document.getElementById(name);
  else 
     disabledbyObj = genGetElementById(name);
  if  (((disabledbyObj == null) || (disabledbyObj == 'undefined')) && (type == 'control'))  {
     disabledbyObj = getListboxObject(name);
     if ((disabledbyObj == null) || (disabledbyObj == 'undefined')) {
        alert('disabledBy() Object Id='+name+' does not exist ????');
        return;  
     }
     else 
        type = 'listbox'; 
  } 
  // check if control (disabledbyObj) should be disabled or enabled 
  var andlist = null;
  var disabled_flag = false;  
  var disabledbyArray;    
  var disabledbyPAD = false; 
  if (typeof disabledbyArrayInfo != 'undefined')
    {  
    if (disabledbyArrayInfo[0])  // true - control has not been disabled by PAD 
      {                          // false - control has been disabled by PAD 
      disabledbyArray = disabledbyArrayInfo[1];   
      //--- run 'OR' list until 1 is true ------
      for (var i=0; (!disabled_flag) && (i < disabledbyArray.length); i++)
      {  
        andlist = disabledbyArray[i];
        var disabledAnd_flag = true;
        //--- run 'AND' list until 1 is false ----
        for (var j=0; j < andlist.length; j++)
          {
          disabledAnd_flag = getControlState(andlist[j].state,andlist[j].disablingName,andlist[j].isNumeric);
          if (disabledAnd_flag == false)
            break;
          } // for
        disabled_flag = disabledAnd_flag;
      } // for        
     }  // if (obj is not protected by PAD)
   else
     disabledbyPAD = true;    
  } // if (typeof disabledbyArrayInfo)
  if ((!disabledbyPAD) && (disabledbyObj != null))  {
    disabledbyObj.disabled = disabled_flag;     
    if (disabled_flag == true) {
       addDisabledObject(disabledbyObj);
    } else {
       deleteDisabledObject(disabledbyObj);
    }
    if (type == 'menuitem')
      Menu_Disabled(disabledbyObj,disabled_flag);  
    else if (type == 'listbox')
      disabledbyObj.getDataTable().disabled = disabled_flag;  
  }   // if (!disabledbyPAD)  
}
function getListboxObject(cName)
{ 
  var cObj = null;
  var tableCtrlId = null; 
  var tables=document.getElementsByTagName('TABLE');
  for (var i = 0; i < tables.length; i++ ) {
    if ( tables[i].name != null && tables[i].name != '' && tables[i].name == cName) {
      tableCtrlId = tables[i].id.substr(0,tables[i].id.indexOf('DATATABLE')); 
      break; 
    }
  }
  if (tableCtrlId != null) 
    cObj = genGetElementById(tableCtrlId+'TABLEPANEL'); 
  return cObj;
}
// check if the value contains all spaces 
function isAllSpaces(value)  {
  var rc = true;
  for (var i=0; i<value.length; i++) {
    if (value.charAt(i) != ' ') {
       rc = false;
       break;
    } 
  }
  return rc;
}
function getControlState(stateVal,cName,isNumeric)
{  
  var rc = false;   
  var cObj = genGetElementById(cName);
  if ((cObj == null) || (cObj == 'undefined'))  {
     cObj = getListboxObject(cName);
     rc = getListboxState(stateVal,cObj);
     return rc;    
  }  
  if ((cObj != null) && (cObj.type == 'select-one'))  {
     rc = getDropdownlistState(stateVal,cObj);
     return rc;    
  }  
  switch(stateVal)
      {
      /*-- 0 means entry field does not have data, checkbox/radiobutton is off --*/
      case '0':
        if (((cObj.type == 'text') || (cObj.type == 'textarea') || (cObj.type == 'password')) 
            && (isAllSpaces(cObj.value) || ((cObj.value == 0) && isNumeric)))
          rc = true;
        else if ((cObj.nodeName == 'SPAN') && isAllSpaces(cObj.innerHTML))
          rc = true;        
        else if (((cObj.type == 'checkbox') || (cObj.type == 'radio')) && (cObj.checked == false))
          rc = true;     
        break;
      /*-- 1 means entry field has data, checkbox/radiobutton is on */
      case '1':
        if (((cObj.type == 'text') || (cObj.type == 'textarea') || (cObj.type == 'password')) 
            && ((!isNumeric && !isAllSpaces(cObj.value)) || ((cObj.value != 0) && isNumeric)))
          rc = true;
        else if ((cObj.nodeName == 'SPAN') && (!isAllSpaces(cObj.innerHTML)))
          rc = true;
        else if (((cObj.type == 'checkbox') || (cObj.type == 'radio')) && (cObj.checked == true))
          rc = true;       
        break;     
      default:
        break;
      } // switch  
  return (rc);
}
function getDropdownlistState(stateVal,cObj)
{
 var rc = false; 
 var hasBlankRow = false;
 if ((cObj.options.length > 0) && (cObj.options[0].value == ''))  
    hasBlankRow = true; 
 switch(stateVal)
      {
      /*-- 0 means dropdownlist has none selected  --*/
      case '0':
        if (cObj.selectedIndex < 0)
           rc = true;  
        else if ((hasBlankRow) && (cObj.selectedIndex == 0))          
           rc = true;      
        break;
      /*-- 1 means dropdown list has one selected  */
      case '1':
        if (cObj.selectedIndex > 0)
           rc = true;
        else if ((!hasBlankRow) && (cObj.selectedIndex == 0))  
           rc = true;
        break;
      /*-- 4 means dropdown list has no data */
      case '4':        
        if ((hasBlankRow) && (cObj.options.length == 1))
           rc = true;
        else if ((!hasBlankRow) && (cObj.options.length == 0))
           rc = true;        
        break;
      /*-- 8 means dropdown list has data */
      case '8':
        if ((hasBlankRow) && (cObj.options.length > 1))
           rc = true;
        else if ((!hasBlankRow) && (cObj.options.length > 0))
          rc = true;
        break;
      default:
        break;
      } // switch  
  return (rc);
}
function getListboxState(stateVal,cObj)
{
 var rc = false;
 if (cObj == null)
   return(rc);
 var selectedRows = eval(cObj.getAttribute('selectedRows'));
 var selected_count = 0;
 if (typeof selectedRows != 'undefined')  {
   for (var i=0; i < selectedRows.length; i++) {
     if (typeof selectedRows[i] != 'undefined' && selectedRows[i] != null) 
       selected_count++;             
   } 
 }
 var data_count = cObj.getDataTable().rows.length;
 switch (stateVal)
   {
   case '0':  /* listbox has none selected */
     if (selected_count == 0)
       rc = true;
     break;
   case '1':  /* listbox has one selected */
     if (selected_count == 1)  
       rc = true;
     break;
   case '2':  /* has many selected */
     if (selected_count  > 1)
       rc = true;
     break;
   case '4':  /* listbox is empty  */
     if (data_count == 0)
       rc = true;
     break;
   case '8':  /* listbox has data  */
     if (data_count > 0)
       rc = true;
     break;
   default:
     break;
   }  // switch
 return(rc); 
}
function Menu_Disabled(disabledbyObj,disabled_flag)
{
  var style_obj = disabledbyObj.style;
  disabledbyObj.disableItem = disabled_flag; 
  if (ie4)
    {
    if (disabled_flag == true)
      style_obj.cursor = 'text';
    else
      {
      if (disabledbyObj.hasSub) // for Sub MenuItem
        style_obj.cursor = 'default';
      else // for MenuItem
        style_obj.cursor = 'hand';
      }
    } // ie4
  if (ns6)
    {
    disabledbyObj.disableItem = disabled_flag;
    if (disabled_flag)
      {
      style_obj.cursor = 'text';
      style_obj.color = disabledbyObj.disableColor;
      }
    else
      {
      if (disabledbyObj.hasSub) // for Sub MenuItem
        style_obj.cursor = 'default';
      else // for MenuItem
        style_obj.cursor = 'pointer';
      style_obj.color = disabledbyObj.tree.FontColor;
      }
    } // ns6
}
</script>";
		   // The block is registered under a fixed type and key, so only one copy is written per
		   // page however many times this runs.
		   Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "IefDisabledby", disabledby_script);
		}

		/// <summary>
		/// Sets the DefaultButton script/function in the HTML rendering client
		/// </summary>
		protected void DefaultButtonScript()
		{
		    // On Enter in a field that is not a button and not a textarea, the default button is
		    // focused and posted. Textareas keep their newline. Enter on a disabled submit or
		    // image button is swallowed. Keys other than Enter pass through.
		    string DefaultButton_script = @"
<script language='javascript'>
var DefaultButtonId = '" + ThisWindow.DefaultButtonId.ToString() + @"';
document.onkeydown = enterKey;
function enterKey(evt)
{
  var eventTarget = evt ? evt.target : window.event.srcElement;
  var keyCode = evt ? evt.keyCode : window.event.keyCode;
  var isButton = ( eventTarget.type == 'submit' || eventTarget.type == 'image' );  
  if (keyCode == 13) {
     if (isButton && genGetElementById(eventTarget.name).disabled)
        return false;
     else if ((eventTarget.name == DefaultButtonId) || (!isButton && eventTarget.type !='textarea'))
        return defaultPushButton();	   
  }
  else
    return true; 
}
function defaultPushButton() {
  var obj1 = genGetElementById(DefaultButtonId);
  if (!obj1.disabled) {
     obj1.focus();
     return (parent.__doPostBack(DefaultButtonId,'Click'));    
  }
  else
     return true;
}
</script>";
			// The key is per page type, so when several DocStyle controls render, only the first
			// one's DefaultButtonId reaches the client.
			if (!Page.ClientScript.IsStartupScriptRegistered(Page.GetType(), "DefaultButton"))
			{
				// DefaultButtonId is placed between single quotes in the script text, and
				// assigning document.onkeydown replaces whatever handler was there before. The
				// post goes through parent.__doPostBack; when the page is not framed, that
				// resolves to the page's own function. genGetElementById, which both functions
				// call, is not defined by any block this class registers.
				Page.ClientScript.RegisterStartupScript(Page.GetType(), "DefaultButton", DefaultButton_script);
			}
		}

		/// <summary>
		/// Sets the DelayImgClick script/function in the HTML rendering client
		/// </summary>
		protected void DelayImgClick()
		{
		   //for double-click suppression: 
		    string clickDelayStatement = @"clickId = setTimeout('delayClick(""'+et+'"",""'+ea+'"")',300);";
		    // The first Click is held for 300 ms. A second Click while a timer id is held cancels
		    // the timer and posts at once. A DoubleClick posts immediately and sets a flag so that
		    // the Click after it is swallowed.
		    string delayClick_script = @"
<script language='javascript'>
var clickId = null;
var dClickInProgress = false;
function delayClick(et, ea)  {
  if (ea == 'Click') {
    if (!dClickInProgress) { 
      if (clickId == null) " + clickDelayStatement + @"
      else  {
        clearTimeout(clickId);
        clickId = null;          
        __doPostBack(et,ea);
      }
      return false;
    }
    else {
      dClickInProgress = false;
      return false;
    }      
  }
  else if (ea == 'DoubleClick')  {
    dClickInProgress = true;     
    __doPostBack(et,ea);
    return false;     
  }      
}
</script>";
			// Registered once per page type, like the default button script.
			if (!Page.ClientScript.IsStartupScriptRegistered(Page.GetType(), "DelayClick"))
			{
				// In a trace of the handlers, the first Click with no timer stores clickId and
				// returns false. After 300 ms the timer calls delayClick with the same target and
				// 'Click', finds clickId set, clears it and posts, so a lone click posts after the
				// delay through the same branch as a quick second click. If DoubleClick arrives
				// before the timer, it posts at once and sets dClickInProgress, and the timer's
				// call then only clears that flag. This block calls __doPostBack in its own
				// document, while the default button script calls it on the parent.
				Page.ClientScript.RegisterStartupScript(Page.GetType(), "DelayClick", delayClick_script);
			}
		}

		/// <summary>
		/// A plain property with no side effects. Assigning it after ThisWindow replaces the
		/// window's UserExit for the validation script.
		/// </summary>
		public UserExit ThisUserExit
		{
			get
			{
				return _ThisUserExit;
			}
			set
			{
				_ThisUserExit = value;
			}
		}
		/// <summary>
		/// Null until ThisWindow or ThisLoadModule fills it.
		/// </summary>
		private UserExit _ThisUserExit;

		/// <summary>
		/// Assigning the module can also create the UserExit, but only while none is set. If
		/// ThisWindow is assigned afterwards, the window's UserExit replaces the one built here.
		/// </summary>
		public LoadModule ThisLoadModule
		{
			get
			{
				return _ThisLoadModule;
			}
			set
			{
				// Stored before the check below, so the module is kept even when an existing
				// UserExit is left in place.
				_ThisLoadModule = value;
				// A UserExit built from the extension table is only a fallback. It is skipped when
				// a window has already supplied one.
				if (ThisUserExit == null) 
				{
					// Reads four values from the module's extension table. The module and its
					// ExtensionTable must therefore be non-null whenever no UserExit exists yet.
					ThisUserExit = new UserExit(_ThisLoadModule.ExtensionTable.ThousandsSeperator, 
						_ThisLoadModule.ExtensionTable.DecimalSeperator, 
						_ThisLoadModule.ExtensionTable.MessageFile, 
						_ThisLoadModule.ExtensionTable.Dialect);
				}
			}
		}
		private LoadModule _ThisLoadModule;
         
		/// <summary>
		/// Builds six JavaScript globals, CURRENCY, DATESEPARATOR, TIMESEPARATOR, DATEORDER,
		/// THOUSANDSEPARATOR and DECIMAL, each as var NAME='value'; on its own line. The validation
		/// library reads them with charAt(0), so only the first character of each takes effect. The
		/// date separator, time separator and date order have fallbacks for zero; the currency,
		/// thousands and decimal values are written as they are.
		/// </summary>
		protected string GenDialectVariables()
		{
			// Shared terminator: it closes the quoted value, ends the statement and starts a new
			// line.
			string end = "';\n";
			StringBuilder result = new StringBuilder();

            // The currency sign has no fallback. editToNumeric strips one leading copy of its
            // first character from the input, and rejects the input when the edit pattern does not
            // start with '$'.
            result.Append(@"var CURRENCY='");
			result.Append(ThisUserExit.CurrencySign);                     // currency
			// On output, editFrNumeric prefixes this sign when the pattern starts with '$', then
			// adds '+' when the pattern has a mandatory plus. With '$' as CURRENCY, the pattern
			// '$+ZZ9' formats an internal 12 as '$+12'.
			result.Append(end);
            // create_defepat builds the default date pattern from this separator and DATEORDER. So
            // '/' with order '0' makes a field with no pattern expect MM/DD/YYYY.
            result.Append(@"var DATESEPARATOR='");
			// A zero separator means unset and falls back to '-'. For '/', the output is var
			// DATESEPARATOR='/';.
			if(ThisUserExit.DateSeparator == 0) result.Append("-");
			else result.Append(ThisUserExit.DateSeparator);
			// In editToDate, any pattern character that is not a date code, such as this
			// separator, must equal the next input character. A '-' pattern therefore rejects
			// digits written with '/'.
			result.Append(end);

            result.Append(@"var TIMESEPARATOR='");
			// With ':' the default time pattern is HH:MI:SS, which encode_datetime_epat codes as
			// '0:1:2'.
			if(ThisUserExit.TimeSeparator == 0) result.Append(":");
			else result.Append(ThisUserExit.TimeSeparator);
			// editToTime needs exactly two digits per unit: hours 0 to 23, and minutes and seconds
			// 0 to 59. Every other pattern character must match the input literally. Input left
			// over after the pattern ends, or input running out before it ends, fails.
			result.Append(end);

            // Order '1' gives the default pattern DD, separator, MM, separator, YYYY, coded as
            // 'A', separator, '9', separator, '6'. editToDate then takes two digits for the day (1
            // to 31), two for the month (1 to 12) and four for the year. Day 31 in a 30-day month
            // fails passedDayTest. Day 29 in February passes passedLeapYearTest only for years
            // divisible by 4, and for century years only when also divisible by 400.
            result.Append(@"var DATEORDER='");
			// Zero becomes '0', which the client compares against DATEORDER_MDY, giving
			// month-day-year order.
			if(ThisUserExit.DateOrder == 0) result.Append("0");
			else result.Append(ThisUserExit.DateOrder);
			result.Append(end);

            // CheckSeparator needs each group after a thousands character to hold exactly three
            // digits, forbids the character at the start and after the decimal point, and allows
            // one decimal point. With ',' and '.', 1,234.50 passes and 12,34 fails.
            result.Append(@"var THOUSANDSEPARATOR='");
			// editToNumeric drops every copy of this character when it builds the internal value,
			// so '1,234' is stored as '1234'.
			result.Append(ThisUserExit.ThousandsSeparator);                           // thousands seperator
			// When the pattern uses grouping, format_in_value inserts this character every three
			// digits from the right, so an internal 1234567 shows as 1,234,567. For -123456, no
			// separator goes between the sign and the first group, which gives -123,456.
			result.Append(end);

            // Before permitted values are checked, coercePattern1 turns this character into '.'
            // and the thousands character into ','. With ',' as DECIMAL, an internal 1234,5 is
            // compared as 1234.5. A range passes when value minus low is at least zero and value
            // minus high is at most zero. With no high value, the value must equal low; an empty
            // value passes.
            result.Append(@"var DECIMAL='");
			result.Append(ThisUserExit.DecimalSeparator);                              // decimal point 
			// When the pattern has no decimal point, editToNumeric rejects any input containing
			// one, so 'ZZ9' refuses '1.5'. countDigits splits the integer and decimal digit counts
			// at this character.
			result.Append(end);
			
            // The result is plain JavaScript with no script tags. GenValidationScript places it
            // inside its script element, ahead of the library that reads these globals.
            return result.ToString();
		}


		/// <summary>
		/// Chooses the four ICPVEP messages from the message file, then registers them with the
		/// locale globals and the client edit library as one startup block. On the client,
		/// Validate(control, DM, PV) hands the value to validate_EP. That function builds an
		/// internal pattern from the domain object, parses the input into strData[1] as the
		/// internal value and strData[2] as the screen text, then tries each WIPERMIT low-high
		/// pair. Success clears errMsg and sets screenOut, which Validate copies back into the
		/// control; failure alerts errMsg and reselects the field.
		/// </summary>
		private void GenValidationScript()
		{
		   // ThisUserExit must be non-null here. The set follows its MessageFile, not its Dialect.
		   // ICPVEP_MSG2 keeps one English text in every branch, while the other three messages
		   // change with the language.
		   String dialect = ThisUserExit.MessageFile;
		   // The messages are appended after the library functions and are read only when an error
		   // occurs. MSG1 appears on a pattern mismatch, with {0} replaced by the field's pattern.
		   // MSG2 appears when input is too long for a field with no pattern, with {0} as the
		   // field length. MSG3 appears when no permitted value matches, and MSG4 when required
		   // input is empty. formatMsg fills each {n} from its argument array.
		   String messages = "";
		   // The match ignores case. An unknown or null dialect falls through to the English
		   // messages.
		   if (String.Compare("wr", dialect, true)==0)  
				messages = " var ICPVEP_MSG1=\"The field must match pattern: {0}\";\n" +
				           " var ICPVEP_MSG2=\"This field can only accept the maximum of {0} characters\";\n" +
				           " var ICPVEP_MSG3=\"Value entered is not in list/range of Permitted values\";\n" +
				           " var ICPVEP_MSG4=\"Input is required for the current field.\"; ";
	   	   else if (String.Compare("ar", dialect, true)==0)  
				messages = " var ICPVEP_MSG1=\"البيان المدخل يجب ان يكون على هذا الشكل: {0}\";\n" +
				           " var ICPVEP_MSG2=\"This field can only accept the maximum of {0} characters\";\n" +
				           " var ICPVEP_MSG3=\"البيان المدخل خارج نطاق القيم المسموح بها\";\n" +
				           " var ICPVEP_MSG4=\"يجب ادخال بيان فى الحقل\"; ";
	   	   else if (String.Compare("da", dialect, true)==0)  
				messages = " var ICPVEP_MSG1=\"Input skal matche dette mønster: {0}\";\n" +
				           " var ICPVEP_MSG2=\"This field can only accept the maximum of {0} characters\";\n" +
				           " var ICPVEP_MSG3=\"Indtastet værdi er ikke i listen over tilladte værdier.\";\n" +
				           " var ICPVEP_MSG4=\"Input er nødvendigt for det aktuelle felt.\"; ";
	   	   else if (String.Compare("du", dialect, true)==0)  
				messages = " var ICPVEP_MSG1=\"Input moet met dit patroon overeenkomen: {0}\";\n" +
				           " var ICPVEP_MSG2=\"This field can only accept the maximum of {0} characters\";\n" +
				           " var ICPVEP_MSG3=\"Ingevoerde waarde niet in lijst/bereik toegestane waarden.\"; \n" +
				           " var ICPVEP_MSG4=\"Input is verplicht voor het huidige veld.\"; ";
	   	   else if (String.Compare("fi", dialect, true)==0)  
				messages = " var ICPVEP_MSG1=\"Syötteen tulee vastata tätä muotoa: {0}\"; \n" +
				           " var ICPVEP_MSG2=\"This field can only accept the maximum of {0} characters\";\n" +
				           " var ICPVEP_MSG3=\"Syötetty arvo ei ole sallittujen arvojen listassa/joukossa.\";\n" +
				           " var ICPVEP_MSG4=\"Syötettä vaaditaan aktiiviseen kenttään.\"; ";
	   	   else if (String.Compare("fr", dialect, true)==0)  
				messages = " var ICPVEP_MSG1=\"La valeur saisie doit correspondre à ce format d'édition : {0}\";\n" +
				           " var ICPVEP_MSG2=\"This field can only accept the maximum of {0} characters\"; \n" +
				           " var ICPVEP_MSG3=\"La valeur saisie n'est pas parmi les valeurs permises.\";\n" +
				           " var ICPVEP_MSG4=\"Une valeur doit être saisie pour ce champ.\"; ";
	   	   else if (String.Compare("ge", dialect, true)==0)  
				messages = " var ICPVEP_MSG1=\"Eingabe muß folgendes Format haben: {0}\";\n" +
				           " var ICPVEP_MSG2=\"This field can only accept the maximum of {0} characters\";\n" +
				           " var ICPVEP_MSG3=\"Eingabewert ist nicht im zulässigen Wertebereich.\";\n" +
				           " var ICPVEP_MSG4=\"Eingabe erforderlich für das aktuelle Feld.\"; ";
	   	   else if (String.Compare("hb", dialect, true)==0)  
				messages = " var ICPVEP_MSG1=\"הקלט חייב להתאים לתבנית זו: {0}\";\n" +
				           " var ICPVEP_MSG2=\"This field can only accept the maximum of {0} characters\";\n" +
				           " var ICPVEP_MSG3=\"הערך אשר הוכנס אינו ברשימה/בטווח של הערכים המותרים\";\n" +
				           " var ICPVEP_MSG4=\"דרוש קלט לשדה הנוכחי\"; ";
	   	   else if (String.Compare("it", dialect, true)==0)  
				messages = " var ICPVEP_MSG1=\"L' input deve corrispondere a questo: {0}\";\n" +
				           " var ICPVEP_MSG2=\"This field can only accept the maximum of {0} characters\";\n" +
				           " var ICPVEP_MSG3=\"Il valore inserito non e' nella lista dei Permitted Values\";\n" +
				           " var ICPVEP_MSG4=\"Input richiesto nel campo corrente\"; ";
	   	   else if (String.Compare("ja", dialect, true)==0)  
				messages = " var ICPVEP_MSG1=\"入力は編集パターンに合っていなければなりません: {0}\";\n" +
				           " var ICPVEP_MSG2=\"This field can only accept the maximum of {0} characters\";\n" +
				           " var ICPVEP_MSG3=\"入力値は許容値でありません。\";\n" +
				           " var ICPVEP_MSG4=\"現行フィールドには入力が必要です。\"; ";
	   	   else if (String.Compare("ko", dialect, true)==0)  
				messages = " var ICPVEP_MSG1=\"입력은 다음패턴과 맞아야 합니다:   {0}\";\n" +
				           " var ICPVEP_MSG2=\"This field can only accept the maximum of {0} characters\";\n" +
				           " var ICPVEP_MSG3=\"입력된 값이 허용된 값의 리스트/범위에 있지 않습니다\";\n" +
				           " var ICPVEP_MSG4=\"현재 필드에 값이 입력되어야 합니다.\"; ";
	   	   else if (String.Compare("no", dialect, true)==0)  
				messages = " var ICPVEP_MSG1=\"Input passer ikke til masken: {0}\";\n" +
				           " var ICPVEP_MSG2=\"This field can only accept the maximum of {0} characters\";\n" +
				           " var ICPVEP_MSG3=\"Verdi som er gitt er ikke blant tillatte verdier.\";\n" +
				           " var ICPVEP_MSG4=\"Input kreves.\"; ";
	   	   else if (String.Compare("sp", dialect, true)==0)  
				messages = " var ICPVEP_MSG1=\"La entrada tiene que ajustarse a la pauta: {0}\";\n" +
				           " var ICPVEP_MSG2=\"This field can only accept the maximum of {0} characters\";\n" +
				           " var ICPVEP_MSG3=\"El valor introducido no está en la lista/rango de valores permitidos.\";\n" +
				           " var ICPVEP_MSG4=\"Se han de introducir datos en este campo.\"; ";
	   	   else if (String.Compare("sw", dialect, true)==0)  
				messages = " var ICPVEP_MSG1=\"Angiven indata måste stämma överens med följande redigeringsmönster: {0}\";\n" +
				           " var ICPVEP_MSG2=\"This field can only accept the maximum of {0} characters\";\n" +
				           " var ICPVEP_MSG3=\"Angivet värde finns inte med i listan/intervallet över tillåtna värden.\";\n" +
				           " var ICPVEP_MSG4=\"Något måste anges i det aktuella fältet.\"; ";
	   	   else  
				messages = " var ICPVEP_MSG1=\"The field must match pattern: {0}\";\n" +
				           " var ICPVEP_MSG2=\"This field can only accept the maximum of {0} characters\";\n" +
				           " var ICPVEP_MSG3=\"Value entered is not in list/range of Permitted values\";\n" +
				           " var ICPVEP_MSG4=\"Input is required for the current field.\"; ";
		   
		   // The validation library is built in one piece: first the locale variables from
		   // GenDialectVariables, then the functions, then the four ICPVEP messages. The functions
		   // read CURRENCY, DECIMAL, THOUSANDSEPARATOR, DATEORDER and the separators as page
		   // globals, so those variables have to be defined in the same block.
		   string BRsdk_lib_script = @"
<script language='javascript'>" + 
		                             GenDialectVariables() +
                             @"           
var PV_STRING	    =0;
var PV_TIMESTAMP   =1;
var PV_DATE	       =2;
var PV_TIME	       =3;
var PV_NUMERIC     =4;
var PV_FIXEDNUMERIC=5;
var COPY_IN 	      ='\u0058';
var COPY_IN_DBCS     ='\uFF38';
var COPY_IN_MIXED    ='M';
var ALPHA_EDIT       ='T';
var NUMERIC_EDIT     ='N';
var DATE_EDIT        ='D';
var TIME_EDIT        ='M';
var DBCS_EDIT        ='K';
var MIXED_EDIT       ='X';
var TSTMP_EDIT       ='Q';
var RIGHT_JUST       ='R';
var LEFT_JUST        ='L';
var NO_JUSTIFY       ='N';
var EP_TEXT    	     ='T';
var EP_DBCS    	     ='K';
var EP_NUMERIC 	     ='N';
var EP_DATE    	     ='D';
var EP_TIME    	     ='M';
var EP_TSTAMP  	     ='Q';
var EP_MIXED   	     ='X';
var DM_TEXT    	     ='T';
var DM_VARCHAR 	     ='V';
var DM_DBCS    	     ='K';
var DM_REAL    	     ='R';
var DM_INT     	     ='I';
var DM_SHORT   	     ='S';
var DM_NUMERIC 	     ='N';
var DM_DATE    	     ='D';
var DM_TIME    	     ='M';
var DM_TSTAMP  	     ='Q';
var DM_MIXED   	     ='X';
var DM_FIXED   	     ='W';
var HOURS      	     ='0';
var MINUTES 	     ='1';
var SECONDS	     ='2';
var MICROSECONDS     ='3';
var YEAR_YYYY	     ='6';
var YEAR_YY    	     ='7';
var YEAR_Y     	     ='8';
var MONTHS	     ='9';
var DAYS	     ='A';
var JULIAN_DAYS	     ='B';
var CENTURY	     ='C';
var DATEORDER_MDY    ='0';
var DATEORDER_DMY    ='1';
var DATEORDER_YMD    ='2';
var screenOut         ='';
var errMsg 	   = null;
var fieldName;

function WIPERMIT(loval, hival){
    this.loval = loval;
    this.hival = hival;
}
function WIDOMAIN(display_field_length, domain_type, fldlen, flddeci, epattern,
                     permit, input_reqd, xlateUpper, default_val) {
    this.display_field_length = display_field_length;
    this.domain_type = domain_type;
    this.fldlen = fldlen;
    this.flddeci = flddeci;
    this.epattern = epattern;
    this.permit = permit;
    this.input_reqd = input_reqd;
    this.xlateUpper = xlateUpper;
    this.default_val = default_val;
}
function isFieldinError() {
    if ((errMsg != null) && (errMsg.length > 0)) {
        return true;
    } else {
        return false;
    }
}
function doSelect(controlName) {
   var control = document.getElementById(controlName);
   control.focus();
   control.select(); 
}
function Validate(control, DM, PV) { 
   var name = control.name; 
   var ret = false;  
   if (DM != null) {  
      if (PV != null)    
         ret=validate_EP(control,name,control.value, DM, PV); 
      else      
         ret=validate_EP(control,name,control.value, DM, null); 
      if ((ret == true) && ((errMsg==null) || (errMsg.length==0)))  
         control.value = screenOut;  
   }            
   if (ret==false) {     
      alert(errMsg); 
      doSelect(control.name); 
   }                     
   return(ret);          
}  
function validate_EP(control, fName, iValue, domain, PV) {
    var inProgress=1;
    domain.def_userep = '';
    var dm_type=domain.domain_type.charAt(0);
    var strData = new Array(3);
    var errmsgTable = new Array();
    if(iValue ==null) {
        iValue ='';
    } else {
        strData[0]=iValue;
    }
    if(errMsg!=null) {
        if(fieldName != fName) {
            inProgress=0;
            return true;
        } else {
            if(oldFieldValue == iValue) {
                doSelect(fName);
                inProgress=0;
                return true;
            }
        }
    }
    //now update
    fieldName=fName;
    oldFieldValue=iValue;
    /////////////////////////////////
    domain.epat = buildEditPattern(domain);
    var ret = true;
    try {
	ret= editEP(domain,strData);
	if(ret==false) {
	    throw 'MISMATCHED_PATTERN';
        }
    } catch(e) {
        ret=false;
        var zargs = new Array(1);
        var orgmsg  = null;
        var UserEp = getUserEPattern(domain);
        var epforMsg = null;
        switch(e) {
        // general editpattern error
        case 'MISMATCHED_PATTERN':
            if( domain.epattern !=null && domain.epattern.length >0) {
                epforMsg = domain.epattern;
            } else {
                epforMsg = UserEp;
            }
            zargs[0] = coercePattern(epforMsg);
            orgmsg= ICPVEP_MSG1;
            errMsg= formatMsg(orgmsg,zargs);
            break;
        // defalut edit pattern and input data is too long
        case 'INPUT_TOO_LONG':
	    if(UserEp==null ||UserEp.length==0) {
                var len= domain.fldlen;
                zargs[0]= len;
                errMsg= formatMsg(ICPVEP_MSG2,zargs);
  	    }
	    break;
        case 'INPUT_REQUIRED':
            errMsg= ICPVEP_MSG4;
            break;
        }// end of switch()
    }//end of catch block
    inProgress=0;
    var userIn = strData[0];
    var internalValue=strData[1];
    if(strData[2]) {
        screenOut = strData[2];
    } else {
        screenOut = '';
    }
    if(screenOut != '') {
        var data_4PV = getinternalValue_4PV(domain,internalValue);
        if (ret == true) {
            if (PV != null) {
                ret = false;
                for (i=0; i<PV.length; i++) {
                    ret=validate_PV(data_4PV,PV[i].loval,PV[i].hival);
                    if (ret == true) {
                        break;
                    }
                }
                if (ret == false) {
                    errMsg= ICPVEP_MSG3;
                }
            }
        }
    }
    if(ret==true) {
        errMsg = null;
        window.status='';
    } else {
        window.status = errMsg;
    }
    return ret;
}
function validate_PV(data_4PV,lowValue,hiValue) {
    var ret=true;
    switch(data_4PV.type) {
    case PV_STRING:
        if(data_4PV.strValue=='') {
            ret=true;
        } else {
            if(hiValue==null&&lowValue==null) {
	        ret =true;
            } else if(hiValue==null || hiValue.length==0) {
	        if(data_4PV.strValue == lowValue) {
		    ret=true;
                } else {
		    ret=false;
                }
	    }
	}
        break;
    case PV_TIMESTAMP:
    case PV_DATE:
    case PV_TIME:
    case PV_NUMERIC:
    case PV_FIXEDNUMERIC:
        trim(lowValue);
        trim(hiValue);
        if(data_4PV.nValue=='') {
            ret=true;
        } else {
	    if(hiValue==null&&lowValue==null) {
	        ret =true;
            } else if(hiValue==null || hiValue.length==0) {
	        if(data_4PV.nValue == lowValue)  {
                    ret=true;
                } else {
		    ret=false;
                }
	    } else {
                if(((data_4PV.nValue - lowValue) >= 0) && ((data_4PV.nValue - hiValue) <= 0)) {
		    ret=true;
                } else {
		    ret=false;
                }
            }
        }
        break;
    default:
        break;
    }//switch
    return ret;
}
function editEP(domain, strData) {
    if((strData[0]==null) || (strData[0].length==0)) {
        if(domain.input_reqd == true) {
            throw 'INPUT_REQUIRED';
        } else {
            return true;
        }
    }
    if(check_Pattern(domain, strData)==false) {
        throw 'MISMATCHED_PATTERN';
    }
    if(formatData(domain, strData)==false) {
	throw 'MISMATCHED_PATTERN';
    }
    return true;
}
function check_Pattern(domain, strData) {
    var ret=true;
    switch(map_datatype(domain.domain_type)) {
    case DM_TEXT:
    case DM_VARCHAR :
    case DM_DBCS:
        ret=editToText(domain, strData);
        break;
    case DM_REAL:
    case DM_INT:
    case DM_SHORT:
    case DM_NUMERIC:
        if(determine_epclass(domain)==EP_TEXT) {
            ret=editToNumericText(domain, strData);
        }
        else if(determine_epclass(domain)==EP_DATE) {
            ret=editToDate(domain, strData);
        }
        else if(determine_epclass(domain)==EP_TIME) {
            ret=editToTime(domain, strData);
        }
        else {
            ret=editToNumeric(domain, strData);
        }
        break;
    case DM_DATE:
        ret=editToDate(domain, strData);
        break;
    case DM_TIME:
        ret=editToTime(domain, strData);
        break;
    case DM_TSTAMP:
        ret=editToTimestamp(domain, strData);
        break;
    case DM_MIXED:
        ret=editToText(domain, strData);
        break;
    case DM_FIXED:
        if(determine_epclass(domain)==EP_TEXT) {
            ret=editToNumericText(domain, strData);
        } else if(determine_epclass(domain)==EP_DATE) {
            ret=editToDate(domain, strData);
        } else if(determine_epclass(domain)==EP_TIME) {
            ret=editToTime(domain, strData);
        } else {
            ret=editToNumeric(domain, strData);
        }
        break;
    }//end of switch
    return ret;
}
function formatData(domain, strData) {
    var ret=true;
    if (determine_epclass(domain)== EP_NUMERIC) {
        ret = editFrNumeric(domain, strData);
    } else {
        if(strData[0]!=null) {
            strData[2]= strData[0];
        }
        else {
            strData[2]= '';
        }
    }
    // translate it to upper case
    //*  Note:
    //*  strData [0]---- user input
    //*  strData [1]---- workarea/internal data buffer
    //*  strData [2]---- screen output
    if(domain.xlateUpper == '1') {
        strData[1]=strData[1].toUpperCase();
        strData[2]=strData[2].toUpperCase();
    }
    return ret;
}
function map_datatype(dm_type) {
    switch (dm_type) {
    case 'S':
        return DM_TEXT;     // String
    case 'G':		    // graphic
    case 'H':
    case 'E':
	     return DM_DBCS;
    case 'Z':
    case 'X':
    case 'M':
    case 'A':
	return DM_MIXED;
    case 'N':
	return DM_NUMERIC; // decimal
    case 'L':
        return DM_INT;	   // long
    case 'B':              // double
        return DM_NUMERIC;
    case 'I':              // short
        return DM_SHORT;
    case 'D':              // date
        return DM_DATE;
    case 'T':              // time
        return DM_TIME;
    case 'Q':              // timestamp
        return DM_TSTAMP;
    case 'V':              // varchar
    case 'Y':              // variable string  _VSTRING
    case '0':              // variable mixed _VCMIXED
	return DM_VARCHAR;
    default:
        return dm_type;
    }
}
function determine_epclass(domain) {
    dm_type = map_datatype(domain.domain_type);
    switch(map_datatype(domain.domain_type)) {
    case DM_TEXT:
    case DM_VARCHAR:
	return  EP_TEXT;
    case DM_DBCS:
        return   EP_DBCS;
    case DM_MIXED:
        return   EP_MIXED;
    case DM_REAL:
    case DM_INT:
    case DM_SHORT:
    case DM_NUMERIC:
    case DM_FIXED:
        // numerics can be edited as TEXT, DATE, TIME or NUMERIC
        if (domain.epattern.indexOf('X')!=-1
        || domain.epattern.indexOf('x')!=-1) {
            return   EP_TEXT;
        } else if(domain.epattern.indexOf('Z')!=-1
        || domain.epattern.indexOf('z')!=-1
        || domain.epattern.indexOf('9')!=-1) {
            return   EP_NUMERIC;
        } else if (domain.epattern.indexOf( 'HH') !=-1
        || domain.epattern.indexOf( 'hh') !=-1
        || domain.epattern.indexOf( 'MI') !=-1
        || domain.epattern.indexOf( 'mi') !=-1
        || domain.epattern.indexOf( 'SS') !=-1
        || domain.epattern.indexOf( 'ss') !=-1) {
            return   EP_TIME;
        }
        else if (domain.epattern.indexOf( 'MM') !=-1
        || domain.epattern.indexOf( 'mm') !=-1
        || domain.epattern.indexOf( 'DD') !=-1
        || domain.epattern.indexOf( 'dd') !=-1
        || domain.epattern.indexOf( 'JJJ') !=-1
        || domain.epattern.indexOf( 'jjj') !=-1
        || domain.epattern.indexOf( 'YYYY') !=-1
        || domain.epattern.indexOf( 'yyyy') !=-1
        || domain.epattern.indexOf( 'YY') !=-1
        || domain.epattern.indexOf( 'yy') !=-1
        || domain.epattern.indexOf( 'Y') !=-1
        || domain.epattern.indexOf( 'y') !=-1
        || domain.epattern.indexOf( 'C') !=-1
        || domain.epattern.indexOf( 'c') !=-1) {
            return   EP_DATE;
        } else {
            return   EP_NUMERIC;
        }
    case DM_DATE:
        return EP_DATE;
    case DM_TIME:
        return EP_TIME;
    case DM_TSTAMP:
        return EP_TSTAMP;
    default:
        return EP_TEXT;
    } //end of switch
}
function editToNumericText(domain, strData) {
    var ret=true;
    var edit_pattern = domain.epat.Pattern;
    var pat_len=0;
    if(edit_pattern !=null) {
        pat_len=edit_pattern.length;
    }
    if(strData[0]!=null) {
        indata= strData[0];
    }
    if(pat_len==0) {
        if(indata.length>domain.fldlen) {
            throw 'INPUT_TOO_LONG';
        } else {
            var index;
            for (index=0; index<indata.length;index++) {
                if(isDigit(indata.charAt(index))==false) {
                    return false;
                }
            }
            strData[1]=indata;
            return true;
        }
    }
    var epchar;
    var curchar;
    var buff = '';
    var i;
    var j=0;
    for (i = 0; i < pat_len; i++ ) {
        if(indata==null || indata.length==0) {
            return false;
        }
        epchar =edit_pattern.charAt(i);
        curchar=indata.charAt(0);
        if(epchar==COPY_IN) {
            if(isDigit(curchar)==false) {
                return false;
            } else {
                buff = buff + curchar;
            }
        } else {
            if (curchar != epchar ) {
                return false;
            }
        }
        indata=indata.substring(1);
    }//for loop
    // if we still have data now
    if(indata !=null && indata.length>0) {
        return false;
    }
    // at this point, everything should be OK
    strData[1]=buff.toString();
    return ret;
}
function editToText(domain, strData) {
    var ret=true;
    var edit_pattern = domain.epat.Pattern ;
    var pat_len=0;
    if(edit_pattern !=null) {
        pat_len=edit_pattern.length ;
    }
    var indata;
    if(strData[0]!=null) {
        indata= strData[0];
    }
    if(pat_len==0) {
        if(indata.length > domain.display_field_length) {
            throw('INPUT_TOO_LONG');
        } else {
            strData[1]=indata;
            return true;
        }
    }
    var copy_in=COPY_IN;
    if(map_datatype(domain.domain_type)==DM_MIXED) {
        copy_in=  COPY_IN_MIXED;
    }
    if(map_datatype(domain.domain_type)==DM_DBCS) {
        copy_in=  COPY_IN_DBCS;
    }
    var allcopyins=true;
    var i;
    for (i = 0; ((i < pat_len) && (allcopyins)); i++ ) {
        if(edit_pattern.charAt(i)!=copy_in) {
            allcopyins=false;
        }
    }
    var epchar;
    var curchar;
    var buff= '';
    for (i = 0; i < pat_len; i++ ) {
        if(indata==null || indata.length==0) {
            if(allcopyins) {
                break;
            } else {
                return false;
            }
        }
        epchar =edit_pattern.charAt(i);
        curchar=indata.charAt(0);
        if((epchar==copy_in) || (epchar==copy_in.toLowerCase())) {
            buff = buff + curchar;
        } else {
            if (curchar != epchar ) {
                return false;
            }
        }
        indata=indata.substring(1);
    }//for loop
    // if we still have data now
    if(indata !=null && indata.length>0)
        return false;
    // at this point, everything should be OK
    strData[1]=buff.toString();
    return ret;
}
// ------------------------------------------------------------------------
//
//  Function Name : editToNumeric
//  Purpose     : edit user input of the Numeric field
// ------------------------------------------------------------------------
function editToNumeric(domain, strData) {
    var ret=true;
    var len = new Array(2);
    var Max_Int_allow_EP=domain.epat.maxIntegerDigit;
    var Max_Dec_allow_EP=domain.epat.maxDecimalDigit;
    var Max_Int_allow_DM= domain.fldlen - domain.flddeci;
    var Max_Dec_allow_DM= domain.flddeci;
    var userInput= strData[0];
    var sep, dec_pt,fill,cur_sign;
    sep   = THOUSANDSEPARATOR.charAt(0);
    dec_pt= DECIMAL.charAt(0);
    cur_sign=CURRENCY.charAt(0);
    fill  = domain.epat.fill;
    // info about user input
    var num_fillchar=0;
    var hasDollar=false;
    var hasLeadingPlus=false;
    var  in_Value;
    var digit_len=0, dec_len=0;
    // trim leading fill char
    num_fillchar=countChar(userInput, fill);
    if(num_fillchar !=0) {
        userInput=trimChar(userInput,fill);
    }
    // if it has '$' remove it
    if(userInput.charAt(0)==cur_sign) {
        hasDollar=true;
        userInput=userInput.substring(1);
        if(domain.epat.IsCurrency==false) {
            return false;
        }
    }
    // start parsing the number part of input
    if( (CheckValidDigit(userInput,sep,dec_pt)==false)
    || (CheckSeparator(userInput,sep,dec_pt,3)==false)) {
       return false;
    }
    //if we have leading '+', remove it
    if(userInput.charAt(0)=='+') {
        hasLeadingPlus=true;
        userInput=userInput.substring(1);
    }
    // if no optional '-' in editpattern
    if((userInput.indexOf('-')!=-1) && (domain.epat.hasOptionalMinus == false)) {
        return false;
    }
    // Now get the value
    var i=0;
    var j;
    var in_Value='';
    for(j=0;j<userInput.length;j++) {
        if(userInput.charAt(j) != sep) {
            in_Value = in_Value + userInput.charAt(j);
        }
    }
    // if no decimal point in editpattern, it should not be allowed in input
    if(domain.epat.Pattern.indexOf(dec_pt)==-1) {
        if(userInput.indexOf(dec_pt)!=-1) {
            return false;
        }
    }
    // strip leading 0s
    if(in_Value != null && in_Value.length > 1) {  // Added handling of negative numeric input
        var in_ValueLength;
        if(in_Value.charAt(0) != '-') {
            in_ValueLength = in_Value.length;
            for(j=0;j<in_ValueLength-1 && in_Value.charAt(0)=='0';j++) {
                in_Value=in_Value.substring(1);
            }
        } else {
            in_Value=in_Value.substring(1);
            in_ValueLength = in_Value.length;
            for(j=0;j<in_ValueLength-1 && in_Value.charAt(0)=='0';j++) {
                in_Value=in_Value.substring(1);
            }
        in_Value = '-' + in_Value;
        }
    }
    // check the  digits
    countDigits(userInput, dec_pt,  len);
    digit_len = len[0];
    dec_len   = len[1];
    if( digit_len>Max_Int_allow_EP
    ||digit_len>Max_Int_allow_DM
    || dec_len >Max_Dec_allow_EP
    || dec_len >Max_Dec_allow_DM ) {
        return false;
    }
    strData[1] = in_Value;
    return ret;
}
function editFrNumeric(domain, strData) {
    var Max_Int_allow_EP= domain.epat.maxIntegerDigit;
    var Max_Dec_allow_EP= domain.epat.maxDecimalDigit;
    var Min_int_digits  = domain.epat.minIntegerDigit;
    var Min_Dec_digits  = domain.epat.minDecimalDigit;
    var Grouping    = domain.epat.IsGroupingUsed;
    var isCurrency  = domain.epat.IsCurrency;
    var hasPlus     = domain.epat.hasMandatoryPlus;
    var sep, dec_pt,fill,cur_sign;
    sep   = THOUSANDSEPARATOR.charAt(0);
    dec_pt= DECIMAL.charAt(0);
    cur_sign= CURRENCY.charAt(0);
    fill  = domain.epat.fill ;
    var editPattern_len= domain.epattern.length ;
    var out_value='';
    var in_value= strData[1];
    var prefix='';
    if(in_value) {
        format_in_value(domain, strData);
        out_value = strData[2];
        if(isCurrency) {
            prefix=cur_sign;
        }
        if(hasPlus) {
            prefix=prefix+'+';
        }
        if(prefix.length > 0) {
            out_value = prefix + out_value;
        }
    }
    strData[2] = out_value;
    // if the length of the string is longer than the screen_length then it is invalid
    if (strData[2].length >domain.display_field_length
    && strData[2].length>editPattern_len) {
        return false;
    }
    return true;
}
function EDITPATTERN(iclass, iblank_if_zero, ijustify) {
    this.lClass=iclass;
    if(iblank_if_zero) {
        this.blank_if_zero=iblank_if_zero;
    } else {
        this.blank_if_zero='Y';
    }
    if(ijustify) {
	this.justify=ijustify;
    } else {
        this.justify='N';
    }
    this.userEp = '';
    this.floating_ch='';
    this.fill=' ';
    this.Pattern = '';
    this.IsGroupingUsed=false;
    this.IsCurrency=false;
    this.hasMandatoryPlus=false;
    this.hasOptionalMinus=false;
    this.minIntegerDigit=0;
    this.maxIntegerDigit=0;
    this.minDecimalDigit=0;
    this.maxDecimalDigit=0;
}
// -----------------------------------------------------------------------------------------
//
//  Function Name : buildEditPattern()
//  Purpose     : build the internal edit pattern for the domain
// ------------------------------------------------------------------------
function buildEditPattern(domain) {
    var epclass;
    var editpat = '';
    var userEp=domain.epattern;
    //if no edit pattern, build a default one
    if((userEp==null)
    || (userEp.length==0)) {
        create_defepat(domain);
        domain.epattern = domain.def_userep;
        userEp=domain.epattern;
    }
    epclass=determine_epclass(domain);
    switch(epclass) {
    case EP_TEXT:
    case EP_DBCS:
    case EP_MIXED:
        if(map_datatype(domain.domain_type)== DM_TEXT
        || map_datatype(domain.domain_type)== DM_VARCHAR
        || map_datatype(domain.domain_type)== DM_DBCS
        || map_datatype(domain.domain_type)== DM_MIXED ) {
            editpat=new EDITPATTERN(epclass);
            derive_blankz(domain, editpat);
            encode_alpha_epat(domain, editpat);
        } else {
            editpat=new EDITPATTERN(epclass);
            derive_blankz(domain, editpat);
            encode_numtext_epat(domain, editpat);
        }
        break;
    case EP_NUMERIC:
        editpat=new EDITPATTERN(epclass);
        derive_blankz(domain, editpat);
        encode_numnum_epat(domain, editpat);
        break;
    case EP_DATE:
    case EP_TIME:
    case EP_TSTAMP:
        editpat= new EDITPATTERN(epclass);
        derive_blankz(domain, editpat);
        encode_datetime_epat(domain, editpat);
        break;
    }
    return editpat;
}
// ------------------------------------------------------------------------
//  Method Name : create_defepat
//  Purpose     : create a default if there is no edit pattern given
// ------------------------------------------------------------------------
function create_defepat(domain) {
    var buff= '' ;
    switch(map_datatype(domain.domain_type)) {
    case DM_TEXT:
    case DM_VARCHAR:
    case DM_DBCS:
    case DM_MIXED:
        break;
    case DM_REAL:
    case DM_INT:
    case DM_SHORT:
    case DM_NUMERIC:
    case DM_FIXED:
        var fldlen=parseInt(domain.fldlen);
        var data_deci=parseInt(domain.flddeci);
        if(data_deci>0) {
	    fldlen++;
        }
        var pattern = new Array(fldlen);
        for(var i=0;i<fldlen;i++) {
            if(i>=fldlen-data_deci) {
                pattern[i]='9';
            } else {
                pattern[i]='Z';
            }
        }
        if (data_deci>0 ) {
            // set the decimal point
            pattern[fldlen-data_deci-1] = DECIMAL.charAt(0);
            // if room, set the digit before the decimal point
            if (fldlen>data_deci+1) {
                pattern[fldlen-data_deci- 2] = '9';
            }
        } else {
            pattern[fldlen-1]='9';
        }
        var pt = '';
        for(var i=0;i<fldlen;i++) {
            pt = pt + pattern[i];
        }
        pt='-'+pt;
        domain.def_userep = pt;
        break;
    case DM_DATE:
        var date_order= DATEORDER.charAt(0);
        var date_sep  = DATESEPARATOR.charAt(0);
        if(date_order==DATEORDER_MDY) {
            buff = 'MM';
            buff = buff + date_sep;
            buff = buff + 'DD';
            buff = buff + date_sep;
            buff = buff + 'YYYY';
        } else if(date_order==DATEORDER_DMY) {
            buff= 'DD';
            buff = buff + date_sep;
            buff = buff + 'MM';
            buff = buff + date_sep;
            buff = buff + 'YYYY';
        } else if(date_order==DATEORDER_YMD) {
            buff= 'YYYY' ;
            buff = buff + date_sep;
            buff = buff + 'MM';
            buff = buff + date_sep;
            buff = buff + 'DD';
            buff.charAt(4) = date_sep;
            buff.charAt(7) = date_sep;
        }
        domain.def_userep = buff.toString();
        break;
    case DM_TIME:
        buff = 'HH';
        var time_sep = TIMESEPARATOR.charAt(0);
        buff = buff + time_sep;
        buff = buff + 'MI';
        buff = buff + time_sep;
        buff = buff + 'SS';
        domain.def_userep = buff.toString();
        break;
    case DM_TSTAMP:
        domain.def_userep = 'YYYYMMDDHHMISSNNNNNN';
        break;
    }
}
function isDigit(digit) {
    switch(parseInt(digit, 10)) {
    case 0:
    case 1:
    case 2:
    case 3:
    case 4:
    case 5:
    case 6:
    case 7:
    case 8:
    case 9:
        return true;
    }
    return false;
}
function encode_numnum_epat(domain, editpat) {
    var internalEp= new Array();
    var internalEpbuf = '';
    var userEpat= domain.epattern;
    var epClass = editpat.lClass;
    var ep_len = userEpat.length;
    var lit_pos=0;
    var isSignificance = false;
    var significance_found = false;
    var decimal_found = false;
    var IsGroupingUsed=false;
    var minIntegerDigit=0;
    var maxIntegerDigit=0;
    var minDecimalDigit=0;
    var maxDecimalDigit=0;
    //determine if we can find '9'
    if(userEpat.indexOf('9')!=-1) {
        significance_found = true;
    }
    // determine the floating charaters, fill character
    switch (userEpat.charAt(0)) {
    case '$':
        editpat.floating_ch = userEpat.charAt(0);
        if(userEpat.indexOf('*')==1) {
            editpat.fill = '*' ;
        }
        if(userEpat.indexOf('+')==1) {
            editpat.hasMandatoryPlus = true;
        }
        if(userEpat.indexOf('-')==1) {
            editpat.hasOptionalMinus = true;
        }
        editpat.IsCurrency = true;
        break;
    case '-':
        editpat.floating_ch = userEpat.charAt(0);
        editpat.hasOptionalMinus = true;
        if(userEpat.indexOf('*')==1) {
            editpat.fill = '*';
        }
        break;
    case '+':
        editpat.floating_ch = userEpat.charAt(0);
        editpat.hasMandatoryPlus = true;
        if(userEpat.indexOf('*')==1) {
            editpat.fill = '*';
        }
        break;
    case '*':
        editpat.fill = '*';
        break;
    default:
        break;
    }
    for (lit_pos = 0; lit_pos < ep_len; lit_pos++) {
        var ch=userEpat.charAt(lit_pos);
        var toAppend;
        // skip the leading '$' '+' '-'
        // they are not digits, only floating chars
        if(lit_pos==0) {
            if(ch=='$'||ch=='+'||ch=='-') {
                continue;
            }
        }
        // skip the leading '$+' '$-'
        if(lit_pos==1) {
            if(userEpat.indexOf('$+')==0
            || userEpat.indexOf('$-')==0) {
                continue;
            }
        }
        switch (ch) {
        case '9':
        case 'Z':
        case 'z':
        case '*':
        case '$':
        case '+':
        case '-':
            //if we get '9' then the significance is true from now on
            if(ch=='9') {
                isSignificance=true;
            }
            if (isSignificance) {
                toAppend='Y';
            } else {
                toAppend='X';
            }
            internalEpbuf = internalEpbuf + toAppend ;
            //if this is decimal digit
            if(decimal_found ) {
                maxDecimalDigit++;
                if(toAppend=='Y') {
                    minDecimalDigit++;
                }
            } else {
                maxIntegerDigit++;
                if(toAppend=='Y') {
                    minIntegerDigit++;
                }
            }
            break;
        case DECIMAL.charAt(0):
            decimal_found = true;
            internalEpbuf = internalEpbuf + DECIMAL.charAt(0);
            // every decimaal digit is significant
            // as long as we found a significance
            if(significance_found) {
                isSignificance=true;
            }
            break;
        case THOUSANDSEPARATOR.charAt(0):
            // thousand separator
            internalEpbuf = internalEpbuf + THOUSANDSEPARATOR.charAt(0);
            IsGroupingUsed=true;
            break;
        default:
            break;
        }
    }
    editpat.IsGroupingUsed = IsGroupingUsed ;
    editpat.minIntegerDigit = minIntegerDigit ;
    editpat.maxIntegerDigit = maxIntegerDigit ;
    editpat.minDecimalDigit = minDecimalDigit;
    editpat.maxDecimalDigit = maxDecimalDigit;
    editpat.Pattern = internalEpbuf.toString();
}
//---------------------------------------------------
// name:    trimChar
// purpose: trim the leading character ch
// return:  trimmed string
//---------------------------------------------------
function trimChar(str, ch) {
    var num_char=0;
    var i;
    if(str==null) {
        return null;
    }
    // get the number of the leading char to trim
    for(i=0;i<str.length&&str.charAt(i)==ch;i++ ) {
        num_char++;
    }
    return str.substring(num_char);
}
//---------------------------------------------------
// name:    countChar
// purpose: count the leading character ch
// return:  number ofleading ch
//---------------------------------------------------
function countChar(str, ch) {
    var num_char=0;
    var i;
    if(str==null) {
        return 0;
    }
    // get the number of the leading char
    for(i=0;i<str.length&&str.charAt(i)==ch;i++ ) {
        num_char++;
    }
    return num_char;
}
// -------------------------------------------------------
// it can contain only digit, separator, decimal point,
// leading +/-
// -------------------------------------------------------
function CheckValidDigit(str, sep, dec_pt) {
    if(str==null) {
        return true;
    }
    var c, indx;
    for(indx=0;indx<str.length;indx++) {
        c= str.charAt(indx);
        if(c==sep ||c==dec_pt ||(c<='9'&& c>='0')) {
        } else if(c=='+' || c=='-') {
            if(indx!=0) {
                return false;
            }
        } else {
            return false;
        }
    }
    return true;
}
//-------------------------------------------------------------------------
function CheckSeparator(str, sep, dec_pt, groupingSize) {
    var indx,fromIndx=0;
    var indx_ofDecimalPoint=-1;
    if(str==null) {
        return true;
    }
    indx_ofDecimalPoint=str.indexOf(dec_pt);
    // start checking
    // thousand separator can not be after decimnal point
    if(indx_ofDecimalPoint!=-1) {
        if(str.lastIndexOf(dec_pt)<str.lastIndexOf(sep)) {
            return false;
        }
    }
    // can not start with thousand separator
    if(str.indexOf(sep)==0) {
        return false;
    }
    // can not have more than one decimal point
    if(indx_ofDecimalPoint!=-1) {
        if(indx_ofDecimalPoint!=str.lastIndexOf(dec_pt)) {
            return false;
        }
    }
    // check grouping size
    var thousands=0;
    var thousands_flag=0;
    for(indx=0;indx<str.length;indx++) {
        if(str.charAt(indx)==sep) {
            if(thousands!=groupingSize && thousands_flag==1) {
                return false;
            }
            thousands=0;
            thousands_flag=1;
        } else if(str.charAt(indx)==dec_pt) {
            if(thousands!=groupingSize && thousands_flag==1) {
                return false;
            }
            thousands=0;
            thousands_flag=0;
        } else {
            if(thousands_flag==1) {
                thousands++;
            }
        }
    }
    // the last group is not checked in the loop, check it here
    if(thousands!=groupingSize && thousands_flag==1) {
        return false;
    }
    return true;
}
//---------------------------------------------------
// name:    countDigits
// purpose: count the digits in string
// return:  len[0]---- integer digit
//          len[1]---- decimal digit
//---------------------------------------------------
function countDigits(str, dec_pt, len) {
    len[0]=len[1]=0;
    var decimal_Pt_found=false;
    var c;
    if(str==null) {
        return;
    }
    var i;
    // get the number of digits
    for(i=0;i<str.length;i++ ) {
        c=str.charAt(i);
        if(c== dec_pt) {
            decimal_Pt_found=true;
        } else if(c<='9' && c>='0') {
            if(decimal_Pt_found) {
                len[1]++;
            }
            else {
                len[0]++;
            }
        }
    }
}
function derive_blankz(domain, editpat) {
    var userEpat=domain.epattern;
    switch (determine_epclass(domain)) {
    case EP_DATE:
    case EP_TIME:
    case EP_TSTAMP:
        editpat.blank_if_zero = 'Y';
        break;
    case EP_NUMERIC:
        if (userEpat.indexOf('9')!=-1) {
            editpat.blank_if_zero = 'N';
        } else {
            editpat.blank_if_zero = 'Y';
        }
        break;
    default:
        editpat.blank_if_zero = 'N';
        break;
    }
}
//------------------------------------------------------------------------
// Function Name: isNum
// Purpose      : Check whether a string contains only digits
// Note         : This function is used in editToDate, editToTime and editToTimestamp
// -----------------------------------------------------------------------
function isNum(strValue, len) {
    var c;
    for(var i= 0; i < len; i++) {
    	c = strValue.charAt(i);
    	if(isNaN(parseInt(c)))
    	{
    	  return false;
    	}
    }

    return true;
}
// ------------------------------------------------------------------------
//  Function Name : editToDate
//  Purpose     : edit user input of the date field
//  Note        :
// ------------------------------------------------------------------------
function editToDate(domain, strData) {
    var ret=true;
    // get current date
    var curDate = new Date();
    var CalendarDate = new Date(curDate);
    var edit_pattern = domain.epat.Pattern;
    // if no edit pattern
    if(edit_pattern==null || edit_pattern.length==0) {
        return false;
    }
    var pat_len=edit_pattern.length ;
    var indata = strData[0];
    var temp=0;
    var d_yyyy=0, d_yy=0, d_y=0;
    var epchar;
    var year=0;
    var month=-1;
    var day=-1;
    var jday=0;
    for (var i = 0; i < pat_len; i++ ) {
        // if data exhausted
        if(indata==null || indata.length==0) {
            return false;
        }
        epchar =edit_pattern.charAt(i);
        switch (epchar) {
        case YEAR_YYYY:
            if(indata.length<4) {
                return false;
            } else {
                if(!isNum(indata.substring(0,4), 4)) {
                   return false;
                }
                year=parseInt(indata.substring(0,4),10);
                CalendarDate.setYear(year);
            }
            indata=indata.substring(4);
            break;
        case YEAR_YY:
            // get original year
            d_yyyy=CalendarDate.getFullYear();
            if(indata.length<2) {
                return false;
            } else {                
                if(!isNum(indata.substring(0,2), 2)) {
                   return false;
                }
                year=parseInt(indata.substring(0,2),10);
                // get the first two digit of the year
                d_yy=Math.floor(d_yyyy/100);
                year=d_yy*100+year;
                CalendarDate.setYear(year);
            }
            indata=indata.substring(2);
            break;
        case YEAR_Y:
            // get original year
            d_yyyy=CalendarDate.getFullYear();
            if(indata.length<1) {
                return false;
            } else {
                year=parseInt(indata.substring(0,1),10);
                if(isNaN(year)) return false;
                // get the first three digit of the year
                d_yy=Math.floor(d_yyyy/10);
                year=d_yy*10+year;
                CalendarDate.setYear(year);
            }
            indata=indata.substring(1);
            break;
        case MONTHS:
            if(indata.length<2) {
                return false;
            } else {
                if(!isNum(indata.substring(0,2), 2)) {
                  return false;
                } 
                month=parseInt(indata.substring(0,2),10);
                if(month <= 0 || month > 12) {
	            return false;
                }
                month=month-1;
                // JavaScript implements MONTH fields with 0-indexed
                // Jan=0, ....Dec=11
	        CalendarDate.setMonth(month);
            }
            indata=indata.substring(2);
            break;
        case DAYS:
            if(indata.length<2) {
                return false;
            } else {
                if(!isNum(indata.substring(0,2), 2)) {
            	   return false;
            	 }
                day=parseInt(indata.substring(0,2),10);
            }
            if(day < 1 || day > 31) {
                return false;
            }
            indata=indata.substring(2);
            break;
        case JULIAN_DAYS:
            if(indata.length<3) {
                return false;
            } else {
                if(!isNum(indata.substring(0,3), 3)) {
                  return false;
                }
                jday=parseInt(indata.substring(0,3),10);
                CalendarDate.DAY_OF_YEAR = jday;
            }
            if (jday < 1)  {
                return false;
            }  
            indata=indata.substring(3);
            break;
        case CENTURY:
            // this should decide left most two digits of the year (19 for 1999)
            // 0=1900 1=2000 2=2100 3=2200
            // 4=2300 5=2400 6=2500
            // 7=1600 8= 1700 9=1800
            var c=0;
            // get the original year
            if(indata.length<1) {
                return false;
            } else {
                c=parseInt(indata.substring(0,1),10);
                if(isNaN(c)) return false;
                if(c<=6 && c>=0) {
                    year= c+19;
                } else if (c>6 && c<10) {
                    year= c+9;
                }
                // put the century and origianl YY
                year= year*100;
                CalendarDate.setYear(year);
            }
            indata=indata.substring(1);
            break;
        default:
            if (indata.charAt(0)!= epchar ) {
                return false;
            }
            indata=indata.substring(1);
            break;
        }
    }
    // if year was not ever set, use current year
    if (year == 0)
        year=CalendarDate.getFullYear();
    // if month was not ever set, use current month
    if (month == -1)
        month = CalendarDate.getMonth();
    // if day was not ever set, use the first day of the month
    if (day == -1)
        day = 1;

    if (!passedDayTest(month, day))
        return false;
    else
        CalendarDate.setDate(day);
    if (!passedLeapYearTest(year, month, day, jday))
      return false;
    // if we still have data now
    if(indata !=null && indata.length>0) {
        return false;
    }
    // at this point, everything should be OK
    curDate =  CalendarDate;
    strData[1]=get_YYYYMMDD(CalendarDate);
    return ret;
}
function passedDayTest(month, day)  {
  var ret = true;
  // JavaScript implements MONTH fields with 0-indexed
  // Jan=0, ....Dec=11
  if((month==0) || (month==2)
  || (month==4) || (month==6)
  || (month==7) || (month==9)
  || (month == 11)) {
      if(day > 31) {
          return false;
      }
  } else {
      if(day > 30) {
          return false;
      }
  }
  return (ret);
}
function passedLeapYearTest(year, month, day, jday)  {
  var ret = true;
  var febdays = 0;
   if (year % 4 != 0)
      febdays = 28;
   else if (year % 400 == 0)
      febdays = 29;
   else if (year % 100 == 0)
      febdays = 28;
   else
      febdays = 29;
    if(febdays == 29) { // leap year
        if ((month == 1 && day > 29) || (jday > 366)) {
            ret = false;
        }
    } else  {
        if ((month == 1 && day > 28) || (jday > 365)) {
            ret = false;
        }
    }
  return (ret);
}
function format_in_value(domain, strData) {
    var Max_Int_allow_EP= domain.epat.maxIntegerDigit;
    var Max_Dec_allow_EP= domain.epat.maxDecimalDigit;
    var Min_Int_digits  = domain.epat.minIntegerDigit;
    var Min_Dec_digits  = domain.epat.minDecimalDigit;
    var Grouping    = domain.epat.IsGroupingUsed;
    var isCurrency  = domain.epat.IsCurrency;
    var hasPlus     = domain.epat.hasMandatoryPlus; 
    var sep, dec_pt,fill,cur_sign;
    sep   = THOUSANDSEPARATOR.charAt(0);
    dec_pt= DECIMAL.charAt(0);
    cur_sign= CURRENCY.charAt(0);
    fill  = domain.epat.fill;
    var editPattern_len= domain.epattern.length;
    var out_value='';
    var decimal_found= false;
    var decimal_present = false;   
    var in_value = strData[1];
    var in_value_integer = '';
    var in_value_decimal = '';
    var in_value_integerdigits = 0;
    var in_value_decimaldigits = 0;
    var j ;
    var blank_if_zero = domain.epat.blank_if_zero;
    for(j=0;j<in_value.length;j++) {
        if(in_value.charAt(j) == dec_pt) {
            decimal_found = true;
        }      
        if(decimal_found == false) { 
            in_value_integer = in_value_integer + in_value.charAt(j);
            in_value_integerdigits++;
        } else {
	       if(in_value.charAt(j) != dec_pt) { 
                in_value_decimal = in_value_decimal + in_value.charAt(j);
                in_value_decimaldigits++;          
            } else {
	        in_value_decimal = in_value_decimal + in_value.charAt(j);
            }
        }
    }
    var fillinteger = '0';
    if(Min_Int_digits > 0) {
       if(in_value_integer.charAt(0)!='-') {
            if(in_value_integerdigits < Min_Int_digits ) {
                for(;in_value_integerdigits<Min_Int_digits;in_value_integerdigits++) {
                    in_value_integer = fillinteger.charAt(0) + in_value_integer ;
                }
            }
        } else { 
            in_value_integer=in_value_integer.substring(1);
            in_value_integerdigits--;
            if(in_value_integerdigits < Min_Int_digits ) {
                for(;in_value_integerdigits<Min_Int_digits;in_value_integerdigits++) {
                    in_value_integer = fillinteger.charAt(0) + in_value_integer ;
                }
            }
            in_value_integer='-'+in_value_integer;
            in_value_integerdigits++;
        }
        if(in_value_integerdigits > Max_Int_allow_EP ) {
            if(in_value_integer.charAt(0)=='-') {
                in_value_integer = in_value_integer.substring(0,Max_Int_allow_EP+1);
            } else {
                in_value_integer = in_value_integer.substring(0,Max_Int_allow_EP);
            }
        }
    }
    var filldecimal = '0';
    if(Min_Dec_digits > 0) {
        for(;in_value_decimaldigits<Min_Dec_digits;in_value_decimaldigits++) {
            in_value_decimal=in_value_decimal + filldecimal.charAt(0);
        }
    }
    // fill in all positions right of the decimal on output
    if (Max_Dec_allow_EP > 0) {
        for (;in_value_decimaldigits<Max_Dec_allow_EP;in_value_decimaldigits++) {
            in_value_decimal=in_value_decimal + filldecimal.charAt(0);
        }
    }
    if(in_value_decimaldigits > Max_Dec_allow_EP ) {
        in_value_decimal = in_value_decimal.substring(0,Max_Dec_allow_EP);
    }
    var i = 0;
    if(Grouping) {
        for(j=in_value_integerdigits-1;j>=0;j--) {
            out_value = in_value_integer.charAt(j) + out_value;
            i++;
            if((i==3) && (in_value_integer.charAt(j-1))) {
                if(j!=1) {
                    out_value = sep + out_value;
                } else { 
                    if(in_value_integer.charAt(0)!='-')
                        out_value = sep + out_value;
                }
                i = 0;
            }
        }
    } else {
        for(j=in_value_integerdigits-1;j>=0;j--) {
            out_value = in_value_integer.charAt(j) + out_value;
        }
    }
    if(in_value_decimal != '') {
        if(in_value_decimal.indexOf(dec_pt)!= -1) {
            out_value = out_value + in_value_decimal;
        } else {
	    out_value = out_value + dec_pt + in_value_decimal;
        }
    }
    // blank the display if all zeroes
    if(out_value != '') {
        var all_zeroes_found = true;
        for(j=0;j<out_value.length;j++) {
            if(isDigit(parseInt(out_value.charAt(j)))) {
                if(out_value.charAt(j) != '0') {
                    all_zeroes_found = false;
                    break;
                }
            }
        }
        if(all_zeroes_found) {
            if(out_value.charAt(0) == '-') { // remove the '-' sign if all zeroes
                out_value = out_value.substr(1);
            }
            if(blank_if_zero == 'Y') {
                out_value = '';
            } else
            {
              var user_ep = domain.epattern;
              var epZP = 'Z' + dec_pt;  
              var valueZP = '0' + dec_pt; 
              if(out_value.indexOf(valueZP) != -1 && user_ep.indexOf(epZP) != -1)
                 out_value = out_value.substr(1); //suppress the 0 before decimal point
            }
        }
    }
    strData[2]=out_value;
}
function encode_datetime_epat(domain, editpat) {
    var   code = new Array(1);
    var  length = new Array(1);
    var  internalEp = '';
    var  userEpat= domain.epattern;
    var epclass= editpat.lClass;
    for(;userEpat!=null && userEpat.length!=0;) {
        evaluate_datetime(userEpat, epclass, code, length);
        internalEp=internalEp + code[0] ;
        if (code[0] == '3') {
            /* nanoseconds code consists of '3n' where n = 1 to 6 bytes */
            internalEp=internalEp + length[0];
        }
        userEpat=userEpat.substring(length[0]);
    }
    editpat.Pattern = internalEp;
}
function evaluate_datetime(s, epclass, code, length)  {
    if (s.indexOf('HH')==0) {
        code[0] = '0';  /* hours */
    } else if (s.indexOf('hh')==0) {
        code[0] = '0';  /* hours */
    } else if (s.indexOf('MI')==0) {
        code[0] = '1';  /* minutes */
    } else if (s.indexOf('mi')==0) {
        code[0] = '1';  /* minutes */
    } else if (s.indexOf('MM')==0) {
        if (epclass == EP_TIME) {
            code[0] = '1';  /* minutes */
        } else {
            code[0] = '9';  /* months */
        }
    } else if (s.indexOf('mm')==0) {
        if (epclass == EP_TIME) {
            code[0] = '1';  /* minutes */
        } else {
            code[0] = '9';  /* months */
        }
    } else if (s.indexOf('SS')==0) {
        code[0] = '2';  /* seconds */
    } else if (s.indexOf('ss')==0) {
        code[0] = '2';  /* seconds */
    } else if (s.indexOf('N')==0) {
        code[0] = '3';  /* nanosecs */
    } else if (s.indexOf('n')==0) {
        code[0] = '3';  /* nanosecs */
    } else if (s.indexOf('YYYY')==0) {
        code[0] = '6';  /* YYYY */
    } else if (s.indexOf('yyyy')==0) {
        code[0] = '6';  /* YYYY */
    } else if (s.indexOf('YY')==0) {
        code[0] = '7';  /*   YY */
    } else if (s.indexOf('yy')==0) {
        code[0] = '7';  /*   YY */
    } else if (s.indexOf('Y')==0) {
        code[0] = '8';  /*    Y */
    } else if (s.indexOf('y')==0) {
        code[0] = '8';  /*    Y */
    } else if (s.indexOf('DD')==0) {
        code[0] = 'A';  /* DD   */
    } else if (s.indexOf('dd')==0) {
        code[0] = 'A';  /* DD   */
    } else if (s.indexOf('JJJ')==0) {
        code[0] = 'B';  /* JJJ  */
    } else if (s.indexOf('jjj')==0) {
        code[0] = 'B';  /* JJJ  */
    } else switch(s.charAt(0)) {
        case 'C':                                 /* Century */
        case 'c':                                 /* Century */
        case ' ':                                 /* blank   */
        case '/':                                 /* separators */
        case '-':
        case ':':
        case ',':
        case '.':
            code[0] = s.charAt(0);
            break;
        default:
            code[0] = 0;                     /* unknown character */
    }

    switch(code[0]) {
    case '0':
    case '1':
    case '2':
    case '7':
    case '9':
    case 'A':
        length[0] = 2;
        break;
    case 'B':
        length[0] = 3;
        break;
    case '6':
        length[0] = 4;
        break;
    case '3':
        if (s.indexOf('NNNNNN')==0) {
            length[0] = 6;
        } else if (s.indexOf('nnnnnn')==0) {
            length[0] = 6;
        } else if (s.indexOf('NNNNN')==0) {
            length[0] = 5;
        } else if (s.indexOf('nnnnn')==0) {
            length[0] = 5;
        } else if (s.indexOf('NNNN')==0) {
            length[0] = 4;
        } else if (s.indexOf('nnnn')==0) {
            length[0] = 4;
        } else if (s.indexOf('NNN')==0) {
            length[0] = 3;
        } else if (s.indexOf('nnn')==0) {
            length[0] = 3;
        } else if (s.indexOf('NN')==0) {
            length[0] = 2;
        } else if (s.indexOf('nn')==0) {
            length[0] = 2;
        } else {
            length[0] = 1;
        }
        break;
    default:
        length[0] = 1;
    }
}
function get_YYYYMMDD(cldr) {
    var temp;
    var month = cldr.getMonth() ;
    month = month + 1;
    var ret='';
    var buf = '';
    buf = buf + cldr.getFullYear() ;
    buf = buf + month;
    buf = buf + cldr.getDate();
    ret= buf.toString();
    return ret;
}
function encode_alpha_epat(domain, editpat) {
    var pat=getUserEPattern(domain);
    if(pat!=null) {
        editpat.Pattern = pat ;
    }
}
function encode_numtext_epat(domain, editpat) {
    var pat=getUserEPattern(domain);
    if(pat!=null) {
        editpat.Pattern = pat ;
    }
}
function getUserEPattern(domain) {
    if(domain.epattern!=null && domain.epattern.length!=0) {
        return  domain.epattern;
    } else {
	return  domain.def_userep;
    }
}
// ------------------------------------------------------------------------
//
//  Function Name : editToTime
//  Purpose     : edit user input of the Time field
// ------------------------------------------------------------------------
function editToTime(domain, strData) {
    var ret=true;
    // get current date
    var curDate = new Date();
    var CalendarDate = new Date(curDate);
    var edit_pattern = domain.epat.Pattern;
    // if no edit pattern
    if(edit_pattern==null || edit_pattern.length ==0) {
        return false;
    }
    var pat_len=edit_pattern.length;
    var indata= strData[0];
    var temp=0;
    var epchar;
    var i;
    for (i = 0; i < pat_len; i++ ) {
        // if data exhausted
        if(indata==null || indata.length==0) {
            return false;
        }
        epchar =edit_pattern.charAt(i);
        temp=-1;
        switch (epchar) {
        case HOURS:
            if(indata.length<2) {
                return false;
            } else {
                if(!isNum(indata.substring(0,2), 2)) {
                  return false;
                }
                temp=parseInt(indata.substring(0,2),10);
                if(temp < 0 ||temp >= 24) {
                    return false;
                }
                CalendarDate.setHours(temp);
            }
            indata=indata.substring(2);
            break;
        case MINUTES:
            if(indata.length<2) {
                return false;
            } else {
                if(!isNum(indata.substring(0,2), 2)) {
                  return false;
                }
                temp=parseInt(indata.substring(0,2),10);
                var hours = CalendarDate.getHours();
                if(temp < 0 || temp >= 60) {
                    return false;
                }
                CalendarDate.setMinutes(temp);
            }
            indata=indata.substring(2);
            break;
        case SECONDS:
            if(indata.length<2) {
                return false;
            } else {
                if(!isNum(indata.substring(0,2), 2)) {
                  return false;
                }
                temp=parseInt(indata.substring(0,2),10);
                var minutes = CalendarDate.getMinutes();
                if(temp < 0 || temp >= 60) {
		              return false;
                }
                CalendarDate.setSeconds(temp);
            }
            indata=indata.substring(2);
            break;
        default:
            if (indata.charAt(0)!= epchar ) {
                return false;
            }
            indata=indata.substring(1);
            break;
        }//switch
    }//for loop
    // if we still have data now
    if(indata !=null && indata.length>0) {
       return false;
    }
    // at this point, everything should be OK
    curDate =  CalendarDate;
    strData[1] = get_HHMISS(CalendarDate);
    return ret;
}
function get_HHMISS(CalendarDate) {
    var ret='';
    var buf= '';
    // set HH
    buf = buf + CalendarDate.getHours();
    // set MI
    buf = buf + CalendarDate.getMinutes();
    // set SS
    buf = buf + CalendarDate.getSeconds();
    ret= buf.toString();
    return ret;
}
// ------------------------------------------------------------------------
//
//  Function Name : editToTimestamp
//  Purpose     : edit user input of the timestamp field
// ------------------------------------------------------------------------
function editToTimestamp(domain, strData) {
    var ret=true;
    // get current date
    var curDate = new Date();
    var CalendarDate = new Date(curDate);
    var edit_pattern = domain.epat.Pattern;
    // if no edit pattern
    if(edit_pattern==null || edit_pattern.length==0) {
        return false;
    }
    var pat_len=edit_pattern.length;
    var indata= strData[0];
    var temp=0;
    var d_yyyy=0,d_yy=0,d_y=0;
    var year=0;
    var month=-1;
    var day=-1;
    var jday=0;
    var microseconds=0;
    var microseconds_len=-1;
    var epchar;
    var i;
    for (i = 0; i < pat_len; i++ ) {
        // if data exhausted
        if(indata==null || indata.length==0) {
            return false;
        }
        temp=-1;
        epchar =edit_pattern.charAt(i);
        switch (epchar) {
        case YEAR_YYYY:
            if(indata.length<4) {
                return false;
            } else {
                if(!isNum(indata.substring(0,4), 4)) {
                  return false;
                }
                year=parseInt(indata.substring(0,4),10);
                CalendarDate.setYear(year);
            }
            indata=indata.substring(4);
            break;
        case YEAR_YY:
            // get original year
            d_yyyy=CalendarDate.getFullYear();
            if(indata.length<2) {
                return false;
            } else {
                if(!isNum(indata.substring(0,2), 2)) {
                  return false;
                } 
                year=parseInt(indata.substring(0,2),10);
                // get the first two digit of the year
                d_yy=Math.floor(d_yyyy/100);
                year=d_yy*100+year;
                CalendarDate.setYear(year);
            }
            indata=indata.substring(2);
            break;
        case YEAR_Y:
            // get original year
            d_yyyy=CalendarDate.getFullYear();
            if(indata.length<1) {
                return false;
            } else {
                year=parseInt(indata.substring(0,1),10);
                if(isNaN(year)) return false;
                // get the first three digit of the year
                d_yy=Math.floor(d_yyyy/10);
                year=d_yy*10+year;
                CalendarDate.setYear(year);
            }
            indata=indata.substring(1);
            break;
        case MONTHS:
            if(indata.length<2) {
                return false;
            } else {
                if(!isNum(indata.substring(0,2), 2)) {
                  return false;
                } 
                month=parseInt(indata.substring(0,2),10);
                if(month <= 0 || month > 12) {
	                 return false;
                }
                month=month-1;
                // JavaScript implements MONTH fields with 0-indexed
                // Jan=0, ....Dec=11
                CalendarDate.setMonth(month);
            }
            indata=indata.substring(2);
            break;
        case DAYS:
            if(indata.length<2) {
                return false;
            }
            if(!isNum(indata.substring(0,2), 2)) {
                return false;
            }
            day=parseInt(indata.substring(0,2),10);
            if(day < 1 || day > 31) {
                return false;
            }    
            indata=indata.substring(2);
            break;
        case JULIAN_DAYS:
            if(indata.length<3) {
                return false;
            } else {
                if(!isNum(indata.substring(0,3), 3)) {
                  return false;
                }
                jday=parseInt(indata.substring(0,3),10);
                CalendarDate.DAY_OF_YEAR = jday;
            }
            if (jday < 1)  {
                return false;
            }   
            indata=indata.substring(3);
            break;
        case CENTURY:
            // this should decide left most two digits of the year (19 for 1999)
            // 0=1900 1=2000 2=2100 3=2200
            // 4=2300 5=2400 6=2500
            // 7=1600 8= 1700 9=1800
            var c=0; 
            if(indata.length<1) {
                return false;
            } else {
                c=parseInt(indata.substring(0,1),10);
                if(isNaN(c)) return false;
                if(c<=6 && c>=0) {
                    year= c+19;
                } else if (c>6 && c<10) {
                    year= c+9;
                }
                // put the century and original YY
                year= year*100;
                CalendarDate.setYear(year);
            }
            indata=indata.substring(1);
            break;

        case HOURS:
	    if(indata.length<2) {
                return false;
            } else {
                if(!isNum(indata.substring(0,2), 2)) {
                  return false;
                }
                temp=parseInt(indata.substring(0,2),10);
                if(temp < 0 ||temp >= 24) {
                    return false;
                }
                CalendarDate.setHours(temp);
            }
            indata=indata.substring(2);
            break;
        case MINUTES:
            if(indata.length<2) {
                return false;
            } else {
                if(!isNum(indata.substring(0,2), 2)) {
                  return false;
                }
                temp=parseInt(indata.substring(0,2),10);
                if(temp < 0 || temp >= 60) {
                    return false;
                }
                CalendarDate.setMinutes(temp);
            }
            indata=indata.substring(2);
            break;
        case SECONDS:
            if(indata.length<2) {
                return false;
            } else {
                if(!isNum(indata.substring(0,2), 2)) {
                  return false;
                }
                temp=parseInt(indata.substring(0,2),10);
                if(temp < 0 || temp >= 60) {
		              return false;
                }
                CalendarDate.setSeconds(temp);
            }
            indata=indata.substring(2);
            break;
        case MICROSECONDS:
            var microseconds;
            i++;
            microseconds_len=edit_pattern.charAt(i);
            if(microseconds_len<0||microseconds_len>6) {
                return false;
            }
            if(indata.length<microseconds_len) {
                return false;
            } else {
                if(!isNum(indata.substring(0,microseconds_len), microseconds_len)) {
                  return false;
                }
                microseconds = parseInt(indata.substring(0,microseconds_len),10);
                CalendarDate.micros = microseconds;
	         }
            indata=indata.substring(microseconds_len);
            break;
        default:
            if (indata.charAt(0)!= epchar ) {
                return false;
            }
            indata=indata.substring(1);
            break;

        }//switch

    }//for loop
    // if year was not ever set, use current year
    if (year == 0)
        year=CalendarDate.getFullYear();
    // if month was not ever set, use current month
    if (month == -1)
        month = CalendarDate.getMonth();
    // if day was not ever set, use the first day of the month
    if (day == -1)
        day = 1;

    if (!passedDayTest(month, day))
        return false;
    else
        CalendarDate.setDate(day);

    if (!passedLeapYearTest(year, month, day, jday))
      return false;
    // if we still have data now
    if(indata !=null && indata.length>0) {
        return false;
    }
    // at this point, everything should be OK
    curDate = CalendarDate;
    CalendarDate.Nanos = microseconds*1000;
    strData[1]=get_TimestampString(CalendarDate);
    return ret;
}
function get_TimestampString(CalendarDate) {
    var temp;
    var ret='';
    var buf= '';
    buf = buf + get_YYYYMMDD(CalendarDate)
    buf = buf + get_HHMISS(CalendarDate);
    //set microseconds
    buf = buf + CalendarDate.micros;
    ret= buf.toString();
    return ret;
}
function PV_data() {
    var type = 0;
    var nValue = '';
    var strValue = '';
}
function getinternalValue_4PV(domain, iValue) {
    var type = 0;
    var nValue = '';
    var strValue = '';
    var pvData=new PV_data();
    var epclass= domain.epat.lClass ;
    switch(map_datatype(domain.domain_type)) {
    case DM_TEXT:
    case DM_VARCHAR:
    case DM_DBCS:
        pvData.type = PV_STRING;
        if(iValue) {
            pvData.strValue = iValue;
        } else {
            pvData.strValue = '';
        }
        break;
    case DM_REAL:
    case DM_INT:
    case DM_SHORT:
    case DM_NUMERIC:
        if(epclass==EP_DATE) {
            pvData.type = PV_DATE;
            if(iValue) {
	        pvData.nValue = iValue ;
            }
        } else if(epclass==EP_TIME) {
            pvData.type = PV_TIME;
                if(iValue) {
                    pvData.nValue = iValue;
                }
        } else {
            pvData.type = PV_NUMERIC;
            if(iValue) {
                pvData.nValue = coercePattern1(iValue);
            } else {
                pvData.nValue = '';
            }
        }
        break;
    case DM_DATE:
        pvData.type = PV_DATE;
	    if(iValue) {
                pvData.nvalue = iValue;
            }
            break;
    case DM_TIME:
        pvData.type = PV_TIME;
	if(iValue) {
            pvData.nValue = iValue;
        }
        break;
    case DM_TSTAMP:
        pvData.type = PV_TIMESTAMP;
        if(iValue) {
	    pvData.nValue = iValue;
        }
        break;
    case DM_MIXED:
        pvData.type = PV_STRING;
        if(iValue) {
            pvData.strValue = iValue;
        }
        break;
    case DM_FIXED:
        if(epclass==EP_DATE)  {
            pvData.type = PV_DATE;
	    if(iValue) {
                pvData.nValue = iValue;
            }
        } else if(epclass==EP_TIME) {
            pvData.type = PV_TIME;
            if(iValue) {
	        pvData.nValue = iValue;
            }
        } else {
            pvData.type = PV_FIXEDNUMERIC;
            if(iValue) {
	        pvData.nValue = iValue;
            }
        }
        break;
    }
    return pvData;
}
function trim(str) {
    var i;
    for(i=0; i<str.length; i++) {
        j = 0;
        if(str.charAt(i)!=' ') {
            break;
        } else {
            str = str.substring(1);
        }
    }
    for(i=str.length;;i--) {
        if(str.charAt(i)!=' ') {
            break;
        } else {
            str=str.substring(0,str.length-1);
        }
    }
    return str;
}
function coercePattern(ep1) {
    var ep = ep1;
    var thousandsCharacter = THOUSANDSEPARATOR.charAt(0);
    var decimalCharacter =   DECIMAL.charAt(0);
    for (var i=0; i < ep.length; i++) {
        switch(ep.charAt(i)) {
        case ',':
            ep.charAt[i] = thousandsCharacter;
            break;
        case '.':
	    ep.charAt[i] = decimalCharacter;
            break;
        default:
            break;
        }
    }
    return ep.toString();
}
function coercePattern1(ep1) {
    var ep = '';
    var thousandsCharacter = THOUSANDSEPARATOR.charAt(0);
    var decimalCharacter =   DECIMAL.charAt(0);
    for (var i=0; i < ep1.length; i++) {
        switch(ep1.charAt(i)) {
        case decimalCharacter:
            ep = ep + '.';
            break;
        case thousandsCharacter:
            ep = ep + ',';
            break;
        default:
            ep = ep + ep1.charAt(i);
            break;
        }
    }
    return ep.toString();
}
function formatMsg(pat, arg) {
    if(pat==null || pat.length==0) {
        return null;
    }
    var num=null;
    var ob_index=-1;
    var out= '';
    var startIndx =pat.indexOf('{');  //index of '{'
    var endIndx   =pat.indexOf('}');  //index of '}'
    for(;startIndx!=-1 && endIndx!=-1 && startIndx<endIndx;) {
        num=pat.substring(startIndx+1,endIndx);
        if(num==null) {
            num='';
        }
	try {
            ob_index=parseInt(num, 10);
        } catch (e) {
	    ob_index=-1;
        }
        // append the substring of pat(from begin to the place holder{})
	if(startIndx>0) {
	    out = out + pat.substring(0,startIndx);
        }
        // replace it with Object[ob_index]
        if(ob_index !=-1) {
            out = out + arg[ob_index].toString() ;
	} else {
            out = out + pat.substring(startIndx,endIndx+1);
	}
	//update pat
	if(endIndx<pat.length - 1) {
            pat=pat.substring(endIndx+1);
            startIndx =pat.indexOf('{');
	    endIndx   =pat.indexOf('}');
	} else {
	    pat=null;
            startIndx = -1;
	    endIndx= -1;
	}
    }
    if(pat!=null && pat.length >0) {
        out = out + pat;
    }
    return out.toString();
}
" + messages + @"
</script>";
		    // Only one copy of the library and messages is written per page type. The first
		    // window's dialect and separators win.
		    if (!Page.ClientScript.IsStartupScriptRegistered(Page.GetType(), "iefValidation"))
		    {
			    // With '.' as DECIMAL, a domain of type 'N' with fldlen 5, flddeci 2 and no
			    // pattern gets '-ZZ9.99' from create_defepat, which is stored back into
			    // domain.epattern. encode_numnum_epat turns it into 'XXY.YY': at most 3 integer
			    // digits with at least 1 shown, exactly 2 decimals shown, and a leading minus
			    // allowed. Input '12.5' passes editToNumeric as internal '12.5', and
			    // format_in_value pads it to '12.50' for the screen. '1234' fails with 4 integer
			    // digits and raises the pattern message.
			    Page.ClientScript.RegisterStartupScript(Page.GetType(), "iefValidation", BRsdk_lib_script);
		    }
		}

		/// <summary>
		/// Builds the focus-restore block from two one-shot window values and registers it at most
		/// once per page type.
		/// </summary>
		private void UpdateFocusScript()
		{
			// Stays empty when there is no cursor id, so the block then opens straight into the
			// function definition.
			string jsStatement = "";
			// The cursor id is written once and then cleared, so it applies only to the next
			// render.
			if ((ThisWindow.CursorUniqueId != null) && (ThisWindow.CursorUniqueId.Length > 0))	
			{
				// This statement sits at the top level of the block, outside updateFocus, so it
				// overwrites the recorded id in the parent frame as soon as the browser runs the
				// block.
				jsStatement = "parent.lastFocus='" + ThisWindow.CursorUniqueId + "';";
				// Cleared even when the registration below is skipped because the key already
				// exists, so a second DocStyle's cursor id is dropped rather than carried to a
				// later render.
				ThisWindow.CursorUniqueId = null;
			}
			// Holds a var statement that goes inside updateFocus, so initialFocus is local to that
			// function and fixed at render time.
			string initialFocusStatement = "";
			// Cleared after use for the same reason. When it is absent, the script gets
			// initialFocus=null, so no initial focus is applied.
			if ((ThisWindow.InitialFocusName != null) && (ThisWindow.InitialFocusName.Length > 0))	
			{
				// For a name N, this emits var initialFocus='N'; inside the function body.
				initialFocusStatement = " var initialFocus='" + ThisWindow.InitialFocusName + "';";
				// Cleared at once, like the cursor id, and likewise even when a block for this
				// page type is already registered.
				ThisWindow.InitialFocusName = null;
			}
			else
				initialFocusStatement = " var initialFocus=null;";
			// parent.lastFocus lives in the parent frame, so the focus target survives reloads of
			// this document. The initial focus is used only when no earlier focus is recorded.
			// Hidden or disabled targets are skipped.
			string SetFocus_script = @"
<script language='javascript'>" + jsStatement + @"
function updateFocus()
{  
   " + initialFocusStatement + @"  
   if (((typeof parent.lastFocus == 'undefined') || (parent.lastFocus == null)) && (initialFocus != null)) {
      parent.lastFocus = initialFocus; 
   }";
			// In dialog mode, a recorded focus that differs from the initial focus sets
			// parent.ignoreFocus as well.
			if (Browser.IsDialogMode() && ThisWindow.IsDialog())
			{
				// Appended only when both the browser mode and the window report dialog. The flag
				// is set on the parent frame and is not read anywhere in this script.
				SetFocus_script += @"
      if (parent.lastFocus != null && parent.lastFocus != initialFocus)
         parent.ignoreFocus = true;";
			}
			// The script defines updateFocus but does not call it; only the top-level lastFocus
			// assignment runs when the block loads. When updateFocus is called, the element whose
			// id is in lastFocus gets focus, and text and textarea inputs also have their content
			// selected. The hidden check reads style.visibility, which reflects only the element's
			// inline style.
			SetFocus_script += @"
   if ((typeof parent.lastFocus != 'undefined') && (parent.lastFocus != null)) {
      var lastFocusObject = document.getElementById(parent.lastFocus);    
      if ((lastFocusObject != 'undefined') && (lastFocusObject != null) &&
         (lastFocusObject.style.visibility != 'hidden') && (lastFocusObject.disabled == false)) {
         lastFocusObject.focus();
         if ((lastFocusObject.type == 'text') || (lastFocusObject.type == 'textarea'))
            lastFocusObject.select();          
      }
   }
}
</script>";
			// Only the first registration per page type is emitted, so a second DocStyle's focus
			// values are not written.
			if (!Page.ClientScript.IsStartupScriptRegistered(Page.GetType(), "updateFocus"))
			{
				// Startup scripts are written near the end of the form, after its elements, so
				// getElementById inside updateFocus can find its target whenever it is called
				// after load.
				Page.ClientScript.RegisterStartupScript(Page.GetType(), "updateFocus", SetFocus_script);
			}
		}

	}
}
