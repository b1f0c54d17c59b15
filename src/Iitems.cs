/*
 * Lifecycle contract for items: init, reset, play, stop, pause, resume.
 */
using UnityEngine;

public interface Iitems {
	void Init (GameObject g);
	void Reset (bool checkpointreset);
	void Play ();
	void Stop ();
	void Resume ();
	void Pause ();
}
