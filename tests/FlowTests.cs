/*
 * Drives whole play-throughs through Play, starting each test from a scene with some money. It
 * advances the engine by frames or seconds and presses buttons by invoking their onClick events.
 * It then checks the loaded scenes, object states, HUD texts and the lines written to the captured
 * console. Save state such as SaveProfileManager.Money is static, so every test calls Start first.
 */
using System;
using System.Linq;
using FoodSnake;
using SaveGame;
using TaskSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class FlowTests
{
    /// <summary>
    /// Whichever scene the game starts from, the same scenes end up loaded. Names are sorted so
    /// load order does not matter, and the loading canvas must be hidden once loading settles.
    /// </summary>
    [Theory]
    [InlineData(0, "Menu,StaticScene", "Menu")]
    [InlineData(2, "Main,StaticScene", "Main")]
    [InlineData(3, "Main,StaticScene,Vegetables", "Vegetables")]
    public void StartBuildsTheSameSetFromAnyScene(int first, string scenes, string active)
    {
        Start(first);
        Engine.Run(5);
        Assert.Equal(scenes, string.Join(",", Loaded.OrderBy(s => s)));
        Assert.Equal(active, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.False(StaticSceneManager.LoadingCanvas.activeSelf);
    }

    [Fact]
    public void MenuToGameAndBackFinishesTheMiniGame()
    {
        Start(0);
        Find("Play").GetComponent<Button>().onClick.Invoke();
        Engine.Run(3);
        Assert.Equal(new[] { "StaticScene", "Main" }, Loaded);
        Assert.True(Said("Interval ads on"));
        // With a mini-game started, returning to the menu must still leave only StaticScene and
        // Menu loaded, in that order.
        StaticSceneManager.MiniGames.StartMiniGame(1);
        Engine.Run(3);
        StaticSceneManager.LoadMenu();
        Engine.Run(3);
        Assert.Equal(new[] { "StaticScene", "Menu" }, Loaded);
        Assert.True(Said("Interval ads paused"));
    }

    [Fact]
    public void ShopTabListsThePricesAndFollowsTheMoney()
    {
        Start(0, 70);
        var items = Find("Content").transform.Cast<Transform>().ToList();
        Assert.Equal(new[] { "FAMILY 1", "FAMILY 2", "FAMILY 3", "FAMILY 4" }, items.Select(i => i.Find("Title").GetComponent<Text>().text));
        Assert.Equal(new[] { "0", "100", "250", "500" }, items.Select(i => i.Find("Button/Price").GetComponent<Text>().text));
        // Play.Start sets skin 0 on a fresh save, so the free first item must be both selected and
        // bought.
        Assert.True(items[0].GetComponent<Animator>().GetBool("Selected") && items[0].GetComponent<Animator>().GetBool("Bought"));
        Assert.True(Find("Tab").GetComponent<Toggle>().isOn);
        Assert.True(Said("Event: Shop"));
        Assert.Equal("70", Text("Money"));
        SaveProfileManager.Money.Value = 90;
        Engine.Run(2);
        Assert.Equal("90", Text("Money"));
        Find("Shop").SetActive(false);
        Assert.True(Said("Event: Close Shop"));
    }

    [Fact]
    public void BuyingPaysOrShowsTheNoMoneyPopUp()
    {
        Start(0, 300);
        var items = Find("Content").transform.Cast<Transform>().ToList();
        Action<int> buy = i => items[i].Find("Button").GetComponent<Button>().onClick.Invoke();
        // Worked case: 300 minus the 250 price of item 2 leaves 50, and the bought item becomes
        // the worn, selected skin.
        buy(2);
        Assert.Equal(50, SaveProfileManager.Money.Value);
        Assert.True(SaveProfileManager.skinData.IsBought(2));
        Assert.Equal(2, SaveProfileManager.skin.Number);
        Assert.True(items[2].GetComponent<Animator>().GetBool("Selected"));
        Assert.False(items[0].GetComponent<Animator>().GetBool("Selected"));
        Assert.True(Said("Event: Buy Skin=2") && Said("Ad: buyitem"));
        // Item 3 costs 500, more than the 50 left. Nothing is paid or bought, and the NoMoney
        // pop-up opens instead.
        buy(3);
        Assert.Equal(50, SaveProfileManager.Money.Value);
        Assert.False(SaveProfileManager.skinData.IsBought(3));
        Assert.True(Find("NoMoney").activeSelf);
        buy(0);
        Assert.Equal(50, SaveProfileManager.Money.Value);
        Assert.Equal(0, SaveProfileManager.skin.Number);
    }

    [Fact]
    public void RewardsAddTheRemoteValues()
    {
        Start(0, 10);
        var shop = UnityEngine.Object.FindObjectOfType<ShopManager>();
        // From 10 money, the shop reward adds 50 (to 60) and the no-money reward adds 25 (to 85).
        shop.RewardShop();
        Assert.Equal(60, SaveProfileManager.Money.Value);
        shop.RewardNoMoney();
        Assert.Equal(85, SaveProfileManager.Money.Value);
        Assert.True(Said("Event: Reward Shop Earned") && Said("Event: Reward No Money Earned"));
    }

    [Fact]
    public void JoystickMovesOnTheGroundAndSwipesTurnWithinTheClamp()
    {
        Start(2);
        var player = Player.Instance.transform;
        Input.SetAxis("Vertical", 1);
        Engine.RunSeconds(1);
        Input.SetAxis("Vertical", 0);
        Assert.InRange(player.position.z, 1.5f, 2.5f);
        Assert.Equal(0, player.position.y, 3);
        // A horizontal drag turns the player's yaw. Five large downward drags then push the idle
        // camera's pitch to its limit, which must round to 55 degrees.
        Input.Drag(200, 0);
        Engine.Run(12);
        Assert.InRange(player.rotation.eulerAngles.y, 1, 90);
        for (var i = 0; i < 5; i++) { Input.Drag(0, -500); Engine.Run(12); }
        Assert.Equal(55, Mathf.Abs(Player.IdleCamera.transform.rotation.eulerAngles.x), 0);
    }

    [Fact]
    public void LookingAtAnActivatorShowsTheButtonThatStartsItsMiniGame()
    {
        Start(2);
        var button = Find("InteractionButton");
        Assert.True(button.activeSelf);
        button.GetComponent<Button>().onClick.Invoke();
        Engine.Run(3);
        Assert.Contains("Vegetables", Loaded);
        Assert.False(Find("Activator").activeSelf);
        Assert.False(Find("Joystick").activeSelf);
        Player.Instance.ExitCallback();
        Engine.Run(3);
        Assert.DoesNotContain("Vegetables", Loaded);
        Assert.True(Find("Activator").activeSelf && Find("Joystick").activeSelf);
        Assert.Throws<ArgumentOutOfRangeException>(() => StaticSceneManager.MiniGames.StartMiniGame(2));
    }

    [Fact]
    public void SingleShotTriggerCountsForTheTaskThenHides()
    {
        Start(3);
        var task = (NumerousGoalsTask)Player.CurrentTask;
        // Places the player at (0, 0, -3) facing 180° and swaps the scene camera for the idle
        // camera. With that setup, one press of the interaction button must hide SingleShot and
        // set progress to 1.
        Player.Instance.transform.position = new Vector3(0, 0, -3);
        Player.Instance.transform.rotation = Quaternion.Euler(0, 180, 0);
        Player.IdleCamera.gameObject.SetActive(true);
        Find("SceneCamera").SetActive(false);
        Engine.Run(3);
        Find("InteractionButton").GetComponent<Button>().onClick.Invoke();
        Assert.False(Find("SingleShot").activeSelf);
        Assert.Equal("1", Text("Progress"));
    }

    [Fact]
    public void CuttingVegetablesWinsTheMiniGameAndLeavingClearsIt()
    {
        Start(3, 5);
        var cam = RunWomanRun.fixedCam;
        var woman = Find("Body").transform.position;
        // Two taps half a unit along -z from the woman's body must log WomanHurt exactly once.
        Tap(woman + new Vector3(0, 0, -.5f), cam);
        Tap(woman + new Vector3(0, 0, -.5f), cam);
        Assert.Single(Log.ToString().Split('\n'), l => l.Trim() == "Sound: WomanHurt");
        for (var i = 0; i < 5; i++)
        {
            var food = UnityEngine.Object.FindObjectOfType<FoodTrigger>();
            Tap(food.transform.position, cam);
            // A tapped food must be destroyed, which Unity's object-to-bool conversion reports as
            // false, and each cut raises progress by one.
            Assert.False(food);
            Assert.Equal((i + 1).ToString(), Text("Progress"));
            Engine.RunSeconds(1.7f);
        }
        // After five cuts, ten entries are kept, and the starting 5 money has grown by 100 to 105.
        Assert.Equal(10, RunWomanRun._cutShit.Count);
        Assert.Equal(105, SaveProfileManager.Money.Value);
        Assert.True(Said("Event: Win Level 1") && Said("Sound: Knife"));
        Assert.True(Find("Win").activeSelf);
        Player.Instance.ExitCallback();
        Engine.Run(3);
        // Leaving must clear every food and cut half. A later tap must write no
        // MissingReferenceException, checked only in output after `before`.
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<FoodTrigger>());
        Assert.DoesNotContain(Engine.objects, g => g.name == "Half(Clone)");
        var before = Log.ToString().Length;
        Tap(Player.Instance.transform.position + Vector3.forward, Player.IdleCamera);
        Assert.DoesNotContain("MissingReferenceException", Log.ToString().Substring(before));
    }

    [Fact]
    public void FailureLogsTheLevelAndShowsTheLoseResult()
    {
        Start(3);
        Player.CurrentTask.OnFailure();
        Assert.True(Said("Event: Lose Level 1"));
        Assert.True(Find("Lose").activeSelf);
    }

    [Fact]
    public void HudShowsTimeRecordMoneyAndReward()
    {
        Start(2, 100);
        PlayerPrefs.SetInt("Record", 70);
        SaveProfileManager.LoadTrigger();
        Engine.RunSeconds(65.1f);
        // 65.1 seconds shows as 1:5, minutes and unpadded seconds. The record of 70 shows as 1:10;
        // once the time passes it, the record follows to 75 and is saved.
        Assert.Equal("1:5", Text("Time"));
        Assert.Equal("1:10", Text("Record"));
        Engine.RunSeconds(10);
        Assert.Equal("1:15", Text("Record"));
        Assert.Equal(75, PlayerPrefs.GetInt("Record"));
        // Money rises to 130, then drops to 120. The reward reads 20, which equals 120 minus the
        // 100 the run began with.
        SaveProfileManager.Money.Value = 130;
        Engine.Run(2);
        SaveProfileManager.Money.Value = 120;
        Engine.Run(2);
        Assert.Equal("120", Text("Money"));
        Assert.Equal("20", Text("Reward"));
    }

    [Fact]
    public void LevelSetupMovesTheEdgeCamerasAndSetsTheBounds()
    {
        Start(2);
        // Near compares within 0.05. RandomDummy must return a child of FoodDummies, and
        // OnDrawGizmos must draw exactly three cyan spheres.
        Near(new Vector3(-2 * 9.74f, 20, -2 * 17.32f), Find("EdgeCamera0").transform.position);
        Near(new Vector3(0, 20, 2 * 17.32f), Find("EdgeCamera5").transform.position);
        Near(new Vector3(9.74f, 0, 17.32f), LevelController.levelConstraints[1]);
        Assert.Equal(Find("FoodDummies").transform, LevelController.RandomDummy().parent);
        UnityEngine.Object.FindObjectOfType<LevelController>().OnDrawGizmos();
        Assert.Equal(3, Log.ToString().Split('\n').Count(l => l.StartsWith("Gizmo sphere") && l.Contains("RGBA(0, 1, 1, 1)")));
    }
}
