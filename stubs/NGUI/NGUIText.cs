// Stand-in for the NGUI UI package: NGUIText, here only its Alignment enum (text alignment of a UILabel).
public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }
}
