/*
 * Tests one selection character against one of seven conditions chosen by a digit code, and
 * returns whether that condition holds. The VALUE constants name the characters a selection slot
 * can hold. TIRSSEL changes slots using these same constants, so any new or renamed character must
 * be handled in both files.
 */
namespace bravavia.gen.abrt.functions
{
using System;
using System.Net.Sockets;
using bravavia.gen.abrt.dispatch;
using bravavia.gen.exits.common;
using bravavia.gen.localizationrt;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwrt.exit;
using bravavia.gen.vwrt.functions;

public class TIRGSEL {
    
    /// <summary>
    /// Codes for testFor. Each even code is the exact negation of the odd code before it: 2 of 1, 4
    /// of 3, and 6 of 5. CHECK_TOP has no opposite.
    /// </summary>
    public const char CHECK_VISIBLE			= '1';
    public const char CHECK_INVISIBLE		= '2';
    public const char CHECK_CLICKED			= '3';
    public const char CHECK_UNCLICKED		= '4';
    public const char CHECK_HIGHLIGHTED		= '5';
    public const char CHECK_UNHIGHLIGHTED	= '6';
    public const char CHECK_TOP				= '7';
    
    
    /// <summary>
    /// A combined state such as clicked and highlighted has its own single character, not a
    /// combination of flags.
    /// </summary>
    public const char VALUE_NOT_SET				=  ' ';
    public const char VALUE_INVISIBLE			=  'H';
    public const char VALUE_CLICKED				=  '-';
    public const char VALUE_HIGHLIGHTED			=  '*';
    public const char VALUE_TOP					=  '<';
    public const char VALUE_CLICKED_HIGHLIGHTED	=  '+';
    public const char VALUE_HIGHLIGHTED_TOP		=  '>';
    public const char VALUE_ADDED               =  'A';
        
    public static bool Execute(
        System.Object rp1,
        IRuntimePStepContext rp2,
        GlobData globdata,
        char         selectionChar,
        char         testFor)
    {
        globdata.GetErrorData().SetFunctionName("TIRGSEL");
    
        switch (testFor)
        {
        case CHECK_VISIBLE :
            // Visible means anything except the hidden marker, so VALUE_NOT_SET, VALUE_ADDED and
            // any unknown character all count as visible.
            if (selectionChar != VALUE_INVISIBLE) return true;
            break;
        case CHECK_INVISIBLE :            
            if (selectionChar == VALUE_INVISIBLE) return true;
            break;
        case CHECK_CLICKED :            
            if ((selectionChar == VALUE_CLICKED) || (selectionChar == VALUE_CLICKED_HIGHLIGHTED))
            { return true; }
            break;
        case CHECK_UNCLICKED :            
            if ((selectionChar != VALUE_CLICKED) && (selectionChar != VALUE_CLICKED_HIGHLIGHTED))
            { return true; }
            break;
        case CHECK_HIGHLIGHTED :            
            // VALUE_ADDED counts as highlighted here, but it is not treated as clicked or top by
            // any other case.
            if ((selectionChar == VALUE_HIGHLIGHTED)   ||
                (selectionChar == VALUE_CLICKED_HIGHLIGHTED) ||
                (selectionChar == VALUE_HIGHLIGHTED_TOP) ||
                (selectionChar == VALUE_ADDED)) {return true;}
            break;
        case CHECK_UNHIGHLIGHTED :            
            if ((selectionChar != VALUE_HIGHLIGHTED)   &&
                (selectionChar != VALUE_CLICKED_HIGHLIGHTED) &&
                (selectionChar != VALUE_HIGHLIGHTED_TOP) &&
                (selectionChar != VALUE_ADDED)) { return true; }
            break;
        case CHECK_TOP :            
            if ((selectionChar == VALUE_TOP) || (selectionChar == VALUE_HIGHLIGHTED_TOP))
            {return true;}
            break;
        }
        
        // An unknown testFor code matches no case, falls out of the switch, and gives false.
        return false;
    }
    
}    
}
