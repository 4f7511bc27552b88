using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each level's goal: what to do ("clear", "time" or "letter"), the seconds it allows ("0" for no
/// timer), its difficulty and how many enemies may spawn. A numeric key moves the cell at that index
/// to the cell at the index it maps to, and back, while the round runs.
/// </summary>
public class Goals : MonoBehaviour
{
    public static Goals goalsScript;
    public static string myGoal;
    public static string goalTarget;
    public static string myGoalDifficulty;
    public static int myEnemies;

    public Dictionary<int, Dictionary<string, string>> goalsDict = new Dictionary<int, Dictionary<string, string>>()
    {
        { 1, new Dictionary<string, string>() { { "goal", "clear" }, { "target", "0" }, { "difficulty", "very easy" }, { "enemies", "0" } } },
        { 2, new Dictionary<string, string>() { { "goal", "time" }, { "target", "60" }, { "difficulty", "medium" }, { "enemies", "1" } } },
        { 3, new Dictionary<string, string>() { { "goal", "letter" }, { "target", "45" }, { "difficulty", "hard" }, { "enemies", "2" }, { "23", "30" } } },
        { 4, new Dictionary<string, string>() { { "goal", "clear" }, { "target", "0" }, { "difficulty", "easy" }, { "enemies", "0" } } },
        { 5, new Dictionary<string, string>() { { "goal", "time" }, { "target", "60" }, { "difficulty", "medium" }, { "enemies", "1" } } },
        { 6, new Dictionary<string, string>() { { "goal", "letter" }, { "target", "45" }, { "difficulty", "hard" }, { "enemies", "2" }, { "23", "30" } } },
        { 7, new Dictionary<string, string>() { { "goal", "clear" }, { "target", "0" }, { "difficulty", "medium" }, { "enemies", "1" } } },
        { 8, new Dictionary<string, string>() { { "goal", "time" }, { "target", "50" }, { "difficulty", "hard" }, { "enemies", "1" } } },
        { 9, new Dictionary<string, string>() { { "goal", "letter" }, { "target", "40" }, { "difficulty", "hard" }, { "enemies", "2" }, { "23", "30" } } },
        { 10, new Dictionary<string, string>() { { "goal", "clear" }, { "target", "0" }, { "difficulty", "very hard" }, { "enemies", "2" } } }
    };

    void Awake()
    {
        goalsScript = GetComponent<Goals>();
    }

    public void SetGoals()
    {
        Dictionary<string, string> goal = goalsDict[GameManager.puzzleLevel];
        myGoal = goal["goal"];
        goalTarget = goal["target"];
        myGoalDifficulty = goal["difficulty"];
        myEnemies = int.Parse(goal["enemies"]);
    }
}
