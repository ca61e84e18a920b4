/*
 * Holds what the FIELDS action block writes back: the doubled amount in Total, a command's outcome
 * in Result, and the list box rows in ExpName and ExpSel, with their count in Expgrp_MA. Reset
 * blanks text to single spaces and numbers to zero, and Clone and CopyFrom give each instance
 * arrays of its own.
 */
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.vdf;

namespace testapp
{
	/// <summary>
	/// Export view of the test step FIELDS: the doubled amount, a result text, and the rows of its
	/// list box with their selection indicators.
	/// </summary>
	[System.Serializable]
	public class FIELDS_OA : ViewBase, IExportView
	{
		private char _Total_AS;
		private double _Total;
		private char _Result_AS;
		private string _Result;
		private int _Expgrp_MA;
		/// <summary>
		/// FIELDS writes three names here and sets Expgrp_MA to 3, so this length must stay in step
		/// with its name list.
		/// </summary>
		private string[] _ExpName = new string[3];
		private string[] _ExpSel = new string[3];

		public char Total_AS
		{
			get { return _Total_AS; }
			set { _Total_AS = value; }
		}

		public double Total
		{
			get { return _Total; }
			set { _Total = value; }
		}

		public char Result_AS
		{
			get { return _Result_AS; }
			set { _Result_AS = value; }
		}

		public string Result
		{
			get { return _Result; }
			set { _Result = value; }
		}

		public int Expgrp_MA
		{
			get { return _Expgrp_MA; }
			set { _Expgrp_MA = value; }
		}

		public string[] ExpName
		{
			get { return _ExpName; }
			set { _ExpName = value; }
		}

		public string[] ExpSel
		{
			get { return _ExpSel; }
			set { _ExpSel = value; }
		}

		public FIELDS_OA()
		{
			Reset();
		}

		public void Reset()
		{
			Total_AS = ' ';
			Total = 0.0;
			Result_AS = ' ';
			Result = " ";
			Expgrp_MA = 0;
			// One loop clears both arrays, which holds only while ExpSel is at least as long as
			// ExpName.
			for (int i = 0; i < _ExpName.Length; i++)
			{
				_ExpName[i] = " ";
				_ExpSel[i] = " ";
			}
		}

		public override object Clone()
		{
			// MemberwiseClone shares the arrays, so each is cloned to keep writes to the copy off
			// the original.
			FIELDS_OA copy = (FIELDS_OA)MemberwiseClone();
			copy._ExpName = (string[])_ExpName.Clone();
			copy._ExpSel = (string[])_ExpSel.Clone();
			return copy;
		}

		public void CopyFrom(IExportView view)
		{
			// A view of any other type fails this cast with InvalidCastException.
			FIELDS_OA orig = (FIELDS_OA)view;
			Total_AS = orig.Total_AS;
			Total = orig.Total;
			Result_AS = orig.Result_AS;
			Result = orig.Result;
			Expgrp_MA = orig.Expgrp_MA;
			// Elements go into this view's existing arrays, so the source arrays need at least as
			// many elements.
			System.Array.Copy(orig._ExpName, _ExpName, _ExpName.Length);
			System.Array.Copy(orig._ExpSel, _ExpSel, _ExpSel.Length);
		}

		/// <summary>
		/// These three members do nothing, and GetVDF yields null.
		/// </summary>
		public void SetFromVDF(VDF vdf) { }

		public VDF GetVDF() { return null; }

		public void FreeInstance() { }
	}
}
