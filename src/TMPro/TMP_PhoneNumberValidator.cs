/*
 * Builds a phone number in the form "(###) ###-####" one digit at a time and rejects any other
 * character. The caret position is not used to place the digit. Each accepted digit is appended
 * after the current text, together with the punctuation its position needs. The current text
 * length decides the punctuation and the new caret. For example, typing 5 ten times from empty
 * gives "(5", "(55", "(555) ", and so on, up to "(555) 555-5555" with the caret at 14.
 */
using TMPro;
using UnityEngine;

namespace TMPro
{
    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function
        /*(###) ###-####*/
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");
            // Returning char 0 rejects anything other than the digits 0 to 9.
            if (ch < '0' || ch > '9')
                return (char)0;

            int length = text.Length;

            // Only the pass where i equals the length appends text. Earlier passes set pos, but a
            // later pass overwrites it, so the case matching the current length decides the caret.
            // At 14 or more characters no case appends, pos ends at 14 and the text is unchanged.
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    case 0:
                        if (i == length)
                        {
                            // The text is empty here, so it is replaced with the opening bracket
                            // and the first digit.
                            text = "(" + ch.ToString();
                        }
                        pos = 2;
                        break;
                    case 1:
                        if (i == length)
                        {
                            text += ch.ToString();
                        }
                        pos = 2;
                        break;
                    case 2:
                        if (i == length)
                        {
                            text += ch.ToString();
                        }
                        pos = 3;
                        break;
                    case 3:
                        if (i == length)
                        {
                            // ") " is added right after the third digit, so the next digit starts
                            // at index 6.
                            text += ch.ToString() + ") ";
                        }
                        pos = 6;
                        break;
                    case 4:
                        if (i == length)
                        {
                            // This handles a text of length 4, such as "(555" after a deletion, by
                            // restoring ") " before the digit.
                            text += ") " + ch.ToString();
                        }
                        pos = 7;
                        break;
                    case 5:
                        if (i == length)
                        {
                            // For "(555)" only the space is missing, so the result is "(555) 5"
                            // again.
                            text += " " + ch.ToString();     
                        }
                        pos = 7;
                        break;
                    case 6:
                        if (i == length)
                        {
                            text += ch.ToString();
                        }
                        pos = 7;
                        break;
                    case 7:
                        if (i == length)
                        {
                            text += ch.ToString();
                        }
                        pos = 8;
                        break;
                    case 8:
                        if (i == length)
                        {
                            // The hyphen follows the sixth digit straight away, which moves the
                            // caret to 10.
                            text += ch.ToString() + "-";
                        }
                        pos = 10;
                        break;
                    case 9:
                        if (i == length)
                        {
                            // This handles "(555) 555" without its hyphen, which gives "(555)
                            // 555-5".
                            text += "-" + ch.ToString();
                        }
                        pos = 11;
                        break;
                    case 10:
                        if (i == length)
                        {
                            text += ch.ToString();
                        }
                        pos = 11;
                        break;
                    case 11:
                        if (i == length)
                        {
                            text += ch.ToString();
                        }
                        pos = 12;
                        break;
                    case 12:
                        if (i == length)
                        {
                            text += ch.ToString();
                        }
                        pos = 13;
                        break;
                    case 13:
                        if (i == length)
                        {
                            text += ch.ToString();
                        }
                        pos = 14;
                        break;
                }
            }
            // ch is returned even when the text is already 14 characters long and nothing was
            // appended.
            return ch;
        }
    }
}
