/*
 * Spawns the fight-result entry matching an icon type as a sibling of this container, placed at
 * its local position, and returns the new entry's FightInfo.
 */
using UnityEngine;

// This class container prefeb insert zombier's win lose describtion. 

public class FightContainer : MonoBehaviour {

	public int 				 m_index;
	public int           	 m_crackConnectIndex;
	public eIconType	 	 m_type;
	public FightInfo[]	 m_fightButtonPrefabs;

	public FightInfo SpawnFightButton(eIconType _type)
	{
		//insert fight describtion prefeb.
		GameObject fightContainer = null;
		// Every prefab with a matching type is instantiated, and only the last one's FightInfo is
		// returned; no match returns null.
		foreach(FightInfo fb in m_fightButtonPrefabs)
		{
			if(fb.MyFightIconType == _type)
			{ 
				fightContainer = InstantiateObject(fb.gameObject); 
			}
		}
		if(null != fightContainer)
		{ 
			return fightContainer.GetComponent<FightInfo>(); 
		}
		return null;
	} 

	private GameObject InstantiateObject(GameObject _object){
		if(null == _object){ return null; }

		GameObject go = NGUITools.AddChild(transform.parent.gameObject, _object);
		
		go.transform.localPosition = transform.localPosition;
		return go; 
	}

}
