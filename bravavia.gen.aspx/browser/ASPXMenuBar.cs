/*
 * Renders a web form menu bar as client script and turns a chosen menu item into a server-side
 * click event. While the page is built, one data block and one fixed script are registered. The
 * data block holds the image path, the MenuProperty settings array and the MenuData1 item tree
 * built from the child controls. Render then writes a hidden field and queues onload calls in
 * session. On post-back LoadPostData keeps the posted value, RaisePostDataChangedEvent invokes the
 * click handlers, and ClickHandler hands the RCID and event name to BrowserEvent.Load. Ctrl and
 * the children must be set, and Initialize called, before the blocks are built.
 */
using bravavia.gen.fmrt;
using bravavia.gen.wmrt;
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml.XPath;

namespace bravavia.gen.aspx.browser
{
    /// <summary>
    /// Implements IPostBackDataHandler, so the page hands it the posted form values. LoadPostData
    /// decides whether a menu choice arrived, and if it returns true the page later calls
    /// RaisePostDataChangedEvent. The IFormControl members pass through to the bc helper. The look
    /// of the menu comes from the fields below and from Ctrl.
    /// </summary>
    public class ASPXMenuBar : WebControl, IASPXFormControl, IFormControl, IPostBackDataHandler
    {
        #region Control Fields

        /// <summary>
        /// Backing delegate for the Click event. Initialize adds ClickHandler to it, and the Click
        /// accessors add or remove further handlers. RaisePostDataChangedEvent calls it with the
        /// RCID as sender and a MenuArgs built from the posted value.
        /// </summary>
        private EventHandler clickHandlers;

        // Click support
        private string _ActionRcid;
        /// <summary>
        /// LoadPostData fills both action fields together from one posted value: _ActionRcid holds
        /// the part extracted by BrowserEvent.RCID and _ActionArgs holds the whole string. Only
        /// RaisePostDataChangedEvent reads them afterwards.
        /// </summary>
        private string _ActionArgs;

        /// <summary>
        /// Stored as a string because it is written into the script as it stands.
        /// </summary>
        private string _MenuWidth;
        /// <summary>
        /// Font family name. BuildMenuProperty wraps it in single quotes ahead of a list of generic
        /// fallbacks for index 8, and BuildMenuDataScript puts it in escaped double quotes in the
        /// measuring div's font.
        /// </summary>
        private string _FontType;
        /// <summary>
        /// Point size, written unquoted at index 6 and into the measuring div. The script also
        /// multiplies item text length by this value to guess whether a top item's arrow goes
        /// before or after the text, so it has to be a plain number.
        /// </summary>
        private int _FontSize;
        /// <summary>
        /// A short style code rather than CSS. MenuFontStyle turns it into the CSS keyword that is
        /// sent at index 7 and used in the measuring div.
        /// </summary>
        private string _FontStyle;
        /// <summary>
        /// Stored as a string and written unquoted, so it must hold a number.
        /// </summary>
        private string _IframeHeight;


        #endregion

        #region IFormControl Interface - Set/Get FormControl information

        /// <summary>
        /// Reads and writes straight through to bc, so the parent link is held by the helper and
        /// not by this control.
        /// </summary>
        public IFormControl ParentControl
        {
            get { return bc.ParentControl; }
            set { bc.ParentControl = value; }
        }

        /// <summary>
        /// The control description this menu bar is built from. InitializeMenuProperties,
        /// BuildMenuProperty, GetControlType and ClickHandler all read it, so it must be assigned
        /// before any of them runs.
        /// </summary>
        public IControl Ctrl
        {
            get { return bc.Ctrl; }
            set { bc.Ctrl = value; }
        }

        /// <summary>
        /// The children that BuildMenuData and CallDisabledBy walk. Only ASPXMenu and ASPXMenuItem
        /// entries produce any script.
        /// </summary>
        public IList ChildControls
        {
            get { return bc.ChildControls; }
        }

        /// <summary>
        /// Explicit interface member that returns the WebControl's own Style, so IFormControl
        /// callers and the page work on the same style collection.
        /// </summary>
        CssStyleCollection IFormControl.Style
        {
            get { return Style; }
        }

        #endregion

        #region Declarations

        /// <summary>
        /// The form-control members delegate to this helper.
        /// </summary>
        private BrowserControl bc = new BrowserControl();
        /// <summary>
        /// Shared by BuildMenuProperty and CallDisabledBy. Each one replaces the buffer it uses
        /// before appending.
        /// </summary>
        private MenuStringBuilder msb = new MenuStringBuilder();

        /// <summary>
        /// True means a horizontal top bar (script index 2).
        /// </summary>
        private bool _TopDir = true;
        /// <summary>
        /// True means right-to-left layout (script index 9).
        /// </summary>
        private bool _MenuDir = false;
        /// <summary>
        /// Hex colours without '#'. The script's colour helpers read exactly six hex digits.
        /// </summary>
        private string _MouseOverForeColor = "ffffff";  // White
        /// <summary>
        /// Sent at index 5 through AppendDQuotedValue. InitializeMenuProperties leaves both
        /// mouse-over colours alone, so these defaults stay unless the properties are set.
        /// </summary>
        private string _MouseOverBackColor = "0000ff";  // Blue

