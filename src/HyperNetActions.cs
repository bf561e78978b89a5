/*
 * Sends a promo code and a device identifier to the claim endpoint in a coroutine, then passes the
 * response text or the error to NetState, which raises the events that listeners act on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RensaVia.NetPromo;

public class HyperNetActions : MonoBehaviour
{
    //Call CallPromoCode() on button 
	public static HyperNetActions instance;
	
	void Awake()
	{
		// The first instance to wake becomes the singleton, and later ones never replace it.
		if (instance == null)
			instance = this;
	}
	
	public void CallPromoCode(string promoCode)
    {
		// A null or empty code is dropped without a request or any event.
		if(string.IsNullOrEmpty(promoCode)== false)
			StartCoroutine(CallPromoCodeRutine(promoCode));
    }

    IEnumerator CallPromoCodeRutine(string key,string uuid = "")
    {
        key = NetState.SlugKey(key);
        // CallPromoCode never passes a uuid, so the device identifier is always used from that
        // path.
        uuid = string.IsNullOrEmpty(uuid) ? SystemInfo.deviceUniqueIdentifier : uuid;

        WWWForm form = new WWWForm();
        form.AddField("uuid", uuid);
        form.AddField("reward", key);

        WWW www = new WWW("https://rensavia.com/api/claimV2/", form);
        yield return www;

        // Any transport error goes to the failure event, and otherwise the raw body goes to
        // SuccesfullCall unparsed.
        if (www.error != null)
        {
            NetState.FailedCall(www.error);
            yield break;
        }

        NetState.SuccesfullCall(www.text);
    }
}
