namespace bravavia.gen.abrt.functions {

	public class DateFormat {

	  public static System.String Execute (System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, int date, System.String format)
	  {
		// The function name is recorded and the error fields are reset at entry, so the error
		// functions report on the latest call only.
		globdata.GetErrorData().SetFunctionName("DateFormat");
		globdata.GetErrorData().SetErrorMessage("");
		globdata.GetErrorData().SetErrorMessageNumber(0);

	    if(null == format)
              {  format = "";   }
	      else
		{
		 bool     inRealFormat = false;
          System.Text.StringBuilder sb = new System.Text.StringBuilder(format);
		// Walks the format and tracks whether the position is inside a single-quoted literal.
		// Outside a literal, a doubled quote ('') has its first quote turned into a backslash and
		// is stepped over. That leaves \' so .NET formatting prints one literal quote.
		for (int i = 0; i < sb.Length; i++)
                   {
                 if (inRealFormat)
                         {
                          if (sb[i] == '\'')
                                    {     inRealFormat = false;    }
                     }
                         else
                         {  if (sb[i] == '\'')
                             { inRealFormat = true;
                                    if (sb[i+1]  == '\'' )
                                     { sb[i++] = '\\';    }
                             }
                         }

                   }
          format = sb.ToString();

		// A one-letter custom format such as "d" is read by .NET as a standard format specifier,
		// so a % prefix is added to force the custom meaning. For example, "d" alone would give a
		// short date, while "%d" gives just the day, 15.
		switch (format)
		   {
		   case "d":
		            format = "%d";

          break;
	      case "M":
	              format = "%M";

	 break;
	     case "y":
	              format = "%y";
	          break;
            }

	   }

     // The date arrives as an int such as 20240315, so its decimal text is parsed as yyyyMMdd with
     // invariant culture. A value such as 2024315 does not fit the pattern, and ParseExact throws.
     System.DateTime dat =System.DateTime.ParseExact(date.ToString(),"yyyyMMdd",System.Globalization.DateTimeFormatInfo.InvariantInfo);
		// A null format is set to empty above, so both null and "" give the default US layout. For
		// example, 20240315 becomes "03/15/2024".
		if (format.Length == 0)
		        {
		      return dat.ToString("MM/dd/yyyy", System.Globalization.DateTimeFormatInfo.InvariantInfo);
	     	}
		else
	   		{
		        return dat.ToString(format,System.Globalization.DateTimeFormatInfo.InvariantInfo);
	    	}
	  }
	}

} // package


namespace bravavia.gen.abrt.functions {
  public class DeleteFile {
	  public static int  Execute (System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, System.String filename)
    {
		globdata.GetErrorData().SetFunctionName("DeleteFile");
		globdata.GetErrorData().SetErrorMessage("");
		globdata.GetErrorData().SetErrorMessageNumber(0);
		if(filename == null || filename.Trim().Length == 0)
		{
			globdata.GetErrorData().SetErrorMessageNumber(301);
			globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
	       return -1;
		}
		else
		{
       // Surrounding spaces are trimmed before the path is built, so " a.txt " and "a.txt" name
       // the same file.
       filename = filename.Trim();
       System.IO.FileInfo file = new System.IO.FileInfo (filename);
		if(file == null)
		{
			globdata.GetErrorData().SetErrorMessageNumber(301);
			globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
		    return -1;
		}
		else
		{ lock(FileHandle.handleList)
		    {
				for(int i = 0; i < FileHandle.handleList.Count; i++)
				{
					// A file that is currently in the open-handle list is refused with 305 rather
					// than deleted. The check holds the list lock so that handles cannot be added
					// or removed while it is scanned.
					if(file.FullName.Equals(((FileHandle)FileHandle.handleList[i]).fileInfo.FullName))
					{
						globdata.GetErrorData().SetErrorMessageNumber(305);
						globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "FileAlreadyOpen", null, globdata.GetStateData().Culture));
				        return -1;
					}
				} // For
			}

			try
			{
				// A missing file is reported as 311 with "file does not exist", not as a thrown
				// exception. The result is 1 on success and -1 on any failure.
				if(!file.Exists)
				{
					globdata.GetErrorData().SetErrorMessageNumber(311);
					globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "IOException", new System.String[]{"file does not exist"}, globdata.GetStateData().Culture));
				return -1;
				}