        /// <summary>
        /// Client script that builds the menu from the MenuProperty and MenuData1 arrays, so it
        /// must run after the data block. LoadMu reads MenuProperty by index: 0 width, 1
        /// background, 2 horizontal, 3 font colour, 4 mouse-over font colour, 5 mouse-over
        /// background, 6 size, 7 style, 8 family, 9 right-to-left, 10 iframe height. Each item
        /// array holds text, link, '0' when disabled, 1 when it has a submenu, access key, and then
        /// the submenu array. Menus get the ids 'Menu' plus a path, and items get 'Item' plus the
        /// path, '_' and an index. The top bar is Menu1. DisableColor moves each channel 68 toward
        /// the middle, so "0000FF" becomes "4444BB". DisColor adds 120 at or below 136, adds 25
        /// below 231, and otherwise subtracts 32, so FF becomes DF.
        /// </summary>
        private string MenuDOM =
            @"
<script language='javascript'>
var _document = parent.getCurrentDocument();
var _window = parent.getCurrentWindow();
CG_NS6 = (navigator.vendor == ('Netscape6') || navigator.product == ('Gecko'));
CG_IE = (_document.all) ? true : false;
CG_IEnoDTD = CG_IE && !(_document.doctype);
Otrsz = (_window.onresize) ? _window.onresize :  new Function;
_window.onresize = ReszHdr;
MuTabIndex=500 ; 
ItCrt = [];
function StIts(it)
{
   ItCrt[ItCrt.length] = it;
}
CArray = null;
CGrp  = null;
CMu  = null;
NMu = null;
CItm  = null;
TopMus = [];
loaded = false;
created = false;
ProFlag = false;
OMenu = false;
HdallTimer = null;
TTr = 0;
ZIndex = 8000;

function DVal(Hex)
{
   if(Hex == 'A')
      Value = 10;
   else
   if(Hex == 'B')
      Value = 11;
   else
   if(Hex == 'C')
      Value = 12;
   else
   if(Hex == 'D')
      Value = 13;
   else
   if(Hex == 'E')
      Value = 14;
   else
   if(Hex == 'F')
      Value = 15;
   else
      Value = eval(Hex);

   return Value;
}

function HVal(Dec)
{
   if(Dec == 10)
      Value = 'A';
   else
   if(Dec == 11)
      Value = 'B';
   else
   if(Dec == 12)
      Value = 'C';
   else
   if(Dec == 13)
      Value = 'D';
   else
   if(Dec == 14)
      Value = 'E';
   else
   if(Dec == 15)
      Value = 'F';
   else
      Value = '' + Dec;

   return Value;
}

function DisableColor(fcolor)
{   
   fcolor = fcolor.toUpperCase();
   a = DVal(fcolor.substring(0, 1));
   b = DVal(fcolor.substring(1, 2));
   c = DVal(fcolor.substring(2, 3));
   d = DVal(fcolor.substring(3, 4));
   e = DVal(fcolor.substring(4, 5));
   f = DVal(fcolor.substring(5, 6));

   r = (a * 16) + b;
   g = (c * 16) + d;
   b = (e * 16) + f;
 
	r = (r>136) ? r-68 : r+68;
	g = (g>136) ? g-68 : g+68;
	b = (b>136) ? b-68 : b+68;

	return DTH(r,g,b);
}

function DisColor(bcolor)
{   
   bcolor = bcolor.toUpperCase();
   a = DVal(bcolor.substring(0, 1));
   b = DVal(bcolor.substring(1, 2));
   c = DVal(bcolor.substring(2, 3));
   d = DVal(bcolor.substring(3, 4));
   e = DVal(bcolor.substring(4, 5));
   f = DVal(bcolor.substring(5, 6));

   r = (a * 16) + b;
   g = (c * 16) + d;
   b = (e * 16) + f;
 
	r =  (r>136)? (r<231 ? r+25 : r-32) : r+120;
	g =  (g>136)? (g<231 ? g+25 : g-32) : g+120;
	b =  (b>136)? (b<231 ? b+25 : b-32) : b+120;

	return DTH(r,g,b);
}

function DTH(x,y,z)
{
   Red = x;
   Green = y;
   Blue = z;
   a = HVal(Math.floor(Red / 16));
   b = HVal(Red % 16);
   c = HVal(Math.floor(Green / 16));
   d = HVal(Green % 16);
   e = HVal(Math.floor(Blue / 16));
   f = HVal(Blue % 16);
   fcolor = a + b + c + d + e + f;
	return fcolor;
}
function LoadMu() {
	if (created) return;  
	if ((typeof(_document.body) == 'undefined') || (_document.body == null)) return;
	loaded = true;
   ProFlag = true;
	var TrVars = null;
   var TrVars = eval('MenuProperty'); 
	var TrSub = false;
	var ItmArr = null;
	if(!_window.ArID)
	ArID = 1;
	CArray = eval('MenuData' + ArID);	
	TrSub = false;
	for(var i=0; i<CArray.length; i++) {
		ItmArr = CArray[i];
		if(ItmArr[ItmArr.length-1]) {TrSub = true; break}
	}

	CGrp = {
			MuWdth : MuWdth = eval(TrVars[0]),
			ItmWd     : ItmWd = MuWdth - 4,
			ItmTxW    : TrSub ? (ItmWd - 10) : ItmWd,
			HorOffsetL  : (MuWdth - 1),
			FontColor   : TrVars[3],
			FontClrO    : TrVars[4],
			FontStyle   : TrVars[7],
                        FontFamily  : TrVars[8],  
			FontSize    : TrVars[6],
			BGColor     : TrVars[1],
			BGColorOver : TrVars[5],
			TopHor  : TopHor=TrVars[2],
			TreeIsHor : false,
			PosUnd    : (!TopHor || !TrSub) ? false : true,
			UDisp     : UDisp='null',
			UHide     : UHide='null',
			RToL      : RToL=TrVars[9],
         IFrameHeight : TrVars[10]    
	}
	CMu = null;       
	MkMu(ArID, CArray);
	TopMus[TTr] = CGrp.TrPrt;
      TTr++;
	with(CGrp.TrPrt) {
         style.left = 0 + 'px';
         if (!CGrp.RToL)  
	      style.top = 0 + 'px';
	   style.zIndex = 8000;
	}
    CGrp.TrPrt.style.visibility = 'visible';
    created = true;
    ProFlag = false;  
}
function MkElm(menuid) {
	var MenuObj;
	MenuObj = _document.createElement('DIV');
   StIts(MenuObj );
	with(MenuObj){
	  id = menuid;
	  with(style) {
          if ((CGrp.RToL) && (menuid == 'Menu1'))  {
            position = 'relative';
            left = '0px';
            top = -(CGrp.IFrameHeight)+'px';          
          }
          else  {
             position = 'absolute';
		    left = '0px';  
          top = '0px';                                 
	    }
	    visibility = 'hidden';                        
	    if(menuid == 'Menu1')
            width = (CG_NS6 ? CGrp.MuWdth + 5 : CGrp.MuWdth) + 'px';
          else
            width = 0 + 'px';
	   }
	}
	_document.body.appendChild(MenuObj);
	return MenuObj;
}
function MkMu(menuID, subArray) {
	if ((subArray == null) || (typeof(subArray) == 'undefined')) return false; 
        CArray = subArray;   
	NMu = _document.getElementById('Menu' + menuID);
	if(!NMu){
		NMu = MkElm('Menu' + menuID);
		if(CMu) {
			NMu.prtMn = CMu;
			NMu.prtItm = CMu.ItmEle;
			NMu.prtItm.child = NMu;
			NMu.hasParent = true;
			NMu.IsHor = CGrp.TreeIsHor;
		}
		else {
			NMu.IsHor = CGrp.TopHor;
			CGrp.TrPrt = CGrp.startChild = NMu;
		}
		CMu = NMu;
		CMu.array = CArray;
		CMu.tree  = CGrp;
		CMu.itmCnt = 0;
	        CMu.TlItms = CMu.array.length;
		CMu.zIndex = ++ZIndex;
		CMu.DispIt = DispIt;
		CMu.count = menuID;
		CMu.InWin = InWin;
	    CMu.onmouseover = MnOn;
	    CMu.onmouseout = MnOff;
	    CMu.HideTr = HideTr
	    CMu.HidePrts = HidePrts;
	    CMu.HideSub = HideSub;
            CMu.DispIt(false);              
	    CMu.hascldVis = false;
	    CMu.isOn = false;
	    CMu.hideTimer = null;
	    CMu.CItm = null;
		CMu.sizeFlag = false;
		CMu.StySz = StySz;
		with(CMu.style) {
			zIndex      = --ZIndex;
			overflow    = 'hidden';
			cursor      = 'default';
		}
	}
	CMu.cid=menuID;
        CMu.ItmEle_subWidth = setItmEle_subWidth(CMu.array);        
	while (CMu.itmCnt < CMu.TlItms) {
		CMu.ItmEle = _document.getElementById('Item' + menuID + '_' + CMu.itmCnt);
		if(!CMu.ItmEle){
			CMu.ItmEle = MkIEle(menuID);            
		}
		if (CMu.ItmEle.hasSub ) {
		   MenuCreated = MkMu(menuID + '_' + CMu.itmCnt, CMu.ItmEle.subArray);
    	          if(MenuCreated) { CMu = CMu.prtMn;	}
		}
                CMu.itmCnt++;
        }
	
	CMu.StySz();
	return CMu;
}

function setItmEle_subWidth(cmuArray)  {
   var tmpWidth=0;
   var subWidth=0;   
   var obj = document.getElementById('CG_testStringWidth'); 
   // actual display width - need to generate a <div id='CG_testStringWidth'> tag 
   // in windowname_menu.js file (used by gen65GA release)  
   if (obj != null)  {
     for (var i=0; i<cmuArray.length; i++) {			
       subText = cmuArray[i][0];
       obj.innerHTML = subText;
       if ((CG_IE) || (CG_IEnoDTD)) {
          subWidth = obj.clientWidth; 
       }
       if (CG_NS6) {
          subWidth = obj.offsetWidth; 
       }       
       if (subWidth >= tmpWidth) tmpWidth=subWidth;
     }   
     subWidth = tmpWidth + 15; 
   }
  return (subWidth);  
}

function MkIEle(menuID) {
	var ItmEle = _document.createElement('DIV');
   StIts(ItmEle);
   ItmEle.tabIndex=MuTabIndex++ ;  
	ItmEle.id = 'Item' + menuID + '_' + CMu.itmCnt;
	if(CGrp.RToL) 
	  ItmEle.style.position = 'relative'; 
   else
	  ItmEle.style.position = 'absolute';
	ItmEle.style.visibility = 'inherit';
	CMu.appendChild(ItmEle);
	ItmEle.menu = CMu;
	ItmEle.munm = 'Menu'+menuID;
	ItmEle.tree = CGrp;
   ItmEle.index = CMu.itmCnt;
	ItmEle.isLItm = (CMu.itmCnt == CMu.TlItms);
	ItmEle.array = CMu.array[CMu.itmCnt];
	ItmEle.dispText  = ItmEle.array[0];
	ItmEle.lnTx = ItmEle.array[1];
	ItmEle.hasSub= eval(ItmEle.array[3]==1) ? true : false;
   ItmEle.accessKey = ItmEle.array[4];
	ItmEle.childID = this.hasSub ? ('Menu' + menuID + '_' + CMu.itmCnt) : null;
	ItmEle.child = null;
   if (ItmEle.hasSub)
      ItmEle.subArray = ItmEle.array[5]; 
   ItmEle.onmouseover = ItmOn;
   ItmEle.onmouseout  = ItemOut;
   ItmEle.onfocus = ItmOn;
   ItmEle.onblur = ItemOut;
	ItmEle.ItmSty = ItmSty;
	ItmEle.showSub   = showSub;
	ItmEle.disableItem = (ItmEle.array[2]=='0')?true:false;
	ItmEle.disableColor=DisColor(CGrp.BGColor);
	ItmEle.siblingBelow = ItmEle.previousSibling;        
        ItmEle.subWidth = CMu.ItmEle_subWidth;        
	if (ItmEle.lnTx) {
		ItmEle.onclick = GoPage;
		if(ItmEle.hasSub==false) ItmEle.style.cursor = CG_IE ? 'hand' : 'pointer';
	}
   ItmEle.onkeydown = MuKeyPress ; 
	if(ItmEle.disableItem==true) {
		ItmEle.style.cursor = 'text';
	}

        if(ItmEle.hasSub) {
		var ImgElm = _document.createElement('IMG');
                StIts(ImgElm); 
		with(ImgElm){
			src = CMu.IsHor? gif_path + 'ief_menutridown.gif' : (CGrp.RToL ? gif_path +'ief_menutril.gif' : gif_path+ 'ief_menutri.gif');
			removeAttribute('height');
			width = CMu.IsHor? 10: 5;  
			with(style) {
				if(CGrp.RToL) {
					position = 'absolute';
					top = 3 + 'px';
                                        if((CG_NS6) && (CMu.IsHor))
                                            left = 15 + 'px';
                                        else
					    left = 3 + 'px';
				}
				else {
                                     if (CG_NS6) 
                                	position = 'relative';
                                     else
                                        position = 'absolute';
 				        marginTop = (CMu.IsHor? 5:2) + 'px';   
					marginRight = (CMu.IsHor ? 2 : -1) +'px'; 
					if(CG_NS6) cssFloat = 'right';
					else styleFloat = 'right';

				}	
			}
		}
		ItmEle.imgLyr = ImgElm;
	}	
   var pos = -1;
   if(ItmEle.accessKey != ' ')
      pos = ItmEle.dispText.indexOf(ItmEle.accessKey);         
   if (!CG_IE)    {          
      var innerStr = '<A accesskey=\''+ItmEle.accessKey+'\' >'+ItmEle.dispText.substring(0,pos)+'<u>'+ItmEle.dispText.charAt(pos)+'<\/u>'+ItmEle.dispText.substring(pos+1)+'</A>';    
      if (CGrp.RToL) 
      ItmEle.innerHTML =  '<P>' + innerStr  + '</P>';
      else
      ItmEle.innerHTML =  innerStr;                                   
   }
   else 
     ItmEle.innerHTML =  ItmEle.dispText.substring(0,pos) + '<u>' + ItmEle.dispText.charAt(pos) + '<\/u>' + ItmEle.dispText.substring(pos+1) ;
          
	if (ImgElm) {
	     if ((TopHor==false)&&(ItmEle.munm=='Menu1')&&((ItmEle.dispText.length*ItmEle.tree.FontSize+10)>ItmEle.tree.MuWdth))
               ItmEle.appendChild(ImgElm);
	     else 
               ItmEle.insertBefore(ImgElm,ItmEle.firstChild);
	}

	ItmEle.ItmSty(ItmEle.dispText);
	return ItmEle;
}

function findWidth(dispStr)
{ 
   var menuItemWidth;
   var obj= document.getElementById('CG_testStringWidth'); 
   if(obj!=null) {
      obj.innerHTML = dispStr;
      if ((CG_IE) || (CG_IEnoDTD)) {
         menuItemWidth = obj.clientWidth+20; 
      }
      if (CG_NS6) {
         menuItemWidth = obj.offsetWidth+35; 
      }     
   }
   return menuItemWidth;
}


function ItmSty(lnStr) {
      var siblingHeightAdjust = 10; //for non-IE browser only
	with(this.style){
		backgroundColor =  CGrp.BGColor;
		color = (CG_NS6&&this.disableItem)?this.disableColor:CGrp.FontColor;
		padding = 5 +'px';
		font = CGrp.FontStyle  + CGrp.FontSize + 'pt ' + CGrp.FontFamily;
		borderWidth = 2 + 'px';
		borderColor = DisableColor(CGrp.BGColor);
		borderStyle = 'none';
      this.cutWidth =  findWidth(lnStr);
		if(CG_IE) {
         if (this.children.length > 0)
            this.cutWidth += 2;
			overflow = 'hidden';
			if (this.disableItem==true) this.disabled= true;
		}
		if (CGrp.RToL) paddingLeft = 8 + 'px';
		else paddingRight = 8 + 'px';
		MuName='Menu'+CMu.cid;
		if(MuName=='Menu1') width = CGrp.ItmWd + 'px';
		else width = (CG_NS6)? this.subWidth-10 : this.subWidth;
		if (this.menu.IsHor) {
		    if (CG_IEnoDTD) {
		        if (this.isLItm) width = (this.cutWidth-3) + 'px';
			     else width = (this.cutWidth-2) + 'px';
		    }
		    else {
		       width = ((this.cutWidth-2) - parseInt(paddingLeft) - parseInt(paddingRight) ) + 'px';
		    }                                   
                    if ((CGrp.RToL) && (this.munm == 'Menu1'))  { 
                       width = this.cutWidth;
                       var left_number = 0; 
                       if (!this.previousSibling)  { 
                          top =  '0px';   
                          left = '0px';   
                          left_number = 0;   
                       }
                       else {
                          if(CG_IE)
                            top = -(this.index)*(this.previousSibling.offsetHeight) + 'px';   
                          else
                            top = -(this.index)*(this.previousSibling.offsetHeight+siblingHeightAdjust) + 'px';
                          left = (parseInt(this.previousSibling.style.left) -parseInt(this.previousSibling.style.width))+ 'px'; 
                          left_number = -(parseInt(left));     
                       }           
                       this.menu.style.width = left_number + (parseInt(width))+'px';
                    }  
                    else  {
                       top = '0px';                     
		                 left = this.previousSibling?(this.previousSibling.offsetLeft+this.previousSibling.cutWidth-3):0 + 'px';
                       var TlWidth = parseInt(left) + parseInt(width); 
                       if(!CGrp.RToL){
                         if ((CG_IE) || (CG_IEnoDTD))  {
                          if(this.imgLyr)		          
		                       this.imgLyr.style.left = this.offsetWidth - 15; 
                         } 
                       }
		       this.menu.style.width = TlWidth + (CG_IEnoDTD ? 3 : (parseInt(paddingLeft) -1+ parseInt(paddingRight))) + 'px';
                    }                
		}
		else {
		   left = '0px';
         if (!CGrp.RToL){
             if ((CG_IE) || (CG_IEnoDTD)){
		          if (this.imgLyr)		          
		          this.imgLyr.style.left = this.offsetWidth - 8; 
             } 
         }
		}
	}
}

function StySz(makevis){
   if(this.IsHor) {
       	var TltmHgt = 0;
	    for(i=0; i<this.childNodes.length; i++) {
	        var TempItem = this.childNodes[i];
		    if (TempItem.index) {
				var SiblingHeight = TempItem.siblingBelow.offsetHeight - (CG_IEnoDTD ? 0 : 6);

				TltmHgt = Math.max(TltmHgt,SiblingHeight);
			}
	       	else{
				TltmHgt = TempItem.offsetHeight;
			}
		}
	   for(i=0; i<this.childNodes.length; i++) {
			this.childNodes[i].style.height = TltmHgt +'px';
		}
      if ((CGrp.RToL) && (this.cid == 1))  {
        for(i=1; i<this.childNodes.length; i++) {
          this.childNodes[i].style.top = -((this.childNodes[i].index)*TltmHgt) +'px';
        }
      }
		this.style.height = TltmHgt + (CG_IEnoDTD ? 4 : 0) + 'px';

	}
	else {
	    var TotalHeight = 0;
            var TempItem = null;
	    for(i=0; i<this.childNodes.length; i++) {
	        TempItem = this.childNodes[i];
		    if (TempItem.index) {
				var SiblingHeight =(TempItem.siblingBelow.offsetHeight);
				if(CGrp.RToL) 
				    TempItem.style.top = parseInt(TempItem.siblingBelow.style.top) + SiblingHeight-(CG_NS6 ? 56 : 30) + 'px';
				else
				    TempItem.style.top = parseInt(TempItem.siblingBelow.style.top) + SiblingHeight-1 + 'px';
                                TotalHeight = TotalHeight + SiblingHeight;
		    }
		    else {
			    TempItem.style.top = '0px';
			    TotalHeight = TempItem.offsetHeight;
                    }
		}
		if(CGrp.RToL) 
		    this.style.height = TotalHeight + (CG_IEnoDTD ? 12 : 12) + 'px';
      else 
          this.style.height = parseInt(TempItem.style.top) +  TempItem.offsetHeight + (CG_IEnoDTD ? 4 : 0) + 'px';            
   }
	this.sizeFlag = true;
	if(makevis)this.style.visibility = 'visible'; 
}

function PopUp(menuname,e){
    if(CG_IE) e = event;
    if (!loaded) return;
	var TmpMu = _document.getElementById(menuname);
	CMu = TmpMu;
	var ms_x_pos, ms_y_pos;
    Hdall();
    CMu.hasParent = false;
	CMu.tree.startChild = CMu;
	CMu.xIntended = CMu.xPos = 0;
	CMu.yIntended = CMu.yPos = 0;
	CMu.InWin();
    CMu.isOn = true;
    CMu.DispIt(true);
	CMu.style.left = CMu.xPos + 'px';
	CMu.style.top = CMu.yPos + 'px';
    return false;
}

function MnOn() {
	if(!this.tree.startChild){this.tree.startChild = this}
	if(this.tree.startChild == this) Hdall(this)
    this.isOn = true;
    OMenu = true;
    CMu = this;
    if (this.hideTimer) clearTimeout(this.hideTimer);
}

function MnOff() {
    if(CG_IE && (event!=null) && event.srcElement.contains(event.toElement)) return;
    this.isOn = false;
    OMenu = false;
	HdallTimer = setTimeout('CMu.HideTr()',300); 
}

function showSub(){
   var WinWidth  = (CG_IE) ? _document.body.clientWidth  : _window.innerWidth;
	if(!this.child) {
      CGrp = this.tree;
		CMu = this.menu;
		CItm = this;
		CMu.ItmEle = this;
      this.child = MkMu(this.menu.count + '_'+this.index,this.subArray);
		this.tree.TrPrt = this.menu;
		this.tree.startChild = this.menu;
	}
   if (parseInt(this.child.style.width) == 0)
      this.child.style.width = this.child.ItmEle_subWidth+'px';
	if (this.tree.PosUnd && (this.menu == this.tree.TrPrt)) {
        if (this.tree.RToL){
           this.child.yPos = parseInt(this.style.height);
           var imgWidth = CG_IE ? 10 : 7;
           var thisItemWidth = parseInt(this.style.width);
           this.child.xPos = WinWidth+parseInt(this.style.left)-thisItemWidth;
           // if xPos is too far right to display the sub-menu, move xPos to the left.
           var thisMenuWidth = parseInt(this.child.style.width);
           if ((WinWidth-this.child.xPos) < thisMenuWidth)
              this.child.xPos = WinWidth - thisMenuWidth;
	     }
        else {
		    yBase = parseInt(this.menu.style.top) + this.menu.offsetHeight;
		    this.child.xPos = parseInt(this.menu.style.left) + parseInt(this.style.left);
		    this.child.yPos = CG_IE ? yBase-4 : yBase;
        } 
	}      
	else {
			this.oL = parseInt(this.menu.style.left)+this.offsetLeft;
			this.oT =  parseInt(this.menu.style.top)+this.offsetTop+5 ;
			if(this.tree.RToL) {
                 if (TopHor)
                    this.child.xPos = this.oL - parseInt(this.child.style.width);
                 else {
			            if (this.menu.id == 'Menu1')
                        this.child.xPos = WinWidth - parseInt(this.child.style.width) - parseInt(this.style.width);
                     else
                        this.child.xPos = this.oL - parseInt(this.child.style.width);
                 } 
                 if (this.menu.id == 'Menu1') 
                    this.child.yPos = this.offsetTop+5;
                 else
                    this.child.yPos = this.oT; 
			} 
			else {		
			    this.child.xPos = (!CG_IE)? this.oL + parseInt(this.style.width)+12 : this.oL + parseInt(this.style.width);
             this.child.yPos = this.oT ;
			}			
	}
        
	this.child.xDiff = this.child.xPos - parseInt(this.menu.style.left);
	this.child.yDiff = this.child.yPos - parseInt(this.menu.style.top);
	if(!this.tree.PosUnd || this.menu!=this.tree.TrPrt) this.child.InWin();
	this.child.style.left=this.child.xPos + 'px';   
	this.child.style.top =this.child.yPos + 'px';  
      if(CG_IE){
        var totalheight = this.menu.offsetHeight + parseInt(this.child.style.height);
        if(this.menu.IsHor)
           hideSelects(totalheight, this.child.xPos, this.child.yPos, parseInt(this.child.ItmEle.subWidth), true);
        else
           hideSelects(parseInt(this.child.style.height), this.child.xPos, this.child.yPos, parseInt(this.child.ItmEle.subWidth), false);
      } 
   this.menu.hascldVis = true;
	this.menu.visCld = this.child;
	this.child.DispIt(true);
}
function hideSelects(height, left, top, width, isHor)
{
 var hselect = document.getElementsByTagName('select');
 if(hselect.length>0){
   for (i=0;i<hselect.length;i++){     
     var selectobject = hselect[i];
     var selecttop = findPosY(selectobject);
     var selectleft = findPosX(selectobject);
     var selectwidth = parseInt(selectobject.offsetWidth);
     var selectheight = parseInt(selectobject.offsetHeight);
     var totalselectleft = selectleft + selectwidth ;
     var totalleft = left + width;
     var totalselectheight = selecttop + selectheight;
     var totalheight = top + height;
     if(isHor){
       if(height >= selecttop) {
         if((totalselectleft >=left && totalselectleft <= totalleft) || (selectleft >= left && selectleft <= totalleft) || (selectleft <= left  && totalselectleft>=totalleft))        
           selectobject.style.visibility = 'hidden';       	
       }
     }
     else{         
        if((top>=selecttop && top<=totalselectheight) || (top <= selecttop && totalheight >= totalselectheight) || (totalheight >= selecttop && totalheight <= totalselectheight)){
          if((left >= selectleft && left <= totalselectleft) || (left<=selectleft && totalleft>=totalselectleft) || (totalleft >= selectleft && totalleft <= totalselectleft))
            selectobject.style.visibility = 'hidden'; 
        }  
     }
   }
 }
}


function findPosX(obj)
{
	var curleft = 0;
	if (obj.offsetParent)
	{
		while (obj.offsetParent)
		{
			curleft += obj.offsetLeft
			obj = obj.offsetParent;
		}
	}
	else if (obj.x)
		curleft += obj.x;
	return curleft;
}
function findPosY(obj)
{
	var curtop = 0;
	if (obj.offsetParent)
	{
		while (obj.offsetParent)
		{
			curtop += obj.offsetTop
			obj = obj.offsetParent;
		}
	}
	else if (obj.y)
		curtop += obj.y;
	return curtop;
}
function showSelects()
{
 var sselect = document.getElementsByTagName('select');
 if(sselect.length>0){
   for (i=0;i<sselect.length;i++){
     var sselectobject = sselect[i];
     if(sselectobject.style.visibility == 'hidden')
        sselectobject.style.visibility = 'visible';  
   }
 }
}
function ItmOn(){
   if ((CG_NS6) && (this.disableItem)) return;  
	if(CG_IE && (event!=null) && event.srcElement.id == 'ImMore') return;
	this.style.backgroundColor = this.disableItem? this.tree.BGColor : this.tree.BGColorOver;
    this.style.color = this.disableItem? this.disableColor: this.tree.FontClrO;
	status = this.lnTx;
	this.menu.CItm = this;
	if (this.menu.hascldVis) {
		if(this.menu.visCld == this.child && this.menu.visCld.hascldVis) this.menu.visCld.HideSub(this);
		else this.menu.HideSub(this);
    }
    if (this.hasSub) this.showSub();
}
function ItemOut() {
	if (CG_IE && (event!=null) && (event.srcElement.contains(event.toElement)|| (event.fromElement.tagName=='IMG' && (event.toElement && event.toElement.contains(event.fromElement)))))
		  return;
        with(this.style) {
			backgroundColor = this.tree.BGColor;
        	color = this.disableItem? this.disableColor:this.tree.FontColor;
		}
}
function DispIt(on) {
	if (!(this.tree.TrPrt==this)) {
		if(!this.hasParent || (this.hasParent && (this.tree.TrPrt==this.prtMn))) {
			var IsVisible = (this.style.visibility == 'visible');
			if ((on && !IsVisible) || (!on && IsVisible))
				eval(on ? this.tree.UDisp : this.tree.UHide)
		}
		this.style.visibility = (on) ? 'visible' : 'hidden';
	}
    this.CItm = null;
}
function InWin() {
   var AdjSpc  = 8;
	var WinLE = (CG_IE) ? _document.body.scrollLeft : _window.pageXOffset;
	var WinTE  = (CG_IE) ? _document.body.scrollTop : _window.pageYOffset;
	var WinWidth  = (CG_IE) ? _document.body.clientWidth  : _window.innerWidth;
	var WinHgt  = (CG_IE) ? _document.body.clientHeight : _window.innerHeight;
  	var WinRE  = (WinLE + WinWidth) - AdjSpc;
	var WinBE = (WinTE + WinHgt) - AdjSpc;
	var MuLE = this.xPos+4;
	var MuRE = MuLE + parseInt(this.ItmEle.subWidth);
	var MuBE = this.yPos + this.offsetHeight;
      var PrtLE = 0;
	if (this.hasParent)
	   PrtLE = this.prtItm.oL+7;
	
	if (MuRE > WinRE) {
		if (this.hasParent) {
			this.xPos = PrtLE - parseInt(this.ItmEle.subWidth)-2;
		}

		else {
			dif = MuRE - WinRE;
			this.xPos -= dif;
		}
		this.xPos = Math.max(8,this.xPos);
	}
	if (MuBE > WinBE) {
		dif = MuBE - WinBE;
		this.yPos -= dif;
	}	
      if ((MuLE < WinLE) && (!this.tree.RToL)) {
		if (this.hasParent) {
			this.xPos = PrtLE + parseInt(this.prtMn.ItmEle.subWidth);
			MuRE = this.xPos + parseInt(this.ItmEle.subWidth);
			if(MuRE > WinRE) this.xPos -= (MuRE - WinRE);
		}
		else {this.xPos = 8}
	}
   if (WinTE > this.yPos ){
      dif = WinTE - this.yPos;
      this.yPos += dif;                      
   }       
}

function GoPage() {
    if ((CG_NS6) && (this.disableItem)) return; 
    if (this.lnTx.indexOf('javascript:')!=-1) {
		Hdall();
		eval(this.lnTx);
	}
    else {
		Hdall();
		location.href = this.lnTx;
	}
}

function PopDown(menuname){
    if (!loaded || !created) return;
    var MenuToHide = _document.getElementById(menuname);
	if(!MenuToHide)return;
    MenuToHide.isOn = false;
}
function Hdall(callingmenu) {
   for (var i=0; i<TTr; i++) {
      var TopMu = TopMus[i].tree.startChild;
      if (TopMu != callingmenu){
         TopMu.isOn = false;
         if (TopMu.hascldVis) TopMu.HideSub();
         TopMu.DispIt(false);
      }
   }    
}
function HideTr() { 
    HdallTimer = null;
    if (OMenu) return;
    if (this.hascldVis) this.HideSub();
    this.HidePrts();
}
function HidePrts() {
    var TmpMu = this;
    while(TmpMu.hasParent) {
        TmpMu.DispIt(false);
        TmpMu.prtMn.isOn = false;        
        TmpMu = TmpMu.prtMn;
    }
    if(CG_IE) {
      showSelects();
    }    
}
function HideSub(callingitem) {
    var TmpMu = this.visCld;
    while(TmpMu.hascldVis) {
        TmpMu.visCld.DispIt(false);
        TmpMu.hascldVis = false;
        TmpMu = TmpMu.visCld;        
    }
	if((callingitem && (!callingitem.hasSub || this.visCld != callingitem.child)) || (!callingitem && !this.isOn)) {
          this.visCld.DispIt(false);
          this.hascldVis = false;
        }
        if(CG_IE){
          if(!this.hasParent)
           showSelects();
        }    
}

function ReszHdr(){
   var ms_x_pos, ms_y_pos;
   for (var i=0; i<TTr; i++) {
       var TopMu = TopMus[i].tree.startChild;
       ms_x_pos = TopMu.mouseX;
       ms_y_pos = TopMu.mouseY;
       TopMu.xPos = 0;
       TopMu.yPos = 0;
       var TmpMu = TopMu;
       while (TmpMu.hascldVis) {
	   TempParent = TmpMu;
	   TmpMu = TmpMu.visCld;
	   TmpMu.xPos = TempParent.xPos + TmpMu.xDiff;
	   TmpMu.yPos = TempParent.yPos + TmpMu.yDiff;
	   TmpMu.InWin();
       }
    }
    Otrsz();
}

function menuEvent(value1)
{ 
  document.getElementById('__MENUSTATE').value=value1;
  if (parent.__doPostBack(value1, 'Click'))
  {
      document.getElementById('Form1').submit();
  }
}
popUp = PopUp;
popDown = PopDown;
MenuOnUnload = (window.onunload) ? window.onunload :  new Function;
window.onunload = function()
{       CMu = null;      
        CItm  = null; 
        CGrp.TrPrt = null;            
        CGrp.startChild = null;    
        var len = ItCrt.length;
        var TItem;
        for(var i=len-1; i>=0; i--) {
            TItem = ItCrt[i];                      
            TItem.prtMn = null;
            TItem.prtItm = null;         
            TItem.ItmEle = null;
            TItem.CItm = null;
            TItem.child = null;
            TItem.siblingBelow = null;       
            TItem.imgLyr = null;                       
        }    
       TItem = null;  
       delete TItem ;  
       for(var i=0; i<TTr; i++) {
            TopMus[i].tree.startChild = null;
            TopMus[i].tree.TrPrt = null;
       }
       parent.removeOldMenu();      
       MenuOnUnload();  
}
function MuKeyPress(evt) {
  var thisEvt = null ;
  if (!CG_IE) { thisEvt = evt }
  else { thisEvt = _window.event ; }
  // ESCAPE key
  if (thisEvt.keyCode==27) MuESCAPE(this,'L');
  // RETURN key (if not return, ignore otherwise process)
  if (!(thisEvt.keyCode==13)) return ;
  // If no action, ignore
  if (!(this.lnTx)) return ;
  MuGoPage(this) ; 
  //cancel event propogation to prevent default PB being pressed
  thisEvt.cancelBubble=true ;
  return true ;
}
function MuGoPage(inItem)  {
  if ((CG_NS6) && (inItem.disableItem)) return; 
  if (inItem.lnTx.indexOf('javascript:')!=-1) {
    Hdall();
    eval(inItem.lnTx);
  }
  else {
    Hdall();
    location.href = inItem.lnTx;
  }
}
function MuESCAPE(inItem) {
  var tempItemPart = inItem.id.split('_') ;
  var tempItemMenu = tempItemPart[0].substring(4, (tempItemPart[0].length) ) ;
  // BASE MENU = turn menus off, give focus to document
  if (tempItemPart.length==2)    {
    inItem.blur() ;
    MnOff() ;
    document.body.focus() ; 
    return ;}
   // OTHERWISE - return to menu for item
   tempEnd=inItem.id.length - (tempItemPart[(tempItemPart.length-1)].length+1 ) ; 
   thisRoot=inItem.id.substring(4, tempEnd ); 
   newItem='Item'+thisRoot ;
   nextEl = parent.AppWindow.document.getElementById(newItem)
   if (nextEl.disableItem == false ) {  
     nextEl.focus() ;
     return ;
   }
}
function moveMenubar()  {
  var iframeHeight = parseInt(parent.IFrameDoc.style.height);
  if (CGrp.RToL)  {
    var menubar = _document.getElementById('Menu1');
    if (menubar != null) 
      menubar.style.top = -(iframeHeight)+'px';
  }
}
parent.LoadMu(); 
</script>";

