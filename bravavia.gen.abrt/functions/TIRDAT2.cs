using System;
using System.Globalization;
using bravavia.gen.vwrt.types;

namespace bravavia.gen.abrt.functions
{
	/// <summary>
	/// Date, Time and Timestamp Services
	/// </summary>
	public class TIRDAT2
	{

		/// <summary>
		/// The date format codes select the arithmetic used by every helper below, so each helper
		/// agrees on where year, month and day digits sit, e.g. 20240315 for CCYYMMDD.
		/// </summary>
		public const int DF_YYYYMMDD = 48;	// Gregorian Date in the format CCYYMMDD
		public const int DF_YYMMDD = 50;	// Date in the format YYMMDD with a two-digit presentation of the year, where the century is implied using function "GetSystemCentury".
		/// <summary>
		/// The century digit counts centuries from 1900: 0 is 19xx, 1 is 20xx, so 1240315 means
		/// 2024-03-15.
		/// </summary>
		public const int DF_CYYMMDD = 49;	// Date in the format CYYMMDD where C is the century and YY is the year within the century.
		public const int DF_YYYYNNN = 51;	// Date in the format YYYYNNN where NNN is the ordinal day where January 1 = 001 and December 31 = 365 or 366
		/// <summary>
		/// Time format codes follow the same pattern; all conversions go through HHMMSSTH, e.g.
		/// 134501250 is 13:45:01.250.
		/// </summary>
		public const int TF_HHMMSSTH = 64;	// Time in the format HHMMSSTH where TH is thousandths of a second
		public const int TF_HHMMSST = 65;	// Time in the format HHMMSST where T is tenths of a second
		public const int TF_HHMMSS = 66;    // Time in the format HHMMSS

		//This string is used to format both the timestamp and Date fields for working with .NET dates
		private const string timestampFormatString = "yyyyMMddHHmmssffffff";
		private const string dateFormatString = "yyyyMMdd";
		/// <summary>
		/// Nine digits: hours, minutes, seconds and three fraction digits, matching TF_HHMMSSTH.
		/// </summary>
		private const string timeFormatString = "HHmmssfff";

		/// <summary>
		/// A null date or time is skipped rather than rejected, so passing both as null returns
		/// true.
		/// </summary>
		public static bool Validate(IntAttr date, int dateFormat, IntAttr time, int timeFormat, StringAttr returnMessage)
		{
			//Validate the date if one is supplied
			if (date != null)
			{
				if (!ValidateDate(date, dateFormat, returnMessage))
					return false;
			}
			//Validate the time if one is supplied
			if (time != null)
			{
				if (!ValidateTime(time, timeFormat, returnMessage))
					return false;
			}
			return true;
		}

		public static bool ValidateDate(IntAttr date, int dateFormat, StringAttr returnMessage)
		{
			if (date == null)
			{
				if (returnMessage != null)
					returnMessage.Set("Invalid Date specified (null)");
				return false;
			}

			//Get the year
			short year = GetDateYearValue(date, dateFormat);
			// Only the year range is checked here; month and day get their own checks below.
			if (year < 0 || year > 9999)
			{
				if (returnMessage != null)
					returnMessage.Set("Invalid Date specified (year)");
				return false;
			}

			short maxDay, day;

			//Validate the day
			if (dateFormat == DF_YYYYNNN)
			{
				// Keeps the last three digits as the ordinal day, e.g. 2024060 gives 60.
				day = (short)(date.Get() - date.Get() / 1000 * 1000);
				if (year != 0 && IsLeapYear(year))
					maxDay = 366;
				else
					maxDay = 365;

				// A day of zero passes this check, so a zero day is accepted.
				if (day < 0 || day > maxDay)
				{
					if (returnMessage != null)
						returnMessage.Set("Invalid Date specified (day)");
					return false;
				}
			}
			else
			{
				//Get month
				short month = GetDateMonthValue(date, dateFormat);
				// A month of zero passes, which lets an all-zero date validate.
				if (month < 0 || month > 12)
				{
					if (returnMessage != null)
						returnMessage.Set("Invalid Date specified (month)");
					return false;
				}

				//Get the maximum days for the month
				maxDay = 31;
				if (month == 2)
				{
					if (year != 0 && IsLeapYear(year))
						maxDay = 29;
					else
						maxDay = 28;
				}
				else if (month == 4 ||
						month == 6 ||
						month == 9 ||
						month == 11)
				{
					maxDay = 30;
				}

				day = GetDateDayValue(date, dateFormat);
				if (day < 0 || day > maxDay)
				{
					if (returnMessage != null)
						returnMessage.Set("Invalid Date specified (day)");
					return false;
				}
			}
			return true;
		}