				file.Delete();
				return 1;
			}
			catch (System.Exception ex)
			{
				globdata.GetErrorData().SetErrorMessageNumber(305);
				globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "UnexpectedException", new System.String[]{ex.Message}, globdata.GetStateData().Culture));
				return -1;
			}
		}
		}
	} // Execute
  }

} // namespace

namespace bravavia.gen.abrt.functions {
  /// <summary>
  /// Calculates e raised to a given power.
  /// </summary>
  public class ExponentOf_e
  {
    /// <summary>
    /// This method calculates e raised to any power.
    /// </summary>
    /// <param name="rp1">Unused</param>
    /// <param name="power">any power</param>
    /// <returns> Exponent value </returns>
    public static double Execute (System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, double power)
    {
	  globdata.GetErrorData().SetFunctionName("ExponentOf_e");
	  globdata.GetErrorData().SetErrorMessage("");
	  globdata.GetErrorData().SetErrorMessageNumber(0);
	  // Inputs above 40 are refused with 503 and -1. e^40 is about 2.35e17.
	  if (power > 40.0)
      {
	    globdata.GetErrorData().SetErrorMessageNumber(503);
	    globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "InputValueTooLarge", new System.String[]{"40.0"}, globdata.GetStateData().Culture));
        return -1.0;
      }
      return System.Math.Exp(power);
    }
  }

} // package


namespace bravavia.gen.abrt.functions {
  public class Factorial
  {
    /// <summary>
    /// This method calculates factorial of a number.
    /// </summary>
    /// <param name="rp1">Unused</param>
    /// <param name="number">number</param>
    /// <returns> factorial value </returns>
    public static double Execute (System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, int number)
    {
	  globdata.GetErrorData().SetFunctionName("Factorial");
	  globdata.GetErrorData().SetErrorMessage("");
	  globdata.GetErrorData().SetErrorMessageNumber(0);
  	  // Only 0 to 25 are accepted. Anything else returns -2 with error 502.
  	  if (number < 0 || number > 25 )
      {
	    globdata.GetErrorData().SetErrorMessageNumber(502);
	    globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "InputOutOfRange", new System.String[]{"0","25"}, globdata.GetStateData().Culture));
  	  return -2;
      }

	  if (number == 0)
	  {
		return 0;
	   }
       double answer = 1;
       for ( int i = 2; i <= number; i++)
       {
          answer = answer * i;
       }
       return answer;
    }

    public static double Execute (System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, double number)
    {
      // The double is truncated toward zero before the range check, so 5.7 is computed as 5.
      return Execute(rp1, rp2, globdata, (int)number);
    }
  }

} // package
namespace bravavia.gen.abrt.functions {

  public class FileExists
  {
	  public static int  Execute (System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, System.String filename)
    {
		globdata.GetErrorData().SetFunctionName("FileExists");
		globdata.GetErrorData().SetErrorMessage("");
		globdata.GetErrorData().SetErrorMessageNumber(0);

		if(filename == null || filename.Trim().Length == 0){
			globdata.GetErrorData().SetErrorMessageNumber(301);
			globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
	       return -1;
		}
		else
		{
			filename = filename.Trim();
			System.IO.FileInfo file = new System.IO.FileInfo (filename);
			if(file == null){
				globdata.GetErrorData().SetErrorMessageNumber(301);
				globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
		    return -1;
			}
			else
			{
				// A file that is open in the handle list counts as existing without touching the
				// disk. Otherwise the result is 1 if the file exists, 0 if it does not, and -1 on
				// error.
				lock(FileHandle.handleList){
					for(int i = 0; i < FileHandle.handleList.Count; i++){
						if(file.FullName.Equals(((FileHandle)FileHandle.handleList[i]).fileInfo.FullName)){
							return 1;
						}
					}
				}
				try
				{
					if(file.Exists)
					{
						return 1;
					}
					return 0;
				}
				catch (System.Exception ex)
				{
					globdata.GetErrorData().SetErrorMessageNumber(305);
					globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "UnexpectedException", new System.String[]{ex.Message}, globdata.GetStateData().Culture));
					return -1;
				}
			}
		} // else file
	} // Execute
  }

} // package
namespace bravavia.gen.abrt.functions {
/// <summary>
/// One entry per file opened by the runtime. The static handleList is shared by all callers and
/// must be locked while it is read or changed. Each handle is locked on its own while its reader is
/// used.
/// </summary>
public class FileHandle {

