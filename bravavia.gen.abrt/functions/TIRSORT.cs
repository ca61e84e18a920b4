/*
 * Sorts the rows of the view described by an RGVDescriptor in place, by one or more columns named
 * in a criteria string such as "2 A 1 D". Execute takes a pooled sorter, which parses the criteria
 * into parallel lists of column descriptors and directions. The sorter then sorts an array of row
 * indexes, acting as its own comparer, and permutes the active flags and the per-column arrays by
 * that order. Failures are reported through the error data with message numbers 154, 155 or 156,
 * and no exception leaves Execute. Idle sorters are kept in a static pool of up to twenty and are
 * taken and returned under a lock on the pool array.
 */
namespace bravavia.gen.abrt.functions
{
using System;
using System.Collections;
using bravavia.gen.abrt.dispatch;
using bravavia.gen.exits.common;
using bravavia.gen.localizationrt;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.services;
using bravavia.gen.vwrt.exit;
using bravavia.gen.vwrt.functions;

public class TIRSORT : IComparer {

    public static void Execute(
        System.Object rp1,
        IRuntimePStepContext rp2,
        GlobData globdata,
        RGVDescriptor   rgvDescriptor,
        String          criteria) {
        
        globdata.GetErrorData().SetFunctionName("TIRSORT");
        
        // A missing descriptor or missing criteria is reported as 154, the same number Parse uses
        // for malformed criteria.
        if (rgvDescriptor == null || criteria == null) {
            globdata.GetErrorData().SetErrorEncountered('Y');
            globdata.GetErrorData().SetLastStatus("IE");
            globdata.GetErrorData().SetErrorMessageNumber(154);
            globdata.GetErrorData().SetErrorMessage(
                MessageBundle.GetMessage(
                    "abrt",
                    "TIRM154E",
                    null,
                    globdata.GetStateData().Culture));
            return;
        }
        
        // An empty view returns before parsing, so even malformed criteria raise no error when
        // there are no rows.
        if (rgvDescriptor.GetCardinality() == 0) {
            // Don't sort empty view
            return;
        }
        
        TIRSORT          tirsort          = null;
        try {
            tirsort = GetInstance();            
            short rCode = tirsort.DoSort(rgvDescriptor,criteria);
            
            // The return code is embedded in the message key, so code 155 looks up "TIRM155E".
            if (rCode != 0) {
                globdata.GetErrorData().SetErrorEncountered('Y');
                globdata.GetErrorData().SetLastStatus("IE");
                globdata.GetErrorData().SetErrorMessageNumber(rCode);
                globdata.GetErrorData().SetErrorMessage(
                    MessageBundle.GetMessage(
                        "abrt",
                        "TIRM" + rCode + "E",
                        null,
                        globdata.GetStateData().Culture));
            }
            tirsort.FreeInstance();
        }
        catch (Exception) {
            // tirsort is still null here if GetInstance itself threw, so the instance is returned
            // to the pool only when one was obtained.
            if (tirsort != null) tirsort.FreeInstance();
            globdata.GetErrorData().SetErrorEncountered('Y');
            globdata.GetErrorData().SetLastStatus("IE");
            globdata.GetErrorData().SetErrorMessageNumber(156);
            globdata.GetErrorData().SetErrorMessage(
                MessageBundle.GetMessage(
		            "abrt",
                    "TIRM156E",
                    null,
                    globdata.GetStateData().Culture));
            }
        }
        
    
    /// <summary>
    /// Parallel lists: sortFields[i] holds a PVDescriptor, and sortDirections[i] holds a bool that
    /// is true for ascending. Compare reads them pairwise by index.
    /// </summary>
    ArrayList sortFields    = new ArrayList();
    ArrayList sortDirections= new ArrayList();
    
    private TIRSORT() { 
        Reset();
    }
    
    /// <summary>
    /// Shared by all threads; countFree is the number of filled slots at the front of freeArray.
    /// </summary>
    static TIRSORT[] freeArray = new TIRSORT[20];
    static int countFree=0;
    
