/*
 * Removes leading whitespace from a string after recording its name and clearing the error message
 * fields. Null or empty input sets message number 1000 with the MissingMandatoryParm text and
 * returns an empty string.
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

public class TrimLeading {

    public static String Execute(
        System.Object rp1,
        IRuntimePStepContext rp2,
        GlobData globdata,
        String                      source) {
            
        globdata.GetErrorData().SetFunctionName("TrimLeading");
        // Clearing here means callers see message 0 and empty text after any successful call.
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
        for (i = 0; i < source.Length; i ++) {
            if (!Char.IsWhiteSpace(source[i])){
                // Found first non-white-space char. Return the substring.
                break;
            }
        }
        
        // For "  ab ", i stops at 2 and "ab " is returned, so trailing whitespace is kept.
        // All-whitespace input leaves i at source.Length and yields an empty string.
        return source.Substring(i);
    }	
}	
}
