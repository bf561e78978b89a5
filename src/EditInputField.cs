/*
 * Shows the name saved under petNameKey, or "Axolotito" if none was saved; EditText
 * unlocks the field, and the text is stored only when StopEditText locks it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditInputField : MonoBehaviour {

    public InputField petName;
    const string petNameKey = "PET_NAME_";

    void Start()
    {
        if (PlayerPrefs.HasKey(petNameKey))
            petName.text = PlayerPrefs.GetString(petNameKey);
        else
            petName.text = "Axolotito";
    }

    public void EditText()
    {
        petName.readOnly = false;
    }

    public void StopEditText()
    {
        PlayerPrefs.SetString(petNameKey, petName.text);
        petName.readOnly = true;
    }
}
