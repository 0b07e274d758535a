/// <summary>
/// Value kinds: primitive, PlayerDataSerializable object or JSON array.
/// </summary>
public enum TypeClass
{
    Primitive,
    PlayerDataSerializable,
    JSONArray
}
