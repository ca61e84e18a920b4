using System;

namespace bravavia.gen.fmrt
{
	/// <summary>
	/// Edit pattern characters of numeric and text fields, and the domain types of the time
	/// formats, as Domain reads them.
	/// </summary>
	public class WindowPanel
	{
		public const char EP9 = '9';
		public const char EPZ = 'Z';
		public const char EPSTAR = '*';
		public const char EPDOLLAR = '$';
		public const char EPPLUS = '+';
		public const char EPMINUS = '-';
		public const char EPX = 'X';
		public const char EPXwidth = '\uFF38';
		public const char FMTTMS = 'Q';
		public const char FMTTIM = 'T';
		public const char FMTDAT = 'D';
	}
}
