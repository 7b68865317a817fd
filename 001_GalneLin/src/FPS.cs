/*
 * Counts frames per one-second window of real time, storing each window's count as an "FPS: n"
 * string; Start also builds a development-build label from the config version.
 */
using UnityEngine;

public class FPS : MonoBehaviour {
	private float nextTime;
	private int frames;
	private string strFPS = string.Empty;
	private string strVersion = string.Empty;
	// Use this for initialization
	void Start () {
		strFPS = "FPS: "+ frames.ToString();
		nextTime = Time.realtimeSinceStartup+1.0f;
		strVersion = "DEVELOPMENT BUILD: "+GalneLin.GameManager.Instance.CurrentGameConfig.VersionNo;
	
	}
	
	// Update is called once per frame
	void Update () {
		frames++;
		if(Time.realtimeSinceStartup>=nextTime) {
			strFPS = "FPS: "+frames.ToString();
			frames = 0;
			nextTime = Time.realtimeSinceStartup+1.0f;
		}
	}
}
