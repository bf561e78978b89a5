// AUTOGENEREATED FILE
// DO NOT EDIT!!
using System;
using System.Collections.Generic;

namespace Google2u
{
	public sealed class Treasures : IGoogle2uDB
	{

		private Treasures()
		{
			Rows.Add (new  TreasuresRow("item_0", "it's gameplay is very moldy.", "it's gameplay is very moldy."));
Rows.Add (new  TreasuresRow("item_1", "Oh! you can brush your hair with it.", "Oh! you can brush your hair with it."));
Rows.Add (new  TreasuresRow("item_2", "Some colors are missing.", "Some colors are missing."));
Rows.Add (new  TreasuresRow("item_3", "It can't go fast on water.", "It can't go fast on water."));
Rows.Add (new  TreasuresRow("item_4", "An ancient dreidel.", "An ancient dreidel."));
Rows.Add (new  TreasuresRow("item_5", "i don't know him.", "i don't know him."));
Rows.Add (new  TreasuresRow("item_6", "Maybe it has some dino DNA!", "Maybe it has some dino DNA!"));
Rows.Add (new  TreasuresRow("item_7", "Do not put it on if you like your humanity!", "Do not put it on if you like your humanity!"));
Rows.Add (new  TreasuresRow("item_8", "Argh! a dobloon from a thieving feline.", "Argh! a dobloon from a thieving feline."));
Rows.Add (new  TreasuresRow("item_9", "It's pearls are looking at me?", "It's pearls are looking at me?"));
Rows.Add (new  TreasuresRow("item_10", "It feels... radioactive.", "It feels... radioactive."));
Rows.Add (new  TreasuresRow("item_11", "Can only sail into the night sky.", "Can only sail into the night sky."));
Rows.Add (new  TreasuresRow("item_12", "It  goes well with olive oil.", "It  goes well with olive oil."));
Rows.Add (new  TreasuresRow("item_13", "They keep my eyes moist.", "They keep my eyes moist."));
Rows.Add (new  TreasuresRow("item_14", "Oh no! keep it away from the turtles!.", "Oh no! keep it away from the turtles!."));
Rows.Add (new  TreasuresRow("item_15", "Suddenly i feel sad...", "Suddenly i feel sad..."));
Rows.Add (new  TreasuresRow("item_16", "It's head feels very squishy.", "It's head feels very squishy."));
Rows.Add (new  TreasuresRow("item_17", "I think theres someone inside.", "I think theres someone inside."));
Rows.Add (new  TreasuresRow("item_18", "It can fit two people and still float.", "It can fit two people and still float."));
Rows.Add (new  TreasuresRow("item_19", "Wow! maybe i can find more treasures!", "Wow! maybe i can find more treasures!"));
Rows.Add (new  TreasuresRow("item_20", "He only sees half of the sea.", "He only sees half of the sea."));
Rows.Add (new  TreasuresRow("item_21", "Smile you son of a fish.", "Smile you son of a fish."));
Rows.Add (new  TreasuresRow("item_22", "It glows with ancient wisdom.", "It glows with ancient wisdom."));
Rows.Add (new  TreasuresRow("item_23", "P. Sherman Calle Wallaby 42 Sydney.", "P. Sherman Calle Wallaby 42 Sydney."));
Rows.Add (new  TreasuresRow("item_24", "She don't like been on land.", "She don't like been on land."));
Rows.Add (new  TreasuresRow("item_25", "", ""));
Rows.Add (new  TreasuresRow("item_26", "", ""));
Rows.Add (new  TreasuresRow("item_27", "", ""));
Rows.Add (new  TreasuresRow("item_28", "", ""));
Rows.Add (new  TreasuresRow("item_29", "", ""));
		}

		/// <summary>
		/// The singleton instance of the Treasures
		/// </summary>
		public static Treasures Instance {
			get {
				return NestedTreasures.instance;
			}
		}

		/// <summary>
		/// List of IDs for all rows
		/// </summary>
		public string[] rowNames = {"item_0", "item_1", "item_2", "item_3", "item_4", "item_5", "item_6", "item_7", "item_8", "item_9", "item_10", "item_11", "item_12", "item_13", "item_14", "item_15", "item_16", "item_17", "item_18", "item_19", "item_20", "item_21", "item_22", "item_23", "item_24", "item_25", "item_26", "item_27", "item_28", "item_29"};

		/// <summary>
		/// List of items
		/// </summary>
		public List<TreasuresRow> Rows = new List<TreasuresRow>();

		/// <summary>
		/// Get a row in the Treasures by the given string - NOT CASE SENSITIVE
		/// </summary>
		/// <param name="in_RowString">The RowID in string form.</param>
		/// <returns>The TreasuresRow associated with the string given, or null if it doesn't exist</returns>
		public IGoogle2uRow GetGenRow(string in_RowString)
		{
			IGoogle2uRow result = null;
			try
			{
				result = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch (ArgumentException)
			{
				UnityEngine.Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return result;
		}

		/// <summary>
		/// Get a row in the Treasures by the given RowID
		/// </summary>
		/// <param name="in_RowID">The name of the item you want to retrieve</param>
		/// <returns>The TreasuresRow associated with the name given, or null if it doesn't exist</returns>
		public IGoogle2uRow GetGenRow(rowIds in_RowID)
		{
			IGoogle2uRow result = null;
			//try to get a row using the given ID as the index
			try
			{
				result = Rows[(int)in_RowID];
			}
			catch (KeyNotFoundException noKeyException)
			{
				UnityEngine.Debug.LogError(in_RowID + " not found: " + noKeyException.Message);
			}
			return result;
		}

		/// <summary>
		/// Get a row in the Treasures by the given RowID
		/// </summary>
		/// <param name="in_RowID">The name of the item you want to retrieve</param>
		/// <returns>The TreasuresRow associated with the name given, or null if it doesn't exist</returns>
		public TreasuresRow GetRow(rowIds in_RowID)
		{
			TreasuresRow result = null;
			//try to get a row using the given ID as the index
			try
			{
				result = Rows[(int)in_RowID];
			}
			catch (KeyNotFoundException noKeyException)
			{
				UnityEngine.Debug.LogError(in_RowID + " not found: " + noKeyException.Message);
			}
			return result;
		}

		/// <summary>
		/// Get a row in the Treasures by the given string - NOT CASE SENSITIVE
		/// </summary>
		/// <param name="in_RowString">The RowID in string form.</param>
		/// <returns>The TreasuresRow associated with the string given, or null if it doesn't exist</returns>
		public TreasuresRow GetRow(string in_RowString)
		{
			TreasuresRow result = null;
			try
			{
				result = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch (ArgumentException)
			{
				UnityEngine.Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return result;
		}

		private class NestedTreasures
		{
			internal static readonly Treasures instance = new Treasures();
		}

		public enum rowIds
		{
			item_0,
			item_1,
			item_2,
			item_3,
			item_4,
			item_5,
			item_6,
			item_7,
			item_8,
			item_9,
			item_10,
			item_11,
			item_12,
			item_13,
			item_14,
			item_15,
			item_16,
			item_17,
			item_18,
			item_19,
			item_20,
			item_21,
			item_22,
			item_23,
			item_24,
			item_25,
			item_26,
			item_27,
			item_28,
			item_29

		}
	}
}
