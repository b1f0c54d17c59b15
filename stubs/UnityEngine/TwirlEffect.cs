// A plain stand-in for Unity's Twirl image effect (standard assets): it holds its settings and draws nothing.
using UnityEngine;

public class TwirlEffect : MonoBehaviour
{
	public float angle;
	public Vector2 radius;
	public Vector2 center;
}
