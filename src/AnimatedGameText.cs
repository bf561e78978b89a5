/*
 * Reveals a localized text one character at a time on a TextMeshPro label. A click during the
 * reveal shows the whole text at once, and a later click calls the continue callback; whether that
 * callback was given also decides whether the arrow shows.
 */
using System;
using UnityEngine;
using System.Collections;


public class AnimatedGameText : MonoBehaviour
{
    public Google2u.Game.rowIds id;

    public float DelayTime = 0.5f;

    public TMPro.TextMeshProUGUI label;

    IEnumerator revealRoutine;
    
    public bool TriggerOnEnable;

    public GameObject Arrow;

    public Action TextFinishedCallBack;
    public Action UserContinueCallBack;

    private float TextFinishedDelay;

    public string ExtraText;
    public string PreviousText;



    /// <summary>
    /// Rebuilt on every read from PreviousText, the localized text for id, and ExtraText.
    /// </summary>
    private string TextToDraw
    {
        get
        {
            return PreviousText + LanguageWizard.GetGameText(id) + ExtraText;
        }
    }

    // Use this for initialization
    void Start()
    {
        Debug.Log("Test");
    }

    void OnEnable()
    {
        label.UpdateText(string.Empty);
        if (TriggerOnEnable)
        {
            TriggerAnimation(Google2u.Game.rowIds.tutorial_1);
        }

    }
    public void TriggerAnimation(Google2u.Game.rowIds textId = Google2u.Game.rowIds.tutorial_1, Action TextFinishedCall = null, Action UserContinueCall = null)
    {

        TextFinishedCallBack = TextFinishedCall;
        UserContinueCallBack = UserContinueCall;

        id = textId;

        label.UpdateText(TextToDraw);
      
        // Stops any running reveal so that two coroutines do not both drive maxVisibleCharacters.
        if (revealRoutine != null)
        {
            StopCoroutine(revealRoutine);
        }

        if(UserContinueCall == null)
        {
            Arrow.SetActive(false);
        }
        else
        {
            Arrow.SetActive(true);
        }
        revealRoutine = TextAnimation();

        StartCoroutine(revealRoutine);
    }
    void Update()
    {
        
        // A click during the reveal only completes the text; continuing needs another click at
        // least 0.5 s after the text finished.
        if (Input.GetMouseButtonDown(0) && revealRoutine != null)
        {
            label.UpdateText(TextToDraw);

            StopCoroutine(revealRoutine);
            TextFinished();
        }else if (Input.GetMouseButtonDown(0) && Time.time > TextFinishedDelay && UserContinueCallBack != null)
        {

            UserContinueCallBack();
        }
    }

    private void TextFinished()
    {
        // Sets the earliest time at which Update may call the continue callback.
        TextFinishedDelay = Time.time + 0.5f;
        label.maxVisibleCharacters = TextToDraw.Length;
        revealRoutine = null;
        if (TextFinishedCallBack != null)
        {
            TextFinishedCallBack();
        }
    }

    IEnumerator TextAnimation()
    {
        int Index = 0;
        WaitForSeconds waitTime = new WaitForSeconds(DelayTime);

        label.UpdateText(TextToDraw);
     
        
        // A space after the first character skips the wait: "Hi yo" with DelayTime 0.5 waits four
        // times, 2 s in all, and TextFinished then shows all five characters.
        while (Index != TextToDraw.Length)
        {

            label.maxVisibleCharacters = Index;
            Index++;

            if (Index-1 < label.text.Length && Index-1 > 0 && label.text[Index-1] == ' ')
            {

            }
            else
            {
                yield return waitTime;
            }
            
        }

        TextFinished();
    }

}
