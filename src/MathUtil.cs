/// <summary>
/// Clamps value into min..max, e.g. MinMax(12, 0, 10) gives 10; when min exceeds max, max wins.
/// </summary>
public class MathUtil {
    public static int MinMax(int value, int min, int max) {
        if (value < min) {
            value = min;
        }
        if (value > max) {
            value = max;
        }
        return value;
    }
}
