using TMPro;
using UnityEngine;

namespace TMPro
{
    [System.Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            // Only '0' to '9' pass: the digit goes in at the caret, and the caret moves one step.
            // Returning char 0 rejects the character.
            if (ch >= '0' && ch <= '9')
            {
                text = text.Insert(pos, ch.ToString());
                pos += 1;
                return ch;
            }

            return (char)0;
        }
    }
}
