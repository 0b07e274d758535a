/*
 * Reversible text scrambling. Encode adds the key's characters to the input's modulo 256 and
 * returns Base64 of the UTF-8 bytes; Decode undoes both steps.
 */
using SpaceClicker_Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;




public class VigenereCipher
{
    public static string Encode(string input, string key)
    {
        var output = new List<char>();

        for (int i = 0; i < input.Length; i++)
        {
            // The key repeats along the input; an empty key makes the modulo throw.
            var keyChar = key[i % key.Length];
            var newChar = (char)((input[i] + keyChar) % 256);
            output.Add(newChar);
        }

        var outputString = new string(output.ToArray());
        return Convert.ToBase64String(new UTF8Encoding().GetBytes(outputString));
    }

    public static string Decode(string input, string key)
    {
        input = new UTF8Encoding().GetString(Convert.FromBase64String(input));
        var output = new List<char>();

        for (int i = 0; i < input.Length; i++)
        {
            var keyChar = key[i % key.Length];
            // Adding 256 keeps the value positive: 'A' (65) with key 'B' (66) encodes to 131, and
            // (256 + 131 - 66) % 256 gives 65 back.
            var newChar = (char)((256 + input[i] - keyChar) % 256);
            output.Add(newChar);
        }

        return string.Join(string.Empty, output.Select(v => v.ToString()).ToArray());
    }
}
