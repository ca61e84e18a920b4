/*
 * Computes a four-character Soundex code: the first character of the upper-cased input, followed
 * by up to three digits from GetCharacterCode and padded with zeros. Input may contain only
 * letters and space separators; anything else, or an empty string, sets an error and returns the
 * empty string.
 */
using System;
using System.Globalization;

using bravavia.gen.exits;
using bravavia.gen.vwrt;
using bravavia.gen.localizationrt;

namespace bravavia.gen.abrt.functions
{
	public class Soundex
	{
		public static String Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, String source)
		{
			globdata.GetErrorData().SetFunctionName("Soundex");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);
			
			if (source == null || source.Length == 0)
			{
				globdata.GetErrorData().SetErrorMessageNumber(1000);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
				return "";
			}
			source = source.ToUpper();
			for (int ii = 0; ii < source.Length; ii++)
			{
				if (string.Compare(Char.GetUnicodeCategory(source[ii]).ToString(), UnicodeCategory.SpaceSeparator.ToString()) != 0 && !Char.IsLetter(source[ii]))
				{
					globdata.GetErrorData().SetErrorMessageNumber(1001);
					globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "InputIsInvalid", null, globdata.GetStateData().Culture));
				return "";
				}
			}
			String SoundString = source.Substring(0,1);
			// Starting with the first letter's code as the previous code stops that letter, and
			// any adjacent letter with the same code, from also being written as a digit.
			int PrevSoundCode = GetCharacterCode( source[0] );
			int SoundCode = 0;
			for( int ii = 0 ; ii < source.Length ; ii++ )
			{
				SoundCode = GetCharacterCode( source[ii] );
				// A repeat of the previous code is skipped. The previous code is cleared only when
				// the next character neither continues the run nor is H or W, which lets a later
				// letter with the same code be written.
				if( SoundCode == PrevSoundCode )
				{
					if( ii+1 < source.Length )
					{
						int NextSoundCode = GetCharacterCode( source[ii+1] );
						if( SoundCode == NextSoundCode || NextSoundCode == 7 )
						{
							//skip this one
						}
						else
						{
							PrevSoundCode = 0;
						}
					}
				}
				else if( SoundCode == 0 )
				{
					PrevSoundCode = 0;
				}
				else if( SoundCode == 7 ) //Skip H and W
				{
					//skip this one
				}
				else
				{
					if( SoundString.Length < 4 )
						SoundString += Convert.ToString( SoundCode );
					PrevSoundCode = SoundCode;
				}
			}
			// ROBERT traces to R, then B gives 1, R gives 6 and T gives 3, for R163. LEE yields
			// only L and is padded to L000.
			while( SoundString.Length < 4 )
			{
				SoundString += "0";
			}
			return SoundString;
		}

		/// <summary>
		/// Vowels, Y, spaces and every other character map to 0, which separates runs. H and W map
		/// to 7 and are skipped without separating.
		/// </summary>
		private static int GetCharacterCode( char ch )
		{
			switch( ch )
			{
			case 'B':
			case 'F':
			case 'P':
			case 'V':
				return 1;		
			case 'C':
			case 'G':
			case 'J':
			case 'K':
			case 'Q':
			case 'S':
			case 'X':
			case 'Z':
				return 2;
			case 'D':
			case 'T':
				return 3;
			case 'L':
				return 4;
			case 'M':
			case 'N':
				return 5;
			case 'R':
				return 6;
			case 'H':
			case 'W':
				return 7;
			default:
				return 0;
			}
		}

	}
}
