// Stand-in for the locale plug-in (PreciseLocale): the device's region, read from the system's
// culture (LANG=de_DE.UTF-8 gives "DE").
using System.Globalization;

public static class PreciseLocale
{
    public static string GetRegion()
    {
        string culture = CultureInfo.CurrentCulture.Name;
        return culture.Contains("-") ? new RegionInfo(culture).TwoLetterISORegionName : "";
    }
}
