/*
 * Keeps the player's coin and gem counts in static fields, loaded from PlayerPrefs the first time
 * any accessor runs and written back after each change. Every change raises CoinCountChanged or
 * GemCountChanged with the new total. The eCurrencyType helpers route a price to the coin or gem
 * methods, and SpawnCoinSticker drops a coin sticker near the pet through StickerController.
 */
using System;
using UnityEngine;

public class Inventory : MonoBehaviour {
    public delegate void InventoryEvent ( int value );
    public static event InventoryEvent CoinCountChanged;
    public static event InventoryEvent GemCountChanged;
    public static event InventoryEvent FishCountChanged;

    public static void LoadSavedData () {
        // Coins are stored under "goodtears" and gems under "badtears".
        GoldCount = PlayerPrefs.GetInt ( "goodtears" );
        GemCount = PlayerPrefs.GetInt ( "badtears" );
        
        if ( GemCountChanged != null ) {
            GemCountChanged.Invoke ( GemCount );
        }

        if ( CoinCountChanged != null ) {
            CoinCountChanged.Invoke ( GoldCount );
        }

        dataLoaded = true;
    }

    private static void SaveData () {
        // Skips writing until a load has happened, so the zero defaults never overwrite saved
        // counts.
        if ( dataLoaded ) {
            PlayerPrefs.SetInt ( "goodtears", GoldCount );
            PlayerPrefs.SetInt ( "badtears", GemCount );
        }
    }

    private static int GoldCount = 0;
    private static int GemCount = 0;

    private static bool dataLoaded = false;

    public static bool PurchaseBell ( float time ) {
        // Only compares the price with the coin count; no coins are taken.
        return CanUseCoins ( GetBellPrice( time ) );
    }

    public static int GetBellPrice ( float time ) {
        return 0;
    }

    public static int GetGemCount () {
        if ( dataLoaded == false ) {
            Inventory.LoadSavedData ();
        }

        return GemCount;
    }
    
    public static int GetCoinCount () {
        if ( dataLoaded == false ) {
            Inventory.LoadSavedData ();
        }
        return GoldCount;
    }

    public static void AddCoins ( int Ammount ) {
        if ( dataLoaded == false ) {
            Inventory.LoadSavedData ();
        }

        GoldCount = GoldCount + Ammount;
        Inventory.SaveData ();

        if ( CoinCountChanged != null ) {
            CoinCountChanged.Invoke ( GoldCount );
        }
    }

    public static bool CanUseCoins ( int Price ) {
        if ( dataLoaded == false ) {
            Inventory.LoadSavedData ();
        }

        // A price equal to the balance passes: 100 coins against a price of 100 leaves 0.
        return GoldCount - Price >= 0;
    }

    public static bool PurchaseWithCoins ( int Price ) {
        // CanUseCoins loads saved data first when needed, so the subtraction works on loaded
        // counts.
        if ( CanUseCoins( Price ) ) {
            GoldCount = GoldCount - Price;
            // Listeners get the new total before it is saved.
            if ( CoinCountChanged != null ) {
                CoinCountChanged.Invoke ( GoldCount );
            }

            SaveData ();

            return true;
        }

        return false;
    }

    public static void AddGem ( int Ammount ) {
        if ( dataLoaded == false ) {
            Inventory.LoadSavedData ();
        }

        GemCount = GemCount + Ammount;
        Inventory.SaveData ();

        if ( GemCountChanged != null ) {
            GemCountChanged.Invoke ( GemCount );
        }
    }


    public static bool CanUseGems ( int Price ) {
        if ( dataLoaded == false ) {
            Inventory.LoadSavedData ();
        }

        return GemCount - Price >= 0;
    }

    public static bool PurchaseWithGems ( int Price ) {
        if ( CanUseGems ( Price ) ) {
            GemCount = GemCount - Price;
            if ( GemCountChanged != null ) {
                GemCountChanged.Invoke ( GemCount );
            }

            SaveData ();

            return true;
        }

        return false;
    }

    /// <summary>
    /// Raises both events with the current totals without changing them.
    /// </summary>
    public static void UpdateData () {
        if ( dataLoaded == false ) {
            Inventory.LoadSavedData ();
        }

        if ( GemCountChanged != null ) {
            GemCountChanged.Invoke ( GemCount );
        }

        if ( CoinCountChanged != null ) {
            CoinCountChanged.Invoke ( GoldCount );
        }
    }

    /// <summary>
    /// Returns TextMeshPro sprite tags: coin uses sprite 0, gem and any other type sprite 1.
    /// </summary>
    public static string GetEmojiCode ( eCurrencyType type ) {
        switch ( type ) {
            case eCurrencyType.coin:
                return "<sprite=0>";
            case eCurrencyType.gem:
                return "<sprite=1>";
            default:
                return "<sprite=1>";
        }
    }

    public static bool CanSpend ( eCurrencyType type, int Price ) {
        switch ( type ) {
            case eCurrencyType.coin:
                return Inventory.CanUseCoins ( Price );
            case eCurrencyType.gem:
                return Inventory.CanUseGems ( Price );
        }

        return false;
    }

    public static bool Spend ( eCurrencyType type, int Price ) {
        switch ( type ) {
            case eCurrencyType.coin:
                return Inventory.PurchaseWithCoins ( Price );
            case eCurrencyType.gem:
                return Inventory.PurchaseWithGems ( Price );
            // Free purchases succeed without touching either balance.
            case eCurrencyType.free:
                return true;
        }

        return false;
    }

	public static void SpawnCoinSticker () {
        eSticker Type = eSticker.Coin;

        // Each offset gets a random sign, so the sticker lands 1.6 to 5 units left or right and
        // 1.6 to 3 units above or below the pet, never nearer than 1.6 on either axis.
        float randX = UnityEngine.Random.Range ( 1.6f, 5f );
        float randY = UnityEngine.Random.Range ( 1.6f, 3f );

        randX *= (UnityEngine.Random.Range(0, 100) < 50 ? 1 : -1);
        randY *= (UnityEngine.Random.Range(0, 100) < 50 ? 1 : -1);

        StickerController.instance.TrySpawnSticker (
            Type,
            new Vector3(
                PetBehaviour.instance.transform.position.x + randX,
                PetBehaviour.instance.transform.position.y + randY,
                PetBehaviour.instance.transform.position.z
            ),
            PetBehaviour.instance.transform.position,
            StickerController.instance.GetSprite( Type ),
            true,
            null );
	}
}
