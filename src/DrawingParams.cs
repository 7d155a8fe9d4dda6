/*
 * Integer centre, radius and ring width for laying out a chart.
 */
namespace Sunburst
{
    class DrawingParams
    {
        public int CenterX { get; set; }
        public int CenterY { get; set; }
        public int Radius { get; set; }
        public int DonutWidth { get; set; }
    }
}
