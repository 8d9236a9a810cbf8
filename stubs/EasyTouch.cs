// Stand-in for EasyTouch: the touch events the level map listens to. The host's touch on an object
// raises them in the order a finger would: start, down, up.
using UnityEngine;

public class Gesture
{
    public GameObject pickedObject;
}

public static class EasyTouch
{
    public delegate void TouchHandler(Gesture gesture);

    public static event TouchHandler On_TouchStart, On_TouchDown, On_TouchUp;

    public static void Touch(GameObject picked)
    {
        var gesture = new Gesture { pickedObject = picked };
        On_TouchStart?.Invoke(gesture);
        On_TouchDown?.Invoke(gesture);
        On_TouchUp?.Invoke(gesture);
    }
}
