/// <summary>
/// Ways to handle a sound request: overlap, replace, or ignore it if already playing.
/// </summary>
public enum SoundActions
{
    Overlap,
    Replace,
    IgnoreIfPlaying
}