	private static int lastId = 0;
	public static System.Collections.ArrayList handleList = new System.Collections.ArrayList();

	public int id;
	public System.IO.FileInfo fileInfo = null;
	public System.IO.StreamReader reader = null;
	public System.IO.StreamWriter writer = null;
	/// <summary>
	/// Counts the lines returned by GetText through this handle.
	/// </summary>
	public int linesRead = 0;

	public FileHandle(){
		// Ids start at 1 and rise with each handle created, so 0 never names a handle. The
		// increment is not under a lock.
		id = ++lastId;
	}

	public override System.String ToString()
	{
		System.String str = System.Environment.NewLine;
		System.String lFile = "null", lWriter = "null", lReader = "null";
		if(fileInfo != null) lFile = fileInfo.ToString();
		if(writer != null) lWriter = writer.ToString();
		if(reader != null) lReader = reader.ToString();

		return "FileHandle: id = " + id + str + "            FileInfo System.Object = " + lFile + str
			 + "            Reader System.Object = " + lReader + str + "            Writer System.Object = " + lWriter + str
			 + "            Lines Read = " + linesRead + str;
	}
} // Class
} // Package


namespace bravavia.gen.abrt.functions {

  public class FileLength
  {
	  public static int  Execute (System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, System.String filename)
    {
		globdata.GetErrorData().SetFunctionName("FileLength");
		globdata.GetErrorData().SetErrorMessage("");
		globdata.GetErrorData().SetErrorMessageNumber(0);

		if(filename == null || filename.Trim().Length == 0)
		{
			globdata.GetErrorData().SetErrorMessageNumber(301);
			globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
	       return -1;
		}
		else
		{
			filename = filename.Trim();
			System.IO.FileInfo file = new System.IO.FileInfo (filename);
			if(file == null)
			{
				globdata.GetErrorData().SetErrorMessageNumber(301);
				globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
		    return -1;
			}
			else
			{
				FileHandle handle = null;

				lock(FileHandle.handleList)
				{
					for(int i = 0; i < FileHandle.handleList.Count; i++)
					{
						// Paths are compared by FullName here. If several handles match, the last
						// match is used.
						if(file.FullName.Equals(((FileHandle)FileHandle.handleList[i]).fileInfo.FullName))
						{
							handle = (FileHandle)FileHandle.handleList[i];
						}
					}
				} // lock

				if(handle != null)
				{
					// An open handle with a writer is refused with 308, so a length is only
					// reported for files opened for reading or not open at all.
					if(handle.writer != null)
					{
						globdata.GetErrorData().SetErrorMessageNumber(308);
						globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "FileWriteOnly", null, globdata.GetStateData().Culture));
						return -1;
					}

					lock(handle)
					{
						try
						{
							// The length is cast to int, so values above int.MaxValue (2147483647)
							// do not fit.
							return (int)handle.fileInfo.Length;
						}
						catch (System.Exception ex)
						{
							globdata.GetErrorData().SetErrorMessageNumber(305);
							globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "UnexpectedException", new System.String[]{ex.Message}, globdata.GetStateData().Culture));
							return -1;
						}
					}
				}

				try
				{
					if(file.Exists)
					{
						return (int)file.Length;
					}
					// A missing file returns -1, but no error number is set, so the error state
					// stays at 0.
					return -1;
				}
				catch (System.Exception ex)
				{
					globdata.GetErrorData().SetErrorMessageNumber(305);
					globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "UnexpectedException", new System.String[]{ex.Message}, globdata.GetStateData().Culture));
					return -1;
				}
			}
		} // else file
	} // Execute
  }

} // package


namespace bravavia.gen.abrt.functions {

