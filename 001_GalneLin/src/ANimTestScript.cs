using UnityEngine;

public class ANimTestScript : MonoBehaviour
{
    public UIPlayTween m_playAnim;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Plays the tween forward. Does nothing when m_playAnim is unset.
    /// </summary>
    public void Run()
    {
        if(null != m_playAnim)
        {
            m_playAnim.Play(true);
        }
    }
}
