/*
 * Contract with two members: Append takes a string and GetString returns one.
 */
namespace bravavia.gen.aspx.browser
{
    public interface IPropertyWriter
    {
        void Append(string s);
        string GetString();
    }
}
