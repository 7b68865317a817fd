/*
 * Drives a message panel with two labels and a list of sprite groups. Start resets each group to
 * its normal sprites, fills its label with localized uppercase text, and localizes the second
 * label from the m_Message2 key. Play(index) highlights one group and plays the animation with the
 * same index, for which the group list is offset by two.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageTexture : MonoBehaviour {
    #region 公開変数。

    [SerializeField]
    private UILabel m_label1;
    [SerializeField]
    private UILabel m_label2;
    [SerializeField]
    private List<SpriteChange> m_spriteChange;

   [SerializeField]
    private PlayAnimationSet m_Animation;

    [SerializeField]
    private string m_Message2 = string.Empty;
    #endregion

    #region プライベート変数。
    private string m_normalArrow="Arrrow_Normal";
    private string m_activeArrow="Arrrow_Active";
    #endregion



    #region ゲッター・セッター
    public PlayAnimationSet GetAnimation { get { return m_Animation; } }

    public string SetMessageLabel1 {
        set {
            m_label1.text = value;
        }
    }
    #endregion

    // Use this for initialization
    private void Start() {
        // The null check covers the list itself; each element's sprite array and label still have
        // to be assigned.
        if(m_spriteChange!=null) {
            for(int i=0;i< m_spriteChange.Count;i++) {
                m_spriteChange[i].OnChangeSprite(false);
                m_spriteChange[i].onSetLabelText();
            }
        }
        m_label2.text = I2.Loc.ScriptLocalization.Get(m_Message2);
    }

    // Update is called once per frame
    private void Update() {

    }

    public void OnReset () {
        m_Animation.OnReset();
    }

    public void PlayAnimation () {
        m_Animation.ISPlayStart = true;
    }

    public void Play (int index) {
        if(m_spriteChange!=null) {
            // The group used is index minus 2. For example, Play(2) highlights m_spriteChange[0]
            // and plays animation 2, so any index below 2 is out of range.
            m_spriteChange[index - 2].OnChangeSprite(true);
        }
        m_Animation.playForward(index,true);
    }

    #region 構造体
    [System.Serializable]
    private class SpriteChange {
        [SerializeField]
        private string  m_AttackName;
        [SerializeField]
        private UILabel m_label;
        [SerializeField]
        private UISprite[] m_ActiveSprite;
        [SerializeField]
        private string m_labelText=string.Empty;
        [SerializeField]
        private string m_Normal=string.Empty;
        [SerializeField]
        private string m_Active=string.Empty;

        public void OnChangeSprite (bool _flag) {
            for(int i=0;i< m_ActiveSprite.Length;i++) {
                if(_flag) {
                    m_ActiveSprite[i].spriteName = m_Active;
                }
                else {
                    m_ActiveSprite[i].spriteName = m_Normal;
                }
            }
        }

        public void onSetLabelText() {
            // The text is looked up by its localization key and upper-cased for display.
            m_label.text = I2.Loc.ScriptLocalization.Get(m_labelText).ToUpper();
        }
    }
    #endregion
}
