using UnityEngine;

/// <summary>
/// Scene values that prefab instances read: the orb's launch speed and its body. The game room sets
/// both when it starts.
/// </summary>
public static class SceneVarsForPrefabs
{
    public static float ballSpeed;
    public static Rigidbody2D ballRb;
}