  public class Filler
  {
    public static System.String Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, System.String source, int occurrances)
    {
	  globdata.GetErrorData().SetFunctionName("Filler");
	  globdata.GetErrorData().SetErrorMessage("");
	  globdata.GetErrorData().SetErrorMessageNumber(0);
      if(source == null || source.Length == 0)
      {
	    globdata.GetErrorData().SetErrorMessageNumber(1000);
	    globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
	    return "";
      }
      // A count of zero or less gives "" with error 506. An empty or null source gives "" with
      // error 1000. For example, ("ab", 3) gives "ababab".
      if(occurrances <= 0)
      {
	    globdata.GetErrorData().SetErrorMessageNumber(506);
	    globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "InputIsZeroOrNegative", null, globdata.GetStateData().Culture));
	    return "";
      }

      System.Text.StringBuilder buffer = new System.Text.StringBuilder("");
      for(int i = 0; i < occurrances; i++)
        {
          buffer.Append(source);
      }
      return buffer.ToString();
    }

    /// <summary>
    /// This method return replaces a source string with a
    /// given number of copies of same string. If the occurrance
    /// is 0 an empty string is returned.
    /// </summary>
    /// <param name="rp1">Unused</param>
    /// <param name="source">source string</param>
    /// <param name="occurrances">integer value</param>
    /// <returns>string representing concatenated string</returns>
    public static System.String Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, System.String source, double occurrances)
    {
      // The double count is truncated toward zero, so 2.9 repeats twice and 0.5 fails as zero.
      return Execute (rp1, rp2, globdata, source, (int) occurrances);
    }
  }

} // package


namespace bravavia.gen.abrt.functions {

  public class FindReplaceString
  {
    /// <summary>
    /// This method replaces all occurrances of a search string with the replacement
    /// string and returns the resultant string.
    /// The search target object passed in must not be empty.
    /// The replace target variable passed in can be an empty.
    /// </summary>
    /// <param name="rp1">Unused</param>
    /// <param name="source">Source string.</param>
    /// <param name="find">Target to search for.</param>
    /// <param name="replace">Target to replace with.</param>
    /// <returns>New string with replaced instances.</returns>
    public static System.String Execute (System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, System.String source, System.String find, System.String replace)
    {
	  globdata.GetErrorData().SetFunctionName("FindReplaceString");
	  globdata.GetErrorData().SetErrorMessage("");
	  globdata.GetErrorData().SetErrorMessageNumber(0);
      if(source == null || find == null )
      {
	    globdata.GetErrorData().SetErrorMessageNumber(1000);
	    globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
	    return "";
      }
      if(replace == null)   {   replace = ""; }
      // Trailing spaces are cut from source, find and replace before matching, so "x  " searches
      // for "x". A string of spaces only is left as it is by this loop.
      int i = source.Length - 1;
      for(; i >= 0; i--)
      {
         if(source[i] != ' ')
		 {
			break;
		 }
      } // for
      if(i >= 0 && i < source.Length - 1)   {   source = source.Substring (0, i+1); }

      i = find.Length - 1;
      for(; i >= 0; i--)
      {
         if(find[i] != ' ')
		 {
			break;
		 }
      } // for
      if(i >= 0 && i < find.Length - 1)     {   find = find.Substring (0, i+1);   }

      i = replace.Length - 1;
      for(; i >= 0; i--)
      {
         if(replace[i] != ' ')
		 {
			break;
		 }
      } // for
      if(i >= 0 && i < replace.Length - 1)  {   replace = replace.Substring (0, i+1);    }

      // An empty source or find after trimming is rejected, because StringBuilder.Replace throws
      // on an empty search string. An empty replace deletes each match.
      if(source.Length == 0 || find.Length == 0)
      {
		globdata.GetErrorData().SetErrorMessageNumber(1000);
		globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "MissingMandatoryParm", null, globdata.GetStateData().Culture));
		return "";
      }
      System.Text.StringBuilder buffer = new System.Text.StringBuilder(source);

      buffer.Replace(find, replace, 0, buffer.Length);
      return      buffer.ToString();
    }
  }

} // package


namespace bravavia.gen.abrt.functions {

  public class Floor
  {
    /// <summary>
    /// This method return the largest integer &lt;= the provided double.
    /// </summary>
    /// <param name="rp1">Unused</param>
    /// <param name="data">double value</param>
    /// <returns> the largest integer not greater than the source, as a double</returns>
    public static double Execute (System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, double data)
    {
	  globdata.GetErrorData().SetFunctionName("Floor");
	  globdata.GetErrorData().SetErrorMessage("");
	  globdata.GetErrorData().SetErrorMessageNumber(0);

      // Math.Floor rounds toward negative infinity. For example, -2.5 gives -3.0.
      return System.Math.Floor(data);
    }
  }

} // package

namespace bravavia.gen.abrt.functions {

