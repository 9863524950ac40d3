/// <summary>
/// ClawDragHelper's states. None, the default, makes Update do nothing until Init.
/// </summary>
public enum ClawDragState
{
    None,
    Start,
    Drag,
    End,
}
