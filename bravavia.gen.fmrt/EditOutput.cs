using System;

namespace bravavia.gen.fmrt
{
	/// <summary>
	/// Letters of the date, time and timestamp edit patterns Domain reads.
	/// </summary>
	public class EditOutput
	{
		public const char EC = 'C';
		public const char EY = 'Y';
		public const char EM = 'M';
		public const char ED = 'D';
		public const char EJ = 'J';
		public const char EH = 'H';
		public const char EI = 'I';
		public const char EN = 'N';
		public const char ES = 'S';
	}
}
