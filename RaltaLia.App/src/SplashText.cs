/*
 * Holds a string with its font, colour, position and two rendering flags, and paints it onto a
 * Graphics surface. Every constructor builds a solid brush from the current colour, and the Color
 * setter replaces that brush, so the brush keeps matching the colour. Draw reads the fields when
 * called, so changes made through the properties appear on the next draw. Call Dispose once the
 * text is no longer drawn, since it releases the brush Draw uses.
 */
using System;

using System.Drawing;
using System.Drawing.Text;

namespace RaltaLia.App
{
    public class SplashText : IDisposable
    {
        //Attributs locaux

        private String text = "";
        private Font font = new Font("Microsoft Sans Serif", 12);
        private Color color = Color.Black;
        private Point location = new Point(0, 0);
        /// <summary>
        /// Owned by this instance: created in every constructor, replaced by the Color setter and
        /// released in Dispose.
        /// </summary>
        private Brush brush;
        private bool antialias = false;
        private bool shadow = false;

        //Constructeurs

        public SplashText(String text)
        {
            this.text = text;
            this.brush = new SolidBrush(this.color);

        }
        public SplashText(String text, Point location)
        {
            this.text = text;
            this.location = location;
            this.brush = new SolidBrush(this.color);

        }
        public SplashText(String text, Point location, Color color)
        {
            this.text = text;
            this.location = location;
            this.color = color;
            this.brush = new SolidBrush(this.color);

        }
        public SplashText(String text, Point location, Color color, Font font)
        {
            this.text = text;
            this.location = location;
            this.color = color;
            this.font = font;
            this.brush = new SolidBrush(this.color);
        }
        /// <summary>
        /// Only colour and font come from the other instance; the Font object is shared by
        /// reference, not copied, and antialias and shadow keep their false defaults.
        /// </summary>
        public SplashText(String text, Point location, SplashText splashText)
        {
            this.text = text;
            this.location = location;
            this.color = splashText.color;
            this.font = splashText.font;
            this.brush = new SolidBrush(this.color);
        }

        //getters/setters

        public String Text
        {
            get
            {
                return text;
            }
            set
            {
                this.text = value;
            }
        }
        public Font Font
        {
            get
            {
                return font;
            }
            set
            {
                this.font = value;
            }

        }
        public Color Color
        {
            get
            {
                return this.color;
            }
            set
            {
                this.color = value;
                // The old brush is released before the new one takes its place, so a colour change
                // leaves one live brush.
                this.brush.Dispose();
                this.brush = new SolidBrush(this.color);


            }
        }
        public Point Location
        {
            get
            {
                return location;
            }
            set
            {
                this.location = value;
            }
        }
        public bool Antialias
        {
            get
            {
                return antialias;
            }
            set
            {
                antialias = value;
            }
        }
        public bool Shadow
        {
            get
            {
                return shadow;
            }
            set
            {
                shadow = value;
            }
        }

        //Méthodes

        public void Dispose()
        {
            this.brush.Dispose();
            GC.SuppressFinalize(this);
        }
        public void Draw(Graphics g)
        {
            if (this.antialias)
            {
                // The hint stays set on the caller's Graphics after drawing; when antialias is
                // false, whatever hint is already there is used.
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
            }
            if (this.shadow)
            {
                // The shadow is drawn first so the main text covers it: text at (10, 20) gets a
                // black shadow at (12, 22).
                g.DrawString(this.text, this.font, new SolidBrush(Color.Black), this.location.X + 2, this.location.Y + 2);
            }
            g.DrawString(this.text, this.font, this.brush, this.location.X, this.location.Y);
        }
    }
}
