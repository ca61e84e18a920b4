using System;
using bravavia.gen.abrt;
using bravavia.gen.vwrt;

namespace lorrevex{

[Serializable]
public class EXAMPLE8_LA : ViewBase, ILocalView{


	//////////
	// attributes
	//////////
	private int	_Grp_MA;

	public int Grp_MA
	{
		get
		{
			return(_Grp_MA);
		}
		set
		{
			_Grp_MA = value;
		}
	}

	private char[] _Grp_AC = new char[10];

	public char[] Grp_AC
	{
		get
		{
			return(_Grp_AC);
		}
		set
		{
			_Grp_AC = value;
		}
	}

	private char[] _WrkDatatypesFixedtext_AS = new char[10];

	public char[] WrkDatatypesFixedtext_AS
	{
		get
		{
			return(_WrkDatatypesFixedtext_AS);
		}
		set
		{
			_WrkDatatypesFixedtext_AS = value;
		}
	}

	private string[] _WrkDatatypesFixedtext = new string[10];

	public string[] WrkDatatypesFixedtext
	{
		get
		{
			return(_WrkDatatypesFixedtext);
		}
		set
		{
			_WrkDatatypesFixedtext = value;
		}
	}

	private char[] _WrkDatatypesWholenumber_AS = new char[10];

	public char[] WrkDatatypesWholenumber_AS
	{
		get
		{
			return(_WrkDatatypesWholenumber_AS);
		}
		set
		{
			_WrkDatatypesWholenumber_AS = value;
		}
	}

	private int[] _WrkDatatypesWholenumber = new int[10];

	public int[] WrkDatatypesWholenumber
	{
		get
		{
			return(_WrkDatatypesWholenumber);
		}
		set
		{
			_WrkDatatypesWholenumber = value;
		}
	}

	/// <summary>
	/// Shared pool of reusable views, capped at 30; instances freed beyond that are dropped.
	/// </summary>
	private static EXAMPLE8_LA[]	freeArray = new EXAMPLE8_LA[30];
	private static int			countFree = 0;

	//////////
	// constructor
	//////////

	public EXAMPLE8_LA(): base()
	{
		Reset();
	}

	//////////
	// shallow copy constructor
	//////////
	public EXAMPLE8_LA(EXAMPLE8_LA orig)
	{
		Grp_MA = orig.Grp_MA;
		Array.Copy(orig.Grp_AC, Grp_AC, Grp_AC.Length);
		Array.Copy(orig.WrkDatatypesFixedtext_AS, WrkDatatypesFixedtext_AS, WrkDatatypesFixedtext_AS.Length);
		Array.Copy(orig.WrkDatatypesFixedtext, WrkDatatypesFixedtext, WrkDatatypesFixedtext.Length);
		Array.Copy(orig.WrkDatatypesWholenumber_AS, WrkDatatypesWholenumber_AS, WrkDatatypesWholenumber_AS.Length);
		Array.Copy(orig.WrkDatatypesWholenumber, WrkDatatypesWholenumber, WrkDatatypesWholenumber.Length);
	}

	//////////
	// Use these static methods instead of "new EXAMPLE8_LA()" to
	// leverage view object reuse for improved performance.
	//////////
	public static EXAMPLE8_LA GetInstance()
	{
		EXAMPLE8_LA		v;

		// Unlocked check first avoids taking the lock when the pool is empty; it is repeated under
		// the lock because another thread may have emptied the pool meanwhile.
		if(countFree == 0)
		{
			return(new EXAMPLE8_LA());
		}
		lock(freeArray)
		{
			if(countFree == 0)
			{
				return(new EXAMPLE8_LA());
			}
			v = freeArray[--countFree];
			// Clears the slot so the pool no longer holds a reference to an instance that has been
			// handed out.
			freeArray[ countFree ] = null;
			// A pooled instance is reset before reuse, so no data from its previous user survives.
			v.Reset();
			return(v);
		}
	}

	//////////
	// FreeInstance()
	// This must be called after you are finished using a view that you
	// instantiated with GetInstance().  Actually only necessary to call
	// FreeInstance(), if you plan to keep the view around (but not
	// making use of it) for a while.
	//////////
	public void FreeInstance()
	{
		lock(freeArray)
		{
			// A full pool silently ignores the instance.
			if(countFree < freeArray.Length)
			{
				freeArray[countFree++] = this;
			}
		}
	}

	//////////
	// clone
	//////////
	public override Object Clone()
	{
		return(new EXAMPLE8_LA(this));
	}

	//////////
	// reset
	//////////
	public void Reset()
	{
		Grp_MA = 0;
		// All arrays have ten elements, matching the group size of ten rows.
		for(int i = 0; i < 10; i++)
		{
			Grp_AC[i] = ' ';
			WrkDatatypesFixedtext_AS[i] = ' ';
			// Text rows reset to a single space, not null or empty.
			WrkDatatypesFixedtext[i] = " ";
			WrkDatatypesWholenumber_AS[i] = ' ';
			WrkDatatypesWholenumber[i] = 0;
		}
	}

}
}
