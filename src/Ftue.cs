/*
 * Shows hand-tap hints only while the saved player level is exactly 1: the home hint on Start, the
 * game-room hint when requested. Nothing here hides them again.
 */
using UnityEngine;

public class Ftue : MonoBehaviour {

    public static Ftue ftueScript;
    public GameObject handTapHome;
    public GameObject handTapGameRoom;

    private void Awake()
    {
        ftueScript = GetComponent<Ftue>();
    }

    private void Start()
    {
        EnableHomeHandTap();
    }

    void EnableHomeHandTap()
    {
        if (GameManager.savPlayerStatistics["Level"] == 1)
            handTapHome.SetActive(true);
    }
    public void EnableGameRoomHandTap()
    {
        if (GameManager.savPlayerStatistics["Level"] == 1)
            handTapGameRoom.SetActive(true);
    }

}
