/*
 * Drives the game end to end from xUnit: each test gets a fresh run from the constructor, presses
 * GameManager buttons, steps time with Engine.Frame, then checks Modules statics, PlayerPrefs, UI
 * text and printed lines. Console output is captured per test, so printed ad, analytics and
 * box-animation lines show that those calls happened. Each test saves to its own temp file, which
 * Dispose deletes as it restores the console. Calling Start again inside a test resets statics but
 * keeps that file, which is how a restart is played.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DiasGames.ThirdPersonSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The game keeps its state in statics: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's scene and plays it as the example does
public class GameTests : IDisposable
{
    /// <summary>
    /// The GameManager from the latest Scene.Load; a second Start replaces it.
    /// </summary>
    GameManager gm;
    /// <summary>
    /// Kept so Dispose can restore the console; otherwise later tests would print into this test's
    /// writer.
    /// </summary>
    TextWriter console = Console.Out;
    /// <summary>
    /// Everything printed during this test; asserts search it with Contains, or count "game over"
    /// with Split.
    /// </summary>
    StringWriter output = new StringWriter();

    public GameTests()
    {
        // Set before Start, which reads the save while loading; SetOut also precedes Start so
        // lines printed during the load are captured.
        PlayerPrefs.path = Path.GetTempFileName();
        Console.SetOut(output);
        Start();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(PlayerPrefs.path);
    }

    // A new run of the game: statics as the process starts them, the scene loaded, its first frame
    void Start()
    {
        // Every static is reset because the tests share one process and run in turn; after a
        // restart only saved values come back.
        Modules.playerCoin = 0;
        Modules.levelSelected = 1;
        Modules.levelUnlocked = 1;
        Modules.idHeroSelect = 0;
        Modules.listHeroUnlock = new List<int> { 0 };
        Modules.indexScene = 0;
        Modules.gameOver = false;
        Modules.lockControll = false;
        Modules.maxFloor = 30;
        Modules.hitColliders = null;
        // Cleared so BackAndQuit only sees a quit asked for in that test.
        Application.quit = false;
        gm = Scene.Load();
        // StartUpLoadsTheSave's checks already hold after this single frame.
        Engine.Frame();
    }

    /// <summary>
    /// EffectsAreGoneAfterThreeSeconds treats 180 frames as three seconds, so 60 frames make one
    /// second.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// 200 frames covers the build: level 3 is still loading at 90 frames and finished by 200.
    /// </summary>
    void Play(int level)
    {
        gm.ButPlayClick();
        gm.boxLevelList.GetComponent<BoxLevelList>().ButLevelClick(level);
        Frames(200);
    }

    /// <summary>
    /// Places the hero directly, x 0 and z -4.8; tests use y 11 to climb, -10 to fall, 100 to reach
    /// the roof.
    /// </summary>
    static void Hero(float y) => Modules.myHeroNow.transform.position = new Vector3(0, y, -4.8f);
    static string CoinText() => GameObject.FindGameObjectsWithTag("PlayerCoin")[0].GetComponent<Text>().text;
    /// <summary>
    /// containFloor's children in order: a level adds two children to its floors, roof last, so
    /// level 3 gives 5 children with the roof at index 4.
    /// </summary>
    List<Transform> Tower() => gm.containFloor.transform.Cast<Transform>().ToList();

    [Fact]
    public void StartUpLoadsTheSave()
    {
        // A save from an earlier session; ListCharacter holds ids split by ';', so "0;1" loads as
        // [0, 1].
        PlayerPrefs.SetInt("PlayerCoin", 40);
        PlayerPrefs.SetInt("LevelUnlocked", 3);
        PlayerPrefs.SetInt("IdCharacter", 1);
        PlayerPrefs.SetString("ListCharacter", "0;1");
        Start();

        Assert.Equal(40, Modules.playerCoin);
        Assert.Equal(3, Modules.levelUnlocked);
        Assert.Equal(1, Modules.idHeroSelect);
        Assert.Equal(new List<int> { 0, 1 }, Modules.listHeroUnlock);
        Assert.Equal("40", CoinText());
        Assert.Equal(gm.containCamera.GetComponent<CameraFollower>().originPoint, gm.containCamera.transform.position);
        Assert.True(gm.audioMenu.gameObject.activeSelf);
        Assert.False(gm.audioPlay.gameObject.activeSelf);
    }

    [Fact]
    public void PlayOpensTheLevelListAndPlaysALevel()
    {
        // Levels 1 to levelUnlocked are listed; picking one saves LevelSelected and moves
        // indexScene from menu 0 to play 1.
        Modules.levelUnlocked = 2;
        gm.ButPlayClick();
        Assert.Equal("Levels: 1 2", gm.boxLevelList.GetComponent<Text>().text);

        gm.boxLevelList.GetComponent<BoxLevelList>().ButLevelClick(2);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelSelected", 0));
        Assert.Equal(1, Modules.indexScene);
        Assert.Contains("aniScene: PanelPlayPlay", output.ToString());
        Assert.Contains("audioPlay shown", output.ToString());
    }

    [Fact]
    public void ALevelIsBuiltFloorByFloor()
    {
        Modules.levelUnlocked = 3;
        gm.ButPlayClick();
        gm.boxLevelList.GetComponent<BoxLevelList>().ButLevelClick(3);
        Frames(90);
        // At 90 frames the fill is strictly between 0 and 1, so loading spreads over frames.
        Image progress = gm.boxLoading.GetComponent<BoxLoadLevel>().myProcess;
        Assert.True(gm.boxLoading.activeSelf && progress.fillAmount > 0 && progress.fillAmount < 1);
        Frames(110);

        Assert.Equal("Level: 3", gm.textLevel.text);
        List<Transform> tower = Tower();
        Assert.Equal(new[] { "floor(Clone)", "roof(Clone)" }, new[] { tower[0].gameObject.name, tower[4].gameObject.name });
        Assert.Equal(3, tower.Count(f => f.GetComponent<Floors>() != null));
        Assert.Single(tower.Take(4).Select(f => f.GetComponent<Renderer>().material).Distinct());
        Assert.Equal(gm.pointHeroStart, Modules.myHeroNow.transform.position);
        Assert.Contains("boxLoading: BoxHide", output.ToString());
        Assert.False(Modules.gameOver);
    }

    [Fact]
    public void ClimbingMovesTheMeterAndGivesCoins()
    {
        Play(1);
        // At y 11, 60 frames bring the camera to about 15; the meter shows its rise above
        // originPoint to one decimal, and 10 coins are saved.
        Hero(11);
        Frames(60);
        CameraFollower cam = gm.containCamera.GetComponent<CameraFollower>();
        Assert.InRange(gm.containCamera.transform.position.y, 14.5f, 15.5f);
        Assert.Equal((gm.containCamera.transform.position.y - cam.originPoint.y).ToString("F1"), gm.textMeter.text);
        Assert.Equal(10, PlayerPrefs.GetInt("PlayerCoin", 0));

        // Climbing on to 15 pays nothing in the next frame.
        Hero(15);
        Frames(1);
        Assert.Equal(10, Modules.playerCoin);
    }

    [Fact]
    public void FallingEndsTheLevel()
    {
        Play(1);
        // One frame at -10 ends the level; the three-argument analytics call prints status,
        // progression and score.
        Hero(-10);
        Frames(1);

        Assert.True(Modules.gameOver && Modules.lockControll);
        Assert.True(gm.boxGameOver.activeSelf);
        Assert.Equal(gm.audioLose, gm.audioSounds.clip);
        Assert.Contains("analytics: Fail game 1", output.ToString());
    }

    [Fact]
    public void TheRewardedAdRebornsTheHeroWhereItJumped()
    {
        Play(1);
        // A jump recorded at y 5 makes the rewarded ad put the hero back one unit higher, at y 6,
        // with play unlocked.
        Hero(5);
        gm.PlayAudioJump();
        Hero(-10);
        Frames(1);
        gm.ButWatchAdReborn();

        Assert.Equal(new Vector3(0, 6, -4.8f), Modules.myHeroNow.transform.position);
        Assert.False(Modules.gameOver || Modules.lockControll);
        Frames(60);
        Assert.InRange(gm.containCamera.transform.position.y, 9.5f, 10.5f);
    }

    [Fact]
    public void TheRoofWinsOnce()
    {
        Play(1);
        // Two frames at the top still give one win: coins go from 0 to 60, LevelUnlocked to 2.
        Hero(100);
        Frames(1);
        Frames(1);

        Assert.Equal(60, Modules.playerCoin);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelUnlocked", 0));
        Assert.True(gm.boxGameWin.activeSelf);
    }

    [Fact]
    public void NextLevelAndRetryRebuildTheTower()
    {
        Play(1);
        // Both rebuild rather than add: level 2 has 4 children after Next and still 4, not 8,
        // after Reset.
        gm.ButNextLevel();
        Frames(200);
        Assert.Equal("Level: 2", gm.textLevel.text);
        Assert.Equal(4, Tower().Count);

        gm.ButResetClick();
        Frames(200);
        Assert.Equal("Level: 2", gm.textLevel.text);
        Assert.Equal(4, Tower().Count);
    }

    [Fact]
    public void BackAndQuit()
    {
        Play(1);
        gm.ButQuitClick();
        Assert.True(gm.boxExitGame.activeSelf);
        // Yes clears tower and hero within one frame, returns indexScene to 0 and shows an
        // interstitial.
        gm.ButYesExitClick();
        Frames(1);
        Assert.Empty(Tower());
        Assert.True(Modules.myHeroNow == null);
        Assert.Equal(0, Modules.indexScene);
        Assert.Contains("boxExitGame: BoxHide", output.ToString());
        Assert.Contains("aniScene: PanelPlayMenu", output.ToString());
        Assert.Contains("interstitial", output.ToString());

        gm.ButQuitClick();
        Assert.True(gm.boxQuitGame.activeSelf);
        gm.ButNoQuitCLick();
        Assert.Contains("boxQuitGame: BoxHide", output.ToString());
        // No only hides the quit box; Yes sets Application.quit.
        gm.ButYesQuitClick();
        Assert.True(Application.quit);
    }

    [Fact]
    public void TheHeroStoreSellsAndSelectsHeroes()
    {
        // Hero 1 costs 100: 150 leaves 50; hero 0, already owned, is then selected for nothing.
        Modules.UpdatePlayerCoin(150, false);
        gm.ButHeroStore();
        BoxHeroStore store = gm.boxHeroStore.GetComponent<BoxHeroStore>();
        store.ButHeroClick(1);
        Assert.Equal(50, Modules.playerCoin);
        Assert.Equal("0;1", PlayerPrefs.GetString("ListCharacter", ""));
        Assert.Equal(1, PlayerPrefs.GetInt("IdCharacter", 0));
        Assert.Equal(gm.audioUnlock, gm.audioSounds.clip);

        store.ButHeroClick(0);
        Assert.Equal(0, Modules.idHeroSelect);
        Assert.Equal(50, Modules.playerCoin);
        Assert.StartsWith("hero 0: selected; hero 1: unlocked;", gm.boxHeroStore.GetComponent<Text>().text);
    }

    [Fact]
    public void TheCoinStoreShowsTheCoins()
    {
        // The coin store's text is just the coin count.
        Modules.playerCoin = 30;
        gm.ButCoinStore();
        Assert.Equal("30", gm.boxCoinStore.GetComponent<Text>().text);
    }

    [Fact]
    public void ChangeCharacterCyclesTheHeroes()
    {
        // Two heroes in the cycle: 0 goes to 1, and 1 wraps back to 0.
        gm.ChangeCharacter();
        Assert.Equal(1, Modules.idHeroSelect);
        gm.ChangeCharacter();
        Assert.Equal(0, Modules.idHeroSelect);
    }

    [Fact]
    public void TheArrowLiftsTheHeroToTheTop()
    {
        Play(1);
        gm.MoveArrowItem();
        Assert.False(Modules.myHeroNow.GetComponent<JumpAbility>().enabled);
        Assert.True(Modules.lockControll);

        Frames(300);
        Assert.InRange(Modules.myHeroNow.transform.position.y, Tower()[2].position.y + 1.5f, Tower()[2].position.y + 2.5f);
        Assert.True(Modules.myHeroNow.GetComponent<JumpAbility>().enabled && Modules.myHeroNow.GetComponent<ThirdPersonSystem>().enabled);
        Assert.False(Modules.lockControll);
        Assert.Equal(1, Modules.inputManager.Move.y);
    }

    [Fact]
    public void EffectsAreGoneAfterThreeSeconds()
    {
        // The clones need a ParticleSystem to be found by type; they survive 179 frames and are
        // destroyed on the 180th, where Unity's == gives null.
        gm.effectArrow.AddComponent<ParticleSystem>();
        gm.effectObstacle.AddComponent<ParticleSystem>();
        gm.ShowEffectArrow(new Vector3(1, 2, 3));
        ParticleSystem arrow = Object.FindObjectOfType<ParticleSystem>();
        gm.ShowEffectObstacle(Vector3.zero);
        ParticleSystem obstacle = Object.FindObjectOfType<ParticleSystem>();
        Assert.Equal(new Vector3(1, 2, 3), arrow.transform.position);
        Assert.Equal("effectObstacle(Clone)", obstacle.gameObject.name);

        Frames(179);
        Assert.True(arrow != null && obstacle != null);
        Frames(1);
        Assert.True(arrow == null && obstacle == null);
    }

    [Fact]
    public void CoinsLevelsAndHeroesSurviveARestart()
    {
        // Hero 1 takes all 100 coins and the roof pays 60, so the restart reads 60, level 2 and
        // hero 1 from the save.
        Modules.UpdatePlayerCoin(100, false);
        gm.ButHeroStore();
        gm.boxHeroStore.GetComponent<BoxHeroStore>().ButHeroClick(1);
        Play(1);
        Hero(100);
        Frames(1);
        Start();

        Assert.Equal(60, Modules.playerCoin);
        Assert.Equal(2, Modules.levelUnlocked);
        Assert.Equal(1, Modules.idHeroSelect);
        Assert.Equal(new List<int> { 0, 1 }, Modules.listHeroUnlock);
    }

    // The rules the jobs rest on

    [Fact]
    public void FloorsNeverRepeatAndStopAtMaxFloor()
    {
        // With maxFloor 10, level 12 builds 10 floors, roof at index 11, no floor named like the
        // one before.
        Modules.maxFloor = 10;
        Modules.levelUnlocked = 12;
        Play(12);
        List<string> floors = Tower().Where(f => f.GetComponent<Floors>() != null).Select(f => f.gameObject.name).ToList();
        Assert.Equal(10, floors.Count);
        Assert.Equal("roof(Clone)", Tower()[11].gameObject.name);
        Assert.All(Enumerable.Range(1, 9), i => Assert.NotEqual(floors[i - 1], floors[i]));

        // With one floor prefab the floors repeat, and the build still ends
        gm.listFloors.RemoveAt(1);
        gm.ButResetClick();
        // Frames runs on another thread with a 10 second limit, so a build that never ended fails
        // the test instead of hanging it.
        Assert.True(Task.Run(() => Frames(300)).Wait(10000));
        Assert.Equal(10, Tower().Count(f => f.GetComponent<Floors>() != null));
    }

    [Fact]
    public void GameOverHappensOnce()
    {
        Play(1);
        // "game over" is printed once, so Split gives two parts, and the hero's Rigidbody is left
        // not kinematic.
        Modules.SetGameOver(false);
        Modules.SetGameOver(true);
        Assert.False(Modules.myHeroNow.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(2, output.ToString().Split("game over").Length);
    }

    [Fact]
    public void LockedLevelsAndHeroesTooDearAreRefused()
    {
        // Level 2 is locked at levelUnlocked 1, so nothing loads; 99 coins are one short of hero
        // 1.
        gm.ButPlayClick();
        gm.boxLevelList.GetComponent<BoxLevelList>().ButLevelClick(2);
        Assert.Equal(1, Modules.levelSelected);
        Assert.False(gm.boxLoading.activeSelf);

        Modules.UpdatePlayerCoin(99, false);
        gm.ButHeroStore();
        gm.boxHeroStore.GetComponent<BoxHeroStore>().ButHeroClick(1);
        Assert.Equal(99, Modules.playerCoin);
        Assert.Equal(new List<int> { 0 }, Modules.listHeroUnlock);
        Assert.Equal(0, Modules.idHeroSelect);
    }

    [Fact]
    public void ThePopUpSoundFollowsTheGameOverBox()
    {
        // audioPopUp plays normally, audioPopupOver once the game-over box has been shown.
        gm.PlayAudioPopUp();
        Assert.Equal(gm.audioPopUp, gm.audioSounds.clip);
        gm.ShowBoxGameOver();
        gm.PlayAudioPopUp();
        Assert.Equal(gm.audioPopupOver, gm.audioSounds.clip);
    }

    [Fact]
    public void SetColliderLeavesGroundAndCharacterAlone()
    {
        // Each collider sits on the layer its object is named after; only the Default one is
        // turned off.
        Modules.hitColliders = new[] { "Default", "Ground", "Character" }.Select(layer =>
        {
            GameObject g = new GameObject(layer) { layer = LayerMask.NameToLayer(layer) };
            return g.AddComponent<Collider>();
        }).ToArray();
        Modules.SetCollider(false);
        Assert.Equal(new[] { false, true, true }, Modules.hitColliders.Select(c => c.enabled));
    }

    [Fact]
    public void CoinsAreTakenWithIsAddFalse()
    {
        Modules.UpdatePlayerCoin(50, false);
        // The third argument false takes coins away: 50 becomes 30 and the bonus text shows "-20".
        Modules.UpdatePlayerCoin(20, true, false);
        Assert.Equal(30, Modules.playerCoin);
        Assert.Equal("-20", gm.effectBonus.transform.GetChild(0).GetComponent<Text>().text);
    }
}
