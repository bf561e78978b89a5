/*
 * Defines a row type for a table with two text columns, EN and SP, each trimmed on construction. A
 * column is read by position, 0 for EN and 1 for SP, or by its exact name, and anything else gives
 * an empty string.
 */
using System;
using UnityEngine;
using Google2u;

namespace Google2u
{
	[System.Serializable]
	public class TreasuresRow : IGoogle2uRow
	{
		public string _EN;
		public string _SP;

		/// <summary>
		/// The identifier is not stored, and a null text for either column throws at Trim.
		/// </summary>
		public TreasuresRow(string __ID, string __EN, string __SP)
		{
			_EN = __EN.Trim();
			_SP = __SP.Trim();
		}
		
		public int Length { get { return 2; } }
		public string this[int i]
		{
			get 
			{
				return GetStringDataByIndex(i);
			}
		}	
		public string GetStringDataByIndex( int index )
		{
			string retVal = String.Empty;
			switch(index)
			{
					
				case 0: retVal = _EN.ToString(); break;
				case 1: retVal = _SP.ToString(); break;
			}
			return retVal;
		}

		#region IGoogle2uRow implementation
		public string GetStringData(string colID)
		{
			string retVal = String.Empty;
			switch (colID)
			{
				
				case "EN": retVal = _EN.ToString(); break;
				case "SP": retVal = _SP.ToString(); break;
			}
			return retVal;
		}
		#endregion
		
		public override string ToString()
		{
			string builtString = string.Empty;
			builtString += "{EN : " + _EN.ToString() + "} ";
			builtString += "{SP : " + _SP.ToString() + "} ";
			return builtString;
		}
	}
}