        #endregion

        /// <summary>
        /// The id must equal LookupID. The client script writes the selection to the element with
        /// id '__MENUSTATE', and post data is looked up under this id.
        /// </summary>
        public ASPXMenuBar()
        {
            // Runs before any page event, so the fixed id is already in place when OnInit
            // registers the script blocks under the same name.
            this.ID = LookupID;
        }

        /// <summary>
        /// Used both as the control id and as the key for the script blocks.
        /// </summary>
        public static string LookupID = "__MENUSTATE";

        #region Click Event support

        /// <summary>
        /// The add and remove accessors are synchronized, so handlers change under a lock on the
        /// instance.
        /// </summary>
        public event EventHandler Click
        {
            // Each add combines the handler into clickHandlers, so adding the same handler twice
            // makes it run twice per click. Remove takes off one occurrence.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { clickHandlers += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { clickHandlers -= value; }
        }

        /// <summary>
        /// An empty value means no menu item was chosen. Returning false then keeps
        /// RaisePostDataChangedEvent from running.
        /// </summary>
        public bool LoadPostData(string key, System.Collections.Specialized.NameValueCollection c)
        {
            // Only the empty string counts as no selection. NameValueCollection returns null for
            // an absent key, and null is not equal to "", so an absent key takes the first branch.
            if (c[key] != "")
            {
                // The whole posted value is kept as the arguments, and the RCID part is taken from
                // it.
                _ActionRcid = BrowserEvent.RCID(c[key]);
                // The raw value is kept whole and later handed to MenuArgs, while the RCID alone
                // becomes the event sender.
                _ActionArgs = c[key];
                // True asks the page to call RaisePostDataChangedEvent once all post data has been
                // loaded.
                return true;
            }
            else
            {
                // An empty field, which is what Render writes, means menuEvent did not fill it
                // before the post-back, so no Click follows.
                return false;
            }
        }

