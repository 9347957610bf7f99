using System;
using System.Drawing;

namespace Fenvolia.cSupport.Web
{
    /// <summary>
    /// Picks the colour of a gauge from a colour scale: the scale is a run of colour stops spread
    /// evenly from 0 to 1, and a percentage between two stops is blended linearly between them.
    /// For example, on the Rainbow scale 0 gives blue, 0.5 green and 1 red.
    /// </summary>
    public class ColorCalculator
    {
        #region Members

        /// <summary>
        /// The colour worked out by the last call of <see cref="SetPercentage"/>; the first stop of
        /// the scale until then.
        /// </summary>
        public Color finalColor;

        private Color[] _stops;
        private ColorScale _colorScale;
        private double _percentage;

        #endregion

        #region Constructors

        /// <summary>
        /// Starts on the Rainbow scale at 0.
        /// </summary>
        public ColorCalculator()
        {
            SetColorScale(ColorScale.Rainbow);
        }

        #endregion

        #region Properties

        /// <summary>The scale in use.</summary>
        public ColorScale ColorScale
        {
            get { return _colorScale; }
        }

        /// <summary>The percentage last set, from 0 to 1.</summary>
        public double Percentage
        {
            get { return _percentage; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Chooses the scale and works out the colour again for the percentage already set.
        /// </summary>
        public void SetColorScale(ColorScale colorScale)
        {
            _colorScale = colorScale;
            _stops = GetStops(colorScale);
            finalColor = Blend(_percentage);
        }

        /// <summary>
        /// Sets the percentage, from 0 to 1, and works out <see cref="finalColor"/>. Values below 0
        /// count as 0 and values above 1 as 1; a value that is not a number counts as 0.
        /// </summary>
        public void SetPercentage(double percentage)
        {
            if (double.IsNaN(percentage) || percentage < 0)
            {
                percentage = 0;
            }
            else if (percentage > 1)
            {
                percentage = 1;
            }

            _percentage = percentage;
            finalColor = Blend(percentage);
        }

        /// <summary>
        /// Gives the colour as HTML writes it, "#RRGGBB" in upper-case hexadecimal.
        /// </summary>
        public string GetHexString(Color color)
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
        }

        #endregion

        #region Private Methods

        private Color Blend(double percentage)
        {
            if (_stops.Length == 1)
            {
                return _stops[0];
            }

            // The stops split [0, 1] into equal segments; find the segment and the place in it.
            double position = percentage * (_stops.Length - 1);
            int index = (int)Math.Floor(position);
            if (index >= _stops.Length - 1)
            {
                return _stops[_stops.Length - 1];
            }

            double fraction = position - index;
            Color from = _stops[index];
            Color to = _stops[index + 1];

            return Color.FromArgb(
                Mix(from.R, to.R, fraction),
                Mix(from.G, to.G, fraction),
                Mix(from.B, to.B, fraction));
        }

        private static int Mix(byte from, byte to, double fraction)
        {
            return (int)Math.Round(from + (to - from) * fraction);
        }

        private static Color[] GetStops(ColorScale colorScale)
        {
            switch (colorScale)
            {
                case ColorScale.Heated:
                    return new Color[] { Color.FromArgb(0, 0, 0), Color.FromArgb(255, 0, 0), Color.FromArgb(255, 255, 0), Color.FromArgb(255, 255, 255) };
                case ColorScale.WhiteToBlack:
                    return new Color[] { Color.FromArgb(255, 255, 255), Color.FromArgb(0, 0, 0) };
                case ColorScale.Red:
                    return new Color[] { Color.FromArgb(255, 255, 255), Color.FromArgb(255, 0, 0) };
                case ColorScale.Green:
                    return new Color[] { Color.FromArgb(255, 255, 255), Color.FromArgb(0, 255, 0) };
                case ColorScale.Yellow:
                    return new Color[] { Color.FromArgb(255, 255, 255), Color.FromArgb(255, 255, 0) };
                case ColorScale.Benguela_White:
                    return new Color[] { Color.FromArgb(255, 255, 255), Color.FromArgb(0, 0, 255), Color.FromArgb(0, 255, 255), Color.FromArgb(0, 255, 0), Color.FromArgb(255, 255, 0), Color.FromArgb(255, 0, 0) };
                case ColorScale.Benguela_NoGreen:
                    return new Color[] { Color.FromArgb(255, 255, 255), Color.FromArgb(0, 0, 255), Color.FromArgb(0, 255, 255), Color.FromArgb(255, 255, 0), Color.FromArgb(255, 0, 0) };
                case ColorScale.Rainbow:
                default:
                    return new Color[] { Color.FromArgb(0, 0, 255), Color.FromArgb(0, 255, 255), Color.FromArgb(0, 255, 0), Color.FromArgb(255, 255, 0), Color.FromArgb(255, 0, 0) };
            }
        }

        #endregion
    }
}
