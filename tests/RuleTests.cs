/*
 * Tests the stage-selection menu through MenuTest helpers. Each test starts the menu at a given
 * level, sometimes after setting PlayerPrefs keys. It then drives drags, clicks or frames and
 * asserts which stage is centred or locked, what was recorded or opened, and what the lock panel
 * shows.
 */
using UnityEngine;
using Xunit;

public class RuleTests : MenuTest
{
    [Fact]
    public void FirstLockedStage_StopsADragAndAClick()
    {
        StartMenu(2);
        // Starting at level 2, this drag is expected to stop on stage 4, which is locked.
        Drag(2, 60f, 3);
        Assert.Equal(4, Centred());
        Assert.True(Locked(4));
        Click(5);
        Assert.Equal(4, Centred());
        Assert.Equal(new[] { 3 }, levels);
    }

    [Fact]
    public void Fling_PastEitherEndIsPulledBackOntoTheEndStage()
    {
        PlayerPrefs.SetInt("TitleLevel", 4);
        StartMenu(1);
        // The first drag goes backward past stage 1 and the second goes forward past stage 10.
        Drag(1, -100f, 3);
        Assert.Equal(1, Centred());
        Drag(1, 200f, 5);
        Assert.Equal(10, Centred());
        Assert.Equal(new[] { 0, 9 }, levels);
    }

    [Fact]
    public void Drag_WithNoEndIsEndedAfterPointFourSecondsAndSnaps()
    {
        StartMenu(1);
        UIEventListener listener = Stage(1).GetComponent<UIEventListener>();
        // The drag starts and moves once, but no drag end is sent before the 60 frames run.
        listener.onDragStart(listener.gameObject);
        listener.onDrag(listener.gameObject, new Vector2(0f, 60f));
        Frames(60);
        Assert.Equal(2, Centred());
    }

    [Fact]
    public void LockedStage_ShowsTheFirstTitleWhoseLevelIsAboveIt()
    {
        StartMenu(6);
        Assert.Equal("Adept", Text("Content/NeedLevel"));
        Assert.True(Panel("Content/Label").activeSelf);
        Assert.False(Panel("Content/frame").activeSelf);
    }

    [Fact]
    public void Tutorial_StepsFiveToEightPinStageFourAndClickOnlyAtEight()
    {
        // Step 5 is set before the menu starts, so stage 4 is centred even at level 1.
        PlayerPrefs.SetInt("TeachStep", 5);
        StartMenu(1);
        Assert.Equal(4, Centred());
        Click(4);
        Assert.Empty(opened);
        PlayerPrefs.SetInt("TeachStep", 8);
        Click(4);
        Assert.Equal(new[] { "stage4" }, opened);
    }

    [Fact]
    public void LevelZero_CentresStageOneForClicksAndDrags()
    {
        StartMenu(0);
        Assert.Equal(1, Centred());
        Click(1);
        Assert.Equal(new[] { "stage1" }, opened);
        Drag(1, 30f, 1);
        Assert.Equal(2, Centred());
    }

    [Fact]
    public void Click_PastTheFirstLockedStageBeforeAnyTweenDoesNothing()
    {
        StartMenu(1);
        // No drag or tween comes before this click.
        Click(5);
        Assert.Equal(1, Centred());
    }
}
