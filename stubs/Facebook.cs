// Stand-in for the Facebook SDK (Facebook.Unity), the sign-in and events service: it prints the
// app's activation that the real service would send.
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp()
        {
            Debug.Log("FB: app activated");
        }
    }
}