		public static bool ValidateTime(IntAttr time, int timeFormat, StringAttr returnMessage)
		{
			if (time == null)
			{
				if (returnMessage != null)
					returnMessage.Set("Invalid Time specified (null)");
				return false;
			}

			short hour = GetTimeHourValue(time, timeFormat);
			// Hour 24 is accepted so that end of day (240000) can be represented; GetDateTime has
			// a special case for it.
			if (hour < 0 || hour > 24)
			{
				if (returnMessage != null)
					returnMessage.Set("Invalid Time specified (hour)");
				return false;
			}

			short minute = GetTimeMinuteValue(time, timeFormat);
			if (minute < 0 || minute > 59)
			{
				if (returnMessage != null)
					returnMessage.Set("Invalid Time specified (minute)");
				return false;
			}

			short second = GetTimeSecondValue(time, timeFormat);
			if (second < 0 || second > 59)
			{
				if (returnMessage != null)
					returnMessage.Set("Invalid Time specified (second)");
				return false;
			}

			return true;
		}

		public static bool ValidateTimestamp(StringAttr timestamp, StringAttr returnMessage)
		{
			if (timestamp == null)
			{
				if (returnMessage != null)
					returnMessage.Set("Invalid Timestamp specified (null)");
				return false;
			}

			// The timestamp's date and time are validated one after the other in one work
			// instance, which must be freed on every exit path.
			IntAttr workAttr = IntAttr.GetInstance();
			GetTimestampDateValue(timestamp, workAttr, DF_YYYYMMDD);
			if (!ValidateDate(workAttr, DF_YYYYMMDD, returnMessage))
			{
				workAttr.FreeInstance();
				return false;
			}

			// Only whole seconds are checked; the fraction digits of the timestamp are not
			// validated.
			GetTimestampTimeValue(timestamp, workAttr, TF_HHMMSS);
			if (!ValidateTime(workAttr, TF_HHMMSS, returnMessage))
			{
				workAttr.FreeInstance();
				return false;
			}

			workAttr.FreeInstance();
			return true;
		}

		/// <summary>
		/// Return the date of the timestamp.
		/// If no date is passed that the function will not work.
		/// If no date is passed then the function will not return
		/// any value.
		/// </summary>
		/// <param name="timestamp"></param>
		/// <param name="date"></param>
		public static void GetTimestampDateValue(StringAttr timestamp, IntAttr date, int dateFormat)
		{
			// Timestamps shorter than 20 characters leave the output untouched instead of raising
			// an error.
			if (timestamp == null ||
				date == null ||
				timestamp.Get().Length < 20)
			{
				return;
			}
			date.SetString(timestamp.Get().Substring(0, 8));
			ConvertDateFormat(date, DF_YYYYMMDD, dateFormat);
		}
		public static void GetTimestampTimeValue(StringAttr timestamp, IntAttr time, int timeFormat)
		{
			if (timestamp == null ||
				time == null ||
				timestamp.Get().Length < 20)
			{
				return;
			}
			// Nine characters from offset 8 give HHmmss plus the first three fraction digits, read
			// as TF_HHMMSSTH.
			time.SetString(timestamp.Get().Substring(8, 9));
			ConvertTimeFormat(time, TIRDAT2.TF_HHMMSSTH, timeFormat);
		}
		public static void GetTimestampMicrosecondValue(StringAttr timestamp, IntAttr microsecond)
		{
			if (timestamp == null ||
				microsecond == null ||
				timestamp.Get().Length < 20)
			{
				return;
			}
			// Takes everything from offset 14, which is the six-digit microsecond part of a
			// 20-character timestamp.
			microsecond.SetString(timestamp.Get().Substring(14));
		}

		/// <summary>
		/// Return the year of the date in the given format.
		/// For YYMMDD dates the century of the system date is used.
		/// If no date is passed the system year is returned.
		/// </summary>
		/// <param name="date"></param>
		/// <returns></returns>
		public static short GetDateYearValue(IntAttr date, int dateFormat)
		{
			// With no date, the current system year is returned instead.
			if (date == null)
			{
				return GetSystemYear();
			}

			switch (dateFormat)
			{
				case DF_CYYMMDD:
					// A century digit above 6 adds only 900, so 7YYMMDD gives year 7YY plus 900;
					// digits 0 to 6 add 1900, e.g. 1240315 gives 124 + 1900 = 2024.
					if ((date.Get() / 1000000) > 6)
						return (short)((date.Get() / 10000) + 900);
					else 
						return (short)((date.Get() / 10000) + 1900);

				case DF_YYMMDD:
					// Two-digit years take the current century, so 991231 read in 2024 becomes
					// 2099, not 1999.
					return (short)((date.Get() / 10000) + (GetSystemCentury() * 100));

				case DF_YYYYNNN:
					return (short)(date.Get() / 1000);

				case DF_YYYYMMDD:
				default:
					return (short)(date.Get() / 10000);
			}
		}

