/*
 * Holds a group of up to ten rows, made of a row count plus three ten-slot arrays, and converts it
 * to and from a VDF record. GetViewDefinition builds a three-entry template once and returns
 * initialized clones of it. GetVDF fills such a clone from the fields, and SetFromVDF reads one
 * back; both cover only the first Impgrp_MA rows. GetInstance and FreeInstance recycle views
 * through a static pool of thirty, and Reset clears a view when it is reused.
 */
namespace lorrevex {

using System;

[global::System.Serializable]
public class EXAMPLE9_IA: bravavia.gen.vwrt.ViewBase, bravavia.gen.vwrt.IImportView
{

    private static bravavia.gen.vwrt.vdf.VDF localVdf = null;

    /// <summary>
    /// Rows in use. The VDF loops cover indexes 0 to Impgrp_MA - 1, so a value of 3 transfers slots
    /// 0, 1 and 2 only.
    /// </summary>
    private Int32 _Impgrp_MA;

    public Int32 Impgrp_MA
    {
        set
        {
            _Impgrp_MA = value;
        }
        get
        {

            return _Impgrp_MA;

        }

    }

    private char[] _Impgrp_AC = new char[10];

    /// <summary>
    /// Reset and CopyFrom write slots 0 through 9, so an array assigned through this setter needs
    /// at least ten elements.
    /// </summary>
    public char[] Impgrp_AC
    {
        set
        {
            _Impgrp_AC = value;
        }
        get
        {

            return _Impgrp_AC;

        }

    }

    private char[] _ImpwrkDatatypesFixedtext_AS = new char[10];

    public char[] ImpwrkDatatypesFixedtext_AS
    {
        set
        {
            _ImpwrkDatatypesFixedtext_AS = value;
        }
        get
        {

            return _ImpwrkDatatypesFixedtext_AS;

        }

    }

    private string[] _ImpwrkDatatypesFixedtext = new string[10];

    public string[] ImpwrkDatatypesFixedtext
    {
        set
        {
            _ImpwrkDatatypesFixedtext = value;
        }
        get
        {

            return _ImpwrkDatatypesFixedtext;

        }

    }

    private static EXAMPLE9_IA[] freeArray = new EXAMPLE9_IA[30];

    private static Int32 countFree = 0;

    public EXAMPLE9_IA() : base()
    {
        Reset();
    }

    /// <summary>
    /// The field initializers give this view fresh arrays and all ten elements are copied in, so
    /// the new view shares no array with orig.
    /// </summary>
    public EXAMPLE9_IA(EXAMPLE9_IA orig): base()
    {
        Impgrp_MA = orig.Impgrp_MA;
        System.Array.Copy(orig._Impgrp_AC, Impgrp_AC, Impgrp_AC.Length);
        System.Array.Copy(orig._ImpwrkDatatypesFixedtext_AS, ImpwrkDatatypesFixedtext_AS, ImpwrkDatatypesFixedtext_AS.Length);
        System.Array.Copy(orig._ImpwrkDatatypesFixedtext, ImpwrkDatatypesFixedtext, ImpwrkDatatypesFixedtext.Length);
    }

    /// <summary>
    /// Pops the most recently freed view, or allocates a new one when the pool is empty. The count
    /// is checked again inside the lock because another thread may have taken the last view between
    /// the two checks.
    /// </summary>
    public static EXAMPLE9_IA GetInstance()
    {

        if (countFree == 0)
        {
            return new EXAMPLE9_IA();
        }
        lock (freeArray)
        {
            if (countFree == 0)
            {
                return new EXAMPLE9_IA();
            }
            EXAMPLE9_IA freeView;
            freeView = freeArray[--countFree];
            freeArray[countFree] = null;
            // Freed views keep their data, so they are cleared here before reuse.
            freeView.Reset();
            return freeView;
        }
    }

    /// <summary>
    /// Once thirty views are pooled, any further view passed here is not kept.
    /// </summary>
    public void FreeInstance()
    {
        lock (freeArray)
        {
            if (countFree < freeArray.Length)
            {
                freeArray[countFree++] = this;
            }
        }
    }

    public override object Clone()
    {
        return new EXAMPLE9_IA(this);
    }

    public void Reset()
    {
        Impgrp_MA = 0;
        for (int i = 0; i < 10; i++)
        {
            Impgrp_AC[i] = ' ';
            ImpwrkDatatypesFixedtext_AS[i] = ' ';
            ImpwrkDatatypesFixedtext[i] = " ";
        }

    }

    /// <summary>
    ///Returns the VDF of this view record.
    ///
    /// </summary>
    /// <returns> VDF

    /// </returns>

