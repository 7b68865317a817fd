/*
 * Shows an NPC portrait followed by a sequence of text lines. SetAnim opens the root and plays the
 * NPC animation, and the label animation plays when that one ends. A counter is reset to 0 by
 * SetAnim and raised on each label finish (when no OK button is used) or on each OK click. It is
 * passed to the owner's callbacks so the owner can supply the next line. With no callback set, the
 * message either plays the reverse animation, which reports CallBackOnMsgOver and deactivates this
 * GameObject, or, when m_isToCloseMsgAfterDone is false, hides the OK button, disables the
 * collider and reports CallBackOnMsgOver directly.
 */
using ZalreLia;
using UnityEngine;

#region ZalreLia
public class LeagueUnlockMsgController : MonoBehaviour {
	[SerializeField]
	private AnimationsCustom m_anim;
	[SerializeField]
	private UITexture m_npcTexture;
	[SerializeField]
	private AnimationsCustom m_labelANim;
	[SerializeField]
	private AnimationsCustom m_reverseAnim;
	[SerializeField]
	private UILabel m_label;
	[SerializeField]
	private GameObject m_rootGO;
	[SerializeField]
	private GameObject m_backBg;
	[SerializeField]
	private UIButton m_okBtn;
	public bool m_useOkBtn = false;
	public bool m_useTapOnScreen = false;
	[SerializeField]
	private bool m_isDisableBackBgOnMsgDisplayed;
	[SerializeField]
	private bool m_isToCloseMsgAfterDone = true;
	public BoxCollider m_boxCollider;
	private float a_labelAnimIndex;
	public MyDelegates.DelegateVoidSingleParam<int> CallBackOnLabelAnimOver {
		get; set;
	}

	public MyDelegates.DelegateVoidSingleParam<int> CallBackOnOkClicked {
		get; set;
	}

	public MyDelegates.DelegateVoid CallBackOnMsgOver {
		get; set;
	}

	private Vector3 m_Position = Vector3.zero; 
	public AnimationsCustom LabelANim {
		get {
			return m_labelANim;
		}
	}
	
	public AnimationsCustom NPCAnim {
		get {
			return m_anim;
		}
	}
	
	public bool DisbaleBackBg {
		// Setting true hides the back background. A missing background is ignored.
		set {
			if(m_backBg != null) {
				m_backBg.SetActive(!value);
			}
		}
	}
	public Vector3 SetPosition
	{
		set
		{
			m_Position = value;
			gameObject.transform.localPosition = m_Position;
		}
	}
	void Start () {
	
	}
	
	void OnDestroy() {
		
	}
	public void SetAnim(ref string a_initialText) {
		if(m_okBtn != null) {
			m_okBtn.gameObject.SetActive(m_useOkBtn);
		}
		if (m_useTapOnScreen) {
			// Removing before adding stops repeated SetAnim calls from subscribing OnClicked more
			// than once.
			UIEventListener.Get(gameObject).onClick -= OnClicked;
			UIEventListener.Get(gameObject).onClick += OnClicked;
		}
		m_labelANim.gameObject.SetActive(true);
		m_labelANim.Reset();
		m_anim.Reset();
		a_labelAnimIndex = 0;
		m_rootGO.SetActive(true);
		PlayNPCAnim();
		SetLabel(ref a_initialText);
	}
	
	public void LoadTexture(string a_npc) {
		// The as-cast yields null if the loaded asset is not a Texture.
		m_npcTexture.mainTexture = AssetBundles.LoadResource(StringIdentifier.GetNPCPath(a_npc), typeof(Texture)) as Texture;
	}

	public void SetTexture(Texture a_texture) {
		m_npcTexture.mainTexture = a_texture;
	}


	public void UnloadTexture() {
		// Unloads the asset through Resources.UnloadAsset before dropping the reference.
		Resources.UnloadAsset(m_npcTexture.mainTexture);
		m_npcTexture.mainTexture = null;
	}
	
	
	void PlayNPCAnim() {
		m_anim.CallBackOnDone = OnNPCAnimOver;
		m_anim.Reset();
		m_anim.PlayAnimation();
	}
	
	void OnNPCAnimOver() {
		PlayLabelAnim();
	}
	
	public void SetLabel(ref string a_text) {
		m_label.text = a_text;
	}
	
	public void PlayLabelAnim() {
		m_labelANim.CallBackOnDone = OnLabelAnimOver;
		m_labelANim.Reset();
		m_labelANim.PlayAnimation();
	}
	
	/// <summary>
	/// Acts only when no OK button is used. With an OK button, advancing waits for OnOkClicked.
	/// </summary>
	void OnLabelAnimOver() {
		if (!m_useOkBtn) {
			a_labelAnimIndex ++;
			if (CallBackOnLabelAnimOver != null) {
				CallBackOnLabelAnimOver((int)a_labelAnimIndex);
			} else {
				if(m_isDisableBackBgOnMsgDisplayed) {
					DisbaleBackBg = true;
				}
				if(m_isToCloseMsgAfterDone) {
					PlayReverseAnim();
				} else {
					if(m_okBtn != null) {
						m_okBtn.gameObject.SetActive(false);
					}
					if(m_boxCollider != null) {
						m_boxCollider.enabled = false;
					}
					if(CallBackOnMsgOver != null) {
						CallBackOnMsgOver();
					}

				}		
			}		
		}
	}

	public void PlayReverseAnim() {
		m_reverseAnim.CallBackOnDone = OnLabelReverseAnimOver;
		m_reverseAnim.Reset();
		m_reverseAnim.PlayAnimation();
	}

	public void OnClicked(GameObject a_obj) {
		OnOkClicked();
	}

	public void OnLabelReverseAnimOver() {
		if(CallBackOnMsgOver != null) {
			CallBackOnMsgOver();
		}
		this.gameObject.SetActive(false);
	}

	public void OnOkClicked() {
		a_labelAnimIndex ++;
		if (CallBackOnOkClicked != null) {
			CallBackOnOkClicked((int)a_labelAnimIndex);
		} else {
			if(m_isDisableBackBgOnMsgDisplayed) {
				DisbaleBackBg = true;
			}
			if(m_isToCloseMsgAfterDone) {
				PlayReverseAnim();
			} else {
				if(m_okBtn != null) {
					m_okBtn.gameObject.SetActive(false);
				}
				if(m_boxCollider != null) {
					m_boxCollider.enabled = false;
				}
				if(CallBackOnMsgOver != null) {
					CallBackOnMsgOver();
				}
			}		
		}		
	}
}
#endregion
