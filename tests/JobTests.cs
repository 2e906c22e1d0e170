using UnityEngine;
using Xunit;

public class JobTests : MenuTest
{
    [Fact]
    public void Start_BuildsStagesFromTheTemplateAndCentresTheCurrentLevel()
    {
        StartMenu(4);
        Assert.Null(menu.transform.FindChild("stage"));
        Assert.Null(menu.transform.FindChild("stage11"));
        for (int i = 1; i <= 10; i++)
        {
            Assert.Equal(i + "", Stage(i).GetComponent<UILabel>().text);
        }
        Assert.Equal("needed to unlock this stage", Text("Content/Label"));
        Assert.False(menu.listGo.activeSelf);
        Assert.Equal(4, Centred());
        Assert.True(Locked(4));
        Assert.False(Locked(3));
    }

    [Fact]
    public void Update_PlacesScalesAndFadesStagesAlongTheCurve()
    {
        StartMenu(3);
        Assert.True(At(0.5f - 2f / 6f, Stage(1)));
        Assert.True(Stage(1).activeSelf);
        Assert.False(Stage(6).activeSelf);
        Assert.Equal(1f, Stage(3).transform.localScale.x, 3);
        Assert.Equal(0.8f, Stage(4).transform.localScale.x, 3);
        Assert.Equal(0f, Stage(3).transform.FindChild("Btn").GetComponent<UIWidget>().alpha, 3);
        Assert.Equal(1f, Stage(3).transform.FindChild("Btn2").GetComponent<UIWidget>().alpha, 3);
        Assert.Equal(2f / 3f, Stage(4).transform.FindChild("Btn").GetComponent<UIWidget>().alpha, 3);
        Assert.Equal(0f, Stage(4).transform.FindChild("Btn2").GetComponent<UIWidget>().alpha, 3);
    }

    [Fact]
    public void Drag_FollowsTheFingerThenSnapsOntoAStage()
    {
        StartMenu(1);
        UIEventListener background = menu.GetComponent<UIEventListener>();
        background.onDragStart(menu.gameObject);
        background.onDrag(menu.gameObject, new Vector2(0f, 50f));
        Frames(1);
        Assert.True(At(0.45f, Stage(1)));
        background.onDragEnd(menu.gameObject);
        Frames(60);

        Assert.Equal(2, Centred());
        Assert.Equal(new[] { 1 }, levels);
        Assert.Equal("sound: dragUp\nsound: dragStop\n", output.ToString().Replace("\r", ""));
        Assert.True(menu.listGo.activeSelf);
        Assert.True(At(0.5f, menu.listGo));
    }

    [Fact]
    public void Click_ScrollsAStageToTheCentreThenOpensIt()
    {
        StartMenu(1);
        Click(3);
        Assert.Equal(3, Centred());
        Assert.Equal(new[] { 2 }, levels);
        Assert.Empty(opened);
        Click(3);
        Assert.Equal(new[] { "stage3" }, opened);
    }

    [Fact]
    public void LevelInfo_ShowsTheBestScoreOrNone()
    {
        PlayerPrefs.SetInt("GameScore2", 1500);
        StartMenu(2);
        Assert.Equal("Best score", Text("Content/frame/StageRank"));
        Assert.Equal("1500", Text("Content/frame/Label"));
        Assert.False(Panel("Content/NeedLevel").activeSelf);
        Click(1);
        Assert.Equal("No score yet", Text("Content/frame/StageRank"));
        Assert.False(Panel("Content/frame/Label").activeSelf);
    }

    [Fact]
    public void Tutorial_PinsItsStageAndIgnoresDragsAndOtherClicks()
    {
        PlayerPrefs.SetInt("TeachStep", 3);
        StartMenu(7);
        Assert.Equal(2, Centred());
        Drag(2, 100f, 3);
        Click(3);
        Assert.Equal(2, Centred());
        Assert.Equal("", output.ToString());
        Click(2);
        Assert.Equal(new[] { "stage2" }, opened);
    }

    [Fact]
    public void IsResetListGo_ShowsThePanelAtTheCentreFromTheStart()
    {
        menu = MenuScene.Build(10);
        menu.IsResetListGo();
        Frames(1);
        Assert.True(menu.listGo.activeSelf);
        Assert.True(At(0.5f, menu.listGo));
    }
}