        /// <summary>
        /// The handlers are invoked directly, so Initialize must have added ClickHandler before a
        /// post-back reaches this point.
        /// </summary>
        public void RaisePostDataChangedEvent()
        {

            // An empty RCID raises nothing.
            if (_ActionRcid.Length == 0) return;

            // Invokes each handler in the chain in the order it was added. With only Initialize's
            // handler this calls ClickHandler once; if the RCID is '12', ClickHandler turns it
            // into the integer 12.
            this.clickHandlers((object)_ActionRcid, new MenuArgs(_ActionArgs));
        }

        /// <summary>
        /// The sender is the RCID string, which is parsed as an integer, so a non-numeric RCID
        /// throws FormatException. The parent window's data id is parsed the same way.
        /// </summary>
        public void ClickHandler(object obj, EventArgs args)
        {
            // The event name is the MenuArgs Type when that contains BrowserEvent.TOKENIZER, and
            // 'Click' otherwise. A plain value therefore becomes an ordinary click, while a
            // tokenized value carries its own event name through.
            string fgEvent =
            ((MenuArgs)args).Type.IndexOf(BrowserEvent.TOKENIZER) != -1 ?
                    ((MenuArgs)args).Type : "Click";

            // Passes the page context, the chosen event name, the RCID and the parent window's
            // data id (both converted to int), plus the parent window itself. The cast to
            // ControlData throws InvalidCastException if the window data is of another type.
            BrowserEvent.Load(
                this.Context,
                fgEvent,
                Convert.ToInt32(obj.ToString()),
                Convert.ToInt32(((ControlData)this.Ctrl.ParentWindow.WindowData).Id),
                this.Ctrl.ParentWindow);
        }
        #endregion

