using System.IO;
using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// Writes and reads the player's progress in player.dat under Application.persistentDataPath.
/// </summary>
public static class Savemanager
{
    static string SavePath()
    {
        return Application.persistentDataPath + "/player.dat";
    }

    public static void SavePlayer()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        using (FileStream stream = new FileStream(SavePath(), FileMode.Create))
        {
            new DataContractSerializer(typeof(PlayerData)).WriteObject(stream, new PlayerData());
        }
    }

    /// <summary>
    /// The saved progress, or null when there is no save file yet.
    /// </summary>
    public static PlayerData LoadPLayer()
    {
        if (!File.Exists(SavePath()))
            return null;
        using (FileStream stream = new FileStream(SavePath(), FileMode.Open))
        {
            return (PlayerData)new DataContractSerializer(typeof(PlayerData)).ReadObject(stream);
        }
    }
}
