/*
 * Drives a one-line message panel whose animation set plays on demand. It lets callers show or
 * hide four optional attack images independently. Start only resets the animation; text and image
 * visibility come from the setters.
 */
using UnityEngine;

public class MessageWithTexture : MonoBehaviour 
{
	
	#region inspector variables
	[SerializeField]
	private UILabel 			m_label1 = null;
	
	[SerializeField]
	private PlayAnimationSet	m_Animation = null;

	[SerializeField]
	private GameObject LightAttack = null;
	[SerializeField]
	private GameObject MediumAttack = null;
	[SerializeField]
	private GameObject HeavyAttack = null;
	[SerializeField]
	private GameObject SecretAttacks = null;
	
	#endregion
	
	#region public variables
	public PlayAnimationSet GetAnimation
	{
		get
		{
			return m_Animation;
		}
	}
	
	public string SetMessageLabel1
	{
		set
		{
			m_label1.text = value;
		}
	}


	public bool SetLightAttack
	{
		set
		{
			// Each attack object is optional, and a missing one makes its setter do nothing.
			if(LightAttack != null)
			{
				LightAttack.SetActive(value);
			}
		}
	}

	public bool SetMediumAttack
	{
		set
		{
			if(MediumAttack != null)
			{
				MediumAttack.SetActive(value);
			}
		}
	}

	public bool SetHeavyAttack
	{
		set
		{
			if(HeavyAttack != null)
			{
				HeavyAttack.SetActive(value);
			}
		}
	}

	public bool SetSecretAttacks
	{
		set
		{
			if(SecretAttacks != null)
			{
				SecretAttacks.SetActive(value);
			}
		}
	}
	#endregion
	
	#region private and protected methods	
	// Use this for initialization
	void Start () 
	{
		OnReset();
	}
	
	// Update is called once per frame
	void Update () 
	{	
		
	}
	
	public void OnReset()
	{
		m_Animation.OnReset();
	}
	public void PlayAnimation()
	{
		// Playback begins by raising the start flag rather than by naming a track. PlayTick
		// instead plays track 2 forward.
		m_Animation.ISPlayStart = true;
	}
	
	public void PlayTick()
	{
		m_Animation.playForward(2, true);
	}
	
	#endregion
}
