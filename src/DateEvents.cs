/*
 * Keeps named DateTime values in a dictionary backed by PlayerPrefs. An index key per position
 * stores each name, and the name itself stores the date string. Loading reads indices from 0 until
 * the first missing one, and every update saves the whole dictionary again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

public static class DateEvents {
    public static Dictionary<string, DateTime> dates = null;
	public static bool DataLoaded;

	public static string DateToString(DateTime iDate)
	{
		// Written in the round-trip form, so a later change of the device's culture reads it the
		// same.
		return iDate.ToString("o", CultureInfo.InvariantCulture);
	}

	public static DateTime StringToDate(string iDate)
	{
		DateTime date;
		// Dates saved before in the current culture's form are still read with that culture.
		if (DateTime.TryParseExact(iDate, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out date)) return date;
		return DateTime.Parse(iDate, CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal);
	}

	public static void UpdateDatePair(string Key, DateTime date)
	{
		// The data loads lazily on the first write, so entries already saved are kept rather than
		// replaced by a fresh dictionary.
		if (dates == null)
		{
			LoadDateData();
		}

		if(!dates.ContainsKey(Key))
		{
			dates.Add(Key, date);
		}
		else
		{
			dates[Key] = date;
		}

		SaveDates();
	}
		
	private static void AddDatePair(string Key, string dateString)
	{
		if(!dates.ContainsKey(Key))
		{
			dates.Add(Key, StringToDate(dateString));
		}
	}
		
	public static DateTime GetDate(string Key)
	{
		if(!DataLoaded)
		{
			LoadDateData();
		}

		if(dates.ContainsKey(Key))
		{
			return dates[Key];
		}
		// Unknown keys read as DateTime.MinValue, which callers use as the never-saved marker.
		return DateTime.MinValue;
	}
		
	private static void SaveDates()
	{
		int Tracker = 0;
		foreach(KeyValuePair<string, DateTime> iDate in dates)
		{
			// Indices are handed out in enumeration order on each save rather than kept per key.
			PlayerPrefs.SetString("SavedTime_Key_" + Tracker, iDate.Key);
			PlayerPrefs.SetString(iDate.Key, DateEvents.DateToString(iDate.Value));
			Tracker++;
		}
		if(PlayerPrefs.HasKey("SavedTime_Key_" + (Tracker + 1)))
		{
			PlayerPrefs.DeleteKey(PlayerPrefs.GetString("SavedTime_Key_" + (Tracker + 1)));
			PlayerPrefs.DeleteKey("SavedTime_Key_" + (Tracker + 1));
		}
	}
		
	public static void LoadDateData()
	{
		bool StartedStats = false;
		int Tracker = 0;
		dates = new Dictionary<string, DateTime>();
		while(!StartedStats)
		{
			if(PlayerPrefs.HasKey("SavedTime_Key_" + Tracker))
			{
				if(PlayerPrefs.HasKey(PlayerPrefs.GetString("SavedTime_Key_" + Tracker)))
				{
					// An index whose named key has no stored date is skipped, and the scan goes
					// on.
					AddDatePair(PlayerPrefs.GetString("SavedTime_Key_" + Tracker), PlayerPrefs.GetString(PlayerPrefs.GetString("SavedTime_Key_" + Tracker)));
				}
			}
			else
			{
				break;
			}
			Tracker++;
		}
		DataLoaded = true;
	}
}
