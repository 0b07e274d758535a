public interface RatioInterpolable<T>
{
    T GetInterpolated(T d1, T d2, float factor);
}
