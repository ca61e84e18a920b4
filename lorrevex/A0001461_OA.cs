/*
 * Holds the exported group of up to ten rows: a count of used rows, a character per row and a text
 * per row. Instances are pooled: GetInstance takes a free instance from a static stack of 30 slots
 * under a lock and resets it, and FreeInstance pushes it back. GetViewDefinition builds a shared
 * three-entry definition once and hands out clones. GetVDF fills such a clone from the first
 * Expgrp_MA rows, and SetFromVDF reads the rows back the same way.
 */
using System;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.vdf;
using bravavia.gen.vwrt.types;
using bravavia.gen.vwrt.serialize;
using bravavia.gen.csu.exception;

namespace lorrevex
{
[Serializable()]
public class A0001461_OA: ViewBase, IExportView {


	/// <summary>
	/// Count of used rows. SetFromVDF and GetVDF loop up to it, so a value above 10 makes their
	/// array indexing throw.
	/// </summary>
	private int _Expgrp_MA;
	public int Expgrp_MA {
		get { return _Expgrp_MA; }
		set { _Expgrp_MA = value; }
	}
	private char[] _Expgrp_AC = new char[10];
	public char[] Expgrp_AC {
		get { return _Expgrp_AC; }
		set { _Expgrp_AC = value; }
	}
	/// <summary>
	/// Not part of the view definition, so GetVDF and SetFromVDF never read or write it.
	/// </summary>
	private char[] _ExpwrkDatatypesFixedtext_AS = new char[10];
	public char[] ExpwrkDatatypesFixedtext_AS {
		get { return _ExpwrkDatatypesFixedtext_AS; }
		set { _ExpwrkDatatypesFixedtext_AS = value; }
	}
	/// <summary>
	/// The view definition declares each row's text with length 250.
	/// </summary>
	private String[] _ExpwrkDatatypesFixedtext = new String[10];
	public String[] ExpwrkDatatypesFixedtext {
		get { return _ExpwrkDatatypesFixedtext; }
		set { _ExpwrkDatatypesFixedtext = value; }
	}

	/// <summary>
	/// Built by the first GetViewDefinition call. Callers only ever receive clones of it.
	/// </summary>
	private static VDF localVdf = null;
	/// <summary>
	/// Stack of recycled instances. countFree is the number of filled slots counted from index 0,
	/// and both are changed only while freeArray is locked.
	/// </summary>
	private static A0001461_OA[] freeArray = new A0001461_OA[30];
	private static int countFree = 0;

	public A0001461_OA() {
		Reset();
	}

	/// <summary>
	/// The field initializers have already allocated fresh ten-element arrays, so CopyTo fills
	/// those instead of sharing orig's arrays.
	/// </summary>
	public A0001461_OA(A0001461_OA orig) {
		Expgrp_MA = orig.Expgrp_MA;
		orig._Expgrp_AC.CopyTo(Expgrp_AC, 0);
		orig._ExpwrkDatatypesFixedtext_AS.CopyTo(ExpwrkDatatypesFixedtext_AS, 0);
		orig._ExpwrkDatatypesFixedtext.CopyTo(ExpwrkDatatypesFixedtext, 0);
	}

	public static A0001461_OA GetInstance()
	{
		// The unlocked test is a fast path. It is repeated inside the lock because another thread
		// may take the last instance in between.
		if (countFree != 0)
		{
			lock (freeArray)
			{
				if (countFree != 0)
				{
					A0001461_OA revInstance;
					// Pre-decrement pops the top: with countFree 3, slot 2 is taken and countFree
					// becomes 2. The slot is cleared so the pool holds no reference to an instance
					// in use.
					revInstance = freeArray[--countFree];
					freeArray[countFree] = null;
					revInstance.Reset();
					return revInstance;
				}
			}
		}
		return new A0001461_OA();
	}


	public void FreeInstance()
	{
		lock(freeArray)
		{
			// With 30 instances already pooled, this one is not stored. The caller must not touch
			// the instance afterwards, since GetInstance may hand it out and Reset it.
			if (countFree < freeArray.Length)
			     freeArray[countFree++] = this;
		}
	}

	public override Object Clone() {
		return new A0001461_OA(this);
	}

	public void Reset() {
		Expgrp_MA = 0;
		for (int i=0; i<10; i++) {
			Expgrp_AC[i] = ' ';
			ExpwrkDatatypesFixedtext_AS[i] = ' ';
			ExpwrkDatatypesFixedtext[i] = " ";
		}
	}

