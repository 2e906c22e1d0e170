using System.Collections.Generic;
using UnityEngine;

public class PlayerTitleInfoManager
{
    public enum PlayerTitleInfoType
    {
        ID
    }

    private static PlayerTitleInfoManager instance;
    private Dictionary<int, PlayerTitleInfo> titles = new Dictionary<int, PlayerTitleInfo>();

    public static PlayerTitleInfoManager GetInstance()
    {
        if (instance == null)
        {
            instance = new PlayerTitleInfoManager();
            // Resources/PlayerTitle.txt: a title a line, ID, Level and Name split by tabs.
            foreach (string line in Resources.Load<TextAsset>("PlayerTitle").text.Split('\n'))
            {
                string[] cells = line.Trim().Split('\t');
                if (cells.Length == 3)
                {
                    PlayerTitleInfo title = new PlayerTitleInfo { ID = int.Parse(cells[0]), Level = int.Parse(cells[1]), Name = cells[2] };
                    instance.titles[title.ID] = title;
                }
            }
        }
        return instance;
    }

    // Null when no title has that ID.
    public PlayerTitleInfo getPlayerTitleInfo(int key, PlayerTitleInfoType type)
    {
        PlayerTitleInfo title;
        titles.TryGetValue(key, out title);
        return title;
    }
}