        #region Control Properties

        /// <summary>
        /// Setting any of these properties changes the page only if it happens before OnInit or
        /// OnPreRender registers the script blocks, because the guard there stops the data block
        /// from being rebuilt. Initialize overwrites MenuWidth, TopDir, MenuDir, IframeHeight and
        /// the three font values with data from Ctrl.
        /// </summary>
        public string MenuWidth
        {
            get { return _MenuWidth; }
            set { _MenuWidth = value; }
        }

        /// <summary>
        /// Sent as index 2. When true, the top bar lays its items side by side, and the item widths
        /// are taken from the measured text instead of the bar width.
        /// </summary>
        public bool TopDir
        {
            get { return _TopDir; }
            set { _TopDir = value; }
        }

        /// <summary>
        /// Sent as index 9. True switches the script to relative positioning, opens submenus to the
        /// left of their items, and lifts the bar by IframeHeight.
        /// </summary>
        public bool MenuDir
        {
            get { return _MenuDir; }
            set { _MenuDir = value; }
        }

        /// <summary>
        /// Text colour while the pointer or keyboard focus is on an enabled item (index 4).
        /// Disabled items use the derived disabled colour instead.
        /// </summary>
        public string MouseOverForeColor
        {
            get { return _MouseOverForeColor; }
            set { _MouseOverForeColor = value; }
        }

