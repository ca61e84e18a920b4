/*
 * Holds an export view with a row count and three ten-slot arrays, and converts it to and from a
 * VDF record. GetViewDefinition builds a cached three-entry template and hands each caller a fresh
 * clone, which GetVDF fills and SetFromVDF reads. Entry 0 carries the row count, and entries 1 and
 * 2 carry the per-row values. A static pool lets callers reuse instances through GetInstance and
 * FreeInstance, with Reset clearing any state left by the previous user.
 */
using System;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.vdf;
using bravavia.gen.csu;
using bravavia.gen.csu.exception;

namespace lorrevex
{
[Serializable]
public class EXAMPLE7_OA : ViewBase, IExportView
{
    public int Expgrp_MA
    {
        get
        {
      return _Expgrp_MA;
        }
        set
        {
      _Expgrp_MA = value;
        }
    }

    /// <summary>
    /// Number of used rows in the arrays; the VDF methods read and write only rows 0 through this
    /// value minus one.
    /// </summary>
    private int          _Expgrp_MA;

    public char[] Expgrp_AC
    {
        get
        {
            return _Expgrp_AC;
        }
        set
        {
            _Expgrp_AC = value;
        }
    }

    public char[] ExpwrkDatatypesFixedtext_AS
    {
        get
        {
            return _ExpwrkDatatypesFixedtext_AS;
        }
        set
        {
            _ExpwrkDatatypesFixedtext_AS = value;
        }
    }

    public string[] ExpwrkDatatypesFixedtext
    {
        get
        {
            return _ExpwrkDatatypesFixedtext;
        }
        set
        {
            _ExpwrkDatatypesFixedtext = value;
        }
    }

    /// <summary>
    /// Ten slots each, matching the ten occurrences declared for entries 1 and 2 in
    /// GetViewDefinition.
    /// </summary>
    private char[]       _Expgrp_AC = new char[ 10];
    private char[]       _ExpwrkDatatypesFixedtext_AS = new char[ 10];
    private string[]     _ExpwrkDatatypesFixedtext = new string[ 10];

    public EXAMPLE7_OA() : 
  base()
    {
        Reset();
    }

    public EXAMPLE7_OA( EXAMPLE7_OA orig) : 
  base()
    {
        Expgrp_MA             = orig.Expgrp_MA;
        // The target arrays already exist from the field initializers, so copying their full
        // length of ten fits the source arrays of the same size.
        Array.Copy( orig._Expgrp_AC, Expgrp_AC, Expgrp_AC.Length);
        Array.Copy( orig._ExpwrkDatatypesFixedtext_AS, ExpwrkDatatypesFixedtext_AS, ExpwrkDatatypesFixedtext_AS.Length);
        Array.Copy( orig._ExpwrkDatatypesFixedtext, ExpwrkDatatypesFixedtext, ExpwrkDatatypesFixedtext.Length);
    }

    private static VDF localVdf = null;


    /// <summary>
    /// Up to 30 returned instances shared by all threads; countFree is the number of filled slots
    /// and changes only while freeArray is locked.
    /// </summary>
    private static EXAMPLE7_OA[] freeArray = new EXAMPLE7_OA[30];
    private static int countFree = 0;

	/*
	 * This is the fastest way to get an object instance, other than 
	 *  new EXAMPLE7_OA().
	 *
	 * This instance must be freed with FreeInstance() when done.
	 *
	 * If a pooled instance is not available, a new one is created.
	 * call EXAMPLE7_OA.FreeInstance() when the view is done.
	 */
	public static new EXAMPLE7_OA GetInstance()
	{
		// The unlocked test skips locking when the pool looks empty; the locked repeat is needed
		// because another thread may take the last instance between the two tests.
		if (countFree != 0)
		{
			lock (freeArray)
			{
				if (countFree != 0)
				{
					EXAMPLE7_OA x = freeArray[--countFree];

					// The slot is cleared so the pool keeps no reference to an instance in use,
					// and Reset gives the caller default values instead of the previous user's
					// data.
					freeArray[countFree] = null;
					x.Reset();
					return x;
				}
			}
		}

		return new EXAMPLE7_OA();
	}

	/*
	 * Return this instance to the free pool. You must not set or get 
	 *   any properties on this view after doing this. If a method is 
	 *   used that takes a view and that view has been freed, you may 
	 *   get unexpected results.
	 */
	public void FreeInstance()
	{
		lock(freeArray)
		{
			// Once 30 instances are pooled, this one is not stored and is simply left
			// unreferenced.
			if (countFree < freeArray.Length)
			{
				freeArray[countFree++] = this;
			}
		}
	}

