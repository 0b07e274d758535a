/// <summary>
/// Saveable object: says whether it needs saving, exposes its PlayerDataContainer, and is told once
/// it is saved.
/// </summary>
public interface ISaveable
{
    bool NeedSave { get; }
    PlayerDataContainer Data { get; }
    void OnSaved();
}
