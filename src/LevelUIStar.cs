/*
 * Colours a level card's three star materials from its result flags and hides its lock mesh once
 * the level is unlocked.
 */
using UnityEngine;

public class LevelUIStar : MonoBehaviour {

	public Color successColor;
	public Color notSuccessColor;

	public MeshRenderer meshRenderer;
	public MeshRenderer lockUI;

	/// <summary>
	/// star1 maps to material 1, star2 to 2 and star3 to 0, so the renderer needs at least three
	/// materials.
	/// </summary>
	public void UpdateLevelUIStar(bool star1, bool star2, bool star3)
	{
		if(star1)
			meshRenderer.materials[1].color = successColor;
		else
			meshRenderer.materials[1].color = notSuccessColor;

		if(star2)
			meshRenderer.materials[2].color = successColor;
		else
			meshRenderer.materials[2].color = notSuccessColor;

		if(star3)
			meshRenderer.materials[0].color = successColor;
		else
			meshRenderer.materials[0].color = notSuccessColor;
	}

	public void UpdateLockUI(bool unlocked)
	{
		lockUI.enabled = !unlocked;
	}
}
