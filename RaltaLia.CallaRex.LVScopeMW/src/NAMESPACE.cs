/*
 * Declares an empty public class with only a do-nothing constructor.
 */
namespace RaltaLia.CallaRex.LVScopeMW
{
   public class NAMESPACE
   {
      public NAMESPACE()
      {
      }
   }
}
