/// <summary>
/// Locale type
/// </summary>
public enum LocaleType
{
    LocaleEn = 0,
    LocaleRu = 1
}
