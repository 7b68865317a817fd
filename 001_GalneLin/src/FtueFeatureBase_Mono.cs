using UnityEngine;

/// <summary>
/// Empty virtual Unity hooks, so overrides may call base with no side effect.
/// </summary>
public class FtueFeatureBase_Mono : MonoBehaviour {
		
	//Use this for initialization
	protected virtual void Start ()
	{

	}
	//Update is called once per frame
	protected virtual void Update ()
	{
	
	}

	protected virtual void OnDestroy()
	{
	
	}
}
