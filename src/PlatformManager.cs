/*
 * Owns the three lane platforms and rotates them together on arrow keys or swipes while the game
 * is running. Each input shifts every platform by one lane, and the platform leaving the top or
 * bottom wraps to the other end. Each Platform reads the shared tween time, ease, tile prefab and
 * sprites from here, and reset and checkpoint calls are passed on to all three.
 */
using UnityEngine;
using Holoville.HOTween;

public class PlatformManager : MonoBehaviour {

	//Publics
	public float switchTime;
	public Sprite[] platformSprites;
	public GameObject groundPrefab;
	public EaseType switchEaseType;
	
	public static Vector2 upInitialPosition = new Vector2(0f, 2.1665f);
	public static Vector2 downInitialPosition = new Vector2(0f, -4.5f);
	public static Vector2 middleInitialPosition = new Vector2(0f, -1.1665f);
	
	//Privates
	int maxGroundSpawnPerPlatform = 3;
	/// <summary>
	/// Slots are fixed at spawn: 0 started up, 1 middle and 2 down; switching changes each
	/// platform's lane but not its slot.
	/// </summary>
	Platform[] platforms = new Platform[3];
	//Getter and Setter
	public Platform[] Platforms
	{
		get {return platforms;}
		set {platforms = value;}
	}
	//Methods
	
	public void Init ()
	{
		SpawnPlatforms();	
	}
	
	void Update()
	{
		if(GameManager._this.GameState == GameState.Started)
		{
			// With controlinverted set, the two directions are swapped, both for the keys here and
			// for swipes in OnSwipe.
			if(!MainMenu.controlinverted)
			{
				if(Input.GetKeyDown(KeyCode.DownArrow))
				{
					SwitchDown();
				}
			
				if(Input.GetKeyDown(KeyCode.UpArrow))
				{
					SwitchUp();
				}
			} else {
				if(Input.GetKeyDown(KeyCode.DownArrow))
				{
					SwitchUp();
				}
			
				if(Input.GetKeyDown(KeyCode.UpArrow))
				{
					SwitchDown();
				}
			}
		}
	}
	
	void OnSwipe(SwipeDirection swipedir)
	{
		if(GameManager._this.GameState == GameState.Started)
		{
			if(!MainMenu.controlinverted)
			{
				if (swipedir == SwipeDirection.Up)
				{
					SwitchUp();
				}
				
				if (swipedir == SwipeDirection.Down)
				{
					SwitchDown();
				}
			}
			else
			{
				if (swipedir == SwipeDirection.Up)
				{
					SwitchDown();
				}
				
				if (swipedir == SwipeDirection.Down)
				{
					SwitchUp();
				}
			}
		}
	}
	
	public void SpawnPlatforms()
	{
		SpawnPlatform(0, PlatformPosition.Up, new Vector2(upInitialPosition.x , upInitialPosition.y));
		SpawnPlatform(1, PlatformPosition.Middle,new Vector2(middleInitialPosition.x, middleInitialPosition.y));
		SpawnPlatform(2, PlatformPosition.Down,new Vector2(downInitialPosition.x , downInitialPosition.y));
	}
	
	public void SpawnPlatform(int platindex, PlatformPosition pp, Vector2 platformpos)
	{
		// The object is named after the lane, for example PlatformUp, and both lane properties are
		// set before Init, which copies the initial lane into the checkpoint.
		GameObject go = new GameObject("Platform"+pp);
		platforms[platindex] = go.AddComponent<Platform>();
		platforms[platindex].CurrentPlatformPosition = pp;
		platforms[platindex].InitialPlatformPosition = pp;
		platforms[platindex].Init(platformpos, maxGroundSpawnPerPlatform);
	}
	
	/// <summary>
	/// Middle goes up, up wraps to down, and down goes to middle, so each lane stays filled by
	/// exactly one platform.
	/// </summary>
	public void SwitchUp()
	{
		foreach(Platform pl in platforms)
		{
			if (pl.CurrentPlatformPosition == PlatformPosition.Middle)
			{
				pl.Switch(upInitialPosition, switchTime, PlatformPosition.Up, switchEaseType);
			} else if (pl.CurrentPlatformPosition == PlatformPosition.Up)
			{
				pl.Switch(downInitialPosition, switchTime, PlatformPosition.Down, switchEaseType);
			}else{
				pl.Switch(middleInitialPosition, switchTime, PlatformPosition.Middle, switchEaseType);
			}
		}
	}
	
	/// <summary>
	/// This is the reverse rotation: middle goes to down, up goes to middle, and down wraps to up.
	/// </summary>
	public void SwitchDown()
	{
		foreach(Platform pl in platforms)
		{
			if (pl.CurrentPlatformPosition == PlatformPosition.Middle)
			{
				pl.Switch(downInitialPosition, switchTime, PlatformPosition.Down, switchEaseType);
			} else if (pl.CurrentPlatformPosition == PlatformPosition.Up)
			{
				pl.Switch(middleInitialPosition, switchTime, PlatformPosition.Middle, switchEaseType);
			}else{
				pl.Switch(upInitialPosition, switchTime, PlatformPosition.Up, switchEaseType);
			}
		}
	}
	
	public Platform GetMyPlatform(Vector2 obstaclepos)
	{
		Platform platform = platforms[0];
		float epslion = 0.1f;
		float obstacleposy = obstaclepos.y;
		// Bands use the lanes' spawn heights less 0.1: a y from -4.6 up to -1.2665 gives slot 2,
		// up to 2.0665 gives slot 1, above that gives slot 0, and anything else falls back to slot
		// 0; a y of 0 gives slot 1. Slots follow spawn order, so the result is the platform that
		// started in that band.
		if (obstacleposy >= downInitialPosition.y-epslion && obstacleposy < middleInitialPosition.y-epslion) 
		{
			platform = platforms[2];
		} else if (obstacleposy >= middleInitialPosition.y-epslion && obstacleposy < upInitialPosition.y-epslion) 
		{
			platform = platforms[1];
		} else if (obstacleposy > upInitialPosition.y-epslion) 
		{
			platform = platforms[0];
		}
		
		return platform;
	}
	
	public void ResetPlatforms(bool resetcheckpoint)
	{
		platforms[0].ResetPlatform(resetcheckpoint);
		platforms[1].ResetPlatform(resetcheckpoint);
		platforms[2].ResetPlatform(resetcheckpoint);
	}
	
	public void UpdateCheckPointPlatformInitialPosition()
	{
		platforms[0].UpdatePlatformInitialPosition();
		platforms[1].UpdatePlatformInitialPosition();
		platforms[2].UpdatePlatformInitialPosition();
	}
	
	/// <summary>
	/// Uses the same fixed slots as GetMyPlatform, so the result is the platform that spawned in
	/// the given lane.
	/// </summary>
	public Platform GetPlatform(PlatformPosition platpos)
	{
		Platform p = new Platform();
		if (platpos == PlatformPosition.Up)
		{
			p = platforms[0];
		}
		else if (platpos == PlatformPosition.Down)
		{
			p = platforms[2];
		}
		else if (platpos == PlatformPosition.Middle)
		{
			p = platforms[1];
		}
		
		return p;
	}
}
