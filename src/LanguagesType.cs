/// <summary>
/// Language codes. ChineseSimple is 1, the value Common.isChineseLanguge returns for Chinese and
/// the value saved as LanguageChoose for Chinese.
/// </summary>
public enum LanguagesType
{
    ChineseSimple = 1,
}