		public static short GetDateMonthValue(IntAttr date, int dateFormat)
		{
			if (date == null)
			{
				return GetSystemMonth();
			}

			// Ordinal dates hold no month, so they are first converted to CCYYMMDD in a temporary
			// copy, which leaves the caller's value unchanged.
			if (dateFormat == DF_YYYYNNN)
			{
				IntAttr temp = IntAttr.GetInstance(date);
				ConvertDateFormat(temp, dateFormat, DF_YYYYMMDD);
				// Keeps MMDD, e.g. 20240315 gives 315, and then dividing by 100 gives month 3.
				int transitionData = temp.Get() - (temp.Get() / 10000 * 10000);
				temp.FreeInstance();
				return (short)(transitionData / 100);
			}
			else
			{
				// The same MMDD arithmetic serves YYMMDD and CYYMMDD because the month always sits
				// in the same two digits.
				int transitionData = date.Get() - (date.Get() / 10000 * 10000);
				return (short)(transitionData / 100);
			}
		}

		/// <summary>
		/// Pass in the date value.  This is not the year, day, month.
		/// It is the full date (YYYYMMDD) and the function will return
		/// the day. 
		/// </summary>
		/// <param name="date"></param>
		/// <returns></returns>
		public static short GetDateDayValue(IntAttr date, int dateFormat)
		{
			if (date == null)
			{
				return GetSystemDay();
			}

			if (dateFormat == DF_YYYYNNN)
			{
				IntAttr temp = IntAttr.GetInstance(date);
				ConvertDateFormat(temp, dateFormat, DF_YYYYMMDD);
				int transitionData = temp.Get() - (temp.Get() / 100 * 100);
				temp.FreeInstance();
				return (short)transitionData;
			}
			else
			{
				// The day is always the last two digits for the non-ordinal formats.
				return (short)(date.Get() - (date.Get() / 100 * 100));
			}
		}

		/// <summary>
		/// Pass in the date value.  This is not the year, day, month.
		/// It is the full date (YYYYMMDD) and the function will return
		/// the day of the week as an uppercase string. eg.
		/// 
		/// SUNDAY
		/// MONDAY
		/// TUESDAY
		/// WEDNESDAY
		/// THURSDAY
		/// FRIDAY
		/// SATURDAY
		/// </summary>
		/// <param name="date"></param>
		/// <returns></returns>
		public static string GetDateDayOfWeekValue(IntAttr date, int dateFormat)
		{
			if (date == null)
				return "";

			// The date is converted to CCYYMMDD in a temporary copy before it goes to DateAttr.
			IntAttr temp = IntAttr.GetInstance(date);
			ConvertDateFormat(temp, dateFormat, DF_YYYYMMDD);
			DateAttr dateTime = DateAttr.GetInstance(temp.Get());
			temp.FreeInstance();
			DayOfWeek dayOfWeek = dateTime.GetDateTime().DayOfWeek;
			dateTime.FreeInstance();

			switch (dayOfWeek)
			{
				case DayOfWeek.Monday:
					return "MONDAY";
				case DayOfWeek.Tuesday:
					return "TUESDAY";
				case DayOfWeek.Wednesday:
					return "WEDNESDAY";
				case DayOfWeek.Thursday:
					return "THURSDAY";
				case DayOfWeek.Friday:
					return "FRIDAY";
				case DayOfWeek.Saturday:
					return "SATURDAY";
				case DayOfWeek.Sunday:
					return "SUNDAY";
				default:
					return "";
			}
		}

		public static int GetSystemCentury()
		{
			return DateTime.Today.Year / 100;
		}

		/// <summary>
		/// This function is designed to work with Timestamp Attributes.
		/// Timestamp Attributes are 20 characters long and are formated
		/// in the following fashion. - yyyyMMddHHmmssffffff eg.
		/// 19990203123456789012
		/// 
		/// "yyyyMMddHHmmssffffff"
		/// </summary>
		/// <param name="timestamp"></param>
		public static void GetSystemTimestamp(StringAttr timestamp)
		{
			if (timestamp == null)
			{
				return;
			}
			// Invariant culture keeps the digits and layout fixed whatever the thread culture is.
			timestamp.Set(DateTime.Now.ToString(timestampFormatString, DateTimeFormatInfo.InvariantInfo));
		}
		public static void GetSystemDate(IntAttr date, int format)
		{
			if (date == null)
			{
				return;
			}
			DateTime dt = DateTime.Now;
			date.Set(dt.Year * 10000 + dt.Month * 100 + dt.Day);
			ConvertDateFormat(date, DF_YYYYMMDD, format);
		}
		public static void GetSystemTime(IntAttr time, int format)
		{
			if (time == null)
			{
				return;
			}
			DateTime dt = DateTime.Now;
			// Builds HHMMSSTH, e.g. 13:45:01.250 gives 130000000 + 4500000 + 1000 + 250 =
			// 134501250.
			time.Set(dt.Hour * 10000000 + dt.Minute * 100000 + dt.Second * 1000 + dt.Millisecond);
			ConvertTimeFormat(time, TF_HHMMSSTH, format);
		}

		public static short GetSystemYear()
		{
			return (short)DateTime.Now.Year;
		}