	/// <summary>
	/// Entries in order: the count as INT, AC as 10 occurrences of CHAR, and Fixedtext as 10
	/// occurrences of MCHAR with length 250.
	/// </summary>
	public static VDF GetViewDefinition() {
		if (localVdf == null) {
			VDFEntry[] entries = new VDFEntry[3];
			entries[0] = new VDFEntry(1, "Expgrp", "", "", "MA", VDFDataType.INT, 1, 0, 4, 0, null);
			entries[1] = new VDFEntry(2, "Expgrp", "", "", "AC", VDFDataType.CHAR, 10, 0, 1, 0, null);
			entries[2] = new VDFEntry(3, "Expgrp", "ExpwrkDatatypes", "Datatypes", "Fixedtext", VDFDataType.MCHAR, 10, 0, 250, 0, null);
			localVdf = new VDF(entries);
		}
		VDF ret;
		try {
			// The clone gives each caller its own copy, so InitViewData and later data writes
			// leave the shared definition untouched. Any failure is rethrown as GenException.
			ret = (VDF) localVdf.Clone();
			ret.InitViewData();
		}
		catch (Exception e) {
			throw new GenException(e.GetType().Name+" caught, Clone is not supported in VDF");
		}
		return ret;
	}

	public void SetFromVDF(VDF vdf) {

		if (vdf.Entries[0].DataValue.Data != null) {
			_Expgrp_MA = (int) vdf.Entries[0].DataValue.Data;
		}
		else {
			_Expgrp_MA = bravavia.gen.vwrt.types.CharAttr.GetDefaultValue();
		}

		// Only the first Expgrp_MA rows are read. Rows past the count keep whatever they held
		// before.
		for (int Impgrp_rgvi=0; Impgrp_rgvi<Expgrp_MA; Impgrp_rgvi++) {
			if (((VDFEntryObject[]) vdf.Entries[1].DataValue.Data)[Impgrp_rgvi].Data != null) {
				_Expgrp_AC[Impgrp_rgvi] = (char) ((VDFEntryObject[]) vdf.Entries[1].DataValue.Data)[Impgrp_rgvi].Data;
			}
			else {
				_Expgrp_AC[Impgrp_rgvi] = bravavia.gen.vwrt.types.CharAttr.GetDefaultValue();
			}
		}

		for (int Impgrp_rgvi=0; Impgrp_rgvi<Expgrp_MA; Impgrp_rgvi++) {
			if (((VDFEntryObject[]) vdf.Entries[2].DataValue.Data)[Impgrp_rgvi].Data != null) {
				_ExpwrkDatatypesFixedtext[Impgrp_rgvi] = (String) ((VDFEntryObject[]) vdf.Entries[2].DataValue.Data)[Impgrp_rgvi].Data;
			}
			else {
				_ExpwrkDatatypesFixedtext[Impgrp_rgvi] = bravavia.gen.vwrt.types.FixedStringAttr.GetDefaultValue(250);
			}
		}
	}

	/// <summary>
	/// For MA 3, rows 0 to 2 get text from the fields and an AC value of 'Y', and both entries get
	/// CountUsed 3.
	/// </summary>
	public VDF GetVDF() {
		VDF vdf = GetViewDefinition();
		vdf.Entries[0].DataValue.Data = _Expgrp_MA;
		for (int Impgrp_rgvi=0; (Impgrp_rgvi < Expgrp_MA); Impgrp_rgvi++) {
			 ((VDFEntryObject[]) vdf.Entries[1].DataValue.Data)[Impgrp_rgvi].Data = 'Y';
		}
		vdf.Entries[1].CountUsed = (short) _Expgrp_MA;

		for (int Impgrp_rgvi=0; (Impgrp_rgvi < Expgrp_MA); Impgrp_rgvi++) {
			((VDFEntryObject[]) vdf.Entries[2].DataValue.Data)[Impgrp_rgvi].Data = _ExpwrkDatatypesFixedtext[Impgrp_rgvi];
		}
		vdf.Entries[2].CountUsed = (short) _Expgrp_MA;
		return vdf;
	}

	public void CopyFrom(IExportView orig) {
		// Throws InvalidCastException when orig is another view type.
		CopyFrom((A0001461_OA) orig);
	}

	public void CopyFrom(A0001461_OA orig) {
		Expgrp_MA = orig.Expgrp_MA;
		for (int i=0; i<10; i++) {
			Expgrp_AC[i] = orig.Expgrp_AC[i];
			ExpwrkDatatypesFixedtext_AS[i] = orig.ExpwrkDatatypesFixedtext_AS[i];
			ExpwrkDatatypesFixedtext[i] = orig.ExpwrkDatatypesFixedtext[i];
		}
	}

}
}
