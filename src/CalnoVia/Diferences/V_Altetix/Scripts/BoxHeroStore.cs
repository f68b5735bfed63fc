/*
 * Runs the hero store: CallStart writes each hero's state into the box's Text, and ButHeroClick
 * buys a locked hero when the coins suffice, then selects it and redraws the box. All state lives
 * in Modules: listCharacters, listHeroUnlock, idHeroSelect and playerCoin. A purchase takes the
 * coins, records the unlock and plays the unlock sound and particles before the selection is
 * saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxHeroStore : MonoBehaviour
{
    public void CallStart()
    {
        string txtHeroes = "";
        foreach (GameObject hero in Modules.listCharacters)
        {
            Characters c = hero.GetComponent<Characters>();
            txtHeroes += "hero " + c.id + ": ";
            // The selected hero is checked before the unlock list, so it shows as selected even
            // when it is also unlocked. With hero 0 selected and hero 1 locked, the text is "hero
            // 0: selected; hero 1: locked, 100 coins; ".
            if (c.id == Modules.idHeroSelect)
            {
                txtHeroes += "selected; ";
            }
            else if (Modules.listHeroUnlock.Contains(c.id))
            {
                txtHeroes += "unlocked; ";
            }
            else
            {
                txtHeroes += "locked, " + c.price + " coins; ";
            }
        }
        GetComponent<Text>().text = txtHeroes;
        Modules.UpdatePlayerCoin(0, false);
    }

    public void ButHeroClick(int id)
    {
        if (!Modules.listHeroUnlock.Contains(id))
        {
            int price = Modules.listCharacters.Find(h => h.GetComponent<Characters>().id == id).GetComponent<Characters>().price;
            // With too few coins nothing changes, and the selection stays as it was.
            if (Modules.playerCoin < price)
            { return; }

            Modules.UpdatePlayerCoin(price, true, false);
            Modules.listHeroUnlock.Add(id);
            Modules.gameManager.PlayAudioUnlock();
            Modules.gameManager.PlayUnlockParticle();
        }

        // Reached both for a hero that was already unlocked and right after a purchase.
        Modules.idHeroSelect = id;
        Modules.SaveCharacter();
        CallStart();
    }
}