  public class GetBlue
  {
    /// <summary>
    /// This method extracts the BLUE component from the provided RGB color code.
    /// </summary>
    /// <param name="rgb">rgb - integer value indicating a color code
    /// using the RGB ( Red Green Blue ) color model.</param>
    /// <returns>returns the BLUE component</returns>
    public static int Execute (System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, int rgb)
    {
	  globdata.GetErrorData().SetFunctionName("GetBlue");
	  globdata.GetErrorData().SetErrorMessage("");
	  globdata.GetErrorData().SetErrorMessageNumber(0);

      // Only 24-bit values from 0 to 0xFFFFFF (16777215) are accepted, so the alpha byte is never
      // set. For example, 0x123456 gives blue 0x56 (86), green 0x34 (52) and red 0x12 (18).
      if(rgb < 0 || rgb > 0xffffff)
      {
	    globdata.GetErrorData().SetErrorMessageNumber(100);
	    globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "RGBValueOutOfRange", new System.String[]{"0","16777215"}, globdata.GetStateData().Culture));
	    return -1;
      }
      return System.Drawing.Color.FromArgb(rgb).B;
    }

    /// <summary>
    /// This method extracts the BLUE component from the provided RGB color code.
    /// </summary>
    /// <param name="rgb">rgb - integer value indicating a color code
    /// using the RGB ( Red Green Blue ) color model.</param>
    /// <returns>returns the BLUE component</returns>
    public static int Execute (System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, double rgb)
    {
      // The double is truncated to int before the range check, so 255.9 is read as 255.
      return Execute(rp1, rp2, globdata, (int)rgb);
    }
  }

} // package


namespace bravavia.gen.abrt.functions {

  public class GetFunctionErrorDescription
  {
    public static System.String Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata)
    {
      // Returns "FunctionName: message" only when the last call left a non-zero error number, and
      // "" otherwise.
      if(globdata.GetErrorData().GetErrorMessageNumber() != 0)
      {
        return globdata.GetErrorData().GetFunctionName() + ": " + globdata.GetErrorData().GetErrorMessage();
      }

      return "";
    }
  }

} // package
namespace bravavia.gen.abrt.functions {

  public class GetFunctionErrorNumber
  {
    public static int Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata)
    {
		  // Returns the number left by the most recent function call. 0 means that call succeeded.
		  return globdata.GetErrorData().GetErrorMessageNumber();
    }
  }

} // package


namespace bravavia.gen.abrt.functions {

  public class GetGreen
  {
    /// <summary>
    /// This method extracts the GREEN component from the
    /// provided RGB color code.
    /// </summary>
    /// <param name="rgb">rgb - integer value indicating a color code
    /// using the RGB ( Red Green Blue ) color model.</param>
    /// <returns>returns the GREEN component</returns>
    public static int Execute (System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, int rgb)
    {
	  globdata.GetErrorData().SetFunctionName("GetGreen");
	  globdata.GetErrorData().SetErrorMessage("");
	  globdata.GetErrorData().SetErrorMessageNumber(0);

      if(rgb < 0  || rgb > 0xffffff)
      {
	    globdata.GetErrorData().SetErrorMessageNumber(100);
	    globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "RGBValueOutOfRange", new System.String[]{"0","16777215"}, globdata.GetStateData().Culture));
	    return -1;
      }
      return System.Drawing.Color.FromArgb(rgb).G;
    }

    /// <summary>
    /// This method extracts the GREEN component from the
    /// provided RGB color code.
    /// </summary>
    /// <param name="rgb">rgb - integer value indicating a color code
    /// using the RGB ( Red Green Blue ) color model.</param>
    /// <returns>returns the GREEN component</returns>
    public static int Execute (System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, double rgb)
    {
      return Execute(rp1, rp2, globdata, (int)rgb);
    }
  }

} // package


namespace bravavia.gen.abrt.functions {

  public class GetRed
  {
    /// <summary>
    /// This method extracts the RED component from the
    /// provided RGB color code.
    /// </summary>
    /// <param name="rgb">rgb - integer value indicating a color code
    /// using the RGB ( Red Green Blue ) color model.</param>
    /// <returns>returns the RED component</returns>
    public static int Execute (System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, int rgb)
    {
	  globdata.GetErrorData().SetFunctionName("GetRed");
	  globdata.GetErrorData().SetErrorMessage("");
	  globdata.GetErrorData().SetErrorMessageNumber(0);

      if(rgb < 0 || rgb > 0xffffff)
      {
	    globdata.GetErrorData().SetErrorMessageNumber(100);
	    globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "RGBValueOutOfRange", new System.String[]{"0","16777215"}, globdata.GetStateData().Culture));
	    return -1;
      }
      return System.Drawing.Color.FromArgb(rgb).R;
    }

    /// <summary>
    /// This method extracts the RED component from the
    /// provided RGB color code.
    /// </summary>
    /// <param name="rgb">rgb - integer value indicating a color code
    /// using the RGB ( Red Green Blue ) color model.</param>
    /// <returns>returns the RED component</returns>
    public static int Execute (System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, double rgb)
    {
      return Execute(rp1, rp2, globdata, (int)rgb);
    }
  }

} // package


