using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// PlayerPrefs, Time and the frame driver are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh scene from the example's builder, run by the frame driver as Unity runs it.</summary>
public abstract class MenuTest
{
    protected StringWriter output = new StringWriter();
    protected List<string> opened = new List<string>();
    protected List<int> levels = new List<int>();
    protected MUIBezierMenuList menu;

    protected MenuTest()
    {
        PlayerPrefs.DeleteAll();
        FrameDriver.Reset();
        Console.SetOut(output);
    }

    protected void StartMenu(int currentLevel)
    {
        PlayerPrefs.SetInt("CurrentLevel", currentLevel);
        menu = MenuScene.Build(10);
        menu.onMenuClick = delegate(GameObject go) { opened.Add(go.name); };
        menu.onUpdateLevel = delegate(int level) { levels.Add(level); };
        Frames(1);
    }

    protected void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            FrameDriver.Step(0.02f);
        }
    }

    protected GameObject Stage(int number)
    {
        return menu.transform.FindChild("stage" + number).gameObject;
    }

    protected void Click(int number)
    {
        Stage(number).GetComponent<UIEventListener>().onClick(Stage(number));
        Frames(60);
    }

    // Drags on a stage, moves events of dy px a frame, then releases and lets the list settle.
    protected void Drag(int number, float dy, int moves)
    {
        UIEventListener listener = Stage(number).GetComponent<UIEventListener>();
        listener.onDragStart(listener.gameObject);
        for (int i = 0; i < moves; i++)
        {
            listener.onDrag(listener.gameObject, new Vector2(0f, dy));
            Frames(1);
        }
        listener.onDragEnd(listener.gameObject);
        Frames(60);
    }

    protected bool At(float percent, GameObject go)
    {
        Vector3 off = go.transform.position - menu.GetComponent<MUIBezierValue>().GetBezierValue(percent);
        return Math.Abs(off.x) < 0.01f && Math.Abs(off.y) < 0.01f;
    }

    // The number of the stage exactly at the curve's centre, 0 when none is.
    protected int Centred()
    {
        for (int i = 1; i <= menu.stageNum; i++)
        {
            if (At(0.5f, Stage(i)))
            {
                return i;
            }
        }
        return 0;
    }

    protected GameObject Panel(string path)
    {
        Transform found = menu.listGo.transform;
        foreach (string name in path.Split('/'))
        {
            found = found.FindChild(name);
        }
        return found.gameObject;
    }

    protected string Text(string path)
    {
        return Panel(path).GetComponent<UILabel>().text;
    }

    protected bool Locked(int number)
    {
        return Stage(number).transform.FindChild("jinyong").gameObject.activeSelf;
    }
}
