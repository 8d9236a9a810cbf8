/// <summary>
/// A Magic adding nothing: play triggers its animation, then destroys it.
/// </summary>
public class FireMagic : Magic
{
}
