/// <summary>
/// A friend's place in a picture; the scene builder uses OnFloor and Stool.
/// </summary>
public enum TintamarresqueState
{
    OnFloor,
    Stool,
    Simple
}
