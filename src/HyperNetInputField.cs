/*
 * Links a TextMesh Pro input field to the promo flow. The typed text goes to HyperNetActions, and
 * NetState's static events come back here to add coins or gems to Inventory and show the reply, or
 * a failure mark, in the same field.
 */
using UnityEngine;
using UnityEngine.UI;
using RensaVia.NetPromo;
using TMPro;

[RequireComponent(typeof(TMP_InputField))]
public class HyperNetInputField : MonoBehaviour
{
    TMP_InputField _inputField;
    public TMP_InputField inputField
    {
        get
        {
            // Cached on first use, and RequireComponent makes sure the component exists.
            if (_inputField == null)
                _inputField = GetComponent<TMP_InputField>();

            return _inputField;
        }
    }

    void Awake()
    {
        // Subscribing in Awake means replies are handled even while this object is disabled.
        NetState.SuccesfullPromoEvent += OnRewardSuccess;
        NetState.FailedPromoEvent += OnRewardFailed;
    }

    void OnDestroy()
    {
        NetState.SuccesfullPromoEvent -= OnRewardSuccess;
        NetState.FailedPromoEvent -= OnRewardFailed;
    }

    void OnEnable()
    {
        // Clears the previous reply each time the field is shown.
        inputField.text = string.Empty;
    }

    public void CallPromoCode()
    {
        // Without a HyperNetActions instance the button press does nothing.
        if (HyperNetActions.instance == null)
            return;
        HyperNetActions.instance.CallPromoCode(inputField.text);
    }

    void OnRewardSuccess(Reward reward)
    {
        Debug.LogWarning("NOT SURE WHERE ARE THE PARTICLES!!");
        for (int i = 0; i < reward.bundles.Length; i++)
        {
            // The server type is upper-cased before comparing, so "coins" matches, and any other
            // value, such as "gems" or an unknown string, is added as gems.
            if (reward.bundles[i].reward_type.ToUpperInvariant() == eRewardType.COINS.ToString())
            {
                Inventory.AddCoins(reward.bundles[i].quantity);
            }
            else
            {
                Inventory.AddGem(reward.bundles[i].quantity);
            }
        }


        // The server reply replaces the typed code in the field.
        inputField.text = reward.reply;
    }

    void OnRewardFailed(string data)
    {
        inputField.text = "u.u";
    }

}
