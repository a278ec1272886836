using UnityEngine;

/// <summary>
/// Reads the player's input each frame for Car: the two axes, and the booster while Space is held.
/// </summary>
public class InputController : MonoBehaviour {

    public float HorizontalAxis;
    public float VerticalAxis;
    public bool isbooster;
    public static InputController Static;

    void Awake()
    {
        Static = this;
    }
    void Update()
    {
        HorizontalAxis = Input.GetAxis("Horizontal");
        VerticalAxis = Input.GetAxis("Vertical");
        isbooster = Input.GetKey(KeyCode.Space);
    }
}
