/*
 * Shows the money count as collected over total while a game runs and hides it in the main menu.
 * MoneyCollected is static and shared; this component reads it each frame and saves or restores it
 * around checkpoints.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class MoneyCollector : MonoBehaviour
{
	public static int MoneyCollected;
	TextMesh money;
	MeshRenderer meshRender;
	SpriteRenderer moneysprite;
	int currentmoneycollected;
	int lastcheckpointmoneycollected;
	
	// Use this for initialization
	public void Init ()
	{
		money = GetComponent<TextMesh>();
		meshRender = GetComponent<MeshRenderer>();
		moneysprite = GetComponentInChildren<SpriteRenderer>();
		MoneyCollected = lastcheckpointmoneycollected = currentmoneycollected = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (GameManager._this.GameState == GameState.Started)
		{
			if (!meshRender.enabled)
			{
				meshRender.enabled = true;
			}
			
			if (!moneysprite.enabled)
			{
				moneysprite.enabled = true;
			}
			
			// The zero test rewrites the text every frame while nothing is collected, so the
			// display shows, for example, 0/5 from the first running frame.
			if (currentmoneycollected != MoneyCollected || currentmoneycollected == 0)
			{
				currentmoneycollected = MoneyCollected;
				money.text = currentmoneycollected+"/"+GameManager._this.GetCurrentLevel().moneynumber;
			}
			
		}
		else if (GameManager.mainMenu.InMainMenu())
		{
			if (meshRender.enabled)
			{
				meshRender.enabled = false;
			}
			
			if (moneysprite.enabled)
			{
				moneysprite.enabled = false;
			}
		}
	}
	
	public void UpdateCheckPointMoneyCollected()
	{
		lastcheckpointmoneycollected = MoneyCollected;
	}
	
	public void ResetMoney(bool resetmoney)
	{
		// Passing true drops the checkpoint count, so the static counter goes back to zero;
		// otherwise it returns to the count saved at the last checkpoint.
		if (resetmoney) lastcheckpointmoneycollected = 0;
		
		if (lastcheckpointmoneycollected > 0)
		{
			MoneyCollected = lastcheckpointmoneycollected;
		} 
		else
		{
			MoneyCollected = 0;
		}
	}
	
	public bool CheckIfMoneyCollectedIsFull(int currentmoney)
	{
		if (currentmoney == MoneyCollected) return true;
		
		return false;
	}
}
