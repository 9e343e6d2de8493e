/// <summary>
/// Named constants shared by the level tools and the movers.
/// </summary>
public static class HelperValue
{
    public const int INCREMENT_VALUE_ZERO = 0;
    public const int INCREMENT_VALUE_ONE = 1;
    public const int ARRAY_KEY_ZERO = 0;
    public const float FLOAT_VALUE_ZERO = 0f;
    public const int LEVEL_EDITOR_LEVEL_FIVE = 5;
}
