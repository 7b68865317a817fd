/*
 * Runs a tutorial message panel with an NPC portrait, driven by a PlayAnimationSet. Callers set
 * the text, character and position, then call ShowMessage: the first call shows the text and
 * starts the animations, and each later call plays animation 1 in reverse, after which Update
 * swaps in the new text and plays it forward again. OnClose, or OnSelfClose after a delay, plays
 * animation 2, and when Update sees it finished the panel is marked finished and deactivated. The
 * game manager's dialog flag is raised while the panel is enabled and lowered on disable.
 */
using UnityEngine;

public class FTUEMessage : MonoBehaviour {

	//For NPC portraits
	[SerializeField] UITexture m_npcTexture;

	[SerializeField] UILabel m_message;
	[SerializeField] UILabel m_TapLable;
	[SerializeField] Vector3 m_Position = Vector3.zero;
	[SerializeField] PlayAnimationSet m_Animation;

	bool m_IsFinish;
	bool m_isPlayFirstTime;
	bool m_isPLayReverse;
	bool m_isReset;

	string m_messageText;
	private string m_NpcPath="UI/UITextures/NPC";
	private string m_CharName= string.Empty;

	public bool IsFinish
	{
		get{return m_IsFinish;}
	}

	public Vector3 SetPosition
	{
		set { 
			m_Position = value;
			gameObject.transform.localPosition = m_Position;
		}
	}

	public string SetMessage
	{
		set { m_messageText = value;}
	}

	public bool SetTapLabel
	{
		set { if(m_TapLable!=null)
				m_TapLable.enabled = value;
		}
	}

	public string SetCharacter
	{
		set { 
			// The portrait is reloaded only when the name changes, so setting the same character
			// twice costs no load.
			if(m_CharName != value)
			{
				m_CharName = value;
				LoadTexture();
			}
		}
	}

	public PlayAnimationSet GetAnimation
	{
		get {return m_Animation;}
	}
	
	// Use this for initialization
	void Start () {
		// Skipped when OnReset already ran before Start, so an early reset is not repeated.
		if(!m_isReset)
		OnReset();
	}

	void OnEnable()
	{
		GalneLin.GameManager.Instance.ISDialogPop = true;
	}

	// Update is called once per frame
	void Update () {
		if(!m_IsFinish)	{
			if(m_Animation.ISAnimationFinish(2)){
				m_IsFinish = true;
				gameObject.SetActive(false);
			}
			else 
			{
				// m_isPLayReverse marks a pending text swap: the old text stays until the reverse
				// of animation 1 ends, then the new text is shown and played forward.
				if(m_isPLayReverse && m_Animation.ISAnimationFinish(1))
				{
					m_isPLayReverse= false;
					m_message.text = m_messageText;
					m_Animation.playForward(1,false);

				}
			}
		}
	}

	void OnDisable()
	{
		GalneLin.GameManager.Instance.ISDialogPop = false;
	}

	void OnDestroy()
	{
		UnLoadTexture();
	}

	void PlayAnimation()
	{
		m_Animation.ISPlayStart = true;
	}

	public void OnReset()
	{
		m_isReset = true;
		m_IsFinish = false;
		m_isPlayFirstTime = false;
		m_isPLayReverse = false;
		gameObject.SetActive(true);
		if(m_Animation != null)
			m_Animation.OnReset();
	}

	public void ShowMessage()
	{
		if(!m_isPlayFirstTime)
		{
			m_message.text = m_messageText;
			PlayAnimation();
			m_isPlayFirstTime = true;
		}
		else PlayReverse();
	}

	public void LoadTexture()
	{
		// For character npc3_PapaRainbow this gives the path UI/UITextures/NPC/npc3_PapaRainbow.
		string path = m_NpcPath+"/"+m_CharName;
		if(m_npcTexture!=null)
		{m_npcTexture.mainTexture = AssetBundles.LoadResource(path,typeof(Texture)) as Texture;
		}
	}

	public void PlayReverse()
	{
		m_isPLayReverse = true;
		m_Animation.playReverse(1);
	}

	public void OnClose()
	{
		m_Animation.playForward(2,true);
	}

	public void OnSelfClose(float _time)
	{
		Invoke("OnClose",_time);
	}

	public void UnLoadTexture()
	{
		if(m_npcTexture!=null)
		{
			m_npcTexture.mainTexture = null;
			// Dropping the reference means later LoadTexture calls skip the portrait for this
			// panel.
			m_npcTexture = null;
		}
	}
}
