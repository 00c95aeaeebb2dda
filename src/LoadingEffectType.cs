/// <summary>
/// Lists two loading animation styles, with Rotate as the zero, default value.
/// </summary>
public enum LoadingEffectType
{
    Rotate,
    Filled,
}
