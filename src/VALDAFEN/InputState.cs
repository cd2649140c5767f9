/*
 * Lists named input states, from None through Holded and Axis.
 */
namespace VALDAFEN
{
    public enum InputState
    {
        None,
        Pressed,
        Released,
        Pressed_Released,
        Holded,
        Axis,
    }
}