    private static TIRSORT GetInstance() {
    
        // The unlocked check is only a shortcut. The count is tested again under the lock because
        // another thread may empty the pool in between.
        if(countFree <= 0) return new TIRSORT();
        
        TIRSORT inst = null;

        lock (freeArray) {
            if(countFree <= 0) return new TIRSORT();
            inst = freeArray[--countFree];
            freeArray[countFree]=null;
            
            // Both lists are cleared again before reuse, so no fields from an earlier sort can
            // leak into this one.
            inst.Reset();

            return inst;
        }        
        
    }//end get
    
    private void FreeInstance() { 
        sortFields.Clear();
        sortDirections.Clear();
       
        lock (freeArray) {
            // When all twenty slots are full, this instance is not kept and is simply dropped.
            if(countFree < freeArray.Length) {
                freeArray[countFree++] = this;
            }
        }        

    }//end free
    
    private void Reset() { 
        sortFields.Clear();
        sortDirections.Clear();
        
    }
    
    /// <summary>
    /// Returns 0 on success, or the code from Parse when the criteria are rejected.
    /// </summary>
    private short DoSort(RGVDescriptor rgvDescriptor, String criteria) {
   
        short rCode = 0;
        rCode = Parse(criteria,rgvDescriptor.GetPVDescriptors());
        if(rCode != 0){ return rCode; }

        // Rows are sorted indirectly. indexList starts as 0..n-1, and after sorting, indexList[i]
        // is the original row that belongs at position i.
        int[] indexList = new int[rgvDescriptor.GetCardinality()];
        // Sort the array
        for (int i = indexList.Length - 1; i >= 0; i--) indexList[i] = i;
        // Array.Sort calls Compare on pairs of row numbers. It is not a stable sort, so rows equal
        // on every key may change their relative order.
        Array.Sort(indexList, this);
            
        // Reorder all the values
        rCode = Reorder(rgvDescriptor, indexList);
        
        if(rCode != 0){ return rCode; }
        
        return 0;

    }
    
    /// <summary>
    /// Expects pairs of a 1-based column number and a direction word, separated by spaces or tabs.
    /// Only the first letter of the direction is checked, so "3 desc 1 a" sorts by column 3
    /// descending, then by column 1 ascending.
    /// </summary>
    private short Parse(String criteria, PVDescriptor[] pvDescriptors) {
    
        if(criteria == null || pvDescriptors == null){ return 156;}

        sortFields.Clear();
        sortDirections.Clear();
        
        char[] token1 = {' ','\t'};
        String[] parms = criteria.Trim().Split(token1);
        
        // The loop stops at the first empty token where a column number is expected. So "1 A  2 D"
        // with a double space splits into "1","A","","2","D" and sorts by column 1 only.
        for(int ndx=0; ndx<parms.Length && !parms[ndx].Equals(""); ndx++){
            try{
                // A number too large for an int raises OverflowException. That exception is not
                // caught here, and Execute reports it as 156.
                int x = System.Convert.ToInt32(parms[ndx]);
                // Column numbers index the PVDescriptor array from 1. A value of 0, a negative
                // value, or one past the column count gives 154.
                if( x <= 0 || x > pvDescriptors.Length){ return 154; }
                
                sortFields.Add(pvDescriptors[x-1]);
                
            }catch(FormatException ){
                return 154;
            }
            
            // ndx is advanced inside the body to read the direction, so each pass consumes two
            // tokens. A trailing column number with no direction gives 154.
            if(++ndx == parms.Length){return 154;}
            
            String sortDirTokn = parms[ndx];
            
            // An empty direction token, such as the one produced between two adjacent separators,
            // is rejected with 154.
            if(sortDirTokn.Length < 1){ return 154; }
            
            switch(sortDirTokn[0])  {
                case 'D':case 'd':
                    sortDirections.Add((bool)false);
                    break;
                case 'A':case 'a':
                    sortDirections.Add((bool)true);
                    break;
                   default :
                    return 154;
            }
        }
        
        // Empty or all-blank criteria split into a single empty token, the loop never runs, and
        // 155 is returned.
        if(sortFields.Count == 0){return 155;}
        
        if(sortFields.Count != sortDirections.Count) {return 156; }
        
        return 0;
    }//end parse

