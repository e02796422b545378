/*
 * Numbers gamepad slots 1 to 4, and eight icon positions 1 to 8 row by row from top left, with no
 * centre position.
 */
namespace Gamesir
{
    public enum GamepadNumber
    {
        First = 1,
        Second = 2,
        Third = 3,
        Forth = 4
    }

    public enum IconLocation
    {

        TOP_LEFT = 1,
        TOP_CENTER = 2,
        TOP_RIGHT = 3,
        CENTER_LEFT = 4,
        CENTER_RIGHT = 5,
        BOTTOM_LEFT = 6,
        BOTTOM_CENTER = 7,
        BOTTOM_RIGHT = 8
    }
}
