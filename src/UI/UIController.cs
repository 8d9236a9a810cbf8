/*
 * Shows its child popups by type; Instance is the controller whose Awake ran last.
 */
using System;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The popups are its children, inactive until shown.
    /// </summary>
    public class UIController : MonoBehaviour
    {
        public static UIController Instance { get; private set; }

        void Awake()
        {
            Instance = this;
        }

        public void ShowPopup<T>(Action onClose = null, params object[] param) where T : Popup
        {
            // Passing true includes inactive children, which every popup is until shown; with no
            // such child this is null and the call throws.
            GetComponentInChildren<T>(true).Show(onClose, param);
        }

        public void Notify(string message, Action onClose)
        {
            ShowPopup<NotifyPopup>(onClose, message);
        }
    }
}
