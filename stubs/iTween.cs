// Stand-in for iTween: only the two enums the tween actions show in the inspector.
public class iTween
{
    public enum EaseType
    {
        linear,
        easeInOutSine
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong
    }
}
