using System;
using bravavia.gen.vwrt;

namespace bravavia.gen.abrt.trace
{
	/// <summary>
	///   PadText is a Pad entry that contains text, such as a INT, or other text sent to the Pad
	///   from a C# method call. Done in this manner, the Pad lines will be numbered correctly in Trace,
	///   while the view, group, obj, op, line number will all the zeros.
	/// </summary>
	public class PadText
	{

		public const int LASTLINE = -1;

		// must be thread safe.  This can be done be synchronizing access
		// to the static freeArray when we get or free a line.  This is also where
		// we want to allocate from the pool a new pad line
		// always allocate 20 entries
		private static PadText[] freeArray = new PadText[20];

		private static int _CountFree;

		private String _LineText;
		private int _LineNumber;
		private int _LineSubNumber;

		private PadText(int newLineNumber, String newLineText)
		{
			Reset(newLineNumber, newLineText);
		}

		private PadText(int newLineNumber, int newLineSubNumber, String newLineText)
		{
			Reset(newLineNumber, newLineSubNumber, newLineText);
		}

		public static PadText GetInstance(int newLineNumber, String newLineText)
		{
			return GetInstance(newLineNumber, 0, newLineText);
		}

		public static PadText GetInstance(int newLineNumber, int newLineSubNumber, String newLineText)
		{
			// This unlocked count check is only a fast path; the count is read again under the
			// lock before an entry is taken.
			if (_CountFree > 0)
			{
				PadText padText;
				lock (freeArray)
				{
					if (_CountFree <= 0)
					{
						return new PadText(newLineNumber, newLineSubNumber, newLineText);
					}
					// Entries are taken from the top of the stack, and the slot is nulled so the
					// pool does not keep a reference to an instance handed out.
					padText = freeArray[--_CountFree];
					freeArray[_CountFree] = null;
					padText.Reset(newLineNumber, newLineSubNumber, newLineText);
					return padText;
				}
			}
			else
			{
				return new PadText(newLineNumber, newLineSubNumber, newLineText);
			}
		}

		public void FreeInstance()
		{
			// The pool holds at most 20 entries; anything freed beyond that is left for garbage
			// collection. Nothing stops the same instance being freed twice.
			lock (freeArray)
			{
				if (_CountFree < freeArray.Length)
					freeArray[_CountFree++] = this;
			}
		}

		public void Reset(int newLineNumber, String newLineText)
		{
			Reset(newLineNumber, 0, newLineText);
		}

		public void Reset(int newLineNumber, int newLineSubNumber, String newLineText)
		{
			// Null text is stored as an empty string, so GetLineText and ToString never return
			// null text.
			if (newLineText == null)
				_LineText = "";
			else
				_LineText = newLineText;
			_LineNumber = newLineNumber;
			_LineSubNumber = newLineSubNumber;
		}

		public override String ToString()
		{
			String returnString = System.Environment.NewLine;
			if (_LineText == null) _LineText = "";

			return "PadText:  line number = " + _LineNumber + returnString +
				"          line sub number = " + _LineSubNumber + returnString +
				"          line text = " + _LineText + returnString;
		}

		public String GetLineText()
		{
			if (_LineText == null) _LineText = "";
			return _LineText;
		}
		public void SetLineText(String newValue)
		{
			if (newValue == null)
			{
				_LineText = "";
			}
			else
			{
				_LineText = newValue;
			}
		}
		public int GetLineNumber()
		{
			return _LineNumber;
		}
		public void SetLineNumber(int newValue)
		{
			_LineNumber = newValue;
		}
		public int GetLineSubNumber()
		{
			return _LineSubNumber;
		}
		public void SetLineSubNumber(int newValue)
		{
			_LineSubNumber = newValue;
		}

	}
}
