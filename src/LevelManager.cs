/*
 * Loads every level prefab from Resources, instantiates each one under this object, and keeps them
 * sorted by their index field, with at most one active at a time. currentindex starts at -1,
 * meaning no level, and NextLevel, JumpToLevel and the getters move or read it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class LevelManager : MonoBehaviour {

	List<Level> levels = new List<Level>();
	
	public static int levelcount = 0;
	int currentindex = -1;
	
	//Methods
	public void Init ()
	{
		currentindex = -1;
		LoadAllLevels();
	}
	////////////////////////////////////////////////////////////////////////////////////////////
	//MY LEVEL METHODS
	void LoadAllLevels()
	{
		//On load les levels dans le folder Levels a Resources
		List<Object> loadedobjects = new List<Object>();
		loadedobjects.AddRange(Resources.LoadAll("Levels"));
		//Puis on les converts en gameobjects
		GameObject[] leveltoinstantiate = new GameObject[loadedobjects.Count];
		for(int i = 0; i < leveltoinstantiate.Length; i++)
		{
			leveltoinstantiate[i] = (GameObject)loadedobjects[i];
			//Instantiate the objects
			//Nouvelle maniere d'instantier des prefabs
			GameObject newlevel = Instantiate(leveltoinstantiate[i]) as GameObject;
			newlevel.transform.parent = transform;
			
			levels.Add(newlevel.GetComponent<Level>());
			// Each level is initialised, reset to its start, stopped and hidden here; levels[i]
			// still matches load order because sorting happens only after the loop.
			levels[i].Init();
			levels[i].ResetLevel(true);
			levels[i].Stop();
			levels[i].Desactivate();
		}
		
		//ON order la liste selon les index pour eviter que 1 devienne 10 etc..
		IEnumerable<Level> sortedlevels = levels.OrderBy(level => level.index);
		levels = sortedlevels.ToList();
		
		levelcount = levels.Count;
	}
	
	
	public void NextLevel()
	{
		if (currentindex >= 0)
		{
			GetCurrentLevel().Desactivate();
		}
		
		// At the last level the current one is still deactivated, but nothing else is activated
		// and currentindex stays put; with three levels and index 2, level 2 simply goes inactive.
		if (currentindex < levels.Count-1) 
		{
			currentindex++;
			GetCurrentLevel().Activate();
		}
	}
	
	public void JumpToLevel(int index)
	{
		foreach(Level l in levels)
		{
			if(l.gameObject.activeSelf)
			{
				l.Stop();
				l.Desactivate();
			}
		}
		
		if (index < levels.Count)
		{
			currentindex = index;
			GetCurrentLevel().Activate();
		}
	}
	
	public Level GetCurrentLevel()
	{
		if (currentindex < 0) return null;
		
		return levels[currentindex];
	}
	
	public Level GetLevel(int index)
	{
		if (index < 0) return null;
		
		return levels[index];
	}
	
	public int GetCurrentIndex()
	{
		return currentindex;
	}
	
	public bool IsLastLevel()
	{
		return currentindex >= (levels.Count-1);
	}
}
