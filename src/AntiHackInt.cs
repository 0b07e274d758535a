/*
 * Holds an int masked with a random key, so the plain value never sits in memory where a memory
 * scanner could find and change it.
 */
public class AntiHackInt
{
    private static readonly System.Random random = new System.Random();

    private int key = random.Next();
    private int maskedValue;

    public AntiHackInt()
    {
        maskedValue = key;
    }

    public int p_value
    {
        get => maskedValue ^ key;
        set
        {
            key = random.Next();
            maskedValue = value ^ key;
        }
    }
}
