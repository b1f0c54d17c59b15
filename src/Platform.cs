/*
 * Moves one horizontal lane of recycled ground tiles. Init places the platform, spawns a row of
 * tiles and records that spot as its checkpoint, and Update keeps moving the trailing tile to the
 * front as the player advances. Switch tweens the platform to another lane with HOTween and clears
 * readyToSwitch until its last tween completes. ResetPlatform and UpdatePlatformInitialPosition
 * restore and record the checkpoint state.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins.Core;
using Holoville.HOTween.Plugins;

public class Platform : MonoBehaviour {
	
	List<Ground> grounds = new List<Ground>();
	/// <summary>
	/// Horizontal distance between neighbouring ground tiles, used both when spawning tiles and
	/// when recycling them.
	/// </summary>
	float snapValue = 16.7936f;
	
	//Privates
	PlatformPosition currentplatformposition;
	PlatformPosition initialplatformposition;
	PlatformPosition checkpointplatformposition;
	
	Vector2 initialposition;
	Vector2 checkpointposition;
	Transform _transform;
	
	float swicthtime;
	EaseType switcheasytype;
	Vector3 swicthtarget;
	
	bool readytoswitch = true;
	
	public bool readyToSwitch 
	{
		get 
		{
			return readytoswitch;
		}
		set
		{
			readytoswitch = value;
		}
	}
	
	public PlatformPosition CurrentPlatformPosition
	{
		get 
		{
			return currentplatformposition;
		}
		set
		{
			currentplatformposition = value;
		}
	}
	
	public PlatformPosition InitialPlatformPosition
	{
		get 
		{
			return initialplatformposition;
		}
		set
		{
			initialplatformposition = value;
		}
	}
	
	//Methods
	public void Init (Vector2 pos, int maxground) {
		_transform = transform;
		initialposition = pos;
		_transform.position = initialposition;
		SpawnGrounds(maxground);
		// Init copies the initial lane, so InitialPlatformPosition must be set before Init is
		// called, as PlatformManager.SpawnPlatform does.
		checkpointplatformposition = initialplatformposition;
		checkpointposition = initialposition;
	}
	// Update is called once per frame
	void Update () {
		//On check si le premier des grounds est hors de l'ecran...pour le teleporter en fin de liste
		if (grounds.Count > 0)
		{
			// Once the second tile's x passes the player, the first tile is moved one spacing past
			// the last and given a new sprite; with tiles at 0, 16.79 and 33.59, passing 16.79
			// sends the first tile to about 50.38.
			if (grounds[1].transform.position.x < GameManager._this.player.transform.position.x)
			{
				Ground ground = grounds[0];
				grounds.Remove(grounds[0]);
				ground.SetPosition(new Vector2(grounds[grounds.Count-1].GetPosition().x + snapValue, _transform.position.y));
				ground.SetSprite(RandomSprite());
				
				grounds.Add(ground);
			}
		}
	}
	
	void SpawnGrounds(int max)
	{
		float spawnX = initialposition.x;
		//Spawn x grounds 
		for(int i = 0; i < max; i++)
		{
			//Instantiate the GameObject or prefab
			GameObject go = Instantiate(GameManager.platformManager.groundPrefab, new Vector2(spawnX , initialposition.y), Quaternion.identity) as GameObject;
			go.transform.parent = _transform;
			//Get the ground component for this GameObject and Initialize it
			Ground ground = go.GetComponent<Ground>();
			ground.Init(RandomSprite());
			grounds.Add(ground);
			spawnX += snapValue;
		}
	}
	
	Sprite RandomSprite()
	{
		Sprite[] sprites = GameManager.platformManager.platformSprites;
		return sprites[Random.Range(0, sprites.Length)];
	}
	
	public void Switch(Vector3 targetpos, float time, PlatformPosition platformpos, EaseType easetype)
	{
		readytoswitch = false;
		swicthtime = time;
		swicthtarget = targetpos;
		switcheasytype = easetype;
		// Moves from up to down and from down to up wrap around the screen. Half the time is spent
		// moving off one edge to y 6 or -6; the callback then jumps to the opposite edge and eases
		// to the target in the other half. With a time of 0.4, going from up to down spends 0.2
		// rising to 6, jumps to -6, and spends 0.2 reaching -4.5.
		if(currentplatformposition == PlatformPosition.Up && platformpos == PlatformPosition.Down)
		{
			//change actualplatformtype
			currentplatformposition = platformpos;
			//On divise le temps en deux
			Vector2 platformUpPosition = new Vector2(0,6);
			swicthtime = swicthtime/2;
			HOTween.To(_transform, swicthtime ,new TweenParms() .Prop("position", new PlugVector3Y(platformUpPosition.y)) .OnComplete(SwitchToDownPosition));
		}
		else if (currentplatformposition == PlatformPosition.Down && platformpos == PlatformPosition.Up)
		{
			//change actualplatformtype
			currentplatformposition = platformpos;
			Vector2 platformDownPosition = new Vector2(0,-6);
			//On divise le temps en deux
			swicthtime = swicthtime/2;
			HOTween.To(_transform, swicthtime ,new TweenParms() .Prop("position", new PlugVector3Y(platformDownPosition.y)) .OnComplete(SwitchToUpPosition));
		}
		else
		{
			currentplatformposition = platformpos;
			// Moves between neighbouring lanes take a single eased tween over the full time.
			HOTween.To(_transform, swicthtime ,new TweenParms() .Prop("position", new PlugVector3Y(swicthtarget.y)) .OnComplete(FinishSwitching) .Ease(switcheasytype));
		}
	}
	
	void SwitchToDownPosition()
	{
		Vector3 platformDownPosition = new Vector3(_transform.position.x, -6f, _transform.position.z);
		//Change la position
		_transform.position = platformDownPosition;
		//Reconciliate le tween 
		HOTween.To(_transform, swicthtime ,new TweenParms() .Prop("position", new PlugVector3Y(swicthtarget.y)) .OnComplete(FinishSwitching) .Ease(switcheasytype));
	}
	
	void SwitchToUpPosition()
	{
		Vector3 platformUpPosition = new Vector3(_transform.position.x, 6f, _transform.position.z);
		//Change la position
		_transform.position = platformUpPosition;
		//Reconciliate le tween 
		HOTween.To(_transform, swicthtime ,new TweenParms() .Prop("position", new PlugVector3Y(swicthtarget.y)) .OnComplete(FinishSwitching) .Ease(switcheasytype));
	}
	
	void FinishSwitching()
	{
		readytoswitch = true;
	}
	
	public void ResetPlatform(bool resetcheckpoint)
	{
		if (resetcheckpoint)
		{
			checkpointposition = initialposition;
			checkpointplatformposition = initialplatformposition;
		}
		
		// Tiles are laid out again from the checkpoint x at the same spacing, so the row restarts
		// in order under the restored platform.
		_transform.position = checkpointposition;
		currentplatformposition = checkpointplatformposition;
		float posX = checkpointposition.x;
		for(int i = 0; i < grounds.Count; i++)
		{
			grounds[i].SetPosition(new Vector2(posX, checkpointposition.y));
			posX += snapValue;
		}
	}
	
	public Vector2 GetPlatformPosition()
	{
		return _transform.position;
	}
	
	public void UpdatePlatformInitialPosition()
	{
		checkpointplatformposition = currentplatformposition;
		// The stored point is the lane's fixed position rather than the transform, so a checkpoint
		// taken mid-tween still restores a resting spot.
		if (currentplatformposition == PlatformPosition.Up)
		{
			checkpointposition = PlatformManager.upInitialPosition;
		}
		else if (currentplatformposition == PlatformPosition.Middle)
		{
			checkpointposition = PlatformManager.middleInitialPosition;
		}
		else
		{
			checkpointposition = PlatformManager.downInitialPosition;
		}
	}
}