		public static short GetSystemDay()
		{
			return (short)DateTime.Now.Day;
		}

		public static short GetSystemMonth()
		{
			return (short)DateTime.Now.Month;
		}

		public static bool IsLeapYear(int year)
		{
			return DateTime.IsLeapYear(year);
		}

		public static short GetTimeHourValue(IntAttr time, int timeFormat)
		{
			if (time == null)
			{
				return GetSystemHour();
			}

			switch (timeFormat)
			{
				case TIRDAT2.TF_HHMMSSTH:		/* hhmmssSSS */
					// HHMMSSTH has nine digits, so dividing by 10^7 leaves the hour.
					return (short)(time.Get() / 10000000);
				case TIRDAT2.TF_HHMMSST:			/* hhmmssS  */
					return (short)(time.Get() / 100000);
				case TIRDAT2.TF_HHMMSS:		/* hhmmss    */
				default:
					return (short)(time.Get() / 10000);
			}
		}
		public static short GetTimeMinuteValue(IntAttr time, int timeFormat)
		{
			if (time == null)
			{
				return GetSystemMinute();
			}

			int transitionData = 0;

			switch (timeFormat)
			{
				case TIRDAT2.TF_HHMMSSTH:		/* hhmmssSSS */
					// Takes the hour off the front, then divides away seconds and fraction to
					// leave minutes, e.g. 134501250 gives 4501250 / 100000 = 45.
					transitionData = time.Get() - ((time.Get() / 10000000) * 10000000);
					return (short)(transitionData / 100000);
				case TIRDAT2.TF_HHMMSST:			/* hhmmssS */
					transitionData = time.Get() - ((time.Get() / 100000) * 100000);
					return (short)(transitionData / 1000);
				case TIRDAT2.TF_HHMMSS:		/* hhmmss */
				default:
					transitionData = time.Get() - ((time.Get() / 10000) * 10000);
					return (short)(transitionData / 100);
			}
		}
		public static short GetTimeSecondValue(IntAttr time, int timeFormat)
		{
			if (time == null)
			{
				return GetSystemSecond();
			}

			int transitionData = 0;

			switch (timeFormat)
			{
				case TIRDAT2.TF_HHMMSSTH:		/* hhmmssSSS */
					// Keeps SSTH, e.g. 01250 gives 1 after dividing by 1000.
					transitionData = time.Get() - ((time.Get() / 100000) * 100000);
					return (short)(transitionData / 1000);
				case TIRDAT2.TF_HHMMSST:			/* hhmmssS */
					transitionData = time.Get() - ((time.Get() / 1000) * 1000);
					return (short)(transitionData / 10);
				case TIRDAT2.TF_HHMMSS:		/* hhmmss */
				default:
					transitionData = time.Get() - ((time.Get() / 100) * 100);
					return (short)(transitionData);
			}
		}
		public static int GetTimeThousandthValue(IntAttr time, int timeFormat)
		{
			if (time == null)
			{
				return 0;
			}

			switch (timeFormat)
			{
				case TIRDAT2.TF_HHMMSSTH:		/* hhmmssSSS */
					// Keeps the last three digits, e.g. 250 gives the full 250 thousandths.
					return (time.Get() - ((time.Get() / 1000) * 1000));
				case TIRDAT2.TF_HHMMSST:			/* hhmmssS */
					return (time.Get() - ((time.Get() / 10) * 10));
				case TIRDAT2.TF_HHMMSS:		/* hhmmss */
				default:
					return 0;
			}
		}

		public static short GetSystemHour()
		{
			return (short)DateTime.Now.Hour;
		}

		public static short GetSystemMinute()
		{
			return (short)DateTime.Now.Minute;
		}

		public static short GetSystemSecond()
		{
			return (short)DateTime.Now.Second;
		}

