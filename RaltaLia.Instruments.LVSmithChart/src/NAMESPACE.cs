/*
 * Declares an empty public class with only a parameterless constructor.
 */
namespace RaltaLia.Instruments.LVSmithChart
{
    public class NAMESPACE
    {
        public NAMESPACE()
        {
        }
    }
}
