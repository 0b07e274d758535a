/// <summary>
/// Returns a value of T between from and to, chosen by factor.
/// </summary>
public interface RatioInterpolable<T>
{
    T GetInterpolated(T from, T to, float factor);
}