namespace bravavia.gen.abrt.functions {

  public class GetText
  {
	  public static System.String Execute (System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, int fileId)
    {
		globdata.GetErrorData().SetFunctionName("GetText");
		globdata.GetErrorData().SetErrorMessage("");
		globdata.GetErrorData().SetErrorMessageNumber(0);
		FileHandle handle = null;
		System.String retVal = null;

		lock(FileHandle.handleList)
		{
			for(int i = 0; i < FileHandle.handleList.Count; i++)
			{
				// Looks up the handle by the id that was given out when the file was opened. An
				// unknown id gives error 300 and "".
				if(fileId == ((FileHandle)FileHandle.handleList[i]).id)
				{
					handle = (FileHandle)FileHandle.handleList[i];
					break;
				}
			}
		} // lock

		if(handle == null)
		{
			globdata.GetErrorData().SetErrorMessageNumber(300);
			globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "InvalidFileNumber", null, globdata.GetStateData().Culture));
			return "";
		}

		// Reads happen under the handle's own lock, so two callers on one id never interleave a
		// ReadLine and the linesRead update.
		lock(handle)
		{
			if(handle.reader == null)
			{
				globdata.GetErrorData().SetErrorMessageNumber(308);
				globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "FileWriteOnly", null, globdata.GetStateData().Culture));
				return "";
			}
			try
			{
				retVal = handle.reader.ReadLine();
				// ReadLine returns null at end of file. This is reported as 313 with "", so
				// callers must check the error number to tell EOF from an empty line.
				if(retVal == null)
				{
					globdata.GetErrorData().SetErrorMessageNumber(313);
					globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "FileReadEOF", null, globdata.GetStateData().Culture));
					return "";
				}
				handle.linesRead++;
			}
			catch (System.IO.IOException ex)
			{
				globdata.GetErrorData().SetErrorMessageNumber(310);
				globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "IOException", new System.String[]{ex.Message}, globdata.GetStateData().Culture));
				return "";
			}
		}

		return retVal;
    }

    /// <summary>
    /// This method retrieves consecutive lines from the open file with the given id
    /// and presents these strings to the application to process.
    /// </summary>
    /// <param name="fileId">Id of the open file.</param>
    /// <returns>String.</returns>
    public static System.String Execute (System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, double fileId)
    {
      return Execute (rp1, rp2, globdata, (int)fileId);
    }
  }

} // package


namespace bravavia.gen.abrt.functions {
public class Invoker
{
	public static System.Object InvokeMethod (System.Object obj, System.String methodName, GlobData globdata, System.Type[] parmClasses, System.Object[] parmObjects)
	{
		return InvokeMethod (obj, methodName, globdata, parmClasses, parmObjects, null, false, null, null);
	}

