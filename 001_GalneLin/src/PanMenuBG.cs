/*
 * Scrolls a three-layer material horizontally for a parallax menu background. Init must run before
 * UpdatePan, because Init fetches the material and keeps each layer's vertical offset. UpdatePan
 * sets each layer's x offset to delta times its multiplier, e.g. delta 2 gives 2, 1.4 and 0.6 with
 * the defaults.
 */
using UnityEngine;

public class PanMenuBG : MonoBehaviour {

    Vector2 scroll;
    Material myMaterial;

    public float backMultiplier = 1f;
    public float middleMultiplier = 0.7f;
    public float frontMultiplier = 0.3f;
	// Use this for initialization
	void Start () 
    {
        
	}

    float frontMaxTileY = 1f;
    float middleMaxTileY = 1f;
    float beyondMaxTileY = 1f;

    public void Init()
    {
        // Renderer.material gives this renderer its own material instance, so the offsets do not
        // affect other objects sharing the asset.
        myMaterial = gameObject.GetComponent<Renderer>().material;

        frontMaxTileY = myMaterial.GetTextureOffset("_Layer1").y;
        middleMaxTileY = myMaterial.GetTextureOffset("_Layer2").y;
        beyondMaxTileY = myMaterial.GetTextureOffset("_Layer3").y;
    }

    public void UpdatePan(float delta)
    {
        scroll.Set(delta * backMultiplier, frontMaxTileY);
        myMaterial.SetTextureOffset("_Layer1", scroll);

        scroll.Set(delta * middleMultiplier, middleMaxTileY);
        myMaterial.SetTextureOffset("_Layer2", scroll);

        scroll.Set(delta * frontMultiplier, beyondMaxTileY);
        myMaterial.SetTextureOffset("_Layer3", scroll);
    }
}
