// MathUtil

internal static class MathUtil
{
    public static int Sign(int v)
    {
        // Returns 1 for positive, -1 for negative, 0 for zero; Sign(-7) gives -1.
        return 0 < v ? 1 : (v < 0 ? -1 : 0);
    }
}
