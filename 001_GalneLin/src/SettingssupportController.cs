/*
 * On Start, fills the support panel's labels with the forum, hot topics and contact addresses.
 * Clicking each one opens the matching page or a mail draft.
 */
using UnityEngine;

public class SettingssupportController : MonoBehaviour {

    [SerializeField]
    private UILabel m_labVisit;
    [SerializeField]
    private UILabel m_labContact;
    [SerializeField]
    private UILabel m_labHotTopics;

    void Start()
    {
        m_labVisit.text = "http://support.example/uzf/visit_forum_android.php";
        m_labHotTopics.text = "http://support.example/uzf/hot_topics_android.php";
        m_labContact.text = "support@support.example";
    }


    public void OnSupportClicked()
    {
        // A mailto URL makes the platform open a mail composer addressed to the support contact.
        Application.OpenURL("Mailto:support@support.example");
    }

    public void OnHotTopicsClicked()
    {
        Application.OpenURL("http://support.example/uzf/hot_topics_android.php");
    }


    public void OnVisitForumClicked()
    {
        Application.OpenURL("http://support.example/uzf/visit_forum_android.php");
    }

}
