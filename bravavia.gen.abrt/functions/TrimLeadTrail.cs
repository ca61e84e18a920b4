/*
 * Strips leading and trailing whitespace from a string. First it records its name and clears the
 * error message fields. Null or empty input sets message number 1000 with the MissingMandatoryParm
 * text and returns an empty string.
 */
namespace bravavia.gen.abrt.functions
{
using System;
using bravavia.gen.abrt.dispatch;
using bravavia.gen.exits.common;
using bravavia.gen.localizationrt;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwrt.exit;
using bravavia.gen.vwrt.functions;
using System.Net.Sockets;

public class TrimLeadTrail {

    public static String Execute(
        System.Object           rp1,
        IRuntimePStepContext    rp2,
        GlobData                globdata,
        String                  source) {
            
        globdata.GetErrorData().SetFunctionName("TrimLeadTrail");
        // Resetting the message fields on every call means a successful call leaves message 0 and
        // empty text, not an earlier error.
        globdata.GetErrorData().SetErrorMessage("");
        globdata.GetErrorData().SetErrorMessageNumber(0);

        if (source == null || source.Length == 0) {
            globdata.GetErrorData().SetErrorMessageNumber(1000);
            globdata.GetErrorData().SetErrorMessage(
                MessageBundle.GetMessage(
                    "abrt",
                    "MissingMandatoryParm",
                    null,
                    globdata.GetStateData().Culture));
            return "";
        }
        int i;

        // Trim leading blanks
        for (i = 0; i < source.Length; i ++) {
            if (!Char.IsWhiteSpace(source[i])){
                // Found first non-null non-white-space char. Return the substring.
                break;
            }
        }
        // For all-whitespace input, i reaches source.Length, and Substring returns an empty string
        // without throwing.
        source = source.Substring(i);
        
        // Trim trailing blanks
        for (i = source.Length - 1; i >= 0; i -- ) {
            if (!Char.IsWhiteSpace(source[i])){
                // Found first non-null non-white-space char from right. 
                // return the substring.
                break;
            }
        }
        // For an already empty source, the loop leaves i at -1, and Substring(0, 0) returns an
        // empty string. For "  ab  ", the two loops reduce it to "ab".
        return source.Substring(0, i + 1);
    }		
}	
}
