/*
 * Daily bonus menu state. Init only hides its controller object, without base initialization.
 * CreateTextureList builds a six-entry list that repeats one icon loaded from the asset bundles.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyBonus : GalneLin.UIStateBase
{
    List<Texture> m_textureList;
    public DailyBonus(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
        : base(a_stateNumber, a_stateName, a_sharedStateData)
    {

    }
    ~DailyBonus()
    {

    }

    public override void Init()
    {
        m_stateController.SetActive(false);
    }

    public void RegisterTimer()
    {


    }

    public void CreateTextureList()
    {
        // The `as` cast yields null if the load fails or the result isn't a Texture; then all six
        // entries are null.
        Texture tex = AssetBundles.LoadResource("Temp/Icon") as Texture;
        m_textureList = new List<Texture>();

        m_textureList.Add(tex);
        m_textureList.Add(tex);
        m_textureList.Add(tex);
        m_textureList.Add(tex);
        m_textureList.Add(tex);
        m_textureList.Add(tex);
    }

}
