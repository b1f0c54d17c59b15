using UnityEngine;

/// <summary>
/// A track's backdrop: it scrolls along x at speed while the track plays, and goes back to its
/// start or to its last checkpoint position on a reset.
/// </summary>
public class BackgroundLevel : MonoBehaviour {

	public float speed;

	private Transform _transform;
	private Vector3 initialposition;
	private Vector3 checkpointposition;
	private bool isplaying;

	public void Init () {
		_transform = transform;
		initialposition = _transform.position;
		checkpointposition = initialposition;
	}

	void Update () {
		if(isplaying){
			_transform.position += new Vector3(speed * Time.deltaTime, 0);
		}
	}

	/// <summary>
	/// True also drops the checkpoint, so a later retry starts from the start position too.
	/// </summary>
	public void Reset (bool resetcheckpoint) {
		if(resetcheckpoint){
			checkpointposition = initialposition;
		}
		_transform.position = checkpointposition;
	}

	public void Play () {
		isplaying = true;
	}

	public void Resume () {
		isplaying = true;
	}

	public void Stop () {
		isplaying = false;
	}

	public void Pause () {
		isplaying = false;
	}

	public void UpdateCheckPointPosition () {
		checkpointposition = _transform.position;
	}
}