		public static void ConvertDateFormat(IntAttr date, int fromFormat, int toFormat)
		{
			// Equal formats return before the null check, so nothing is done either way.
			if (fromFormat == toFormat)
				return;

			if (date == null)
			{
				return;
			}

			int transitionData = 0;

			switch (fromFormat)
			{
				case TIRDAT2.DF_YYMMDD:		/* YYMMDD - A date without the century (rolling data) */
					// YYMMDD gains the current century in front, e.g. 240315 in 2024 gives
					// 20240315.
					transitionData = (GetSystemCentury() * 1000000) +
									date.Get();
					break;
				case TIRDAT2.DF_CYYMMDD:		/* CYYMMDD - A date with a one-digit century code */
					if ((date.Get() / 1000000) > 6)
					{
						// Adding 9000000 to a value starting with 7, 8 or 9 gives 16, 17 or 18 as
						// the leading century digits, e.g. 7990101 gives 16990101.
						transitionData = (date.Get() + 9000000);
					}
					else
					{
						transitionData = (date.Get() + 19000000);
					}
					break;
				case TIRDAT2.DF_YYYYNNN:		/* CCYYNNN - A date with the day as a ordinal day (YYYYNNN -> YYYYMMDD) */
					int inDate = date.Get();
					DateTime dateForDayOfYear = new DateTime(1,1,1);
					// Counts from 0001-01-01 so that adding years and then the ordinal day minus
					// one lands on the right date, e.g. 2024060 gives 2024-02-29.
					dateForDayOfYear = dateForDayOfYear.AddYears((inDate / 1000) -1);
					dateForDayOfYear = dateForDayOfYear.AddDays(((inDate - (inDate / 1000 * 1000)) - 1));
					transitionData = Convert.ToInt32(dateForDayOfYear.ToString(dateFormatString, DateTimeFormatInfo.InvariantInfo));
					break;
				case TIRDAT2.DF_YYYYMMDD:	/* YYYYMMDD */
				default: // Unknown Format 
					transitionData = date.Get();
					break;
			}

			//----------------
			//Convert to the output format
			//----------------
			int outValue = 0;
			switch (toFormat)
			{
				case TIRDAT2.DF_YYMMDD:		/* YYMMDD - A date without the century (rolling data) */
					outValue = transitionData - ((transitionData / 1000000) * 1000000);
					break;
				case TIRDAT2.DF_CYYMMDD:		/* CYYMMDD - A date with a one-digit century code */
					// Turns the CCYYMMDD century into a code, e.g. 20 gives 0 + 1 = 1 and 16 gives
					// 6 + 1 = 7; a code of 10 wraps round to 0, which is what century 19 yields.
					int century = ((transitionData / 1000000) % 10) + 1;
					if (century == 10)
						century = 0;
					
					outValue = transitionData - ((transitionData / 1000000) * 1000000);
					outValue += (century * 1000000);
					break;
				case TIRDAT2.DF_YYYYNNN:		/* CCYYNNN - A date with the day as a ordinal day (YYYYMMDD -> YYYYNNN) */
					String inDateString = Convert.ToString(transitionData);
					// Dates before year 1000 have fewer than eight digits, so zeros are added at
					// the front before the exact parse.
					while (inDateString.Length < 8)
						inDateString = '0' + inDateString;
					DateTime dateForDayOfYear = DateTime.ParseExact(inDateString, dateFormatString, DateTimeFormatInfo.InvariantInfo);
					outValue = (dateForDayOfYear.Year * 1000) + dateForDayOfYear.DayOfYear;
					break;
				case TIRDAT2.DF_YYYYMMDD:	/* YYYYMMDD */
				default: // Unknown Format 
					outValue = transitionData;
					break;
			}

			date.Set(outValue);
		}

		public static void ConvertTimeFormat(IntAttr time, int fromFormat, int toFormat)
		{
			if (fromFormat == toFormat)
				return;

			if (time == null)
			{
				return;
			}

			int transitionData = 0;
			switch (fromFormat)
			{
				case TIRDAT2.TF_HHMMSS:		/* HHMMSS - A time without the sub parts of a second */
					// Scales to thousandths so every source format shares the nine-digit
					// intermediate, e.g. 134501 gives 134501000.
					transitionData = time.Get() * 1000;
					break;
				case TIRDAT2.TF_HHMMSST:		/* HHMMSST - A time with the tenths of a second */
					transitionData = time.Get() * 100;
					break;
				case TIRDAT2.TF_HHMMSSTH:	/* HHMMSSTHTH */
				default: // Unknown Format 
					transitionData = time.Get();
					break;
			}

			int outValue = 0;
			switch (toFormat)
			{
				case TIRDAT2.TF_HHMMSS:		/* HHMMSS - A time without the sub parts of a second */
					// Integer division drops sub-second digits without rounding.
					outValue = transitionData / 1000;
					break;
				case TIRDAT2.TF_HHMMSST:		/* HHMMSST - A time with the tenths of a second */
					outValue = transitionData / 100;
					break;
				case TIRDAT2.TF_HHMMSSTH:	/* HHMMSSTHTH */
				default: // Unknown Format
					outValue = transitionData;
					break;
			}
			time.Set(outValue);
		}

		public static void IncrementTime(IntAttr time, int timeFormat, int hourIncrement, int minuteIncrement, int secondIncrement)
		{
			if (time == null)
			{
				return;
			}

			//Create a date time from the local date and try 
			DateTime dateTime = GetDateTime(time, timeFormat);
			dateTime = dateTime.AddHours(hourIncrement);
			dateTime = dateTime.AddMinutes(minuteIncrement);
			dateTime = dateTime.AddSeconds(secondIncrement);

			// The increment wraps past midnight because only the time of day is formatted back
			// out.
			time.Set(Convert.ToInt32(dateTime.ToString(timeFormatString, DateTimeFormatInfo.InvariantInfo)));
			ConvertTimeFormat(time, TF_HHMMSSTH, timeFormat);
		}

