/*
 * Declares an empty public class whose only member is a default constructor.
 */
namespace bravavia.gen.abrt
{
    public class ABConstants
    {
        public ABConstants()
        {
        }
    }
}
