using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Таблица рекордов: one line "name|score" per player, kept in PlayerPrefs under "Highscores" so
/// that it lasts across runs. There is no leaderboard server.
/// </summary>
public class Highscores
{
    public static void AddNewHighscore(string username, int score)
    {
        // The player's old entry gives way to the new one.
        List<string> lines = new List<string>();
        foreach (string line in PlayerPrefs.GetString("Highscores").Split('\n'))
        {
            if (line != "" && !line.StartsWith(username + "|"))
                lines.Add(line);
        }
        lines.Add(username + "|" + score);
        PlayerPrefs.SetString("Highscores", string.Join("\n", lines));
    }
}
