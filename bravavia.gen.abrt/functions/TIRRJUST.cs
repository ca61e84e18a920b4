/*
 * Right-justifies a string into a fixed width. Trailing whitespace is stripped first. Then
 * characters are cut from the left, or spaces are added on the left, until the length matches.
 */
namespace bravavia.gen.abrt.functions
{
using System;
using System.Text;
using bravavia.gen.abrt.dispatch;
using bravavia.gen.exits.common;
using bravavia.gen.localizationrt;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwrt.exit;
using bravavia.gen.vwrt.functions;
using System.Security.Cryptography;

public class TIRRJUST {

    public static String Execute(String value){
    
        // Execute reuses the input's own length, so "ab  " becomes "  ab": trimming gives "ab",
        // and two spaces are added in front.
        if(value == null){ return ""; }
        else{ return TIRRJUS2(value,value.Length); }
        
    }
       
    public static String TIRRJUS2(String source,int length) {
    
        if(source == null) return "";           
                                  
        // A zero or negative width yields an empty string.
        if(length <= 0) return "";
        
        
        StringBuilder ret = new StringBuilder(@source); 
        
        
        for(int ndx=ret.Length-1;ndx>=0;ndx--){ // trim from right
            if(Char.IsWhiteSpace(ret[ndx])){ret.Remove(ndx,1);//remove the last char
            }else{break;}
        }//for loop
        
        // Text that is too long loses its leading characters, so "abcdef" at width 4 gives "cdef".
        while(ret.Length>length){ret.Remove(0,1); } // remove from left
        
        while(ret.Length<length){ret.Insert(0,' ');} //add to left
        
        return ret.ToString();   

    }

}
}
