// Stand-in for the 2D toolkit's helper (outside code): only the member that D2D_DestroyAfterTime
// calls.
public static class D2D_Helper {
    // a / b, or 0 when b is 0.
    public static float Divide(float a, float b) {
        return b == 0.0f ? 0.0f : a / b;
    }
}
