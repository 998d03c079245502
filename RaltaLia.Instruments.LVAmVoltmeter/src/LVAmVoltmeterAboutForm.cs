namespace RaltaLia.Instruments.LVAmVoltmeter
{
	/// <summary>
	/// About box of the ammeter/voltmeter.
	/// </summary>
	public class LVAmVoltmeterAboutForm : RaltaLia.Windows.Forms.LVAboutForm
	{
	}
}