		public static void IncrementDate(IntAttr date, int dateFormat, int yearIncrement, int monthIncrement, int dayIncrement)
		{
			if (date == null)
			{
				return;
			}

			DateTime dateTime;
			// A zero date stands for "no date" and starts at DateTime.MinValue (0001-01-01); one
			// is taken off each increment because MinValue already sits at year 1, month 1, day 1.
			if (date.Get() == 0)
			{
				dateTime = DateTime.MinValue;
				yearIncrement--;
				monthIncrement--;
				dayIncrement--;
			}
			else
			{
				dateTime = GetDateTime(date, dateFormat);
			}
			//Create a date time from the local date and try 
			dateTime = dateTime.AddYears(yearIncrement);
			dateTime = dateTime.AddMonths(monthIncrement);
			dateTime = dateTime.AddDays(dayIncrement);

			date.Set(Convert.ToInt32(dateTime.ToString(dateFormatString, DateTimeFormatInfo.InvariantInfo)));
			ConvertDateFormat(date, DF_YYYYMMDD, dateFormat);
		}

		public static void IncrementDate(IntAttr date, int dateFormat, int increment)
		{
			IncrementDate(date, dateFormat, 0, 0, increment);
		}

		public static void IncrementTimestamp(StringAttr timestamp, int yearIncrement, int monthIncrement, int dayIncrement, int hourIncrement, int minuteIncrement, int secondIncrement, int microsecondIncrement)
		{
			if (timestamp == null)
			{
				return;
			}

			DateTime incrementTimestamp;
			// An all-zero timestamp is handled like the zero date in IncrementDate, starting from
			// DateTime.MinValue.
			if (timestamp.Get().Equals("00000000000000000000"))
			{
				incrementTimestamp = DateTime.MinValue;
				yearIncrement--;
				monthIncrement--;
				dayIncrement--;
			}
			else
			{
				//Create a date time from the timestamp and try 
				incrementTimestamp = DateTime.ParseExact(timestamp.Get(), timestampFormatString, DateTimeFormatInfo.InvariantInfo);
			}
			incrementTimestamp = incrementTimestamp.AddYears(yearIncrement);
			incrementTimestamp = incrementTimestamp.AddMonths(monthIncrement);
			incrementTimestamp = incrementTimestamp.AddDays(dayIncrement);
			incrementTimestamp = incrementTimestamp.AddHours(hourIncrement);
			incrementTimestamp = incrementTimestamp.AddMinutes(minuteIncrement);
			incrementTimestamp = incrementTimestamp.AddSeconds(secondIncrement);
			// One tick is 100 nanoseconds, so each microsecond is 10 ticks; the long
			// multiplication avoids int overflow.
			incrementTimestamp = incrementTimestamp.AddTicks(microsecondIncrement * 10L);

			timestamp.Set(incrementTimestamp.ToString(timestampFormatString, DateTimeFormatInfo.InvariantInfo));
		}

