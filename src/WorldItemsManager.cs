/*
 * Shows a world's unlocked items and, when an item is recorded under LastItemID, plays a reveal:
 * hide it, wait for the static startBFDShowItemRoutine gate, hide the toHide objects, pan the
 * camera to it, burst sparks and show it. OnDisable puts toHide and tanksAbeEdit back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorldItemsManager : MonoBehaviour
{
    public GameObject goBackUI;
    public GameObject tanksAbeEdit;
    public int worldID;
    public GameObject[] items;
    public GameObject[] toHide;
    private int lastItemId;
    public static bool startBFDShowItemRoutine = true;
    private IEnumerator showItemCoroutine;

    private void OnEnable() 
    {
        StartCoroutine(WaitToOpen());
        InitializeWorld();
    }

    private IEnumerator WaitToOpen()
    {        
        // Runs alongside InitializeWorld and hides goBackUI 1.35 s after enabling, whichever path
        // that took.
        yield return new WaitForSeconds(1.35f);
        tanksAbeEdit.SetActive(false);
        goBackUI.SetActive(false);
    }

    private void OnDisable() 
    {
        tanksAbeEdit.SetActive(true);
        goBackUI.SetActive(false);
        for(int i = 0; i < toHide.Length; i++)
        {
            toHide[i].SetActive(true);
        }
    }

    public void InitializeWorld()
    {
        for(int i = 0; i < items.Length; i++)
        {
            items[i].SetActive(ItemController.isItemUnlocked(i, worldID));
        }

        Debug.Log("Set last item id to -1");
        // -1 means no item to reveal; the reveal writes -1 back so it plays once per recorded
        // item.
        lastItemId = PlayerPrefs.GetInt("LastItemID", -1);
        if(lastItemId >= 0)
        {
            if(showItemCoroutine != null)
                StopCoroutine(showItemCoroutine);
            showItemCoroutine = ShowParticlesAnimation();
            StartCoroutine(showItemCoroutine);
            Debug.Log("Start coroutine");
        }
        else
        {
            goBackUI.SetActive(true);
        }
    }

    private IEnumerator ShowParticlesAnimation()
    {
        items[lastItemId].SetActive(false);
        Debug.Log("Enter coroutine");
        // Polls each frame until the gate is set elsewhere.
        while(!startBFDShowItemRoutine)
        {
            yield return null;
        }

        Debug.Log("Out of while");

        for(int i = 0; i < toHide.Length; i++)
        {
            toHide[i].SetActive(false);
        }
        
        Debug.Log("Camera");
        // Camera x is held inside ±12.627, e.g. an item at x 15 pans it to 12.627.
        Camera.main.transform.position = new Vector3(Mathf.Clamp(items[lastItemId].transform.position.x, -12.627f, 12.627f), Camera.main.transform.position.y, Camera.main.transform.position.z);
        yield return new WaitForSeconds(0.5f);
        ParticleEmitterController.instance.EmmitAtPosition(ParticleEmitterController.eParticleType.Spark, new Vector3(items[lastItemId].transform.position.x, items[lastItemId].transform.position.y, items[lastItemId].transform.position.z), 25, false);
        yield return new WaitForSeconds(0.1f);
        items[lastItemId].SetActive(true);
        PlayerPrefs.SetInt("LastItemID", -1);
        // goBackUI returns about 1.1 s after the gate opens.
        yield return new WaitForSeconds(0.5f);
        Debug.Log("Go back UI true");
        goBackUI.SetActive(true);
    }
}
