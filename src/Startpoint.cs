using UnityEngine;

/// <summary>
/// The level's starting location. Reset puts the car back at its current checkpoint.
/// </summary>
public class Startpoint : MonoBehaviour {

    public static Startpoint Static;

    void Awake()
    {
        Static = this;
    }
    public void Reset()
    {
        Car.Static.ResetCarStateToStart();
    }
}
