/*
 * Lists levels 1 to Modules.levelUnlocked in the box's Text. ButLevelClick starts a chosen level
 * through GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxLevelList : MonoBehaviour
{
    public void CallStart()
    {
        string txtLevels = "Levels:";
        // With levelUnlocked 3 this gives "Levels: 1 2 3"; with 0 it gives just "Levels:".
        for (int i = 1; i <= Modules.levelUnlocked; i++)
        {
            txtLevels += " " + i;
        }
        GetComponent<Text>().text = txtLevels;
    }

    public void ButLevelClick(int level)
    {
        // A level above levelUnlocked is ignored, and nothing is saved.
        if (level > Modules.levelUnlocked)
        { return; }

        Modules.levelSelected = level;
        Modules.SaveLevel();
        Modules.indexScene = 1;
        GetComponent<Animator>().Play("BoxHide");

        Modules.gameManager.SetPlayScene();
        Modules.gameManager.PlayAudioPlay();
        Modules.gameManager.StartNewLevel();
    }
}
