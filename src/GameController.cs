using UnityEngine;

/// <summary>
/// Holds the level's respawn points, the start first. Car respawns at the entry for the number of
/// checkpoints passed.
/// </summary>
public class GameController : MonoBehaviour {

    public Transform[] checkPoints;
    public static GameController Static;

    void Awake()
    {
        Static = this;
    }
}
