/*
 * Drives background parallax and a glass effect from the camera's position along a league strip.
 * Start measures the camera and league spans in this object's local space and initializes every
 * PanMenuBG under panMenuBG. Each LateUpdate turns the camera's offset into a fraction and passes
 * it to every background and to the glass effect.
 */
using UnityEngine;

public class LeagueSystem : MonoBehaviour
{
    public Transform panCamera;

    public Transform leagueLeft;
    public Transform leagueRight;

    public Transform cameraLeft;
    public Transform cameraRight;

    public GameObject panMenuBG;

    /// <summary>
    /// Only the x components are used.
    /// </summary>
    Vector3 cameraTotal;
    Vector3 leagueTotal;

    PanMenuBG[] panBGList;

    public GlassPostProcessing glassPostProcessing;

    bool m_enableSnap = true;

    void Start()
    {
        cameraTotal = transform.InverseTransformPoint(cameraRight.position) - transform.InverseTransformPoint(cameraLeft.position);
        leagueTotal = transform.InverseTransformPoint(leagueRight.position) - transform.InverseTransformPoint(leagueLeft.position);

        panBGList = panMenuBG.transform.GetComponentsInChildren<PanMenuBG>();
        for(int i=0;i< panBGList.Length;i++)
        {
            panBGList[i].Init();
        }
    }

    public void LateUpdate()
    {
        // The camera's offset from the league's left edge is divided by the spare length. For
        // example, a league 30 wide, a camera span 10 wide and a camera 5 past the left edge give
        // 5 / 20 = 0.25. The fraction is 0 at the left end and 1 when the right edges align; equal
        // widths divide by zero.
        float total = transform.InverseTransformPoint(cameraLeft.position).x - transform.InverseTransformPoint(leagueLeft.position).x;

        total /= (leagueTotal.x - cameraTotal.x);

        for (int i = 0; i < panBGList.Length; i++)
        {
            panBGList[i].UpdatePan(total);
        }

        if (glassPostProcessing != null)
        {
            glassPostProcessing.PanPostProcess(total);
        }
    }

    public void Snap()
    {
    }
}
