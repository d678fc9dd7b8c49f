/*
 * The way a HintArrow points and bounces.
 */
public enum HintArrowDirection
{
    Left,
    Right,
    Up,
    Down
}
