/*
 * Fills the HyperCrossGameObject items from the cached game list when enabled and again whenever a
 * download succeeds.
 */
using RensaVia.CrossPromotion;
using UnityEngine;

public class HyperCrossList : MonoBehaviour
{
    public HyperCrossGameObject[] items;
    
    public void Awake()
    {
        CrossPromotionState.SuccessGamesEvent += HandleGames;
    }

    void OnDestroy()
    {
        CrossPromotionState.SuccessGamesEvent -= HandleGames;
    }

    void OnEnable()
    {
        HandleGames(CrossPromotionState.games);
    }

    void HandleGames(HyperGame[] games)
    {
        if (games == null)
        {
            return;
        }
        for (int i = 0; i < items.Length; i++)
        {
            // Item i takes games[i], so games needs at least as many entries as items; extra games
            // go unused.
            items[i].game = games[i];
        }
    }
}
