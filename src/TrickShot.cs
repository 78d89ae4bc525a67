/*
 * The kind of shot a basket was scored with; None is a plain basket.
 */
public enum TrickShot
{
    None = 0,
    Clean,
    OffBoard,
    High,
    BuzzBeater,
    Upward,
    FastPace
}
