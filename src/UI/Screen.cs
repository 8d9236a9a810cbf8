/*
 * A plain Element: showing it runs Element's empty OnShow.
 */
namespace UI
{
    public class Screen : Element
    {
    }
}
