/// <summary>
/// Magic as is: play fires the trigger and ends the object a second later.
/// </summary>
public class ThunderStorm : Magic
{
}
