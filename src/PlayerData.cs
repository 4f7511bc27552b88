using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// The player's progress as it is written to the save file: a copy of GameManager's sav* fields at
/// the moment it is made.
/// </summary>
[System.Serializable]
public class PlayerData
{
    public Dictionary<string, int> unlockables;
    public Dictionary<int, List<string>> brickPositions;
    public Dictionary<string, int> playerStatistics;
    public Dictionary<int, float> levelStars;
    public Dictionary<int, int> levelScores;
    public Dictionary<int, string> levelWords;
    public Dictionary<string, int> glyphData;
    public Dictionary<string, bool> powerUps;
    public Dictionary<string, int> informPlayer;
    public System.DateTime heartTimer;
    public bool isHeartTimerRunning;
    public Dictionary<string, int> purchaseDict;
    public Dictionary<string, string> localizedPrice;
    // Added after the first saves: an older file has none of these.
    [OptionalField] public Dictionary<string, int> orbUnlock;
    [OptionalField] public Dictionary<string, List<string>> facebookData;
    [OptionalField] public System.DateTime fbResetTimer;

    public PlayerData()
    {
        unlockables = GameManager.savUnlockables;
        brickPositions = GameManager.savBrickPositions;
        playerStatistics = GameManager.savPlayerStatistics;
        levelStars = GameManager.savLevelStars;
        levelScores = GameManager.savLevelScores;
        levelWords = GameManager.savLevelWords;
        glyphData = GameManager.savGlyphData;
        powerUps = GameManager.savPowerUps;
        informPlayer = GameManager.savInformPlayer;
        heartTimer = GameManager.savHeartTimer;
        isHeartTimerRunning = GameManager.savIsHeartTimerRunning;
        purchaseDict = GameManager.savPurchaseDict;
        localizedPrice = GameManager.savLocalizedPrice;
        orbUnlock = GameManager.savOrbUnlock;
        facebookData = GameManager.savFacebookData;
        fbResetTimer = GameManager.savFbResetTimer;
    }
}