        /// <summary>
        /// Background while the pointer or keyboard focus is on an enabled item (index 5). Disabled
        /// items keep the normal background.
        /// </summary>
        public string MouseOverBackColor
        {
            get { return _MouseOverBackColor; }
            set { _MouseOverBackColor = value; }
        }

        public string FontType
        {
            get { return _FontType; }
            set { _FontType = value; }
        }

        public int FontSize
        {
            get { return _FontSize; }
            set { _FontSize = value; }
        }

        /// <summary>
        /// Expects the style code that MenuFontStyle maps, not a CSS keyword. For example, 'bold'
        /// matches none of the codes and becomes 'normal '.
        /// </summary>
        public string FontStyle
        {
            get { return _FontStyle; }
            set { _FontStyle = value; }
        }

        /// <summary>
        /// InitializeMenuProperties sets this from the parent window height. The script negates it
        /// as the right-to-left bar's top offset, so "460" gives top -460px.
        /// </summary>
        public string IframeHeight
        {
            get { return _IframeHeight; }
            set { _IframeHeight = value; }
        }


        #endregion

        #region Initialize Control

        /// <summary>
        /// Reads the layout from the control description. The width is scaled by 1.6 and truncated,
        /// so 100 gives "160", and the script then makes items 4 narrower (156).
        /// </summary>
        protected void InitializeMenuProperties()
        {
            // MenuWidth
            _MenuWidth = Convert.ToString((int)(Ctrl.Width * 1.6));

            // TopDir
            _TopDir = Ctrl.CtrlData.Attributes.HorizontalMenu;

            // Font Properties
            _FontSize = Ctrl.FontSize;
            // The style code stays raw here and is mapped only when the script text is built.
            _FontStyle = Ctrl.CtrlData.Presentation.FontStyle;
            _FontType = Ctrl.CtrlData.Presentation.FontType;
            // Only this presentation flag decides right-to-left layout. It feeds index 9 and,
            // through it, the positioning rules in the script.
            _MenuDir = Ctrl.CtrlData.Presentation.RightToLeft;
            // The iframe height is twice the window height plus 60, so 200 gives "460". The
            // right-to-left bar is moved up by this amount.
            _IframeHeight = Convert.ToString((int)(Ctrl.ParentWindow.Height * 2.0) + 60);
        }

