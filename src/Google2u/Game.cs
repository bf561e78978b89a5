/*
 * Holds a fixed table of English text rows, built in one go and reached through a single shared
 * instance. The private constructor of Game fills Rows in a set order, and the rowIds enum gives
 * each row its position in that list. A lookup casts an enum value, or a name parsed into one,
 * straight to a list index. GameRow keeps one trimmed text column and serves it by position or by
 * column name, returning an empty string for anything else. Failed name lookups are logged and
 * give null rather than throwing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Google2u;

namespace Google2u
{
	/// <summary>
	/// One text row with a single column. The identifier passed to the constructor is not stored,
	/// so a row is known only by its index in Game.Rows.
	/// </summary>
	[System.Serializable]
	public class GameRow : IGoogle2uRow
	{
		public string _EN;

		public GameRow(string __ID, string __EN)
		{
			// Trim removes leading and trailing whitespace, newlines included, so "Daily Reward
			// in: " is kept as "Daily Reward in:". A null text would throw here and stop the whole
			// table from being built.
			_EN = __EN.Trim();
		}
		
		/// <summary>
		/// Fixed at one because EN is the only column, so the only index the indexer serves is 0.
		/// </summary>
		public int Length { get { return 1; } }
		public string this[int i]
		{
			get 
			{
				return GetStringDataByIndex(i);
			}
		}	
		/// <summary>
		/// Index 0 gives the EN text. Any other index, negative or too large, falls through the
		/// switch and returns an empty string instead of throwing.
		/// </summary>
		public string GetStringDataByIndex( int index )
		{
			string retVal = String.Empty;
			switch(index)
			{
					
				case 0: retVal = _EN.ToString(); break;
			}
			return retVal;
		}

		#region IGoogle2uRow implementation
		/// <summary>
		/// Matches the column name exactly and with case, so "EN" works, while "en" or an unknown
		/// name returns an empty string.
		/// </summary>
		public string GetStringData(string colID)
		{
			string retVal = String.Empty;
			switch (colID)
			{
				
				case "EN": retVal = _EN.ToString(); break;
			}
			return retVal;
		}
		#endregion
		
		/// <summary>
		/// Formats the row as "{EN : text} " with a trailing space, so several rows can be appended
		/// one after another.
		/// </summary>
		public override string ToString()
		{
			string builtString = string.Empty;
			builtString += "{EN : " + _EN.ToString() + "} ";
			return builtString;
		}
	}

	public sealed class Game : IGoogle2uDB
	{
		/// <summary>
		/// The explicit static constructor keeps the runtime from running the type initializer
		/// early. The single Game, and with it all rows, is built the first time Instance is read
		/// and never again.
		/// </summary>
		private class NestedGame
		{
			static NestedGame() {}
			internal static readonly Game instance = new Game();
		}
		public static Game Instance
		{
			get
			{
				return NestedGame.instance;
			}
		}

		/// <summary>
		/// Lists the row names in the same order as Rows and rowIds. The lookups below do not read
		/// it, so it has to be kept in step by hand when a row is added.
		/// </summary>
		public string[] rowNames = new string[] {"tutorial_1", "tutorial_2", "tutorial_3", "tutorial_4", "tutorial_5", "tutorial_6", "tutorial_7", "tutorial_8", "tutorial_9", "tutorial_10", "tutorial_11", "tutorial_12", "tutorial_sticker", "tutorial_explore_sticker", "tutorial_explore_send", "tutorial_explore_waiting", "tutorial_coins", "tutorial_explore_treasures", "tutorial_gills", "tutorial_release", "tutorial_book_1", "tutorial_book_2", "tutorial_book_3", "tutorial_book_4", "tutorial_minigames", "tutorial_hats", "tutorial_decorations", "tutorial_foods", "Index_0", "Index_1", "Index_2", "Index_3", "Index_4", "Index_5", "Index_6", "Settings_0", "Settings_1", "Settings_2", "Notification_Forgot", "Notification_Attention_0", "Notification_Attention_1", "Notification_Attention_2", "Notification_Attention_3", "Notification_Attention_4", "Notification_Comeback_0", "Notification_Comeback_1", "Notification_Comeback_2", "Notification_Comeback_3", "Notification_Comeback_4", "ShareMessage_0", "ShareMessage_1", "ShareMessage_2", "ShareMessage_3", "ShareMessage_4", "offerwall_exit", "offerwall_success", "General_Free", "UI_DailyReward_Time", "UI_DailyReward_Day", "UI_DailyReward_DailyReward", "General_Ok"};
		/// <summary>
		/// Parses the name into a rowIds value and uses that value as the list index. For example,
		/// "tutorial_3" parses to 2 and yields the row "Axolochis love to be pet.". Enum.Parse is
		/// case-sensitive here, so "Tutorial_3" fails. A null or unknown name raises an
		/// ArgumentException, which is logged and turns into a null result, so callers must check
		/// for null.
		/// </summary>
		public IGoogle2uRow GetGenRow( string in_RowString )
		{
			IGoogle2uRow returnValue = null;
			try
			{
				returnValue = Rows[ (int)System.Enum.Parse(typeof(rowIds), in_RowString) ];
			}
			catch(System.ArgumentException)
			{
				Debug.LogError( in_RowString + " is not a member of the rowIds enumeration." );
			}
			return returnValue;
		}
		/// <summary>
		/// Casts the enum straight to an index, so General_Ok (60) reads the last row. It returns
		/// the same row as GetRow(rowIds), typed as the interface.
		/// </summary>
		public IGoogle2uRow GetGenRow( rowIds in_RowID )
		{
			IGoogle2uRow returnValue = null;
			try
			{
				returnValue = Rows[ (int)in_RowID ];
			}
			catch(KeyNotFoundException exc)
			{
				Debug.LogError( in_RowID + " not found: " + exc.Message );
			}
			return returnValue;
		}
		public GameRow GetRow( rowIds in_RowID )
		{
			GameRow returnValue = null;
			try
			{
				returnValue = Rows[ (int)in_RowID ];
			}
			catch(KeyNotFoundException exc)
			{
				Debug.LogError( in_RowID + " not found: " + exc.Message );
			}
			return returnValue;
		}
		/// <summary>
		/// Works like the string form of GetGenRow but returns the concrete GameRow, giving direct
		/// access to _EN.
		/// </summary>
		public GameRow GetRow( string in_RowString )
		{
			GameRow returnValue = null;
			try
			{
				returnValue = Rows[ (int)System.Enum.Parse(typeof(rowIds), in_RowString) ];
			}
			catch(System.ArgumentException)
			{
				Debug.LogError( in_RowString + " is not a member of the rowIds enumeration." );
			}
			return returnValue;
		}

		/// <summary>
		/// A row's position in this list is its id, so each index must equal the matching rowIds
		/// value. New rows can only be added at the end unless the enum is renumbered to match.
		/// </summary>
		public List<GameRow> Rows = new List<GameRow>();

		/// <summary>
		/// The order of these Add calls defines the indexes. Moving or inserting a line here shifts
		/// every later row and breaks both the name and the enum lookups. Each text is trimmed on
		/// construction, so the trailing newline after tutorial_1 and the trailing spaces on
		/// several lines are dropped, while inner \n sequences stay as line breaks.
		/// </summary>
		private Game()
		{
			Rows.Add( new GameRow( "tutorial_1", "Welcome to the \"Axolochi Research Aquarium\" \n" ) );
			Rows.Add( new GameRow( "tutorial_2", "Where we care for axolochis until they are ready to be released into their natural habitat." ) );
			Rows.Add( new GameRow( "tutorial_3", "Axolochis love to be pet." ) );
			Rows.Add( new GameRow( "tutorial_4", "Axolochis can also get very hungry." ) );
			Rows.Add( new GameRow( "tutorial_5", "Have you noticed this XP bar?" ) );
			Rows.Add( new GameRow( "tutorial_6", "When it gets full, your axolochi will be ready to evolve!" ) );
			Rows.Add( new GameRow( "tutorial_7", "Oh no! The axolochi is covered in gunk." ) );
			Rows.Add( new GameRow( "tutorial_8", "Good job taking care of this axolochi. Now tap it repeatedly so it can be released!" ) );
			Rows.Add( new GameRow( "tutorial_9", "Every axolochi you release leaves something behind. Let's get a new one!" ) );
			Rows.Add( new GameRow( "tutorial_10", "This is an axolochi egg. I wonder what the symbol on this egg means?!" ) );
			Rows.Add( new GameRow( "tutorial_11", "To hatch the axolochi, tap the egg repeatedly." ) );
			Rows.Add( new GameRow( "tutorial_12", "Axolochis come in all sorts of different shapes and colors. Care for them every day and watch them grow!" ) );
			Rows.Add( new GameRow( "tutorial_sticker", "Whenever you interact with the axolotl, some stickers will appear, tapping on these stickers will guide color changes in the axolotl's skin everytime they grow. " ) );
			Rows.Add( new GameRow( "tutorial_explore_sticker", "Hmmm, map stickers seem to go somewhere different. Let's try filling-up the map bubble to see what happens. " ) );
			Rows.Add( new GameRow( "tutorial_explore_send", "Oh, something is happening because you filled it's stats!" ) );
			Rows.Add( new GameRow( "tutorial_explore_waiting", "The axolotl went exploring and got you a treasure chest! Let's wait to see what's inside." ) );
			Rows.Add( new GameRow( "tutorial_coins", "Here's some coins so you can open your chest more quickly." ) );
			Rows.Add( new GameRow( "tutorial_explore_treasures", "Wow, this is super cool!\nKeep taking care of your axolochi and he can keep bringing you treasures!" ) );
			Rows.Add( new GameRow( "tutorial_gills", "These axolochi's gills and pattern look different from the last one. Release more axolotls so you see all the different possibilities. You can compare axolotls here in the Axolog." ) );
			Rows.Add( new GameRow( "tutorial_release", "A new sticker! These will help you change the color of your axolotl.\nNext time try only tapping on these. " ) );
			Rows.Add( new GameRow( "tutorial_book_1", "Welcome to the Axolotl Research Aquarium. As of 2010, axolotls are considered an endangered species. Through conservation and research we aim to protect their natural environment and benefit the whole species." ) );
			Rows.Add( new GameRow( "tutorial_book_2", "What is an Axolotl? Axolotls are a neotenic salamander. Although the axolotl is colloquially known as a \"walking fish\", it is not a fish, but an amphibian. The species originates from numerous lakes, such as Lake Xochimilco underlying Mexico City." ) );
			Rows.Add( new GameRow( "tutorial_book_3", "Axolotls are unusual among amphibians in that they reach adulthood without undergoing metamorphosis. Instead of developing lungs and taking to the land, adults remain aquatic and gilled." ) );
			Rows.Add( new GameRow( "tutorial_book_4", "Currently their natural habitat is contaminated. Baby axolotls can't survive in this environment, but healthy adults can. Our mission is to take care of the axolotls until they reach this age and then release them so they can restart the ecosystem.\n\nWith our help they can regain their home." ) );
			Rows.Add( new GameRow( "tutorial_minigames", "If you want to get more money, energy or experience, try playing these minigames." ) );
			Rows.Add( new GameRow( "tutorial_hats", "Hats not only make the axolotl look cooler, they can also influence its stats. " ) );
			Rows.Add( new GameRow( "tutorial_decorations", "Decorations not only make your tank look more interesting, they can also influence the axolotl's stats. " ) );
			Rows.Add( new GameRow( "tutorial_foods", "Different foods have different effects in the axolotl." ) );
			Rows.Add( new GameRow( "Index_0", "Axolog" ) );
			Rows.Add( new GameRow( "Index_1", "Codex" ) );
			Rows.Add( new GameRow( "Index_2", "Treasures" ) );
			Rows.Add( new GameRow( "Index_3", "Shop" ) );
			Rows.Add( new GameRow( "Index_4", "Hats" ) );
			Rows.Add( new GameRow( "Index_5", "Plants" ) );
			Rows.Add( new GameRow( "Index_6", "Settings" ) );
			Rows.Add( new GameRow( "Settings_0", "Volume" ) );
			Rows.Add( new GameRow( "Settings_1", "Language" ) );
			Rows.Add( new GameRow( "Settings_2", "Notifications" ) );
			Rows.Add( new GameRow( "Notification_Forgot", "Your axolochi isn't fully satisfied yet." ) );
			Rows.Add( new GameRow( "Notification_Attention_0", "Your axolochi needs attention." ) );
			Rows.Add( new GameRow( "Notification_Attention_1", "Your axolochi is hungry. Feed it!" ) );
			Rows.Add( new GameRow( "Notification_Attention_2", "Your axolochi is dirty. Clean it!" ) );
			Rows.Add( new GameRow( "Notification_Attention_3", "Your axolochi is bored. Play with it!" ) );
			Rows.Add( new GameRow( "Notification_Attention_4", "Your axolochi is sad. Pet it!" ) );
			Rows.Add( new GameRow( "Notification_Comeback_0", "Your axolochi misses you." ) );
			Rows.Add( new GameRow( "Notification_Comeback_1", "Your axolochi is soooo hungry it might die!" ) );
			Rows.Add( new GameRow( "Notification_Comeback_2", "Your axolochi could really use a shower right about now." ) );
			Rows.Add( new GameRow( "Notification_Comeback_3", "Your axolochi really REALLY wants to play!" ) );
			Rows.Add( new GameRow( "Notification_Comeback_4", "Your axolochi is depressed. Can you cheer it up?!" ) );
			Rows.Add( new GameRow( "ShareMessage_0", "Look at my beautiful #Axolochi" ) );
			Rows.Add( new GameRow( "ShareMessage_1", "AXOL-AWESOME!!! #Axolochi" ) );
			Rows.Add( new GameRow( "ShareMessage_2", "Gotalotl Axolotls?! #Axolochi" ) );
			Rows.Add( new GameRow( "ShareMessage_3", "Check out my SUPER cute #Axolochi" ) );
			Rows.Add( new GameRow( "ShareMessage_4", "So KAWAII #Axolochi" ) );
			Rows.Add( new GameRow( "offerwall_exit", "Complete an offer to earn free pearls. It may take up to 24 hours to receive your reward." ) );
			Rows.Add( new GameRow( "offerwall_success", "Congrats! You completed an offer and are now ready to receive the reward." ) );
			Rows.Add( new GameRow( "General_Free", "FREE" ) );
			Rows.Add( new GameRow( "UI_DailyReward_Time", "Daily Reward in: " ) );
			Rows.Add( new GameRow( "UI_DailyReward_Day", "Day" ) );
			Rows.Add( new GameRow( "UI_DailyReward_DailyReward", "Daily Reward" ) );
			Rows.Add( new GameRow( "General_Ok", "Ok" ) );
		}

		/// <summary>
		/// Values run from 0 to 60 for the 61 rows and double as indexes into Rows. Enum.Parse in
		/// the string lookups also accepts numeric strings, so "5" maps to index 5, the row of
		/// tutorial_6.
		/// </summary>
		public enum rowIds
		{
			tutorial_1 = 0,
			tutorial_2 = 1,
			tutorial_3 = 2,
			tutorial_4 = 3,
			tutorial_5 = 4,
			tutorial_6 = 5,
			tutorial_7 = 6,
			tutorial_8 = 7,
			tutorial_9 = 8,
			tutorial_10 = 9,
			tutorial_11 = 10,
			tutorial_12 = 11,
			tutorial_sticker = 12,
			tutorial_explore_sticker = 13,
			tutorial_explore_send = 14,
			tutorial_explore_waiting = 15,
			tutorial_coins = 16,
			tutorial_explore_treasures = 17,
			tutorial_gills = 18,
			tutorial_release = 19,
			tutorial_book_1 = 20,
			tutorial_book_2 = 21,
			tutorial_book_3 = 22,
			tutorial_book_4 = 23,
			tutorial_minigames = 24,
			tutorial_hats = 25,
			tutorial_decorations = 26,
			tutorial_foods = 27,
			Index_0 = 28,
			Index_1 = 29,
			Index_2 = 30,
			Index_3 = 31,
			Index_4 = 32,
			Index_5 = 33,
			Index_6 = 34,
			Settings_0 = 35,
			Settings_1 = 36,
			Settings_2 = 37,
			Notification_Forgot = 38,
			Notification_Attention_0 = 39,
			Notification_Attention_1 = 40,
			Notification_Attention_2 = 41,
			Notification_Attention_3 = 42,
			Notification_Attention_4 = 43,
			Notification_Comeback_0 = 44,
			Notification_Comeback_1 = 45,
			Notification_Comeback_2 = 46,
			Notification_Comeback_3 = 47,
			Notification_Comeback_4 = 48,
			ShareMessage_0 = 49,
			ShareMessage_1 = 50,
			ShareMessage_2 = 51,
			ShareMessage_3 = 52,
			ShareMessage_4 = 53,
			offerwall_exit = 54,
			offerwall_success = 55,
			General_Free = 56,
			UI_DailyReward_Time = 57,
			UI_DailyReward_Day = 58,
			UI_DailyReward_DailyReward = 59,
			General_Ok = 60,
		}
	}
}
