namespace RaltaLia.App
{
    using System.Windows.Forms;

    /// <summary>
    /// Professional renderer that draws the main menu flat: square corners and no border.
    /// </summary>
    public class CustomToolStripMenuRenderer : ToolStripProfessionalRenderer
    {
        public CustomToolStripMenuRenderer()
        {
            this.RoundedEdges = false;
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            if (!(e.ToolStrip is MenuStrip))
            {
                base.OnRenderToolStripBorder(e);
            }
        }
    }
}
