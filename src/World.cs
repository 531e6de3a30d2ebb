using UnityEngine;

/// <summary>
/// One world of a run: its name, the ratio applied to the ball's target speed, and the score at
/// which it ends.
/// </summary>
public class World : MonoBehaviour
{
	public string worldName;
	public float speedRatio;
	public float endDistance;
}
