// The start: does Unity's part for the stage-select menu and no more. Build makes the menu's objects
// as its scene would; Main runs frames and feeds input as NGUI would.
using System;
using UnityEngine;

public class MenuScene
{
    public static MUIBezierMenuList Build(int stageNum)
    {
        GameObject menu = new GameObject("menu");
        MUIBezierMenuList list = menu.AddComponent<MUIBezierMenuList>();
        menu.AddComponent<MUIBezierValue>().points = new Vector3[] { new Vector3(0f, -600f, 0f), new Vector3(600f, 0f, 0f), new Vector3(0f, 600f, 0f) };
        menu.AddComponent<UIEventListener>();

        GameObject stage = Child(menu, "stage");
        stage.AddComponent<UIEventListener>();
        stage.AddComponent<UILabel>();
        Child(stage, "Btn").AddComponent<UISprite>();
        Child(stage, "Btn2").AddComponent<UISprite>();
        Child(stage, "jinyong").SetActive(false);

        GameObject panel = new GameObject("listGo");
        GameObject content = Child(panel, "Content");
        Child(content, "Label").AddComponent<UILabel>();
        Child(content, "NeedLevel").AddComponent<UILabel>();
        GameObject frame = Child(content, "frame");
        Child(frame, "Label").AddComponent<UILabel>();
        Child(frame, "StageRank").AddComponent<UILabel>();

        list.stageNum = stageNum;
        list.listGo = panel;
        return list;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    public static void Main()
    {
        PlayerPrefs.SetInt("CurrentLevel", 2);
        PlayerPrefs.SetInt("TitleLevel", 1);
        PlayerPrefs.SetInt("GameScore2", 1200);
        MUIBezierMenuList menu = Build(10);
        menu.onMenuClick = delegate(GameObject go) { Console.WriteLine("onMenuClick: " + go.name); };
        menu.onUpdateLevel = delegate(int level) { Console.WriteLine("onUpdateLevel: " + level); };
        Run(menu, "start");

        UIEventListener touched = Stage(menu, 2);
        touched.onDragStart(touched.gameObject);
        for (int i = 0; i < 3; i++)
        {
            touched.onDrag(touched.gameObject, new Vector2(0f, 60f));
            FrameDriver.Step(1f / 60f);
        }
        touched.onDragEnd(touched.gameObject);
        Run(menu, "drag up by 180 px");

        touched = Stage(menu, 3);
        touched.onClick(touched.gameObject);
        Run(menu, "click on stage3");
        touched.onClick(touched.gameObject);
        Run(menu, "click on stage3 again");
    }

    private static UIEventListener Stage(MUIBezierMenuList menu, int number)
    {
        return menu.transform.FindChild("stage" + number).GetComponent<UIEventListener>();
    }

    // One second of frames, then what the player sees.
    private static void Run(MUIBezierMenuList menu, string step)
    {
        for (int i = 0; i < 60; i++)
        {
            FrameDriver.Step(1f / 60f);
        }
        Console.WriteLine("after " + step + ":");
        for (int i = 1; i <= menu.stageNum; i++)
        {
            Transform stage = menu.transform.FindChild("stage" + i);
            if (stage.gameObject.activeSelf)
            {
                string mark = stage.localScale.x > 0.99f ? " centred" : "";
                Console.WriteLine("  stage" + i + " at " + stage.position + " scale " + stage.localScale.x.ToString("F2") + mark);
            }
        }
        foreach (UILabel label in menu.listGo.GetComponentsInChildren<UILabel>())
        {
            Console.WriteLine("  panel " + label.gameObject.name + ": " + label.text);
        }
    }
}
