/*
 * A plain record for one entry in the tutorial move table: a performed flag plus two tags, such as
 * Light with Swipe. BasicAttack sends these tags with analytics when a move first counts.
 */
using UnityEngine;

public class FtueAttackList
{
    public enum eRgaAttackNames
    {
        Swipe,
        SwipTwice,
        Tap,
        TapTwice,
        Light,
        Medium,
        Heavy
    }
    public bool m_isPerformed = false;
    public eRgaAttackNames m_param = eRgaAttackNames.Swipe;
    public eRgaAttackNames m_param2 = eRgaAttackNames.Swipe;

    public FtueAttackList( bool a_isPerformed,eRgaAttackNames a_param, eRgaAttackNames a_param2)
    {
        m_isPerformed = a_isPerformed;
        m_param = a_param;
        m_param2 = a_param2;
    }
}
