// Stand-in for Java.Util.Regex (Mono.Android): Pattern and Matcher on .NET regular expressions.
namespace Java.Util.Regex
{
    public sealed class Pattern : Java.Lang.Object
    {
        readonly System.Text.RegularExpressions.Regex whole;

        Pattern(string regex)
        {
            whole = new System.Text.RegularExpressions.Regex("^(?:" + regex + ")\\z");
        }

        public static Pattern Compile(string regex)
        {
            return new Pattern(regex);
        }

        public Matcher Matcher(string input)
        {
            return new Matcher(whole, input);
        }
    }

    public sealed class Matcher : Java.Lang.Object
    {
        readonly System.Text.RegularExpressions.Regex whole;
        readonly string input;

        internal Matcher(System.Text.RegularExpressions.Regex whole, string input)
        {
            this.whole = whole;
            this.input = input;
        }

        // True when the whole input matches, as Java's matches().
        public bool Matches()
        {
            return whole.IsMatch(input);
        }
    }
}