        /// <summary>
        /// Must run before post-back events are raised, because it adds the handler that
        /// RaisePostDataChangedEvent calls.
        /// </summary>
        public virtual void Initialize()
        {
            // Calling this twice adds ClickHandler twice, and each click is then handled twice.
            clickHandlers += new EventHandler(ClickHandler);

            // Reads Ctrl and Ctrl.ParentWindow, so both must be assigned before Initialize is
            // called.
            InitializeMenuProperties();
        }

        #endregion

        #region IFormControl Interface Methods

        /// <summary>
        /// Reads Ctrl, so it needs the control description to be assigned.
        /// </summary>
        public string GetControlType()
        {
            // Not used in server mode.
            return Ctrl.ControlType;
        }

        public Object GetClientValue(string value)
        {
            // Not used in server mode.
            return null;
        }

        public Object GetValueForClient()
        {
            // Not used in server mode.
            return null;
        }

        public string GetValueFromClient()
        {
            // Not used in server mode.
            return null;
        }

        public string GetControlMovingScript(string offset)
        {
            // Not used in server mode.
            return "";
        }

        /// <summary>
        /// Children must be added before OnInit or OnPreRender builds the data block.
        /// CallDisabledBy reads them again during Render.
        /// </summary>
        public void AddChild(IFormControl childFormControl)
        {
            bc.AddChild(childFormControl);
        }

