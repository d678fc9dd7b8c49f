/*
 * Stores a calendar day as plain serializable integers, with helpers that count the days between
 * two such values and print one with a three-letter month text.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GameDate
{
	public int Day;
	public int Month;
	public int Year;

	public GameDate(DateTime _date)
	{
		Day = _date.Day;
		Month = _date.Month;
		Year = _date.Year;
	}

	public static int DaysBetween(GameDate dayMonthTo, GameDate dayMonthFrom)
	{
		// A null date, or Year 0 as in an unset date, returns -1; a month or day outside the
		// calendar makes the DateTime constructor throw.
		if (dayMonthTo == null || dayMonthTo.Year == 0)
			return -1;

		if (dayMonthFrom == null || dayMonthFrom.Year == 0)
			return -1;

		DateTime dateTo = new DateTime(dayMonthTo.Year, dayMonthTo.Month, dayMonthTo.Day);
		DateTime dateFrom = new DateTime(dayMonthFrom.Year, dayMonthFrom.Month, dayMonthFrom.Day);

		// The result is to minus from in whole days: the 3rd minus the 1st of the same month is 2,
		// and it is negative when "to" is the earlier date.
		return (dateTo - dateFrom).Days;
	}

	public string AsText()
	{
		return (MonthText(Month) + "-" + Day + "-" + Year);
	}

	public string AsTextNoYear()
	{
		// There is no separator here: month 3, day 5 gives "Mar5".
		return (MonthText(Month) + Day);
	}

	public string MonthText(int month)
	{
		switch (month)
		{
			case 1:
				return "Jan";

			case 2:
				return "Feb";

			case 3:
				return "Mar";

			case 4:
				return "Apr";

			case 5:
				return "May";

			case 6:
				return "Jun";

			case 7:
				return "Jul";

			case 8:
				return "Ago";

			case 9:
				return "Sep";

			case 10:
				return "Out";

			case 11:
				return "Nov";

			case 12:
				return "Dec";

			// Months outside 1–12 give an empty string.
			default:
				return string.Empty;
		};
	}
}
