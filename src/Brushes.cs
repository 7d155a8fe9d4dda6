/*
 * Builds the diagonal two-colour gradient brushes that paint chart segments, with one colour pair
 * per category plus a shared highlight pair. Every public getter passes its level through
 * getAlpha, so all segments at one level share the same opacity. Each call returns a new brush
 * from getBrush.
 */
using System.Windows;
using System.Windows.Media;

namespace Sunburst {
    class Brushes {

        /// <summary>
        /// Blue pair; the level only sets the opacity, so level 2 gives the same colours at alpha
        /// 200.
        /// </summary>
        internal static LinearGradientBrush getAbstractionBrush(int level) {
            return getBrush(getAlpha(level),
                                                        86, 135, 209,
                                                        39, 81, 143
                                                        );
        }

        /// <summary>
        /// Maps a level to opacity: 1 gives 255, 2 gives 200, 3 gives 175 and 4 gives 150, so
        /// higher levels fade. For example, level 3 gives 175/255, which is about 69% opaque.
        /// </summary>
        private static byte getAlpha(int level) {
            switch(level) {
                case 1:
                    return 255;
                case 2:
                    return 200;
                case 3:
                    return 175;
                case 4:
                    return 150;
                // Any other level, including 0, negatives or 5 and above, falls back to fully
                // opaque.
                default:
                    return 255;
            }
        }
        /// <summary>
        /// Both stops share one alpha, so only the colour shifts across the brush, never the
        /// transparency.
        /// </summary>
        private static LinearGradientBrush getBrush(byte alpha, byte r1, byte g1, byte b1, byte r2, byte g2, byte b2) {
            LinearGradientBrush gradientBrush = new LinearGradientBrush();
            // Start and end are in relative bounding-box units, so the gradient runs from the
            // shape's top-left to its bottom-right corner whatever its size.
            gradientBrush.StartPoint = new Point(0, 0);
            gradientBrush.EndPoint = new Point(1, 1);
            GradientStop gradientStop1 = new GradientStop();
            gradientStop1.Color = System.Windows.Media.Color.FromArgb(alpha, r1, g1, b1);
            gradientStop1.Offset = 0.0;

            GradientStop gradientStop2 = new GradientStop();
            gradientStop2.Color = System.Windows.Media.Color.FromArgb(alpha, r2, g2, b2);
            gradientStop2.Offset = 1.0;
            gradientBrush.GradientStops.Add(gradientStop1);
            gradientBrush.GradientStops.Add(gradientStop2);
            return gradientBrush;
        }
        internal static LinearGradientBrush getEncapsulationBrush(int level) {
            return getBrush(getAlpha(level), 
                206, 149, 85,
                175, 116, 50);
        }
        internal static LinearGradientBrush getModularizationBrush(int level) {
            return getBrush(getAlpha(level),
                152, 125, 215,
                126, 55, 185);
        }
        internal static LinearGradientBrush getHierarchyBrush(int level) {
            return getBrush(getAlpha(level),
                108, 166, 174,
                68, 118, 125);
        }
        /// <summary>
        /// All four highlight getters pass the same colour pair, so highlighted segments differ
        /// only through the level's opacity.
        /// </summary>
        internal static LinearGradientBrush getAbstractionHighlightBrush(int ringLevel) {
            return getBrush(getAlpha(ringLevel),
                249, 231, 6,
                255, 187, 119);
        }
        internal static LinearGradientBrush getEncapsulationHighlightBrush(int ringLevel) {
            return getBrush(getAlpha(ringLevel),
                249, 231, 6,
                255, 187, 119);
        }
        internal static LinearGradientBrush getModularizationHighlightBrush(int ringLevel) {
            return getBrush(getAlpha(ringLevel),
                249, 231, 6,
                255, 187, 119);
        }
        internal static LinearGradientBrush getHierarchyHighlightBrush(int ringLevel) {
            return getBrush(getAlpha(ringLevel),
                249, 231, 6,
                255, 187, 119);
        }
        }
}
