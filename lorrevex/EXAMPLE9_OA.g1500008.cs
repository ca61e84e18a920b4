/*
 * Carries an export group of up to ten rows, made of a row count plus three ten-slot arrays, to
 * and from a VDF record. GetViewDefinition creates the three-entry template on first use and hands
 * out initialized clones. GetVDF writes the first Expgrp_MA rows into such a clone, and SetFromVDF
 * reads that many rows back. Views are recycled through a static pool of thirty via GetInstance
 * and FreeInstance, and this pool is separate from the import view's pool.
 */
namespace lorrevex {

using System;

[global::System.Serializable]
public class EXAMPLE9_OA: bravavia.gen.vwrt.ViewBase, bravavia.gen.vwrt.IExportView
{

    private static bravavia.gen.vwrt.vdf.VDF localVdf = null;

    /// <summary>
    /// Count of used rows. With a value of 2, the VDF methods move slots 0 and 1 and leave slots 2
    /// to 9 alone.
    /// </summary>
    private Int32 _Expgrp_MA;

    public Int32 Expgrp_MA
    {
        set
        {
            _Expgrp_MA = value;
        }
        get
        {

            return _Expgrp_MA;

        }

    }

    private char[] _Expgrp_AC = new char[10];

    /// <summary>
    /// Reset and CopyFrom index slots 0 to 9, so any replacement array must hold at least ten
    /// elements.
    /// </summary>
    public char[] Expgrp_AC
    {
        set
        {
            _Expgrp_AC = value;
        }
        get
        {

            return _Expgrp_AC;

        }

    }

    private char[] _ExpwrkDatatypesFixedtext_AS = new char[10];

    public char[] ExpwrkDatatypesFixedtext_AS
    {
        set
        {
            _ExpwrkDatatypesFixedtext_AS = value;
        }
        get
        {

            return _ExpwrkDatatypesFixedtext_AS;

        }

    }

    private string[] _ExpwrkDatatypesFixedtext = new string[10];

    public string[] ExpwrkDatatypesFixedtext
    {
        set
        {
            _ExpwrkDatatypesFixedtext = value;
        }
        get
        {

            return _ExpwrkDatatypesFixedtext;

        }

    }

    private static EXAMPLE9_OA[] freeArray = new EXAMPLE9_OA[30];

    private static Int32 countFree = 0;

    public EXAMPLE9_OA() : base()
    {
        Reset();
    }

    /// <summary>
    /// Fresh arrays come from the field initializers, and each of the ten elements is copied into
    /// them, so orig's arrays are never shared.
    /// </summary>
    public EXAMPLE9_OA(EXAMPLE9_OA orig): base()
    {
        Expgrp_MA = orig.Expgrp_MA;
        System.Array.Copy(orig._Expgrp_AC, Expgrp_AC, Expgrp_AC.Length);
        System.Array.Copy(orig._ExpwrkDatatypesFixedtext_AS, ExpwrkDatatypesFixedtext_AS, ExpwrkDatatypesFixedtext_AS.Length);
        System.Array.Copy(orig._ExpwrkDatatypesFixedtext, ExpwrkDatatypesFixedtext, ExpwrkDatatypesFixedtext.Length);
    }

    /// <summary>
    /// Hands out the last view pushed by FreeInstance, or a new one if none is pooled. The empty
    /// check is repeated under the lock in case a concurrent caller emptied the pool after the
    /// first check.
    /// </summary>
    public static EXAMPLE9_OA GetInstance()
    {

        if (countFree == 0)
        {
            return new EXAMPLE9_OA();
        }
        lock (freeArray)
        {
            if (countFree == 0)
            {
                return new EXAMPLE9_OA();
            }
            EXAMPLE9_OA freeView;
            freeView = freeArray[--countFree];
            freeArray[countFree] = null;
            // A pooled view still holds its old values until this reset.
            freeView.Reset();
            return freeView;
        }
    }

    /// <summary>
    /// The view is pushed as is, and when thirty are already held it is dropped from the pool.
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
        return new EXAMPLE9_OA(this);
    }