		/// <summary>
		/// Parse a numeric date string into the date field in the requested format.
		/// Supported forms are mm/dd/yy or mm/dd/yyyy, yyyy-mm-dd, dd.mm.yyyy
		/// and yyyynnn (ordinal day, no delimiter).  Spaces are ignored.
		/// Returns 0 on success, 130 for a missing argument, 137 for an invalid
		/// character or zero part, 138 for an unsupported layout and 139 for an
		/// invalid date.
		/// </summary>
		/// <param name="dateString"></param>
		/// <param name="date"></param>
		public static short ParseDate(String dateString, IntAttr date, int dateFormat)
		{
			if (dateString == null || date == null)
				return 130;

			char delimiter = ' '; /* '-' '/' '.', etc. ' ' if no delimiter */
			int[] values = new int[3];
			int[] digits = new int[3];
			int parseAttempt = 0;

			/* first, get the date from the string */
			for (int i = 0; i < dateString.Length; i++)
			{
				char currentChar = dateString[i];
				switch (currentChar)
				{
					case '-':
					case '.':
					case '/':
						// Mixing delimiters, as in 2024-03/15, is rejected as an unsupported
						// layout.
						if ((delimiter != ' ') && (delimiter != currentChar))
							return 138;
						delimiter = currentChar;
						parseAttempt++;
						break;
					case ' ':		// soak up spaces...
						break;
					default:
						if (!Char.IsDigit(currentChar))
						{
							return 137;
						}
						// More than two delimiters go past the three-slot arrays and throw rather
						// than return a code.
						values[parseAttempt] = (values[parseAttempt] * 10) + (int)Char.GetNumericValue(currentChar);
						digits[parseAttempt]++;
						break;
				}				
			}



			IntAttr transitionDate = IntAttr.GetInstance();
			int parsedFormat = 0;
			switch (delimiter)
			{
				case '/':
					if (values[0] == 0 || values[1] == 0)
					{
						transitionDate.FreeInstance();
						return 137;
					}
					// The year's digit count picks the format: four digits give CCYYMMDD and two
					// give YYMMDD, e.g. 03/15/24 gives 240315.
					if (digits[2] == 4)
						parsedFormat = DF_YYYYMMDD;
					else if (digits[2] == 2)
						parsedFormat = DF_YYMMDD;
					else
					{
						transitionDate.FreeInstance();
						return 138;
					}
					// The slash form is month/day/year, so values are rearranged into year, month,
					// day order.
					transitionDate.Set( (values[2]*10000) + (values[0]*100) + values[1]);
					break;
				case '-':
					if (values[0] == 0 || values[1] == 0 || values[2] == 0)
					{
						transitionDate.FreeInstance();
						return 137;
					}
					if (digits[0] == 4)
						parsedFormat = DF_YYYYMMDD;
					else 
					{
						transitionDate.FreeInstance();
						return 138;
					}
					transitionDate.Set((values[0] * 10000) + (values[1] * 100) + values[2]);
					break;
				case '.':
					if (values[0] == 0 || values[1] == 0 || values[2] == 0)
					{
						transitionDate.FreeInstance();
						return 137;
					}
					if (digits[2] == 4)
						parsedFormat = DF_YYYYMMDD;
					else 
					{
						transitionDate.FreeInstance();
						return 138;
					}
					// The dot form is day.month.year.
					transitionDate.Set((values[2] * 10000) + (values[1] * 100) + values[0]);
					break;
				default:
					// With no delimiter only a seven-digit ordinal date is accepted, e.g. 2024060.
					if (digits[0] == 7)
						parsedFormat = DF_YYYYNNN;
					else
					{
						transitionDate.FreeInstance();
						return 138;
					}
					transitionDate.Set(values[0]);
					break;
			}
			if (!ValidateDate(transitionDate, parsedFormat, null))
			{
				transitionDate.FreeInstance();
				return 139;
			}
			else
			{
				ConvertDateFormat(transitionDate, parsedFormat, dateFormat);
				date.SetIntAttr(transitionDate);
				transitionDate.FreeInstance();
			}
			return 0;

		}
		public static short ParseTime(String timeString, IntAttr time, int timeFormat)
		{
			if (timeString == null || time == null)
				return 130;

			int[] values = new int[3];
			int parseAttempt = 0;
			char suffix = ' ';

			/* first, get the Time from the string */
			for (int i = 0; i < timeString.Length; i++)
			{
				char currentChar = timeString[i];
				switch (currentChar)
				{
					case ' ':
					case ':':
					// A run of separators moves to the next part only once, so spaces around a separator are soaked up.
					case '.':		/* values are seperated by the LOCale character */
						if (i > 0 && (timeString[i - 1] == ' ' || timeString[i - 1] == ':' || timeString[i - 1] == '.'))
							break;
						parseAttempt++;
						break;
					case 'P':
					case 'p':
						suffix = 'P';
						// A lone P or A at the end, or one not followed by M, is rejected.
						if ((timeString.Length - 1 == i) || (timeString[i + 1] != 'M' && timeString[i + 1] != 'm'))
							return 141;
						i++;		/* increment pointer past M */
						break;
					case 'A':
					case 'a':
						suffix = 'A';
						if ((timeString.Length - 1 == i) || (timeString[i + 1] != 'M' && timeString[i + 1] != 'm'))
							return 141;
						i++;		/* increment pointer past M */
						break;
					default:
						if (!Char.IsDigit(currentChar))
						{
							return 141;
						}
						if (parseAttempt >= values.Length)
							return 141;
						values[parseAttempt] = (values[parseAttempt] * 10) + (int)Char.GetNumericValue(currentChar);
						break;
				}				
			}

			if (suffix == 'P')
			{
				// Hour 0 with PM is rejected; 12PM stays 12 and 1PM to 11PM gain 12.
				if (values[0] == 0)
				{
					return 141;
				}

				if (values[0] != 12)
					values[0] += 12;		/* PM: only add 12 when hours are less than 12 */
			}
			else if (suffix == 'A')				/* AM: change 12AM to 0AM */
			{
				if (values[0] == 12)
				{
					values[0] = 0;
				}
			}


			/* create a time attr */
			IntAttr transitionTime = IntAttr.GetInstance();
			// Missing parts stay zero, so 13:45 parses as 134500.
			transitionTime.Set((values[0] * 10000) + (values[1] * 100) + values[2]);
			if (!ValidateTime(transitionTime, TF_HHMMSS, null))
			{
				transitionTime.FreeInstance();
				return 141;
			}
			else
			{
				ConvertTimeFormat(transitionTime, TF_HHMMSS, timeFormat);
				time.SetIntAttr(transitionTime);
				transitionTime.FreeInstance();
			}
			return 0;
		}

