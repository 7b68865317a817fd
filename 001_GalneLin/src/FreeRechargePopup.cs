using UnityEngine;
using RG.POPUP;

/// <summary>
/// All reward handlers here are empty, so the buttons do nothing yet.
/// </summary>
public class FreeRechargePopup : PopUp {
    
    // Use this for initialization
	public override void Start ()
    {
        base.Start();
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}
    
    public void OnYoutube()
    {

    }

    public void OnRateUs()
    {

    }

    public void OnFacebookLike()
    {

    }

    public void OnFollowUs()
    {

    }
}
