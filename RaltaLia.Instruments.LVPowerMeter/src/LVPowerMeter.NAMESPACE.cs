/*
 * Declares a public class with no members in this namespace.
 */
namespace RaltaLia.Instruments.LVPowerMeter
{
	public class NAMESPACE
	{
	}
}
