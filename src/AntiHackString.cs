/*
 * Holds a string masked with a random key, character by character, so the plain text never sits in
 * memory where a memory scanner could find and change it.
 */
public class AntiHackString
{
    private static readonly System.Random random = new System.Random();

    private char key;
    private char[] maskedValue;

    public string p_value
    {
        get
        {
            if (maskedValue == null)
            {
                return null;
            }

            char[] value = new char[maskedValue.Length];
            for (int i = 0; i < value.Length; i++)
            {
                value[i] = (char)(maskedValue[i] ^ key);
            }
            return new string(value);
        }
        set
        {
            key = (char)random.Next(1, char.MaxValue);
            maskedValue = value == null ? null : value.ToCharArray();
            for (int i = 0; maskedValue != null && i < maskedValue.Length; i++)
            {
                maskedValue[i] = (char)(maskedValue[i] ^ key);
            }
        }
    }
}