		public static short ParseTimestamp(String timestampString, StringAttr timestamp)
		{
			if (timestampString == null ||
				timestamp == null)
			{
				if (timestamp != null)
					timestamp.Set("00000000000000000000");
				return 130;
			}


			int[] values = new int[7];
			int parseAttempt = 0;
			int fractionDigits = 0;

			/* first, get the date from the string */
			for (int i = 0; i < timestampString.Length; i++)
			{
				char currentChar = timestampString[i];
				switch (currentChar)
				{
					case ' ':
					// Any of these characters separates parts; more than six separators go past
					// the seven slots and throw.
					case '-':   /* values are separated by the LOCale character */
					case '.':
					case '/':
					case ':':
					case '_':
						parseAttempt++;
						break;
					default:
						if (!Char.IsDigit(currentChar))
						{
							timestamp.Set("00000000000000000000");
							return 137;
						}
						if (parseAttempt == 6)
							fractionDigits++;
						values[parseAttempt] = (values[parseAttempt] * 10) + (int)Char.GetNumericValue(currentChar);
						break;
				}				
			}



			/* create a date attr */
			IntAttr transitionDate = IntAttr.GetInstance();
			// The first three parts must be year, month and day in that order.
			transitionDate.Set((values[0] * 10000) + (values[1] * 100) + values[2]);
			if (!ValidateDate(transitionDate, DF_YYYYMMDD, null))
			{
				transitionDate.FreeInstance();
				timestamp.Set("00000000000000000000");
				return 139;
			}
			else
			{
				//Create a time out of the last three values.  We can't pass the time string because
				//we have changed the seperators.
				IntAttr transitionTime = IntAttr.GetInstance();
				// A missing or absent fraction gives zero microseconds.
				transitionTime.Set((values[3] * 10000) + (values[4] * 100) + values[5]);
				if (!ValidateTime(transitionTime, TF_HHMMSS, null))
				{
					transitionDate.FreeInstance();
					transitionTime.FreeInstance();
					timestamp.Set("00000000000000000000");
					return 141;
				}
				else
				{
					//Convert back to strings for easier concatenation
					String dateString = Convert.ToString(values[6]);
					// Builds right to left: six microsecond digits, then HHMMSS, then CCYYMMDD,
					// padding each stage to width 6, 12 and 20.
					while (dateString.Length < fractionDigits)
						dateString = '0' + dateString;
					while (dateString.Length < 6)
						dateString = dateString + '0';

					dateString = Convert.ToString(transitionTime.Get()) + dateString;
					while (dateString.Length < 12)
						dateString = '0' + dateString;

					dateString = Convert.ToString(transitionDate.Get()) + dateString;
					while (dateString.Length < 20)
						dateString = '0' + dateString;
					timestamp.Set(dateString);
					transitionDate.FreeInstance();
					transitionTime.FreeInstance();
					return 0;
				}
			}
		}
		// Convert a date/time to a .NET date time
		private static DateTime GetDateTime(IntAttr dateTime, int format)
		{
			if (dateTime == null)
			{
				return DateTime.MinValue;
			}

			IntAttr work = IntAttr.GetInstance(dateTime);
			DateTime retValue = DateTime.MinValue;
			switch (format)
			{
				case TIRDAT2.DF_CYYMMDD:
				case TIRDAT2.DF_YYMMDD:
				case TIRDAT2.DF_YYYYMMDD:
				case TIRDAT2.DF_YYYYNNN:
					ConvertDateFormat(work, format, TIRDAT2.DF_YYYYMMDD);
					String dateString = work.ToString();
					while (dateString.Length < 8)
						dateString = '0' + dateString;
					retValue = DateTime.ParseExact(dateString, dateFormatString, DateTimeFormatInfo.InvariantInfo);
					break;
				case TIRDAT2.TF_HHMMSS:
				case TIRDAT2.TF_HHMMSST:
				case TIRDAT2.TF_HHMMSSTH:
					ConvertTimeFormat(work, format, TIRDAT2.TF_HHMMSSTH);
					String timeString = work.ToString();
					// Hour 24 cannot be parsed by DateTime, so midnight of the next day is used
					// instead.
					if (timeString.Equals("240000000"))
					{
						// Only the time of day matters here, on the date that ParseExact supplies.
						retValue = DateTime.ParseExact("000000", "HHmmss", DateTimeFormatInfo.InvariantInfo);
						retValue = retValue.AddDays(1);
					}
					else
					{
						while (timeString.Length < 9)
							timeString = '0' + timeString;
						retValue = DateTime.ParseExact(timeString, timeFormatString, DateTimeFormatInfo.InvariantInfo);
					}
					break;
			}
			work.FreeInstance();
			return retValue;
		}

		public static int GetDayDifference(IntAttr date1, int format1, IntAttr date2, int format2)
		{
			if (date1 == null || date2 == null)
				return 0;

			DateTime dateTime1 = GetDateTime(date1, format1);
			DateTime dateTime2 = GetDateTime(date2, format2);

			// The difference is always given as a positive count of whole days, whatever the order
			// of the two dates.
			if (dateTime1.CompareTo(dateTime2) < 0)
				return dateTime2.Subtract(dateTime1).Days;
			else
				return dateTime1.Subtract(dateTime2).Days;
		}
	}
}