    public override object Clone(){ return new EXAMPLE7_OA(this);}

    public void Reset()
    {
        _Expgrp_MA             = 0;

        // Every slot is reset to a single space, whatever the row count is.
        for(int _I = 0; _I<10; _I++)
        {
            _Expgrp_AC[ _I] = ' ';
            _ExpwrkDatatypesFixedtext_AS[ _I] = ' ';
            _ExpwrkDatatypesFixedtext[ _I] = " ";
        }
    }

    public static new VDF GetViewDefinition()
    {
      if( localVdf == null)
      {
        localVdf = new VDF( new VDFEntry[]{
          new VDFEntry( 1, "Expgrp", "", "", "MA", VDFDataType.LONG, (short)1, (short)0, 4, (short)0, null)
         , new VDFEntry( 2, "Expgrp", "", "", "AC", VDFDataType.CHAR, (short)10, (short)0, 1, (short)0, null)
         , new VDFEntry( 3, "Expgrp", "ExpwrkDatatypes", "Datatypes", "Fixedtext", VDFDataType.STRING, (short)10, (short)0, 250, (short)0, null)
        });
      }

      try
      {
        // Each caller gets its own initialised copy, so values written by GetVDF stay out of the
        // cached template.
        VDF _vdf = (VDF)localVdf.Clone();
        _vdf.InitViewData();
        return _vdf;
      }
      catch(Exception e)
      {
        // Any failure is rethrown as a GenException that keeps only the original exception's type
        // name.
        throw new GenException( e.GetType().Name + " caught, Clone is not supported in VDF");
      }
    }

    public void SetFromVDF( VDF vdf)
    {
        if(vdf.Entries[0].DataValue.Data != null)
        {
            _Expgrp_MA = (int) vdf.Entries[0].DataValue.Data;
        }
        else
        {
            _Expgrp_MA = CharAttr.GetDefaultValue();
        }

        // With a count of 2, only rows 0 and 1 are read; later slots keep their earlier values,
        // and a null element gets the default value.
        for(int _I = 0; _I < _Expgrp_MA; _I++)
        {
            if (((VDFEntryObject[])vdf.Entries[1].DataValue.Data)[_I].Data != null)
            {
                _Expgrp_AC[_I] = (char) ((VDFEntryObject[])vdf.Entries[1].DataValue.Data)[_I].Data;
            }
            else
            {
                _Expgrp_AC[_I] = CharAttr.GetDefaultValue();
            }
        }

        for(int _I = 0; _I < _Expgrp_MA; _I++)
        {
            if (((VDFEntryObject[])vdf.Entries[2].DataValue.Data)[_I].Data != null)
            {
                _ExpwrkDatatypesFixedtext[_I] = (string) ((VDFEntryObject[])vdf.Entries[2].DataValue.Data)[_I].Data;
            }
            else
            {
                _ExpwrkDatatypesFixedtext[_I] = FixedStringAttr.GetDefaultValue( 250);
            }
        }

    }

    public VDF GetVDF()
    {
        VDF _vdf = GetViewDefinition();
        
        _vdf.Entries[0].DataValue.Data = _Expgrp_MA;

        for(int _I = 0; _I < _Expgrp_MA; _I++)
        {
            ((VDFEntryObject[])_vdf.Entries[1].DataValue.Data)[_I].Data = 'Y';
        }

        // CountUsed tells readers how many occurrences are filled; a count of 3 fills rows 0 to 2
        // and sets CountUsed to 3.
        _vdf.Entries[1].CountUsed = (short)_Expgrp_MA;

        for(int _I = 0; _I < _Expgrp_MA; _I++)
        {
            ((VDFEntryObject[])_vdf.Entries[2].DataValue.Data)[_I].Data = _ExpwrkDatatypesFixedtext[_I];
        }

        _vdf.Entries[2].CountUsed = (short)_Expgrp_MA;

        return _vdf;
    }

    public void CopyFrom(IExportView orig)
    {
        // The cast throws InvalidCastException when orig is a different view type.
        CopyFrom((EXAMPLE7_OA) orig);
    }

    public void CopyFrom(EXAMPLE7_OA orig)
    {
        Expgrp_MA = orig.Expgrp_MA;

        // All ten slots are copied whatever Expgrp_MA is, unlike the VDF methods.
        for(int _I = 0; _I < 10; _I++)
        {
            Expgrp_AC[_I] = orig.Expgrp_AC[_I];
            ExpwrkDatatypesFixedtext_AS[_I] = orig.ExpwrkDatatypesFixedtext_AS[_I];
            ExpwrkDatatypesFixedtext[_I] = orig.ExpwrkDatatypesFixedtext[_I];
        }
    }
}
}