    /// <summary>
    /// Orders two row numbers by the sort keys in turn. The first key whose values differ decides,
    /// with the sign flipped for descending keys, and rows equal on every key compare as 0. For an
    /// ascending key where row 4 holds 5 and row 7 holds 3, the result is 1, so row 4 sorts after
    /// row 7.
    /// </summary>
    public int Compare(object obj1, object obj2)
    {
        PVDescriptor pvDescriptor = null;
        
        bool sortDirection = true;

        for (int i = 0; i < sortFields.Count; i ++) {
            pvDescriptor = (PVDescriptor) sortFields[i];
            sortDirection = (bool) sortDirections[i];
            
            // obj1 and obj2 are boxed row indexes from indexList, used to read the same row from
            // each column's value array.
            Object val1 = ((Array)pvDescriptor.GetPV()).GetValue((int)obj1);
            Object val2 = ((Array)pvDescriptor.GetPV()).GetValue((int)obj2);
            
            // Only the sign of this result is used; its magnitude is discarded.
            int result = CompareExit.CompareTo(val1,val2);

            if (result < 0) {
                if (sortDirection) {
                    return -1;
                } else {
                    return 1;
                }
            } else if (result > 0) {
                if (sortDirection) {
                    return 1;
                } else {
                    return -1;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Applies the permutation to the active flags and to each column's missing, dynamic-attribute
    /// and value arrays, so every per-row array stays aligned with the new row order.
    /// </summary>
    private short Reorder(RGVDescriptor rgvDescriptor, int[] indexList) {
        
        // Reorder the values in the RGVDescriptor table according to the indices  
        // in indexList
        char[] _activeFlags  = rgvDescriptor.GetActiveFlagObject();
        // Reading from a copy is needed because permuting within one array would overwrite entries
        // that have not been moved yet.
        char[] newActiveFlags= (char[])_activeFlags.Clone();
        
        for (int i = 0; i < _activeFlags.Length; i ++ ) {
            // Flags beyond the row count keep their positions, because indexList covers only the
            // first GetCardinality rows.
            if (i < indexList.Length)
                newActiveFlags[i] = _activeFlags[indexList[i]];
            else
                newActiveFlags[i] = _activeFlags[i];
        }

        for (int i = 0; i < newActiveFlags.Length; i ++ ) {
            rgvDescriptor.GetActiveFlagObject()[i] = newActiveFlags[i];
        }
        
        for (int i = 0; i < rgvDescriptor.GetPVDescriptors().Length; i ++){
            
            PVDescriptor pvDescriptor = rgvDescriptor.GetPVDescriptors()[i];

            // Missing-value arrays are reordered only when the descriptor's missing flag is set;
            // otherwise they keep their old row order.
            if (pvDescriptor.GetMissing() != null && rgvDescriptor.GetMissingFlag())
                Reorder_array(pvDescriptor.GetMissing(), indexList);
            
            if (pvDescriptor.GetDynamicAttribute() != null)                
                Reorder_array(pvDescriptor.GetDynamicAttribute(), indexList);
            
            if (pvDescriptor.GetPV() != null)
                Reorder_array(pvDescriptor.GetPV(), indexList);
        }
        return 0;
        
    }
    
    /// <summary>
    /// Permutes the first indexList.Length elements of any array through a temporary object array,
    /// and later elements stay where they are. SetValue unboxes each value back into the array's
    /// element type, so typed arrays such as int[] work as well.
    /// </summary>
    private void Reorder_array(System.Object data, int[] indexList){
        
        object[] newData = new object[((Array)data).Length];

        for (int i = 0; i < indexList.Length; i ++) {
            newData[i] = ((Array)data).GetValue(indexList[i]);
        }

        for (int i = 0; i < indexList.Length; i ++) {
            ((Array)data).SetValue(newData[i], i);
        }
    }
    
}//end TIRSORT
}
