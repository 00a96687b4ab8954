using System.Linq;

namespace RalroRex.Encryption
{
    public static class ROT13
    {
      public static string Transform(string input)
      {
         // Make sure we actually have a string to work with.
         if (!string.IsNullOrEmpty(input))
         {
            // Create a character array from the input string.
            var stringChars = input.ToCharArray();

            // Transform each character and save.
            var transformedChars = stringChars.Select(s => (s >= 'a' && s <= 'z') ? ((s + 13 > 'z') ? (char)(s - 13) : (char)(s + 13)) :
                                          (s >= 'A' && s <= 'Z') ? ((s + 13 > 'Z') ? (char)(s - 13) : (char)(s + 13)) : s);

            return new string(transformedChars.ToArray());
         }
         return input;
      }
   }
}
