using UnityEngine;

namespace UI
{
    /// <summary>
    /// Shown when it becomes active: OnEnable calls OnShow with the arguments it was shown with.
    /// </summary>
    public class Element : MonoBehaviour
    {
        object[] showParam = new object[0];

        public void Show(object[] param)
        {
            showParam = param;
            if (gameObject.activeSelf)
            {
                OnShow(param);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }

        void OnEnable()
        {
            OnShow(showParam);
        }

        public virtual void OnShow(params object[] param)
        {
        }
    }
}