    public static bravavia.gen.vwrt.vdf.VDF GetViewDefinition()
    {
        // GetVDF and SetFromVDF address these entries by position 0, 1 and 2, so their order here
        // must stay in step with those methods.
        if (localVdf == null)
        {
            bravavia.gen.vwrt.vdf.VDFEntry[] vdfEntryArr = new bravavia.gen.vwrt.vdf.VDFEntry[] {new bravavia.gen.vwrt.vdf.VDFEntry(1, "Impgrp", "", "", "MA", bravavia.gen.vwrt.vdf.VDFDataType.PSTD3, 1, 0, 4, 0, null), new bravavia.gen.vwrt.vdf.VDFEntry(2, "Impgrp", "", "", "AC", bravavia.gen.vwrt.vdf.VDFDataType.CHAR, 10, 0, 1, 0, null), new bravavia.gen.vwrt.vdf.VDFEntry(3, "Impgrp", "ImpwrkDatatypes", "Datatypes", "Fixedtext", bravavia.gen.vwrt.vdf.VDFDataType.STRING, 10, 0, 250, 0, null)};
            localVdf = new bravavia.gen.vwrt.vdf.VDF(vdfEntryArr);
        }
        bravavia.gen.vwrt.vdf.VDF retVDF;
        try
        {
            // Each caller gets its own initialized clone, and the template stays untouched. Any
            // failure is rethrown as a GenException that carries the original exception's type
            // name.
            retVDF = (bravavia.gen.vwrt.vdf.VDF) localVdf.Clone();
            retVDF.InitViewData();
            return retVDF;
        }
        catch (Exception e)
        {
            throw new bravavia.gen.csu.exception.GenException(e.GetType().Name + " caught, Clone is not supported in VDF");
        }

    }

    /// <summary>
    ///Get the vdf of this instance of view.
    ///
    /// </summary>
    /// <returns> VDF

    /// </returns>

    public bravavia.gen.vwrt.vdf.VDF GetVDF()
    {
        bravavia.gen.vwrt.vdf.VDF localVDF = EXAMPLE9_IA.GetViewDefinition();
        // Entry 0 takes the count, entry 1 the character 'Y' for each used row, and entry 2 each
        // used row's text. Entries 1 and 2 both get CountUsed equal to the count, so 2 rows gives
        // CountUsed 2 on each.
        localVDF.Entries[0].DataValue.Data = _Impgrp_MA;
        for (int i0 = 0; i0 < _Impgrp_MA; i0++)
        {
            ((bravavia.gen.vwrt.vdf.VDFEntryObject[])localVDF.Entries[1].DataValue.Data)[i0].Data = 'Y';
        }
        localVDF.Entries[1].CountUsed = (short) _Impgrp_MA;
        for (int i0 = 0; i0 < _Impgrp_MA; i0++)
        {
            ((bravavia.gen.vwrt.vdf.VDFEntryObject[])localVDF.Entries[2].DataValue.Data)[i0].Data = _ImpwrkDatatypesFixedtext[i0];
        }
        localVDF.Entries[2].CountUsed = (short) _Impgrp_MA;
        return localVDF;
    }

    //Set view from the vdf. Use defaults if there are no values in
    // VDF


    public void SetFromVDF(bravavia.gen.vwrt.vdf.VDF vdf)
    {
        // A null count falls back to CharAttr.GetDefaultValue(), and the resulting count bounds
        // both row loops below.
        if (vdf.Entries[0].DataValue.Data != null)
        {
            _Impgrp_MA = (System.Int32) vdf.Entries[0].DataValue.Data;
        }
        else
        {
            _Impgrp_MA = bravavia.gen.vwrt.types.CharAttr.GetDefaultValue();
        }
        for (int i0 = 0; i0 < _Impgrp_MA; i0++)
        {
            // A null row value takes the attribute default, while slots at or past the count keep
            // their earlier contents.
            if (((bravavia.gen.vwrt.vdf.VDFEntryObject[])vdf.Entries[1].DataValue.Data)[i0].Data != null)
            {
                _Impgrp_AC[i0] = (System.Char) ((bravavia.gen.vwrt.vdf.VDFEntryObject[])vdf.Entries[1].DataValue.Data)[i0].Data;
            }
            else
            {
                _Impgrp_AC[i0] = bravavia.gen.vwrt.types.CharAttr.GetDefaultValue();
            }
        }
        for (int i0 = 0; i0 < _Impgrp_MA; i0++)
        {
            if (((bravavia.gen.vwrt.vdf.VDFEntryObject[])vdf.Entries[2].DataValue.Data)[i0].Data != null)
            {
                _ImpwrkDatatypesFixedtext[i0] = (System.String) ((bravavia.gen.vwrt.vdf.VDFEntryObject[])vdf.Entries[2].DataValue.Data)[i0].Data;
            }
            else
            {
                _ImpwrkDatatypesFixedtext[i0] = bravavia.gen.vwrt.types.FixedStringAttr.GetDefaultValue(250);
            }
        }
    }

    /// <summary>
    ///Copy values from a view to this view.
    ///
    /// </summary>
    /// <param name="orig">- view to be copied from

    /// </param>

    public void CopyFrom(bravavia.gen.vwrt.IImportView orig)
    {
        CopyFrom((EXAMPLE9_IA) orig);
    }

    public void CopyFrom(EXAMPLE9_IA orig)
    {
        // All ten slots are copied element by element into this view's own arrays, whatever the
        // count.
        Impgrp_MA = orig.Impgrp_MA;
        for (int cp = 0; cp < 10; cp++)
        {
            Impgrp_AC[cp] = orig.Impgrp_AC[cp];
            ImpwrkDatatypesFixedtext_AS[cp] = orig.ImpwrkDatatypesFixedtext_AS[cp];
            ImpwrkDatatypesFixedtext[cp] = orig.ImpwrkDatatypesFixedtext[cp];
        }
    }
}
}
