// Stand-in for the I2 Localization package's Localize component: it holds a term and puts its
// translation into the UILabel on the same object.
using UnityEngine;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        [SerializeField] private string mTerm = string.Empty;

        public string Term
        {
            get { return mTerm; }
            set { mTerm = value; OnLocalize(); }
        }

        private void OnEnable() { OnLocalize(); }

        public void OnLocalize()
        {
            UILabel label = GetComponent<UILabel>();
            if (label != null && !string.IsNullOrEmpty(mTerm)) label.text = ScriptLocalization.Get(mTerm);
        }
    }
}
