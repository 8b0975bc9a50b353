/*
 * Tests single scripts and helpers: pausing, pause buttons, power-ups, touch triggers, skins, the
 * save profile, tasks, text styles and vector extensions. The save-profile and tools tests skip
 * Play.Start, the first using a temp file so the save reloads from disk.
 */
using System.Linq;
using SaveGame;
using TaskSystem;
using Tools;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class ScriptTests
{
    [Fact]
    public void PauseStopsTimeAndTheBoundaryLoses()
    {
        Start(2);
        var level = Object.FindObjectOfType<LevelController>();
        level.Pause(true);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Said("Ad: pause") && Said("Event: Pause"));
        level.Pause(false);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Said("Event: Tap Resume PW"));
        // Holding right for three seconds must reach the boundary and lose: time stops, the lose
        // sound and ad are logged, and LoseWindow opens.
        Input.SetAxis("Horizontal", 1);
        Engine.RunSeconds(3);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Said("Sound: Lose") && Said("Ad: lose"));
        Assert.True(Find("LoseWindow").activeSelf);
    }

    /// <summary>
    /// Menu and Shop return to the menu scenes with time still at 0, while Replay reloads Main at
    /// normal speed. Either way the old Player is destroyed, so it reads as false.
    /// </summary>
    [Theory]
    [InlineData("Menu", "Event: Tap Menu PW", "Menu,StaticScene", 0)]
    [InlineData("Shop", "Event: Tap Shop PW", "Menu,StaticScene", 0)]
    [InlineData("Replay", "Event: Tap Replay PW", "Main,StaticScene", 1)]
    public void PausePopUpLogsThenLeavesOrReplays(string button, string evt, string scenes, float timeScale)
    {
        Start(2);
        var old = Player.Instance;
        Find("Pause").GetComponent<Button>().onClick.Invoke();
        Find("PauseWindow").transform.Find(button).GetComponent<Button>().onClick.Invoke();
        Engine.Run(5);
        Assert.True(Said(evt));
        Assert.Equal(scenes, string.Join(",", Loaded.OrderBy(s => s)));
        Assert.Equal(timeScale, Time.timeScale);
        Assert.False(old);
    }

    [Fact]
    public void PowerUpsSpeedUpForTheirPeriodOrPlayTheDog()
    {
        Start(2);
        // Moving right for 0.8 seconds raises velocity to 10 with a ManHurt sound, and five
        // seconds later it is back to 5. Moving left then plays DogEnd and hides the dog.
        Input.SetAxis("Horizontal", 1);
        Engine.RunSeconds(.8f);
        Input.SetAxis("Horizontal", 0);
        Assert.Equal(10, Player.Instance.Velocity);
        Assert.True(Said("Sound: ManHurt"));
        Engine.RunSeconds(5);
        Assert.Equal(5, Player.Instance.Velocity);
        Input.SetAxis("Horizontal", -1);
        Engine.RunSeconds(2);
        Assert.True(Said("Sound: DogEnd"));
        Assert.False(Find("Dog").activeSelf);
    }

    [Fact]
    public void TargetTouchTriggerCountsForTheTask()
    {
        Start(3);
        var dog = Find("Dog").GetComponent<TouchTrigger>();
        // _isTarget is private, so reflection marks the dog as a target. Walking into it from
        // (-2.5, 0, -3) must then count 1 and hide it.
        dog.GetType().GetField("_isTarget", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(dog, true);
        Player.Instance.transform.position = new Vector3(-2.5f, 0, -3);
        Input.SetAxis("Horizontal", -1);
        Engine.RunSeconds(.5f);
        Assert.Equal("1", Text("Progress"));
        Assert.False(dog.gameObject.activeSelf);
    }

    [Fact]
    public void CharactersWearTheSelectedSkinAndTheRunnerLeaves()
    {
        Start(2);
        var model = Find("Model").GetComponent<SkinnedMeshRenderer>();
        // Changing skin.Number must re-dress the model within three frames, from material Skin0 to
        // Skin2.
        Assert.Equal("Skin0", model.materials[0].name);
        SaveProfileManager.skin.Number = 2;
        Engine.Run(3);
        Assert.Equal("Skin2", model.materials[0].name);
        var runner = Find("Runner").transform;
        Assert.True(model.GetComponent<Animator>().GetBool("Run"));
        Assert.InRange(runner.position.z, 5.5f, 11);
        Engine.RunSeconds(2);
        Assert.False(runner.gameObject.activeSelf);
    }

    [Fact]
    public void SaveProfileKeepsMoneyRecordAndBoughtItems()
    {
        var path = System.IO.Path.GetTempFileName();
        PlayerPrefs.path = path;
        // DeleteAll on the temp file gives an empty save. Skin 0 counts as bought even on a new
        // SkinData.
        PlayerPrefs.DeleteAll();
        Assert.True(new SaveProfileManager.SkinData().IsBought(0));
        SaveProfileManager.LoadTrigger();
        SaveProfileManager.Money.Value = 40;
        SaveProfileManager.Record.Value = 9;
        // Record is set to 9, then 5, yet the reload gives 9, so the lower value does not replace
        // the higher one.
        SaveProfileManager.Record.Value = 5;
        SaveProfileManager.skinData.OnBuy(3);
        SaveProfileManager.sash.Number = 2;
        Assert.True(SaveProfileManager.IsFirstBuy());
        Assert.False(SaveProfileManager.IsFirstBuy());
        PlayerPrefs.path = path;
        SaveProfileManager.LoadTrigger();
        Assert.Equal(40, SaveProfileManager.Money.Value);
        Assert.Equal(9, SaveProfileManager.Record.Value);
        Assert.True(SaveProfileManager.skinData.IsBought(3) && SaveProfileManager.skinData.IsBought(0));
        Assert.Equal(0, SaveProfileManager.hat.Number);
        SaveProfileManager.ResetTrigger();
        Assert.Equal(0, SaveProfileManager.Money.Value);
        Assert.False(PlayerPrefs.HasKey("Money"));
    }

    [Fact]
    public void TaskCompletesOnceAtItsGoal()
    {
        Start(3, 0);
        var task = new NumerousGoalsTask(2, Object.FindObjectOfType<TaskUI>());
        // With a goal of 2, the first step pays nothing and the second completes the task and pays
        // 100. A third step changes neither the money nor the shown progress of 2.
        task++;
        Assert.Equal(0, SaveProfileManager.Money.Value);
        task++;
        task++;
        Assert.Equal(100, SaveProfileManager.Money.Value);
        Assert.Equal("2", Text("Progress"));
    }

    [Fact]
    public void TextStyleAppliesItsStyle()
    {
        Start(2);
        var time = Find("Time");
        Assert.Equal(40, time.GetComponent<Text>().fontSize);
        Assert.Equal(new Vector2(2, -2), time.GetComponent<Shadow>().effectDistance);
        // Built inactive so the TextStyle's type is set before activation. Activating then applies
        // TitleContent, which swaps the Shadow for an Outline.
        var plain = new GameObject("Plain", typeof(Text), typeof(Shadow));
        plain.SetActive(false);
        plain.AddComponent<TextStyle>().type = TextStyleType.TitleContent;
        plain.SetActive(true);
        Assert.IsType<Outline>(plain.GetComponent<Shadow>());
    }

    [Fact]
    public void ToolsComputeVectorsAndClones()
    {
        var v = new Vector3(3, 4, 5);
        // (3, 4, 5).Vertical(2) gives (0, 6, 0) and Horizontal drops y. The dot with (-5, 0, 0) is
        // 3 × -5 = -15.
        Assert.Equal(new Vector3(0, 6, 0), v.Vertical(2));
        Assert.Equal(new Vector3(3, 0, 5), v.Horizontal());
        Assert.Equal(-15, v.Dot(new Vector3(-5, 0, 0)));
        var a = new GameObject("a", typeof(Rigidbody));
        var b = new GameObject("b", typeof(Rigidbody));
        b.transform.position = new Vector3(5, 0, 0);
        b.GetComponent<Rigidbody>().velocity = new Vector3(-1, 0, 0);
        // b sits at x 5 moving at -1 along x toward a, so they are closing. The unit direction
        // from a to b is (1, 0, 0).
        Assert.True(a.GetComponent<Rigidbody>().IsClosing(b.GetComponent<Rigidbody>()));
        Assert.Equal(new Vector3(1, 0, 0), a.transform.DirectionTo(b.transform));
        b.transform.rotation = Quaternion.Euler(0, 90, 0);
        b.GetComponent<Rigidbody>().velocity = b.transform.forward;
        b.GetComponent<Rigidbody>().Turn(Quaternion.Euler(90, 0, 0));
        Assert.Equal(b.GetComponent<Rigidbody>().velocity, b.transform.forward);
        var m = new Matrix4x4 { m00 = 2 };
        // Nested setups restore on dispose. Leaving the inner identity setup brings m00 back to 2,
        // and leaving the outer one returns the identity's 1. GizmoSetup likewise restores white.
        using (new Vector3Extensions.Vector3Setup(m))
        {
            using (new Vector3Extensions.Vector3Setup(Matrix4x4.identity)) { }
            Assert.Equal(2, Vector3Extensions.Matrix.m00);
        }
        Assert.Equal(1, Vector3Extensions.Matrix.m00);
        using (new GizmoSetup(Color.cyan, m)) { }
        Assert.Equal(Color.white, Gizmos.color);
        // a is at the origin, so a clone of b parented to a keeps local position (5, 0, 0).
        var clone = b.InstantiateMe(a.transform);
        Assert.Equal(a.transform, clone.transform.parent);
        Assert.Equal(new Vector3(5, 0, 0), clone.transform.localPosition);
    }
}
