/*
 * Drives one level. Init gathers the child objects, totals the money they hold, and finds or loads
 * the level's background. The other methods pass each command on to the shared music source, the
 * player, the platforms, every child item by SendMessage, and the background. Checkpoint state is
 * the music time and player speed that UpdateCheckPointLevel saves and ResetLevel(false) restores.
 */
using UnityEngine;

public class Level : MonoBehaviour {

	public float endingLine;
	
	public float initialspeed;
	public AudioClip levelmusic;
	public string backgroundLevelPrefabName;
	
	///<summary>
	/// Ceci est l'index du niveau dans l'ordre
	/// </summary>
	public int index = -1;
	
	public int moneynumber = 1;
	
	//Privates
	Transform _transform;
	
	GameObject[] myitem;
	
	float lastmusictime;
	float lastchangedspeed;
	
	BackgroundLevel backgroundlevel;
	string backgroundLevelPath = "BackgroundLevels/";
	////////////////////////////////////////////////////////////////////////////////////////////
	public void Init ()
	{
		_transform = transform;
		int money = 0;
		lastmusictime = 0;
		myitem = new GameObject[_transform.childCount];
		for(int i = 0; i < _transform.childCount; i++)
		{
			myitem[i] = _transform.GetChild(i).gameObject;
			// Each MoneyItem counts as one, and the other two kinds add their own moneyNumber; for
			// example, two MoneyItem children and a BreakableItem worth 3 give 5, which then
			// replaces the moneynumber default.
			if (myitem[i].GetComponent<MoneyItem>()) {
				money ++;
			} else if (myitem[i].GetComponent<BreakableItem>()) {
				money += myitem[i].GetComponent<BreakableItem>().breakable.moneyNumber;
			} else if (myitem[i].GetComponent<BeatBoxMoneyItem>()) {
				money += myitem[i].GetComponent<BeatBoxMoneyItem>().beatboxmoney.moneyNumber;
			}
			
			// Each child receives itself as the argument, and DontRequireReceiver lets children
			// without an Init method pass silently.
			myitem[i].SendMessage("Init", myitem[i], SendMessageOptions.DontRequireReceiver);
		}
		
		moneynumber = money;
		
		// A scene object with the prefab name is reused first; otherwise the prefab is loaded from
		// Resources under BackgroundLevels and spawned at the origin. If neither exists,
		// backgroundlevel stays null and every later background call is skipped by its guard.
		if(GameObject.Find(backgroundLevelPrefabName))
		{
			backgroundlevel = GameObject.Find(backgroundLevelPrefabName).GetComponent<BackgroundLevel>();
			backgroundlevel.Init();
		} else {
			string path = backgroundLevelPath+backgroundLevelPrefabName;
			GameObject backgroundlevelprefab = Resources.Load<GameObject>(path);
			if(backgroundlevelprefab != null)
			{
				GameObject _background = Instantiate(backgroundlevelprefab, new Vector3(0,0,0),Quaternion.identity) as GameObject;
				backgroundlevel = _background.GetComponent<BackgroundLevel>();
				backgroundlevel.Init();
			}
		}
	}
	////////////////////////////////////////////////////////////////////////////////////////////
	public void ResetLevel(bool resetcheckpoint)
	{
		// True restarts from the beginning and also reseeds lastchangedspeed, so a later reset
		// without a checkpoint still gets the initial speed; false restores the music time and
		// speed saved by UpdateCheckPointLevel.
		if (resetcheckpoint)
		{
			GameManager._this.music.clip = levelmusic;
			lastmusictime = 0;
			GameManager._this.music.time = 0;
			lastchangedspeed = initialspeed;
			GameManager._this.player.playerSpeed = initialspeed;
		} else {
			GameManager._this.music.time = lastmusictime;
			GameManager._this.player.playerSpeed = lastchangedspeed;
		}
		GameManager.platformManager.ResetPlatforms(resetcheckpoint);
		SendMessageToAllMyItems("Reset", resetcheckpoint);
		if (backgroundlevel)
		{
			backgroundlevel.Reset(resetcheckpoint);
		}
	}
	
	public void Stop()
	{
		GameManager._this.music.Stop();
		SendMessageToAllMyItems("Stop");
		if (backgroundlevel)
		{
			backgroundlevel.Stop();
		}
	}
	
	public void Pause()
	{
		GameManager._this.music.Pause();
		SendMessageToAllMyItems("Pause");
		if (backgroundlevel)
		{
			backgroundlevel.Pause();
		}
	}
	
	public void Play()
	{
		GameManager._this.music.Play();
		SendMessageToAllMyItems("Play");
		if (backgroundlevel)
		{
			backgroundlevel.Play();
		}
	}
	
	public void Resume()
	{
		// Music resumes the same way as in Play; only the message sent to the items differs.
		GameManager._this.music.Play();
		SendMessageToAllMyItems("Resume");
		if (backgroundlevel)
		{
			backgroundlevel.Resume();
		}
	}
	
	public void UpdateCheckPointLevel()
	{
		lastmusictime = GameManager._this.music.time;
		lastchangedspeed = GameManager._this.player.GetCurrentSpeed();
		
		if (backgroundlevel)
		{
			backgroundlevel.UpdateCheckPointPosition();
		}
	}
	
	public void Activate()
	{
		this.gameObject.SetActive(true);
		
		if (backgroundlevel)
		{
			backgroundlevel.gameObject.SetActive(true);
		}
	}
	
	public void Desactivate()
	{
		this.gameObject.SetActive(false);
		
		if (backgroundlevel)
		{
			backgroundlevel.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Relies on the myitem array filled by Init, so Init must run before any command that reaches
	/// the items.
	/// </summary>
	void SendMessageToAllMyItems(string methodName)
	{
		foreach(GameObject item in myitem)
		{
			item.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void SendMessageToAllMyItems(string methodName, bool checkpointreset)
	{
		foreach(GameObject item in myitem)
		{
			item.SendMessage(methodName, checkpointreset, SendMessageOptions.DontRequireReceiver);
		}
	}
}
