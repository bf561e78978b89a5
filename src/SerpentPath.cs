/*
 * Tracks a persistent path of nodes, one per axolotl added, and grants each node's configured
 * reward as it is filled. The count of filled nodes and each node's colour live in PlayerPrefs, so
 * the path survives restarts. AddAxolotlToPath stores the colour under the current count and locks
 * the exit button. It then runs UnlockedPathRoutine to pay the reward, and only after that is the
 * count raised. DrawNodes reads the same keys to paint filled nodes, and CloseCodex clears the
 * pending-release state that AddAxolotlToPath set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SerpentPath : MonoBehaviour
{
    /// <summary>
    /// The integer values index backgroundSrpites and backTextures, so those arrays need at least
    /// four entries for Gem (3) to be valid.
    /// </summary>
    public enum eSerpentReward
    {
        Decoration,
        Gold,
        None,
        Gem
    }

    /// <summary>
    /// Number of filled nodes; PlayerPrefs returns 0 while the key is absent.
    /// </summary>
    private static string TotalPathKey = "SERPENTPATH_COUNT";

    public Sprite CoinSprite;
    public Sprite GemSprite;

    //PATH
    public ReleaseEvent releaser;

    /// <summary>
    /// Indexed by node position, so it needs at least as many entries as Nodes.
    /// </summary>
    public SerpentRewardPair[] rewards;

    public Image[] Nodes;
    public Sprite UsedSprite;

    public GameObject NewPieceShine;

    //REWARD
    public BFDNewSticker NewItemScreen;
    private BFDNewSticker NewStickerScreen;

    public TextMeshProUGUI bfdTitle;

    private string FirstPathKey = "SERPENTPATH_COLORA_";
    private string SecondPathKey = "SERPENTPATH_COLORB_";
    /// <summary>
    /// White with zero alpha, which makes empty nodes invisible.
    /// </summary>
    private Color EmptyColor = new Color(1, 1, 1, 0);

    public Button exitButton;

    private bool newAxolotl;

    //BFD CHANGES
    public Texture[] backTextures;
    public Sprite[] backgroundSrpites;
    public RawImage backRawImage;
    public Image background;

    public int TotalPaths
    {
        get
        {
            return Nodes.Length;
        }
    }

    public void AddAxolotlToPath(eAxolType color)
    {
        newAxolotl = true;

        // Stores the colour in the slot for the count before this addition, e.g. slot 3 when three
        // nodes are already filled.
        PlayerPrefs.SetInt(FirstPathKey + GetTotalPath(), (int)color);
        int path = 0;
        Debug.Log("Total paths after add: " + GetTotalPath());
        // Leaves path as the count capped at the last node: with 5 nodes, a count of 3 gives 3 and
        // a count of 7 gives 4; with no nodes it stays 0.
        for (int i = 0; i < Nodes.Length; i++)
        {
            if (i <= GetTotalPath())
            {
                path = i;
            }
        }

        StartCoroutine(UnlockedPathRoutine(path));

        // Stays locked until UnlockedPathRoutine ends, half a second after the reward is paid.
        exitButton.interactable = false;
    }

    IEnumerator UnlockedPathRoutine(int lastPath)
    {
        // A reward of type None matches no branch and grants nothing.
        if (GetPathReward(lastPath).type == eSerpentReward.Decoration)
        {
            bfdTitle.text = "NEW DECORATION!";
            background.sprite = backgroundSrpites[(int)eSerpentReward.Decoration];
            backRawImage.texture = backTextures[(int)eSerpentReward.Decoration];
            int decoration = GetPathReward(lastPath).value;
            NewItemScreen.Trigger(0, 0, HabitatItemController.instance.GetSprite(decoration, 0));
            HabitatItemController.instance.Unlock(decoration, 0);
        }
        else if (GetPathReward(lastPath).type == eSerpentReward.Gold)
        {

            NewItemScreen.Trigger(0, 0, CoinSprite);
            background.sprite = backgroundSrpites[(int)eSerpentReward.Gold];
            backRawImage.texture = backTextures[(int)eSerpentReward.Gold];
            bfdTitle.text = "BONUS GOLD!";
            Inventory.AddCoins(GetPathReward(lastPath).value);
        }
        else if (GetPathReward(lastPath).type == eSerpentReward.Gem)
        {
            NewItemScreen.Trigger(0, 0, GemSprite);
            background.sprite = backgroundSrpites[(int)eSerpentReward.Gem];
            backRawImage.texture = backTextures[(int)eSerpentReward.Gem];
            bfdTitle.text = "BONUS GEMS!";
            Inventory.AddGem(GetPathReward(lastPath).value);
        }

        //Update Axolotl Stage
        ExperienceBehaviour.instance.SetBabyStage();

        // The count rises only after the reward is paid, so the slot written in AddAxolotlToPath
        // and the reward index refer to the same node.
        PlayerPrefs.SetInt(TotalPathKey, GetTotalPath() + 1);

        yield return new WaitForSeconds(0.5f);

        exitButton.interactable = true;
    }

    public SerpentRewardPair GetPathReward(int UnlockedPath)
    {
        // Returns null for an index at or past the node count.
        if (UnlockedPath < TotalPaths)
        {
            return rewards[UnlockedPath];
        }

        return null;
    }

    public Material GetPathColor(int index)
    {
        // PlayerPrefs.GetInt gives 0 for an absent key, so an unwritten slot resolves to branch 0
        // or material 0.
        return Skinner.instance.GetRawAdultMaterial(PlayerPrefs.GetInt(FirstPathKey + index), PlayerPrefs.GetInt(SecondPathKey + index)).main;
    }

    public static int GetTotalPath()
    {
        return PlayerPrefs.GetInt(TotalPathKey);
    }

    public void Open()
    {
        gameObject.SetActive(true);
        DrawNodes(false);
        exitButton.interactable = true;
    }

    public void DrawNodes(bool NewUnlock = false)
    {
        for (int i = 0; i < Nodes.Length; i++)
        {
            // Nodes below the stored count are filled with their material; the rest get
            // EmptyColor.
            if (i < GetTotalPath())
            {
                Nodes[i].material = GetPathColor(i);
                Nodes[i].color = Color.white;
            }
            else
            {
                Nodes[i].color = EmptyColor;
            }
        }
    }

    public void CloseCodex()
    {
        if (TutorialManager.OnMainTutorial)
        {
            FirstTutorial.instance.PlayStep(eTutorialStep.SERPENT_REWARD_TUTORIAL);
        }


        // The releaser is deactivated and the shine hidden only after an AddAxolotlToPath call.
        if (newAxolotl)
        {
            releaser.DeactivateRelease();
            newAxolotl = false;
            NewPieceShine.SetActive(false);

        }
    }
}
