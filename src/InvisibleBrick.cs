using UnityEngine;

/// <summary>
/// Holds no code. Boundry destroys any object that has it.
/// </summary>
public class InvisibleBrick : MonoBehaviour {

}
