/*
 * Holds game-wide static state shared by GameManager and other scripts, plus PlayerPrefs storage
 * for coins, level progress and characters. LoadSave, called from GameManager.Awake, fills the
 * statics from saved values and uses their current values as defaults. SetGameOver and
 * UpdatePlayerCoin call back into the GameManager stored in gameManager, so that field must be set
 * first. ListStyleBuilding pairs the two materials one building style applies to floors.
 */
using System;
using System.Collections.Generic;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Modules static classes
/// </summary>
[Serializable]
public class ListStyleBuilding
{
    public Material matBuiding;
    public Material matGlass;

    public ListStyleBuilding(Material matBuidingInput, Material matGlassInput)
    {
        matBuiding = matBuidingInput;
        matGlass = matGlassInput;
    }
}

public class Modules : MonoBehaviour
{
    public static bool useSwipe = true;
    public static DiasGames.ThirdPersonSystem.UnityInputManager inputManager;
    public static GameManager gameManager;
    public static GameObject climbingLedgeReference;

    public static List<GameObject> listCharacters = new List<GameObject>();
    public static int idHeroSelect = 0;
    /// <summary>
    /// Unlocked hero ids, starting with id 0.
    /// </summary>
    public static List<int> listHeroUnlock = new List<int>() { 0 };//coloca os lut sempre no zero
    public static GameObject myHeroNow;
    public static int indexScene = 0;
    public static bool lockControll = false;
    public static bool gameOver = false;
    public static int playerCoin = 0;

    public static float distanBonus = 10f;
    public static int coinDistanBonus = 10;
    public static int coinFinishBonus = 50;

    public static int maxFloor = 30;
    public static int levelSelected = 1;
    public static int levelUnlocked = 1;
    public static int typeHold = 0;//0 escada, 1 viga

    //Salva a posicao possivel do Hero a cima dele no codigo mas
    public static Vector3 pointBeforeHero;

    //troca desativando o corpo em estar em pe de novo como se tivesse colidindo de novo, 
    //pois no modo do mobile no Rigitbody dele, ele apenas nao se mover mas continua com o corpo colidido

    public static Collider[] hitColliders;
    /// <summary>
    /// Toggles every stored collider except those on the Ground and Character layers. A null array
    /// does nothing and null entries are skipped; RebornHero calls it with true.
    /// </summary>
    public static void SetCollider(bool setValue)
    {
        if (hitColliders == null)
            return;
        for (int i = 0; i < hitColliders.Length; i++)
        {
            if (hitColliders[i] != null && hitColliders[i].gameObject.layer != LayerMask.NameToLayer("Ground") && hitColliders[i].gameObject.layer != LayerMask.NameToLayer("Character"))
            {
                hitColliders[i].enabled = setValue;
            }
        }
    }

    /// <summary>
    /// Returns at once while gameOver is set, so it acts once per run and ignores calls during a
    /// rebuild. Otherwise it stops input, locks control, shows the game-over box, vibrates and logs
    /// a failure event with levelUnlocked.
    /// </summary>
    public static void SetGameOver(bool isKinematic)
    {
        if (gameOver)
        { return; }

        gameManager.PlayAudioLose();


        myHeroNow.GetComponent<Rigidbody>().isKinematic = isKinematic;
        if (inputManager != null)
        {
            inputManager.Move = Vector2.zero;
        }

        lockControll = true;
        gameOver = true;

        gameManager.ShowBoxGameOver();

        MMVibrationManager.Haptic(HapticTypes.Failure, false);

		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, "game", Modules.levelUnlocked);

		
		print("game over");
    }

    /// <summary>
    /// Only a positive amount changes and saves the balance; isAdd false subtracts it. The pop-up
    /// shows "+n" or "-n" even for 0. Every text tagged PlayerCoin is then refreshed, which is why
    /// GameManager.Start calls this with 0.
    /// </summary>
    public static void UpdatePlayerCoin(int bonusCoin, bool showEffect, bool isAdd = true)
    {
        if (bonusCoin > 0)
        {
            if (isAdd)
            {
                playerCoin += bonusCoin;

            }
            else
            {
                playerCoin -= bonusCoin;
            }

            SaveCoin();
        }

        if (showEffect)
        {
            string txtBon = "+" + bonusCoin.ToString();
            if (!isAdd)
            {
                txtBon = "-" + bonusCoin.ToString();
            }

            gameManager.effectBonus.transform.GetChild(0).GetComponent<Text>().text = txtBon;
            gameManager.effectBonus.SetActive(true);
            gameManager.effectBonus.GetComponent<Animator>().Play("CoinsBonusPlay", 0, 0);
            gameManager.PlayAudioBonus();
        }

        GameObject[] allPlayerCoins = GameObject.FindGameObjectsWithTag("PlayerCoin");
        foreach (GameObject p in allPlayerCoins)
        {
            p.GetComponent<Text>().text = playerCoin.ToString();
        }
    }


    //Declara variveis pass load save
    public static void LoadSave()
    {
        Application.targetFrameRate = 60;
        LoadCoin();
        LoadLevel();
        LoadCharacter();
    }

    public static void SaveCoin()
    {
        PlayerPrefs.SetInt("PlayerCoin", playerCoin);
        PlayerPrefs.Save();
    }

    public static void LoadCoin()
    {
        // The current static value is the fallback when nothing is saved.
        playerCoin = PlayerPrefs.GetInt("PlayerCoin", playerCoin);
    }

    public static void SaveLevel()
    {
        PlayerPrefs.SetInt("LevelSelected", levelSelected);
        PlayerPrefs.SetInt("LevelUnlocked", levelUnlocked);
        PlayerPrefs.Save();
    }

    public static void LoadLevel()
    {
        levelSelected = PlayerPrefs.GetInt("LevelSelected", levelSelected);
        levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked", levelUnlocked);
    }

    public static void SaveCharacter()
    {
        PlayerPrefs.SetInt("IdCharacter", idHeroSelect);

        // Ids are joined with ';', so [0, 2, 5] becomes "0;2;5", the format LoadCharacter splits.
        string txtH = string.Empty;
        for (int i = 0; i < listHeroUnlock.Count; i++)
        {
            txtH += listHeroUnlock[i];
            if (i < listHeroUnlock.Count - 1)
                txtH += ";";
        }

        PlayerPrefs.SetString("ListCharacter", txtH);
        PlayerPrefs.Save();
    }

    public static void LoadCharacter()
    {
        idHeroSelect = PlayerPrefs.GetInt("IdCharacter", idHeroSelect);

        // A missing key yields "0", so with no saved data only hero 0 is unlocked.
        string[] txtList = PlayerPrefs.GetString("ListCharacter", "0").Split(';');

        listHeroUnlock = new List<int>();

        for (int i = 0; i < txtList.Length; i++)
        {
            listHeroUnlock.Add(int.Parse(txtList[i]));
        }

    }
}