        public void Update(IOutputAdapter oa)
        {
            bc.Update(oa);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Both OnInit and OnPreRender register the scripts under the same key. The first to run
        /// emits them and the check stops the second, so the blocks appear once per page.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // The base call runs first, so the Init event is raised before the script blocks are
            // registered.
            base.OnInit(e);
            // Only the LookupID key is checked. MenuDOM is registered under its own key in the
            // same branch, so the two blocks always appear together.
            if (!this.Page.ClientScript.IsClientScriptBlockRegistered(LookupID))
            {
                // The data block is registered before MenuDOM so it comes first in the page.
                this.Page.ClientScript.RegisterClientScriptBlock(GetType(), LookupID, BuildMenuDataScript());
                // MenuDOM is constant text. It builds one hidden DIV per menu and one per item,
                // with item ids such as 'Item1_0' for the first top item. It opens a submenu on
                // hover or focus and hides open menus 300 ms after the pointer leaves. It runs
                // 'javascript:' links through eval and navigates to any other link. On unload it
                // clears its element links and calls parent.removeOldMenu.
                this.Page.ClientScript.RegisterClientScriptBlock(GetType(), "MenuDOM", MenuDOM);
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Covers the case where OnInit did not register the blocks. The guard keeps this from
            // duplicating them.
            if (!this.Page.ClientScript.IsClientScriptBlockRegistered(LookupID))
            {
                // Only reached when OnInit did not register the blocks. In that case the data
                // block picks up children and properties set between OnInit and this point.
                this.Page.ClientScript.RegisterClientScriptBlock(GetType(), LookupID, BuildMenuDataScript());
                this.Page.ClientScript.RegisterClientScriptBlock(GetType(), "MenuDOM", MenuDOM);
            }
        }
        /// <summary>
        /// The hidden input carries the control's client id with an empty value. The script's
        /// menuEvent writes the chosen item into '__MENUSTATE' before posting back, and
        /// LoadPostData reads it.
        /// </summary>
        protected override void Render(HtmlTextWriter output)
        {
            // The hidden field uses ClientID as both name and id. Its value starts empty on every
            // page. In the script, menuEvent sets '__MENUSTATE', calls parent.__doPostBack with
            // the value and 'Click', and submits Form1 only when that call returns true.
            output.AddAttribute("type", "hidden");
            output.AddAttribute("name", this.ClientID);
            output.AddAttribute("id", this.ClientID);
            output.AddAttribute("value", "");
            output.RenderBeginTag("input");
            output.RenderEndTag();
            output.Write("\n");
            //build moveMenuBar method and disabled property for menu item
            System.Collections.ArrayList onloadList = this.Page.Session["WindowOnLoad"] as System.Collections.ArrayList;
            // A missing list is created here. An existing list is appended to, not replaced.
            if (onloadList == null)
                onloadList = new System.Collections.ArrayList();
            // Guarded because moveMenubar is defined only once MenuDOM has loaded.
            onloadList.Add("if (typeof moveMenubar != 'undefined') moveMenubar();");
            // Queued after moveMenubar and before the children's disabled-by calls. If the stored
            // calls run in list order, the bar is moved before the parent's DisableMu runs.
            onloadList.Add("parent.DisableMu();");
            onloadList.Add(CallDisabledBy());
            // Written back so that a newly created list is kept. Each Render adds three more
            // entries to whatever list is stored under this key.
            this.Page.Session["WindowOnLoad"] = onloadList;
        }
        #endregion

        #region DOM Buildup Methods

        /// <summary>
        /// Maps the style codes to CSS: "I" gives italic, "B" gives bold, and anything containing
        /// "I B" gives italic bold. Null and every other value give normal. The trailing space
        /// matters because the script builds the font as style + size + "pt ", for example "bold
        /// 10pt 'Arial', ...".
        /// </summary>
        private string MenuFontStyle(string style)
        {
            // Equals is case-sensitive, so 'i' gives 'normal '. The 'I B' test uses IndexOf, so
            // any longer code containing it also gives 'italic bold ', while 'B I' gives 'normal
            // '.
            if (style != null)
            {
                if (style.Equals("I"))
                    return "italic ";
                else if (style.Equals("B"))
                    return "bold ";
                else if (style.IndexOf("I B") >= 0)
                    return "italic bold ";
                else
                    return "normal ";
            }
            else
                return "normal ";
        }

        /// <summary>
        /// Builds "MenuProperty=[...]". The order of the appends fixes each value's index in the
        /// script's TrVars, so changing the order or dropping a call shifts every later value to
        /// the wrong meaning.
        /// </summary>
        private string BuildMenuProperty()
        {
            // A fresh buffer on every call, so a second build never carries over text from an
            // earlier one.
            msb.Buffer = new StringBuilder();
            msb.Buffer.Append("MenuProperty=[");
            // Reset before the first entry of this array.
            msb.FirstComma = true;
            // Index 0, written unquoted. LoadMu evaluates it as a number for the bar width, so
            // MenuWidth must hold digits.
            msb.AppendValue(MenuWidth);
            // Index 1, the item background. The script also derives two colours from it, so it
            // needs six hex digits without '#'. For "C0C0C0" each channel is 192: DisColor adds 25
            // to give "D9D9D9" for disabled text, and DisableColor subtracts 68 to give "7C7C7C"
            // for the border.
            msb.AppendDQuotedValue(Ctrl.BackgroundColor);
            // The explicit comma before each boolean keeps the separators between entries. Both
            // boolean appends are preceded by one.
            msb.AppendComma();
            // Index 2: true for a horizontal top bar.
            msb.AppendBoolValue(TopDir);
            // Index 3, the normal text colour. Items use it unless they are disabled in a Gecko
            // browser, where the derived disabled colour is used.
            msb.AppendDQuotedValue(Ctrl.ForegroundColor);
            // Indexes 4 and 5 follow in this order: the mouse-over text colour, then the
            // mouse-over background.
            msb.AppendDQuotedValue(MouseOverForeColor);
            msb.AppendDQuotedValue(MouseOverBackColor);
            // Index 6, written unquoted. For example, a FontSize of 10 is written as 10.
            msb.AppendValue((FontSize).ToString());
            // Index 7, the CSS keyword with its trailing space kept.
            msb.AppendDQuotedValue(MenuFontStyle(FontStyle));
            // The font family is single-quoted and followed by generic fallbacks, so a missing
            // font still renders.
            msb.AppendDQuotedValue("'" + FontType + "', Arial, sans-serif, serif, monospace, cursive, fantasy");
            msb.AppendComma();
            // Index 9: true for right-to-left layout.
            msb.AppendBoolValue(MenuDir);
            // This is the last entry (index 10). The script uses it to lift the right-to-left bar
            // upward.
            msb.AppendValue(IframeHeight);
            // Closes the array and ends the statement, so MenuData1 can follow in the same script
            // block.
            msb.Buffer.Append("]; \n");
            return msb.Buffer.ToString();
        }

        /// <summary>
        /// The data script must be emitted before MenuDOM. It defines gif_path, MenuProperty and
        /// MenuData1, which LoadMu evaluates.
        /// </summary>
        protected string BuildMenuDataScript()
        {
            StringBuilder buf = new StringBuilder();
            buf.Append("<script language='javascript'> \n");
            // gif_path is the application path plus '/'. For example, "/app" gives "/app/", and
            // the script appends arrow image names such as 'ief_menutri.gif' to it.
            buf.Append("var gif_path = '" + Page.Request.ApplicationPath + "/';  \n");
            // MenuProperty comes first, then MenuData1, then the measuring div. The fixed script
            // needs all three before it builds the menu.
            buf.Append(BuildMenuProperty());
            buf.Append(BuildMenuData());
            // Writes the hidden CG_testStringWidth div with the same font as the items. The script
            // measures item text in it, and without the div the widths of submenus and items are
            // never set.
            buf.Append("document.write(\"<div id='CG_testStringWidth' style='position:absolute; visibility:hidden; font: "
                       + MenuFontStyle(FontStyle) + " " + FontSize.ToString() + "pt \\\"" + FontType + "\\\", Arial, sans-serif, serif, monospace, cursive, fantasy; '></div>\");");
            buf.Append("</script>");
            return buf.ToString();
        }

        /// <summary>
        /// Produces "MenuData1= new Array(...);" with one entry per child. With no children the
        /// array is empty and the menu draws no items.
        /// </summary>
        protected string BuildMenuData()
        {
            // The array is always named MenuData1. LoadMu reads 'MenuData' plus ArID, sets ArID to
            // 1 when the window has none, and builds the top bar as 'Menu1' from this array.
            StringBuilder buf = new StringBuilder();
            buf.Append("MenuData1= new Array(  \n");
            // The count is taken once before the loop. With 3 children, cnt reaches 3 on the third
            // child, which is the only one passed isLast as true.
            int sz = this.ChildControls.Count;
            int cnt = 1;
            bool isLast = false;
            foreach (IFormControl fc in this.ChildControls)
            {
                // Only the final child is told it is last. Children other than menus and items are
                // skipped but still counted, so such a child placed last leaves no entry marked as
                // last.
                if (cnt == sz) isLast = true;
                if (fc is ASPXMenu)
                   buf.Append(((ASPXMenu)fc).BuildMenuData(isLast)) ; 
                else if (fc is ASPXMenuItem)
                   buf.Append (((ASPXMenuItem)fc).BuildMenuItemData(isLast));
                cnt ++;
            }
            // Closes the constructor call. An empty child list gives new Array() with no elements.
            buf.Append (");  \n");
            return buf.ToString();
        }

        /// <summary>
        /// Gathers each child's disabled-by calls. Render queues them for window load, after the
        /// menu is built.
        /// </summary>
        protected string CallDisabledBy()
        {
            // This buffer is separate from Buffer on the same msb, so building these calls leaves
            // the MenuProperty text untouched.
            msb.DisabledbyBuffer = new StringBuilder();
            // Uses the same type filter as BuildMenuData, but passes no last-item flag.
            foreach (IFormControl fc in this.ChildControls)
            {
                if (fc is ASPXMenu)
                   msb.DisabledbyBuffer.Append(((ASPXMenu)fc).CallDisabledBy()); 
                else if (fc is ASPXMenuItem)
                   msb.DisabledbyBuffer.Append (((ASPXMenuItem)fc).CallDisabledBy());
            }
            // Returns the joined calls of all children, or an empty string when no child produces
            // any. Render queues this string as one onload entry.
            return msb.DisabledbyBuffer.ToString();
        }
        #endregion
    }
}
