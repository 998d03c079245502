/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace RaltaLia.CallaRex
{
    public class NAMESPACE
    {
        public NAMESPACE()
        {
          
        }
    }
}
