using bravavia.gen.vwrt;
using bravavia.gen.vwrt.vdf;

namespace testapp
{
	/// <summary>
	/// Import view of the test step SECOND: the amount a transfer from FIELDS carries.
	/// </summary>
	[System.Serializable]
	public class SECOND_IA : ViewBase, IImportView
	{
		private double _Carried;

		public double Carried
		{
			get { return _Carried; }
			set { _Carried = value; }
		}

		public void Reset() { Carried = 0.0; }

		public override object Clone() { return MemberwiseClone(); }

		public void CopyFrom(IImportView view) { Carried = ((SECOND_IA)view).Carried; }

		public void SetFromVDF(VDF vdf) { }

		public VDF GetVDF() { return null; }

		public void FreeInstance() { }
	}

	/// <summary>
	/// Export view of the test step SECOND: the carried amount its window shows.
	/// </summary>
	[System.Serializable]
	public class SECOND_OA : ViewBase, IExportView
	{
		private double _Shown;

		public double Shown
		{
			get { return _Shown; }
			set { _Shown = value; }
		}

		public void Reset() { Shown = 0.0; }

		public override object Clone() { return MemberwiseClone(); }

		public void CopyFrom(IExportView view) { Shown = ((SECOND_OA)view).Shown; }

		public void SetFromVDF(VDF vdf) { }

		public VDF GetVDF() { return null; }

		public void FreeInstance() { }
	}
}
