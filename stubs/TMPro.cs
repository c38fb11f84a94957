// Stand-in for TextMesh Pro's TMP_InputValidator: the base of the custom input validators.
namespace TMPro
{
    public abstract class TMP_InputValidator
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
