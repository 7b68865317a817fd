// Stand-in for the FingerGestures package: the gesture events the QTE scripts receive. There is
// no touch screen; a gesture is made by whoever raises the event (a test or the input code).
public class FingerGestures
{
    public enum SwipeDirection { Right, Left, Up, Down, None }
}

public class DragGesture
{
    public FingerGestures.SwipeDirection Direction { get; set; } = FingerGestures.SwipeDirection.None;
}

public class LongPressGesture
{
}
