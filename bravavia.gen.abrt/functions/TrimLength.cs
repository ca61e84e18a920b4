/*
 * Returns the length a string would have without its trailing whitespace. Before that, it records
 * its name and clears the error message fields; leading whitespace is still counted.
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

public class TrimLength {

    public static int Execute(
        System.Object           rp1,
        IRuntimePStepContext    rp2,
        GlobData                globdata,
        String                  source) {
            
        globdata.GetErrorData().SetFunctionName("TrimLength");
        globdata.GetErrorData().SetErrorMessage("");
        globdata.GetErrorData().SetErrorMessageNumber(0);

        // Only null is an error here, giving message 1000 and a result of -1. An empty string is
        // valid and returns 0, unlike in TrimLeading and TrimLeadTrail.
        if (source == null) {
            globdata.GetErrorData().SetErrorMessageNumber(1000);
            globdata.GetErrorData().SetErrorMessage(
                MessageBundle.GetMessage(
                    "abrt",
                    "MissingMandatoryParm",
                    null,
                    globdata.GetStateData().Culture));
            return -1;
        }
        
        int i;

        // Trim trailing blanks
        for (i = source.Length - 1; i >= 0; i -- ) {
            if (!Char.IsWhiteSpace(source[i])){
                // Found first non-null non-white-space char from right. 
                break;
            }
        }
        return i + 1;      // length will be number of characters before the 
                           // trailing white space.
    }		
}	
}
