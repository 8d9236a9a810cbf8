/// <summary>
/// Only Magic's behavior: a play trigger, then removal after one second.
/// </summary>
public class IceMagic1 : Magic
{
}
