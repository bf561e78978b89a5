/*
 * Shows the name saved under petNameWaitTimeKey, or "Axolotito" if none was saved; EditText
 * unlocks the field, and the text is stored only when StopEditText locks it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditInputField : MonoBehaviour {

    public InputField petName;
    const string petNameWaitTimeKey = "PET_NAME_";

    void Start()
    {
        if (PlayerPrefs.HasKey(petNameWaitTimeKey))
            petName.text = PlayerPrefs.GetString(petNameWaitTimeKey);
        else
            petName.text = "Axolotito";
    }

    public void EditText()
    {
        petName.readOnly = false;
    }

    public void StopEditText()
    {
        PlayerPrefs.SetString(petNameWaitTimeKey, petName.text);
        petName.readOnly = true;
    }
}
