/*
 * Runs the scene's game flow. It rebuilds a tower of floors a little at a time behind a loading
 * box, then spawns the selected hero on top. It also pays distance bonuses, runs the arrow lift
 * that carries the hero upward, and answers UI buttons and sound requests. StartNewLevel sets the
 * game-over flag, shows the loader and, one second later, StartRemakeBuiding arms the counters
 * that RunUpdateMakeBuilding uses on later Update calls. The static Modules class holds most
 * shared state: the current hero, selected level, input manager, and the game-over and
 * control-lock flags. GetHeightBuilding reads the top of the last child of containFloor, which
 * sets where new floors, the roof and the lift target go.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{    
    public List<GameObject> listCharacters;//list em prefab
    public List<GameObject> listFloors;//list em prefab
    public List<ListStyleBuilding> listMatBuilding;//list em prefab
    public GameObject roof;//prefab
    public GameObject floor;//prefab
    public GameObject checkFail;
    public GameObject containFloor;//antigo containBuidings
    public GameObject containCamera;//ainda eh o mesmo Continao Camera
    public GameObject boxLoading;
    public GameObject boxGameOver;
    public GameObject boxGameWin;
    public GameObject boxHeroStore;
    public GameObject boxCoinStore;
    public GameObject boxLevelList;
    public GameObject boxExitGame;
    public GameObject boxQuitGame;
    public SwipeController mySwiper;
    public Text textLevel;
    public Text textMeter;
    public AudioSource audioSounds;
    public AudioSource audioReward;
    public AudioSource audioMenu;
    public AudioSource audioPlay;
    public AudioSource audioRoof;
    public AudioSource audioEffect;
    public AudioSource audioChestOpen;
    public AudioSource audioClearLevel;
    public AudioSource audioSpinGear;
    public AudioSource audioBreakObstacle;
    public AudioSource audioHighScore;
    public AudioClip audioJump;
    public AudioClip audioClimb;
    public AudioClip audioWin;
    public AudioClip audioLose;
    public AudioClip audioBonus;
    public AudioClip audioUnlock;
    public AudioClip audioPopUp;
    public AudioClip audioPopupOver;
    public AudioClip audioOpenChest;
    public AudioClip audioLevelClear;
    public AudioClip audioSpining;
    public AudioClip audioJumpArrow;
    public AudioClip audioFirstStepRoof;
    public AudioClip audioObstacleBreak;
    public AudioClip audioScoreHigh;
    public List<AudioClip> listAudioEffect;
    public GameObject effectBonus;

    /// <summary>
    /// Camera follower origin height taken in Start; UpdateMeter subtracts it so the meter shows
    /// height gained, not raw world y.
    /// </summary>
    private float offsetCamera;
    /// <summary>
    /// True while a build is running; StartRemakeBuiding sets it and the finishing step clears it.
    /// </summary>
    private bool startCreateBuilding;
    /// <summary>
    /// Frame counter for the build; a step only runs when it is a multiple of spaceLoading.
    /// </summary>
    private int countRunCreate;
    /// <summary>
    /// Counter value at which the build finishes, sized in StartRemakeBuiding as (totalOldFloor +
    /// levelS + 2) * spaceLoading.
    /// </summary>
    private int totalTimeCreate;
    /// <summary>
    /// Children of containFloor when the build began; the first that many steps each remove one of
    /// them.
    /// </summary>
    private int totalOldFloor;
    /// <summary>
    /// Fill image of the loading box, fetched in StartNewLevel; RunUpdateMakeBuilding writes
    /// progress into it, so StartNewLevel has to run before a build.
    /// </summary>
    private Image processCreate;
    /// <summary>
    /// Style chosen once per build, so the base and every floor of one tower share the same
    /// materials.
    /// </summary>
    private int indexMatBuilding;
    /// <summary>
    /// Hero height at the last distance payout; CheckBonusDistance measures new climbing from here.
    /// </summary>
    private float checkBonus;

    public Animator aniScene;
    public List<ParticleSystem> particleUnlock;
    public GameObject levelTextContain;

    //Move Item
    private bool moveArrow;
    private Vector3 targetMove;
    public GameObject effectArrow;
    public GameObject effectObstacle;
    /// <summary>
    /// Degrees turned so far in the current lift.
    /// </summary>
    private float rotated;

    /// <summary>
    /// Awake comes before Start, so saved data, Modules.gameManager and the character list are set
    /// before Start methods read them.
    /// </summary>
    private void Awake()
    {
        GameAnalyticsSDK.GameAnalytics.Initialize();
        Modules.LoadSave();

        Modules.gameManager = this;
        Modules.listCharacters = this.listCharacters;
    }
    void Start()
    {
        // An amount of 0 changes no coins and shows no effect; the call only refreshes every
        // PlayerCoin text with the loaded balance.
        Modules.UpdatePlayerCoin(0, false);
        offsetCamera = containCamera.GetComponent<CameraFollower>().originPoint.y;
        containCamera.GetComponent<CameraFollower>().SetMenuCam();
        PlayAudioMenu();
    }

    void Update()
    {
        // Order each frame: build step, height meter, distance bonus, then the arrow lift.
        RunUpdateMakeBuilding();
        UpdateMeter();
        CheckBonusDistance();

        HandleMoveItem();
    }

    void UpdateMeter()
    {
        textMeter.text = (containCamera.transform.position.y - offsetCamera).ToString("F1");
    }

    /// <summary>
    /// Spreads a rebuild over frames: a step runs when countRunCreate is a multiple of spaceLoading
    /// (10), and the counter's range picks the step. With 3 old children and level 5,
    /// totalTimeCreate is 100. Counts 0, 10 and 20 each remove the top child, 30 lays the base, and
    /// 40 to 80 add five floors. Count 90 adds the roof and the hero, and 100 ends the build.
    /// </summary>
    void RunUpdateMakeBuilding()
    {
        if (startCreateBuilding)
        {
            if (countRunCreate % spaceLoading == 0)//ultilizando o resto
            {
                if (countRunCreate < totalTimeCreate)
                {
                    // Same clamp as in StartRemakeBuiding, so the number of floors matches what
                    // totalTimeCreate was sized for.
                    int levelS = Modules.levelSelected;
                    if (levelS > Modules.maxFloor)
                    {
                        levelS = Modules.maxFloor;
                    }

                    // Removal goes from the top down. Destroy takes effect at the end of the frame
                    // and the next step comes spaceLoading frames later, so the last child index
                    // is current by then. The camera drops by each removed floor's height; a child
                    // with no Floors component leaves it in place.
                    if (countRunCreate < totalOldFloor * spaceLoading)
                    {
                        Floors fOld = containFloor.transform.GetChild(containFloor.transform.childCount - 1).GetComponent<Floors>();
                        if (fOld != null)
                        {
                            containCamera.transform.position = new Vector3(containCamera.transform.position.x,
                                containCamera.transform.position.y - fOld.height,
                                containCamera.transform.position.z);
                        }

                        Destroy(containFloor.transform.GetChild(containFloor.transform.childCount - 1).gameObject);
                    }
                    else if (countRunCreate == totalOldFloor * spaceLoading)
                    {
                        // Base piece at the container origin with its y scale set to
                        // pointHeroStart.y; if it carries no Floors component, GetHeightBuilding
                        // uses pointHeroStart.y as its height, so the first floor starts at that
                        // y.
                        GameObject newRoof = Instantiate(floor, containFloor.transform);
                        newRoof.transform.localScale = new Vector3(newRoof.transform.localScale.x, pointHeroStart.y, newRoof.transform.localScale.z);
                        newRoof.transform.localPosition = new Vector3(0, 0, 0);

                        foreach (Renderer itemMat in newRoof.GetComponent<FirstFloor>().matBuilding)
                        {
                            itemMat.material = listMatBuilding[indexMatBuilding].matBuiding;
                        }
					}
                    else if (countRunCreate < (totalOldFloor + levelS + 1) * spaceLoading)
                    {
                        float yInstance = GetHeightBuilding();

                        // Picks again until the prefab differs from the one placed before, so two
                        // identical floors never stack; with a single prefab a repeat is allowed
                        // so the loop can end.
                        int newIndexFloor = oldIndexFloor;
                        while (true)
                        {
                            newIndexFloor = Random.Range(0, listFloors.Count);
                            if (newIndexFloor != oldIndexFloor || listFloors.Count == 1)
                                break;
                        }
                        oldIndexFloor = newIndexFloor;

                        GameObject newFloor = Instantiate(listFloors[newIndexFloor], containFloor.transform);
                        newFloor.transform.localPosition = new Vector3(0, yInstance, 0);

                        //CameraUpdate Y
                        Floors f = newFloor.GetComponent<Floors>();
                        // The camera rises by the new floor's height, mirroring the drop during
                        // removal.
                        if (f != null)
                        {
                            containCamera.transform.position = new Vector3(containCamera.transform.position.x,
                                containCamera.transform.position.y + f.height,
                                containCamera.transform.position.z);
                        }

                        foreach (Renderer itemMat in newFloor.GetComponent<Floors>().matBuilding)
                        {
                            itemMat.material = listMatBuilding[indexMatBuilding].matBuiding;
                        }

                        foreach (Renderer itemMat in newFloor.GetComponent<Floors>().matGlass)
                        {
                            itemMat.material = listMatBuilding[indexMatBuilding].matGlass;
                        }
                    }
                    else
                    {
						// Last build step: the roof goes on top of the last floor, then CreateHero
						// spawns the hero.
						float yInstance = GetHeightBuilding();
                        GameObject newRoof = Instantiate(roof, containFloor.transform);
                        newRoof.transform.localPosition = new Vector3(0, yInstance, 0);

                        CreateHero();
                    }
                }
                else
                {
                    // Clearing gameOver lets SetGameOver act again; StartNewLevel set it so falls
                    // are ignored while the tower is rebuilt.
                    Modules.gameOver = false;
                    startCreateBuilding = false;
                    boxLoading.GetComponent<Animator>().Play("BoxHide");
                    CameraFollower scr = containCamera.GetComponent<CameraFollower>();
                    // The camera snaps to the follower's origin x and z, at the roof height plus
                    // the follower's y offset, before the start effect plays.
                    containCamera.transform.position = new Vector3(scr.originPoint.x, GetHeightBuilding() + scr.offset.y, scr.originPoint.z);
					scr.SetEffectStartLevel();
				}
            }
            // The counter advances every frame, even on frames without a step, so fillAmount rises
            // smoothly from 0 toward 1 as it nears totalTimeCreate.
            countRunCreate += 1;
            processCreate.fillAmount = (float)countRunCreate / totalTimeCreate;
        }
    }

    /// <summary>
    /// Top of the tower in containFloor's local space: the last child's local y plus its Floors
    /// height, or plus pointHeroStart.y when it has none. An empty container gives
    /// pointHeroStart.y. For a last floor at y 7 with height 3 the result is 10.
    /// </summary>
    float GetHeightBuilding()
    {
        float yInstance = pointHeroStart.y;
        if (containFloor.transform.childCount > 0)
        {
            Transform lastFloor = containFloor.transform.GetChild(containFloor.transform.childCount - 1);
            Floors lastForScr = lastFloor.GetComponent<Floors>();
            float height = pointHeroStart.y;
            if (lastForScr != null)
            {
                height = lastFloor.GetComponent<Floors>().height;
            }

            yInstance = lastFloor.transform.localPosition.y + height;
        }

        return yInstance;
    }



    /// <summary>
    /// Chama isso para começar o level
    /// </summary>
    public void StartNewLevel()
    {
		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "game");

		ActiveAudioRoof(false);
        PlayAudioMenu();

        // Set true so SetGameOver returns early during the rebuild; the build's final step sets it
        // back to false.
        Modules.gameOver = true;
        boxLoading.SetActive(true);
        processCreate = boxLoading.GetComponent<BoxLoadLevel>().myProcess;
        processCreate.fillAmount = 0;
        SetShowHideLevelText(true);

        textLevel.text = "Level: " + Modules.levelSelected;

        // Invoke calls by name, so renaming StartRemakeBuiding makes this call do nothing.
        Invoke("StartRemakeBuiding", 1);
    }

    /// <summary>
    /// Frames per build step; both step timing and totalTimeCreate scale with it.
    /// </summary>
    int spaceLoading = 10;//space/float
    /// <summary>
    /// World spawn point of a new hero; its y is also the base height unit for the build.
    /// </summary>
    public Vector3 pointHeroStart = new Vector3(0, 1f, -4.8f);
    [HideInInspector]
    public bool firstStep = true;
    /// <summary>
    /// Prefab index of the last placed floor; -1 lets any prefab be chosen first.
    /// </summary>
    int oldIndexFloor = -1;
    float offsetYCam = -5f;
    float offsetZCam = -20f;
    void StartRemakeBuiding()
    {
        oldIndexFloor = -1;

        // Frames a point 8 units above the old tower; offsetYCam then lowers the camera by 5 and
        // offsetZCam moves it back 20 from its current z.
        float yHightBuiding = GetHeightBuilding() + 8;
        containCamera.GetComponent<CameraFollower>().SetPointLoad();
        containCamera.transform.position = new Vector3(containCamera.transform.position.x, yHightBuiding + offsetYCam, containCamera.transform.position.z + offsetZCam);

        startCreateBuilding = true;
        indexMatBuilding = Random.Range(0, listMatBuilding.Count);
        countRunCreate = 0;

        // Counted before any removal, so every old piece, roof and base included, is scheduled for
        // deletion.
        totalOldFloor = containFloor.transform.childCount;
        int levelS = Modules.levelSelected;
        if (levelS > Modules.maxFloor)
        {
            levelS = Modules.maxFloor;
        }
        // The two extra steps cover the base and the roof-plus-hero step. For example, 0 old
        // children and level 40, clamped to 30, give (0 + 30 + 2) * 10 = 320 frames.
        totalTimeCreate = (totalOldFloor + levelS + 2) * spaceLoading;// (10 floores + 1 start floor + 1 hero + total roof)

        // No hero exists from here until the final build step calls CreateHero.
        if (Modules.myHeroNow != null)
        {
            Destroy(Modules.myHeroNow);
        }

        
    }

    /// <summary>
    /// Finds the prefab whose Characters id equals idHeroSelect, not the list index. If none
    /// matches, no hero spawns, but the input manager, firstStep and the fail checker are still
    /// reset.
    /// </summary>
    public void CreateHero()
    {
        for (int i = 0; i < Modules.listCharacters.Count; i++)
        {
            if (Modules.listCharacters[i].GetComponent<Characters>().id == Modules.idHeroSelect)
            {
                if (Modules.myHeroNow != null)
                {
                    Destroy(Modules.myHeroNow);
                }

                Modules.myHeroNow = Instantiate<GameObject>(Modules.listCharacters[i], pointHeroStart, Quaternion.identity);
                Modules.myHeroNow.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
                
                // The distance bonus baseline restarts at the spawn height.
                checkBonus = pointHeroStart.y;

                break;
            }
        }
        // Looked up again after each spawn and stored for code such as MoveArrowItem and
        // SetGameOver that drives the hero's input.
        Modules.inputManager = FindObjectOfType<DiasGames.ThirdPersonSystem.UnityInputManager>();
        firstStep = true;
        checkFail.GetComponent<CheckFail>().ResetPoint();
    }

    /// <summary>
    /// Respawns the selected hero at Modules.pointBeforeHero, which PlayAudioJump records one unit
    /// above the hero at each jump. It also re-enables the colliders that Modules.SetCollider
    /// tracks. Unlike CreateHero it leaves checkBonus alone, so heights already paid do not pay
    /// again. Control and camera follow are unlocked at the end.
    /// </summary>
    public void RebornHero()
    {
        if(boxGameOver.activeSelf)
        {
            boxGameOver.GetComponent<Animator>().Play("BoxHide");
        }
        checkFail.GetComponent<CheckFail>().ResetPoint();

        Modules.SetCollider(true);
        for (int i = 0; i < Modules.listCharacters.Count; i++)
        {
            if (Modules.listCharacters[i].GetComponent<Characters>().id == Modules.idHeroSelect)
            {
                if (Modules.myHeroNow != null)
                {
                    Destroy(Modules.myHeroNow);
                }

                Modules.myHeroNow = Instantiate<GameObject>(Modules.listCharacters[i], Modules.pointBeforeHero, Quaternion.identity);
                Modules.myHeroNow.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;

                break;
            }
        }
        Modules.inputManager = FindObjectOfType<DiasGames.ThirdPersonSystem.UnityInputManager>();

        Modules.gameOver = false;
        Modules.lockControll = false;

        containCamera.GetComponent<CameraFollower>().UnlockFollower();
    }

    //float save
    void CheckBonusDistance()
    {
        if (Modules.myHeroNow == null)
        {
            return;
        }

        if (Modules.myHeroNow.transform.position.y - checkBonus >= Modules.distanBonus)
        {
            checkBonus = Modules.myHeroNow.transform.position.y;
            Modules.UpdatePlayerCoin(Modules.coinDistanBonus, true);
        }
    }

    public void ShowBoxGameOver()
    {
        boxGameOver.SetActive(true);
    }

    public void ShowBoxGameWin()
    {
        boxGameWin.SetActive(true);
    }

    public void ButResetClick()
    {
        if (boxGameOver.activeSelf)
        {
            boxGameOver.GetComponent<Animator>().Play("BoxHide");
        }

        if (boxGameWin.activeSelf)
        {
            boxGameWin.GetComponent<Animator>().Play("BoxHide");
        }

        // Hides whichever result box is open, then rebuilds the currently selected level.
        StartNewLevel();
    }

    public void ButNextLevel()
    {
        // The selection advances before the rebuild reads it; the build still limits the floor
        // count to maxFloor.
        Modules.levelSelected += 1;
        ButResetClick();
    }

    public void ButQuitClick()
    {
        // Scene 1 asks before leaving the run and scene 0 asks before quitting the app; any other
        // value opens nothing.
        if (Modules.indexScene == 1)//jogou
        {
            boxExitGame.SetActive(true);//pergunta botar
        }
        else if(Modules.indexScene == 0)
        {
            boxQuitGame.SetActive(true);//pergunta sair
        }
        
        //os box tao na tela de jogo
    }

    public void ButHomeOverClick()
    {
        // Back to the menu: switches panel, music and camera, then destroys every floor and the
        // hero. Once these deferred destroys complete, the next StartRemakeBuiding finds an empty
        // container.
        Modules.indexScene = 0;
        SetMenuScene();
        ActiveAudioRoof(false);

        foreach (Transform children in containFloor.transform)
        {
            Destroy(children.gameObject);
        }
        if (Modules.myHeroNow != null)
        {
            Destroy(Modules.myHeroNow);
        }

        if (boxGameOver.activeSelf)
        {
            boxGameOver.GetComponent<Animator>().Play("BoxHide");
        }
        if (boxGameWin.activeSelf)
        {
            boxGameWin.GetComponent<Animator>().Play("BoxHide");
        }

    }

    public void ButYesExitClick()
    {
        // Closes the confirm box, tears down the run, then requests an interstitial ad.
        ButNoExitCLick();
        ButHomeOverClick();

        FindObjectOfType<AdController>().showInterstitial();
    }

    public void ButNoExitCLick()
    {
        boxExitGame.GetComponent<Animator>().Play("BoxHide");
    }

    public void ButYesQuitClick()
    {
        Application.Quit();
    }

    public void ButNoQuitCLick()
    {
        boxQuitGame.GetComponent<Animator>().Play("BoxHide");
    }

    //Audio
    public void PlayAudioClimb()
    {
        audioSounds.clip = audioClimb;
        audioSounds.Play();
    }

    public void PlayAudioJump()
    {
        audioSounds.clip = audioJump;
        audioSounds.Play();

        // A jump detaches the hero from any parent and stores a respawn point one unit above it
        // for RebornHero.
        Modules.myHeroNow.transform.parent = null;
        Modules.pointBeforeHero = new Vector3(Modules.myHeroNow.transform.position.x, Modules.myHeroNow.transform.position.y + 1f, Modules.myHeroNow.transform.position.z);
    }

    public void PlayAudioJumpArrow()
    {
        audioSounds.clip = audioJumpArrow;
        audioSounds.Play();
    }

    public void PlayAudioWin()
    {
        audioSounds.clip = audioWin;
        audioSounds.Play();

    }

    public void PlayAudioLose()
    {
        audioSounds.clip = audioLose;
        audioSounds.Play();
    }

    public void PlayAudioBonus()
    {
        audioReward.clip = audioBonus;
        audioReward.Play();
    }

    public void PlayAudioUnlock()
    {
        audioSounds.clip = audioUnlock;
        audioSounds.Play();

    }

    public void PlayAudioFirstStep()
    {
        audioSounds.clip = audioFirstStepRoof;
        audioSounds.Play();
    }

    public void PlayAudioBreakObstacle()
    {
        audioBreakObstacle.clip = audioObstacleBreak;
        audioBreakObstacle.Play();
    }

    public void PlayAudioClearLevel()
    {
        audioClearLevel.clip = audioLevelClear;
        audioClearLevel.Play();
    }

    public void PlayAudioOpenChest()
    {
        audioChestOpen.clip = audioOpenChest;
        audioChestOpen.Play();
    }

    public void PlayAudioSpinGear()
    {
        audioSpinGear.clip = audioSpining;
        audioSpinGear.Play();
    }

    public void PlayAudioHighScore()
    {
        audioHighScore.clip = audioScoreHigh;
        audioHighScore.Play();
    }

    public void PlayAudioPopUp()
    {
        // An open game-over box selects the alternate pop-up clip.
        if (boxGameOver.activeSelf)
        {
            audioSounds.clip = audioPopupOver;
        }
        else
        {
            audioSounds.clip = audioPopUp;
        }

        audioSounds.Play();
    }

    public void PlayAudioEffect()
    {
        // Picks a random clip from listAudioEffect for each call.
        audioEffect.clip = listAudioEffect[Random.Range(0, listAudioEffect.Count)];
        audioEffect.Play();
    }

    public void ChangeCharacter()//botao da camera no menu
    {
        // Cycles from 0 to listCharacters.Count - 1 and wraps to 0; CreateHero matches this value
        // against Characters ids.
        Modules.idHeroSelect += 1;
        if (Modules.idHeroSelect >= Modules.listCharacters.Count)
        {
            Modules.idHeroSelect = 0;
        }
    }

    public void ButHeroStore()
    {
        boxHeroStore.SetActive(true);
        boxHeroStore.GetComponent<BoxHeroStore>().CallStart();
    }

    public void ButCoinStore()
    {
        boxCoinStore.SetActive(true);
        boxCoinStore.GetComponent<BoxCoinStore>().CallStart();
    }

    public void ButPlayClick()
    {
        boxLevelList.SetActive(true);
        boxLevelList.GetComponent<BoxLevelList>().CallStart();
    }

    public void SetPlayScene()
    {
        aniScene.Play("PanelPlayPlay");//botao play menu
    }

    public void PlayAudioPlay()
    {
        // Music is switched by activating the play source's object and deactivating the menu one;
        // PlayAudioMenu does the reverse.
        if (audioMenu.gameObject.activeSelf)
        {
            audioMenu.gameObject.SetActive(false);
        }

        if (!audioPlay.gameObject.activeSelf)
        {
            audioPlay.gameObject.SetActive(true);
        }
    }

    public void SetMenuScene()
    {
        aniScene.Play("PanelPlayMenu");//deu back no jogo

        PlayAudioMenu();
        containCamera.GetComponent<CameraFollower>().SetMenuCam();
    }

    public void PlayAudioMenu()
    {
        if (!audioMenu.gameObject.activeSelf)
        {
            audioMenu.gameObject.SetActive(true);
        }

        if (audioPlay.gameObject.activeSelf)
        {
            audioPlay.gameObject.SetActive(false);
        }
    }

    public void ActiveAudioRoof(bool play)
    {
        audioRoof.gameObject.SetActive(play);
    }

    //Effect here
    public void PlayUnlockParticle()
    {
        foreach (ParticleSystem p in particleUnlock)
        {
            p.Play();
        }
    }

    public void SetShowHideLevelText(bool show)
    {
        levelTextContain.SetActive(show);
    }

    //other effect
    public void ShowEffectArrow(Vector3 point)
    {
        GameObject eftClone = Instantiate(effectArrow, point, Quaternion.identity);
        // Spawned effects destroy themselves after 3 seconds.
        Destroy(eftClone, 3f);
    }

    public void ShowEffectObstacle(Vector3 point)
    {
        GameObject eftClone = Instantiate(effectObstacle, point, Quaternion.identity);
        Destroy(eftClone, 3f);
    }

    //Putting in scenary... itens
    public void MoveArrowItem()
    {
        // Starts the arrow lift. The hero is detached and made kinematic with gravity off. It lets
        // go of a ladder (typeHold 0) or a beam (typeHold 1), and its movement components and
        // controls are disabled so nothing competes with the scripted move. HandleMoveItem then
        // moves it each frame to the tower top plus 1, at its current x and z.
        Modules.myHeroNow.transform.parent = null;

        Modules.myHeroNow.GetComponent<Rigidbody>().useGravity = false;
        Modules.myHeroNow.GetComponent<Rigidbody>().isKinematic = true;
        if (Modules.typeHold == 0)
        {
            Modules.myHeroNow.GetComponent<DiasGames.ThirdPersonSystem.ClimbingSystem.ClimbLadderAbility>().SetLeaveObject();
        }

        Modules.myHeroNow.GetComponent<DiasGames.ThirdPersonSystem.ClimbingSystem.ClimbLadderAbility>().enabled = false;

        if (Modules.typeHold == 1)
        {
            Modules.myHeroNow.GetComponent<DiasGames.ThirdPersonSystem.ClimbingSystem.ClimbingAbility>().SetLeaveObject();
        }

        Modules.myHeroNow.GetComponent<DiasGames.ThirdPersonSystem.ClimbingSystem.ClimbingAbility>().enabled = false;
        Modules.myHeroNow.GetComponent<DiasGames.ThirdPersonSystem.JumpAbility>().enabled = false;
        Modules.myHeroNow.GetComponent<DiasGames.ThirdPersonSystem.FallAbility>().enabled = false;
        Modules.myHeroNow.GetComponent<DiasGames.ThirdPersonSystem.Locomotion>().enabled = false;
        Modules.myHeroNow.GetComponent<DiasGames.ThirdPersonSystem.ThirdPersonSystem>().enabled = false;
        Modules.lockControll = true;

        moveArrow = true;
        targetMove = new Vector3(Modules.myHeroNow.transform.position.x, GetHeightBuilding() + 1f, Modules.myHeroNow.transform.position.z);
        // Camera smoothing is offset by -0.25 during the lift and set back to 0 when it ends.
        containCamera.GetComponent<CameraFollower>().SetMoreSmoothTime(-0.25f);

        // Input is zeroed so no movement is waiting when control returns.
        Modules.inputManager.Move = new Vector2(0, 0);

        PlayAudioJumpArrow();
        rotated = 0;
    }

    /// <summary>
    /// SmoothDamp settings for the lift; velocity is the damping state carried from frame to frame.
    /// </summary>
    float smoothTime = 0.75f;
    Vector3 velocity = Vector3.zero;
    /// <summary>
    /// Each lift frame eases the hero toward targetMove over roughly smoothTime seconds. It spins
    /// the hero at 500 degrees per second until the counter passes 360, about 0.72 s. Within 0.5
    /// units of the target it restores gravity, physics and every disabled component, presses
    /// forward and jump once, and resets the rotation.
    /// </summary>
    void HandleMoveItem()
    {
        if (!moveArrow)
        { return; }

        Modules.myHeroNow.transform.position = Vector3.SmoothDamp(Modules.myHeroNow.transform.position, targetMove, ref velocity, smoothTime);

        //rotating
        if (rotated < 360)
        {
            rotated += Time.deltaTime * 500f;
            Modules.myHeroNow.transform.eulerAngles = new Vector3(0, rotated, 0);
        }

        if (Vector3.Distance(Modules.myHeroNow.transform.position, targetMove) <= 0.5f)
        {
            moveArrow = false;
            
            Modules.myHeroNow.GetComponent<Rigidbody>().useGravity = true;
            Modules.myHeroNow.GetComponent<Rigidbody>().isKinematic = false;
            Modules.myHeroNow.GetComponent<DiasGames.ThirdPersonSystem.ClimbingSystem.ClimbLadderAbility>().enabled = true;
            Modules.myHeroNow.GetComponent<DiasGames.ThirdPersonSystem.ClimbingSystem.ClimbingAbility>().enabled = true;
            Modules.myHeroNow.GetComponent<DiasGames.ThirdPersonSystem.JumpAbility>().enabled = true;
            Modules.myHeroNow.GetComponent<DiasGames.ThirdPersonSystem.FallAbility>().enabled = true;
            Modules.myHeroNow.GetComponent<DiasGames.ThirdPersonSystem.Locomotion>().enabled = true;
            Modules.myHeroNow.GetComponent<DiasGames.ThirdPersonSystem.ThirdPersonSystem>().enabled = true;

            Modules.lockControll = false;
            Modules.inputManager.Move = new Vector2(0, 1);
            // Forward input plus one jump press make the hero leave the lift already moving.
            Modules.inputManager.jumpButton.SetButtonState(true, false, true);
            containCamera.GetComponent<CameraFollower>().SetMoreSmoothTime(0f);

            Modules.myHeroNow.transform.eulerAngles = Vector3.zero;
        }

    }

    public void ButWatchAdReborn()
    {
        // Requests a rewarded video.
        FindObjectOfType<AdController>().showRewardVideo();
    }
}
