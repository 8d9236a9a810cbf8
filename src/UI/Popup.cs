/*
 * An Element whose Close hides it and then runs the callback given to its latest Show, if any;
 * each Show replaces that callback.
 */
using System;

namespace UI
{
    public class Popup : Element
    {
        Action onClose;

        public void Show(Action onClose, object[] param)
        {
            this.onClose = onClose;
            Show(param);
        }

        public void Close()
        {
            gameObject.SetActive(false);
            if (onClose != null)
            {
                onClose();
            }
        }
    }
}
