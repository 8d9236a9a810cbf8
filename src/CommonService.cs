using System.Globalization;

public class CommonService : Service<CommonService>
{
    /// <summary>
    /// Groups thousands with commas whatever the machine's culture: 20000 gives "20,000".
    /// </summary>
    public string FormatNumber(int number)
    {
        return number.ToString("#,0", CultureInfo.InvariantCulture);
    }
}
