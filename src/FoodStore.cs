using UnityEngine;

/// <summary>
/// Finds food entries by id and checks a price against the amount stored under the "MONEY_"
/// PlayerPrefs key.
/// </summary>
public class FoodStore : MonoBehaviour {

    //Referencia
    public HungerBehaviour hungerRef;

    //Lista de comidas
    public FoodScriptableObj[] foods;    

    //Comida
    private FoodScriptableObj currFood;	

	public void GiveFood(int iD)
    {

    }
    /// <summary>
    /// The first entry with a matching id wins and is also stored in currFood. When nothing
    /// matches, it returns null and leaves currFood as it was.
    /// </summary>
    FoodScriptableObj SearchFood(int iD)
    {
        for (int i = 0; i < foods.Length; i++)
        {
            if (foods[i].id == iD)
            {
                currFood = foods[i];
                return currFood;
            }
        }
        return null;
    }

    bool CheckPurchase(int price)
    {
        // A missing "MONEY_" key reads as 0, so only a price of 0 or less passes; a price equal to
        // the stored amount passes.
        if (price <= PlayerPrefs.GetInt("MONEY_"))
        {
            return true;
        }
        return false;
    }
}
