/*
 * Wins the level the first time the hero reaches the roof's height while firstStep is set. It then
 * unlocks the next level, pays the finish bonus and shows the win box.
 */
using UnityEngine;

public class Roof : MonoBehaviour
{
    void Update()
    {
        GameManager gm = Modules.gameManager;
        if (Modules.gameOver || !gm.firstStep || Modules.myHeroNow.transform.position.y < transform.position.y)
        { return; }

        //primeiro passo no teto: ganhou
        gm.firstStep = false;
        gm.PlayAudioFirstStep();
        gm.ActiveAudioRoof(true);
        // Setting gameOver stops the fail check and the camera, and makes later Updates here
        // return early.
        Modules.gameOver = true;

        // Playing level 2 with 2 unlocked raises levelUnlocked to 3; replaying level 1 leaves it
        // at 3.
        if (Modules.levelSelected + 1 > Modules.levelUnlocked)
        {
            Modules.levelUnlocked = Modules.levelSelected + 1;
        }
        Modules.SaveLevel();

        Modules.UpdatePlayerCoin(Modules.coinFinishBonus, true);
        gm.PlayAudioClearLevel();
        gm.ShowBoxGameWin();
    }
}
