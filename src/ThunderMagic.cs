/// <summary>
/// Adds nothing to Magic, whose play animates the object and then destroys it.
/// </summary>
public class ThunderMagic : Magic
{
}
