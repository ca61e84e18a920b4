using bravavia.gen.vwrt;
using bravavia.gen.vwrt.vdf;

namespace testapp
{
	/// <summary>
	/// Import view of the test step FIELDS: the amount its entry field takes, and the selection
	/// indicators the window manager writes for the rows of its list box and of its varying size
	/// table.
	/// </summary>
	[System.Serializable]
	public class FIELDS_IA : ViewBase, IImportView
	{
		private char _Amount_AS;
		private double _Amount;
		private int _Impgrp_MA;
		private string[] _ImpSel = new string[3];
		private string[] _VarySel = new string[3];

		public char Amount_AS
		{
			get { return _Amount_AS; }
			set { _Amount_AS = value; }
		}

		public double Amount
		{
			get { return _Amount; }
			set { _Amount = value; }
		}

		public int Impgrp_MA
		{
			get { return _Impgrp_MA; }
			set { _Impgrp_MA = value; }
		}

		public string[] ImpSel
		{
			get { return _ImpSel; }
			set { _ImpSel = value; }
		}

		public string[] VarySel
		{
			get { return _VarySel; }
			set { _VarySel = value; }
		}

		public FIELDS_IA()
		{
			Reset();
		}

		public void Reset()
		{
			Amount_AS = ' ';
			Amount = 0.0;
			Impgrp_MA = 0;
			for (int i = 0; i < _ImpSel.Length; i++)
				_ImpSel[i] = _VarySel[i] = " ";
		}

		public override object Clone()
		{
			FIELDS_IA copy = (FIELDS_IA)MemberwiseClone();
			copy._ImpSel = (string[])_ImpSel.Clone();
			copy._VarySel = (string[])_VarySel.Clone();
			return copy;
		}

		public void CopyFrom(IImportView view)
		{
			FIELDS_IA orig = (FIELDS_IA)view;
			Amount_AS = orig.Amount_AS;
			Amount = orig.Amount;
			Impgrp_MA = orig.Impgrp_MA;
			System.Array.Copy(orig._ImpSel, _ImpSel, _ImpSel.Length);
			System.Array.Copy(orig._VarySel, _VarySel, _VarySel.Length);
		}

		// The step's views stay on the client: none goes to a server as a view descriptor.
		public void SetFromVDF(VDF vdf) { }

		public VDF GetVDF() { return null; }

		public void FreeInstance() { }
	}
}
