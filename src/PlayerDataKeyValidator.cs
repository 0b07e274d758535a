/// <summary>
/// Accepts a key only when it has more than three characters; a null key throws.
/// </summary>
public class PlayerDataKeyValidator
{
    public bool IsValid(string key)
    {
        return key.Length > 3;
    }
}