    public void Reset()
    {
        Expgrp_MA = 0;
        for (int i = 0; i < 10; i++)
        {
            Expgrp_AC[i] = ' ';
            ExpwrkDatatypesFixedtext_AS[i] = ' ';
            ExpwrkDatatypesFixedtext[i] = " ";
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
        if (localVdf == null)
        {
            // These entries are read and written by index 0, 1 and 2 elsewhere in this class, so
            // reordering them would misroute the data.
            bravavia.gen.vwrt.vdf.VDFEntry[] vdfEntryArr = new bravavia.gen.vwrt.vdf.VDFEntry[] {new bravavia.gen.vwrt.vdf.VDFEntry(1, "Expgrp", "", "", "MA", bravavia.gen.vwrt.vdf.VDFDataType.PSTD3, 1, 0, 4, 0, null), new bravavia.gen.vwrt.vdf.VDFEntry(2, "Expgrp", "", "", "AC", bravavia.gen.vwrt.vdf.VDFDataType.CHAR, 10, 0, 1, 0, null), new bravavia.gen.vwrt.vdf.VDFEntry(3, "Expgrp", "ExpwrkDatatypes", "Datatypes", "Fixedtext", bravavia.gen.vwrt.vdf.VDFDataType.STRING, 10, 0, 250, 0, null)};
            localVdf = new bravavia.gen.vwrt.vdf.VDF(vdfEntryArr);
        }
        bravavia.gen.vwrt.vdf.VDF retVDF;
        try
        {
            // The caller receives a separate clone with its view data initialized. Any exception
            // is replaced by a GenException naming the caught type.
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
        bravavia.gen.vwrt.vdf.VDF localVDF = EXAMPLE9_OA.GetViewDefinition();
        // Entry 0 receives the count, entry 1 a 'Y' per used row, and entry 2 the text of each
        // used row. CountUsed on entries 1 and 2 matches the count, for example 4 rows gives 4 on
        // both.
        localVDF.Entries[0].DataValue.Data = _Expgrp_MA;
        for (int i0 = 0; i0 < _Expgrp_MA; i0++)
        {
            ((bravavia.gen.vwrt.vdf.VDFEntryObject[])localVDF.Entries[1].DataValue.Data)[i0].Data = 'Y';
        }
        localVDF.Entries[1].CountUsed = (short) _Expgrp_MA;
        for (int i0 = 0; i0 < _Expgrp_MA; i0++)
        {
            ((bravavia.gen.vwrt.vdf.VDFEntryObject[])localVDF.Entries[2].DataValue.Data)[i0].Data = _ExpwrkDatatypesFixedtext[i0];
        }
        localVDF.Entries[2].CountUsed = (short) _Expgrp_MA;
        return localVDF;
    }

    //Set view from the vdf. Use defaults if there are no values in
    // VDF


    public void SetFromVDF(bravavia.gen.vwrt.vdf.VDF vdf)
    {
        // A null count becomes CharAttr.GetDefaultValue(), and that value then limits both loops.
        if (vdf.Entries[0].DataValue.Data != null)
        {
            _Expgrp_MA = (System.Int32) vdf.Entries[0].DataValue.Data;
        }
        else
        {
            _Expgrp_MA = bravavia.gen.vwrt.types.CharAttr.GetDefaultValue();
        }
        for (int i0 = 0; i0 < _Expgrp_MA; i0++)
        {
            // Null row values are replaced by the attribute default, and slots beyond the count
            // are left unchanged.
            if (((bravavia.gen.vwrt.vdf.VDFEntryObject[])vdf.Entries[1].DataValue.Data)[i0].Data != null)
            {
                _Expgrp_AC[i0] = (System.Char) ((bravavia.gen.vwrt.vdf.VDFEntryObject[])vdf.Entries[1].DataValue.Data)[i0].Data;
            }
            else
            {
                _Expgrp_AC[i0] = bravavia.gen.vwrt.types.CharAttr.GetDefaultValue();
            }
        }
        for (int i0 = 0; i0 < _Expgrp_MA; i0++)
        {
            if (((bravavia.gen.vwrt.vdf.VDFEntryObject[])vdf.Entries[2].DataValue.Data)[i0].Data != null)
            {
                _ExpwrkDatatypesFixedtext[i0] = (System.String) ((bravavia.gen.vwrt.vdf.VDFEntryObject[])vdf.Entries[2].DataValue.Data)[i0].Data;
            }
            else
            {
                _ExpwrkDatatypesFixedtext[i0] = bravavia.gen.vwrt.types.FixedStringAttr.GetDefaultValue(250);
            }
        }
    }

    /// <summary>
    ///Copy values from a view to this view.
    ///
    /// </summary>
    /// <param name="orig">- view to be copied from

    /// </param>

    public void CopyFrom(bravavia.gen.vwrt.IExportView orig)
    {
        CopyFrom((EXAMPLE9_OA) orig);
    }

    public void CopyFrom(EXAMPLE9_OA orig)
    {
        // Copies every one of the ten slots into this view's existing arrays, independent of the
        // row count.
        Expgrp_MA = orig.Expgrp_MA;
        for (int cp = 0; cp < 10; cp++)
        {
            Expgrp_AC[cp] = orig.Expgrp_AC[cp];
            ExpwrkDatatypesFixedtext_AS[cp] = orig.ExpwrkDatatypesFixedtext_AS[cp];
            ExpwrkDatatypesFixedtext[cp] = orig.ExpwrkDatatypesFixedtext[cp];
        }
    }
}
}