	/// <summary>
	///  <br/>alias: InvokeMethod
	///  <br/>description: Invokes a method by name.
	///  <br/>
	///  <br/>return type: System.Object
	///  <br/>     Value returned by the method.
	///  <br/>
	///  <br/>parameter: obj (required, input)
	///  <br/>     Object on which method has to be called.
	///  <br/>
	///  <br/>parameter: methodName (required, input)
	///  <br/>     Method to be called.
	///  <br/>
	///  <br/>parameter: parmClasses (required, input)
	///  <br/>     Types of parameters being passed to method.
	///  <br/>
	///  <br/>parameter: parmObjects (required, input)
	///  <br/>     Parameters to be passed to method.
	/// </summary>
	public static System.Object InvokeMethod (System.Object obj, System.String methodName, GlobData globdata, System.Type[] parmClasses, System.Object[] parmObjects, System.Type retObjectType, bool isComplete, System.Object iefRuntimeParm1, IRuntimePStepContext iefRuntimeParm2)
	{
		globdata.GetErrorData().SetFunctionName("InvokeMethod");
		System.Object returnValue = null;
		// When a step context is given, it can take over the call. If it reports that it handled
		// the call, its pushed result is returned, or null if it pushed nothing, and reflection is
		// not used.
		if (iefRuntimeParm2 != null)
		{
			System.Collections.Stack iefReturnStack = new System.Collections.Stack();
			if (iefRuntimeParm2.InvokeMethod(obj, methodName, globdata, parmClasses, parmObjects, retObjectType, isComplete, iefReturnStack))
			{
				// override
				if (iefReturnStack.Count == 0)
				{
					return null;
				}
				return iefReturnStack.Pop();
			}
		}

		// Bad arguments and exceptions set ErrorEncountered to 'Y' and LastStatus to "IE" and
		// return null, so callers must check the error state rather than the return value.
		if (obj == null || methodName == null || methodName.Length == 0)
		{
			globdata.GetErrorData().SetErrorEncountered('Y');
			globdata.GetErrorData().SetLastStatus("IE");
			globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "InvokeMethodInvalidParm", null, globdata.GetStateData().Culture));
		} else
		{
			try
			{
				System.Type clazz = obj.GetType();
				// The method is found by exact name and parameter types on the runtime type of
				// obj.
				System.Reflection.MethodInfo method = clazz.GetMethod(methodName, parmClasses);
				returnValue = method.Invoke(obj, parmObjects);

			}
			catch (System.Exception ex)
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "InvokeMethodUnexpectedException", new System.String[]{ex.Message}, globdata.GetStateData().Culture));
			}
		}
		return returnValue;
	}

	/// <summary>
	///  <br/>alias: GetProperty
	///  <br/>description: Gets the value of a property.
	///  <br/>
	///  <br/>return type: System.Object
	///  <br/>     Gets the value of a property.
	///  <br/>
	///  <br/>parameter: obj (required, input)
	///  <br/>     Object being queried.
	///  <br/>
	///  <br/>parameter: propertyName (required, input)
	///  <br/>     Name of the property to be queried.
	///  <br/>
	///  <br/>parameter: indices (required, input)
	///  <br/>     Index of the property being queried.
	///  <br/>
	/// </summary>
	public static System.Object GetProperty (System.Object obj, System.String propertyName, GlobData globdata, int[] indices)
	{
		// int indices are boxed into object[] so they can be passed through the general overload,
		// which unboxes them back to Int32.
		System.Object[] objectIndices = null;
		if (indices != null)
		{
			objectIndices = new System.Object[indices.Length];
			for (int i = 0; i < indices.Length; i++)
			{
				objectIndices[i] = (System.Object) indices[i];
			}
		}
		return GetProperty (obj, propertyName, globdata, objectIndices, null, false, null, null);
	}

	public static System.Object GetProperty (System.Object obj, System.String propertyName, GlobData globdata, System.Object[] indices, System.Type retObjectType, bool isComplete, System.Object iefRuntimeParm1, IRuntimePStepContext iefRuntimeParm2)
	{
		globdata.GetErrorData().SetFunctionName("GetProperty");
		System.Object returnValue = null;
		if (obj == null || propertyName == null || propertyName.Length == 0)
		{
			globdata.GetErrorData().SetErrorEncountered('Y');
			globdata.GetErrorData().SetLastStatus("IE");
			globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "GetPropertyInvalidParm", null, globdata.GetStateData().Culture));
		} else
		{

			if (iefRuntimeParm2 != null)
			{
				System.Collections.Stack iefReturnStack = new System.Collections.Stack();
				if (iefRuntimeParm2.GetProperty(obj, propertyName, globdata, indices, retObjectType, isComplete, iefReturnStack))
				{
					// override
					if (iefReturnStack.Count == 0)
					{
						return null;
					}
					return iefReturnStack.Pop();
				}
			}

			try
			{
				System.Reflection.FieldInfo field = null;
				try
				{
					field = obj.GetType().GetField(propertyName);
					if (field == null) throw new System.MissingFieldException(propertyName);
				}
				catch (System.Exception)
				{
					// The fallback retries with the first letter lowercased. For example, "Name"
					// becomes "name".
					System.Text.StringBuilder S = new System.Text.StringBuilder(propertyName);
					S[0] = System.Char.ToLower(S[0]);
					field = obj.GetType().GetField(S.ToString());
				}

				returnValue = field.GetValue(obj);

				// When indices are given, the element at those indices
				// is returned instead of the whole value. The number of indices must equal the
				// array rank. For example, int[2,3] needs two indices.
				if (indices != null && indices.Length > 0)
				{
					if (((System.Array) returnValue).Rank != indices.Length)
					{
						globdata.GetErrorData().SetErrorEncountered('Y');
						globdata.GetErrorData().SetLastStatus("IE");
						globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "GetPropertyIndexingError", null, globdata.GetStateData().Culture));
						return null;
					}

					int[] arrayIndex = new int[indices.Length];
					if (indices != null)
					{
						for (int i = 0; i < indices.Length; i++)
						{
							arrayIndex[i] = ((System.Int32) indices[i]);
						}
					}
					returnValue = ((System.Array) returnValue).GetValue(arrayIndex);
				}
			}
			catch (System.Exception ex)
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "GetPropertyUnexpectedException", new System.String[]{ex.Message}, globdata.GetStateData().Culture));
				returnValue = null;
			}
		}

		return returnValue;
	}

	/// <summary>
	///  <br/>alias: SetProperty
	///  <br/>description: Sets the value of a property.
	///  <br/>
	///  <br/>parameter: obj (required, input)
	///  <br/>     Object whose property is being set.
	///  <br/>
	///  <br/>parameter: propertyName (required, input)
	///  <br/>     Name of the property being set.
	///  <br/>
	///  <br/>parameter: value (required, input)
	///  <br/>     Value to be set for the property.
	///  <br/>
	///  <br/>parameter: indices (required, input)
	///  <br/>     Index of the property being set.
	///  <br/>
	/// </summary>
	public static void SetProperty (System.Object obj, System.String propertyName, GlobData globdata, System.Object value, int[] indices)
	{
		System.Object[] objectIndices = null;
		if (indices != null)
		{
			objectIndices = new System.Object[indices.Length];
			for (int i = 0; i < indices.Length; i++)
			{
				objectIndices[i] = (System.Object) indices[i];
			}
		}
		SetProperty(obj, propertyName, globdata, value, objectIndices, null, null);
	}

	public static void SetProperty (System.Object obj, System.String propertyName, GlobData globdata, System.Object value, System.Object[] indices, System.Object iefRuntimeParm1, IRuntimePStepContext iefRuntimeParm2)
	{
		globdata.GetErrorData().SetFunctionName("SetProperty");
		if (obj == null || propertyName == null || propertyName.Length == 0)
		{
			globdata.GetErrorData().SetErrorEncountered('Y');
			globdata.GetErrorData().SetLastStatus("IE");
			globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "SetPropertyInvalidParm", null, globdata.GetStateData().Culture));
		} else
		{
			// In this method the step context is consulted only after the arguments are validated,
			// and a true result means the value was already set.
			if (iefRuntimeParm2 != null)
				if (iefRuntimeParm2.SetProperty(obj, propertyName, globdata, value, indices))
					return;

			try
			{
				System.Reflection.FieldInfo field = null;
				try
				{
					field = obj.GetType().GetField(propertyName);
					if (field == null) throw new System.MissingFieldException(propertyName);
				}
				catch (System.Exception)
				{
					System.Text.StringBuilder S = new System.Text.StringBuilder(propertyName);
					S[0] = System.Char.ToLower(S[0]);
					field = obj.GetType().GetField(S.ToString());
				}

				System.Object retValue = field.GetValue(obj);

				// For an array field with indices, the element is written in place and the field
				// itself keeps the same array. Otherwise the whole field is replaced.
				if (indices != null && indices.Length > 0)
				{
					if (((System.Array) retValue).Rank != indices.Length)
					{
						globdata.GetErrorData().SetErrorEncountered('Y');
						globdata.GetErrorData().SetLastStatus("IE");
						globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "GetPropertyIndexingError", null, globdata.GetStateData().Culture));
						return;
					}

					int[] arrayIndex = new int[indices.Length];
					if (indices != null)
					{
						for (int i = 0; i < indices.Length; i++)
						{
							arrayIndex[i] = ((System.Int32) indices[i]);
						}
					}
					((System.Array) retValue).SetValue(value, arrayIndex);
				}
				else
				{
					field.SetValue(obj, value);
				}

			}
			catch (System.Exception ex)
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessage(bravavia.gen.localizationrt.MessageBundle.GetMessage("abrt", "SetPropertyUnexpectedException", new System.String[]{ex.Message}, globdata.GetStateData().Culture));
			}
		}
	}
}
} // package
