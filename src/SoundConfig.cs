public class SoundConfig
{
    // Each row's clip is Resources/Sound/<row name>.
    public enum SoundConfigRowType
    {
        dragDown,
        dragUp,
        dragStop
    }
}
