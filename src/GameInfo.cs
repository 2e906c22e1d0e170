using UnityEngine;

public class GameInfo
{
    // Stage number to centre; 0 before the first stage is played.
    public static int GetCurrentLevel()
    {
        return PlayerPrefs.GetInt("CurrentLevel", 0);
    }

    // Tutorial step; 0 when there is none.
    public static int GetTeachStep()
    {
        return PlayerPrefs.GetInt("TeachStep", 0);
    }

    // ID of the player's title.
    public static int GetTitleLevel()
    {
        return PlayerPrefs.GetInt("TitleLevel", 1);
    }

    // Best score of a 1-based stage number; 0 for none.
    public static int GetGameScore(int stage)
    {
        return PlayerPrefs.GetInt("GameScore" + stage, 0);
    }
}
