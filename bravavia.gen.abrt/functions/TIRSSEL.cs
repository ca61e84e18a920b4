/*
 * Returns a new selection character after applying one change, chosen by a digit code, to the
 * current character. It uses the value characters defined in TIRGSEL, so TIRGSEL's tests read the
 * result consistently. Clicked and top never share one character, so setting one replaces the
 * other. Any pairing with no rule returns the input unchanged.
 */
namespace bravavia.gen.abrt.functions
{
using System;

using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.exit;
using bravavia.gen.vwrt.functions;

public class TIRSSEL {
    
    /// <summary>
    /// Codes for setTo, in the same order as TIRGSEL's check codes. Each odd code sets a state and
    /// the following even code clears it; SET_TOP has no clearing code.
    /// </summary>
    public const Char SET_VISIBLE			= '1';
    public const Char SET_INVISIBLE			= '2';
    public const Char SET_CLICKED			= '3';
    public const Char SET_UNCLICKED			= '4';
    public const Char SET_HIGHLIGHTED		= '5';
    public const Char SET_UNHIGHLIGHTED		= '6';
    public const Char SET_TOP				= '7';
    
    public static Char Execute(
    	System.Object	rp1,
        IRuntimePStepContext rp2,
        GlobData		globdata,
        Char			selectionChar,
        Char			setTo)
    {
        globdata.GetErrorData().SetFunctionName("TIRSSEL");
    
        // Starting from the input means any pairing not listed below, including an unknown setTo
        // code, returns selectionChar unchanged.
        Char result = selectionChar;
        
        switch (setTo)
        {
        // Only the hidden marker changes, and it becomes VALUE_NOT_SET. Any click or highlight
        // state that existed before hiding is not restored.
        case SET_VISIBLE :            
            if (selectionChar == TIRGSEL.VALUE_INVISIBLE)
            { result = TIRGSEL.VALUE_NOT_SET; }
            break;
        case SET_INVISIBLE :            
            // Hiding overwrites every other state, whatever the current character is.
            result =TIRGSEL.VALUE_INVISIBLE;
            break;
        // The highlight survives only from plain VALUE_HIGHLIGHTED: '>' becomes plain '-'. An
        // invisible or already-clicked character is left as it is.
        case SET_CLICKED :            
            switch (selectionChar)
            {    
            case TIRGSEL.VALUE_NOT_SET :
            case TIRGSEL.VALUE_TOP :
            case TIRGSEL.VALUE_HIGHLIGHTED_TOP :
            case TIRGSEL.VALUE_ADDED :
                {result =TIRGSEL.VALUE_CLICKED;break;}
            case TIRGSEL.VALUE_HIGHLIGHTED :
                {result =TIRGSEL.VALUE_CLICKED_HIGHLIGHTED;break;}
            }
            break;
        // Only the two clicked characters change, and '+' becomes '*', which keeps the highlight.
        case SET_UNCLICKED :            
            switch (selectionChar)
            {    
            case TIRGSEL.VALUE_CLICKED :
                {result =TIRGSEL.VALUE_NOT_SET;break;}
            case TIRGSEL.VALUE_CLICKED_HIGHLIGHTED :
                {result =TIRGSEL.VALUE_HIGHLIGHTED;break;}
            }
            break;
        // VALUE_ADDED becomes plain VALUE_HIGHLIGHTED, so the added marker is lost. An invisible
        // character stays invisible.
        case SET_HIGHLIGHTED :            
            switch (selectionChar)
            {    
            case TIRGSEL.VALUE_NOT_SET :
            case TIRGSEL.VALUE_ADDED :
                {result =TIRGSEL.VALUE_HIGHLIGHTED;break;}
            case TIRGSEL.VALUE_CLICKED :
                {result =TIRGSEL.VALUE_CLICKED_HIGHLIGHTED;break;}
            case TIRGSEL.VALUE_TOP :
                {result =TIRGSEL.VALUE_HIGHLIGHTED_TOP;break;}
            }
            break;
        // VALUE_ADDED has no case here, so it stays 'A', and TIRGSEL still reports it as
        // highlighted.
        case SET_UNHIGHLIGHTED :            
            switch (selectionChar)
            {    
           	case TIRGSEL.VALUE_HIGHLIGHTED :
                {result =TIRGSEL.VALUE_NOT_SET;break;}
            case TIRGSEL.VALUE_CLICKED_HIGHLIGHTED :
                {result =TIRGSEL.VALUE_CLICKED;break;}
            case TIRGSEL.VALUE_HIGHLIGHTED_TOP :
                {result =TIRGSEL.VALUE_TOP;break;}
            }
            break;
        // Top replaces the clicked state. '+' becomes plain '<' and drops its highlight, while '*'
        // keeps its highlight as '>'.
        case SET_TOP :            
            switch (selectionChar)
            {    
            case TIRGSEL.VALUE_NOT_SET :
            case TIRGSEL.VALUE_CLICKED :
            case TIRGSEL.VALUE_CLICKED_HIGHLIGHTED :
            case TIRGSEL.VALUE_ADDED :
                {result =TIRGSEL.VALUE_TOP;break;}
            case TIRGSEL.VALUE_HIGHLIGHTED :
                {result =TIRGSEL.VALUE_HIGHLIGHTED_TOP;break;}
            }
            break;
        }
        
        return result;
    }
}
}
