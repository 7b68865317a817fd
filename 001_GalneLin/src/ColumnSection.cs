/*
 * Lays out one UI column made of three label-and-sprite rows plus a background object. Each row is
 * a serializable nested class holding up to two labels and two sprites, filled through write-only
 * properties that quietly skip any reference left unassigned in the inspector. Sprites can be
 * turned to face one of four directions by setting their z rotation. SetReset hides all three rows
 * and the background, and callers re-enable what they need through the row getters and SetBG.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class ColumnSection : MonoBehaviour {


	[Serializable]
	public class Label_1AndSprite_1{
		
		[SerializeField]
		private UILabel m_label_1;
		[SerializeField]
		private UILabel m_label_2;
		[SerializeField]
		private UISprite m_sprite_1; 
		[SerializeField]
		private UISprite m_sprite_2;
		public GameObject m_obj; 

		/// <summary>
		/// Arrow rotations about the z axis: 0 for left, 180 for right, 90 for up, 270 for down.
		/// </summary>
		private Vector3 Left = new Vector3(0,0,0);
		private Vector3 Right = new Vector3(0,0,180);
		private Vector3 Up = new Vector3(0,0,90);
		private Vector3 Down = new Vector3(0,0,270);
		

		public string SetLable_1{
			set{if(null != m_label_1){m_label_1.text = value;}}
		}
		public string SetLable_2{
			set{if(null != m_label_2){m_label_2.text = value;}}
		}
		public UISprite Sprite_1{
			get{return m_sprite_1;}
		}
		public UISprite Sprite_2{
			get{return m_sprite_2;}
		}
		public string SetSprite_1{
			set{if(null != m_sprite_1){m_sprite_1.spriteName = value;}}
		}
		public string SetSprite_2{
			set{if(null != m_sprite_2){m_sprite_2.spriteName = value;}}
		}

		/// <summary>
		/// A null sprite is ignored; a direction outside the four cases leaves the rotation
		/// unchanged.
		/// </summary>
		public void SetSpriteDirection(UISprite _sp, SpriteDirection _sd)
		{
			switch(_sd)
			{
			case SpriteDirection.LEFT:
				if(null != _sp){_sp.gameObject.transform.eulerAngles = Left;}
				break;
			case SpriteDirection.RIGHT:
				if(null != _sp){_sp.gameObject.transform.eulerAngles = Right;}
				break;
			case SpriteDirection.UP:
				if(null != _sp){_sp.gameObject.transform.eulerAngles = Up;}
				break;
			case SpriteDirection.DOWN:
				if(null != _sp){_sp.gameObject.transform.eulerAngles = Down;}
				break;
			} 
		}

	}

	public enum SpriteDirection
	{
		LEFT,
		RIGHT,
		UP,
		DOWN
	}

	[SerializeField]
	private Label_1AndSprite_1 	m_1L1SP;
	[SerializeField]
	private Label_1AndSprite_1 	m_1L2SP;
	[SerializeField]
	private Label_1AndSprite_1 	m_2L1SP;

	[SerializeField]
	private GameObject 		m_BG;

	// Use this for initialization
	void Start () {
	}

	public Label_1AndSprite_1 GetLabel_1AndSprite_1{
		get{return m_1L1SP;}
	}
	public Label_1AndSprite_1 GetLabel_1AndSprite_2{
		get{return m_1L2SP;}
	}
	public Label_1AndSprite_1 GetLabel_2AndSprite_1{
		get{return m_2L1SP;}
	}

	public bool SetBG
	{
		// Unlike the row setters, this has no null check, so m_BG must be assigned.
		set{m_BG.gameObject.SetActive(value);}
    }

    public void SetReset()
    {
        m_1L1SP.m_obj.SetActive(false);
        m_1L2SP.m_obj.SetActive(false);
        m_2L1SP.m_obj.SetActive(false);
        m_BG.SetActive(false);
    }
}
