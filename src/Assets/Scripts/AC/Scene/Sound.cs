/// <summary>
/// BGMの番号(MusicMaster.Play)
/// </summary>
public enum BGM
{
    TITLE = 7,
}

/// <summary>
/// 効果音の番号(MusicMaster.SE)
/// </summary>
public enum SE
{
    PAN03 = 14,
}
