/*
 * Builds the third-ring slice of the architecture sunburst under one assembly slice. It only
 * counts the records it receives and takes its angle span from the parent's prepare call. It then
 * emits one segment with no children, sized from the shared drawing parameters.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace Sunburst.ArchSunburst
{
    class ArchNamespacePie : IPie
    {
        private DrawingParams drawParams;

        public ArchNamespacePie(string name, PieType pieType, DrawingParams drawParams, AssemblyPie parent)
        {
            text = name;
            count = 0;
            ringLevel = 3;
            this.pieType = pieType;
            this.drawParams = drawParams;
            this.parentObj = parent;
        }

        /// <summary>
        /// Keeps no per-record detail; each record just widens this slice by one unit of weight.
        /// </summary>
        internal override void addSmell(SmellItemRecord item)
        {
            count++;
        }

        internal void prepare(double startAngle, double endAngle)
        {
            this.startAngle = startAngle;
            this.endAngle = endAngle;
        }

        internal List<DonutPie> getDonutPieList(List<DonutPie> donutPieList)
        {
            DonutPie donutPie = new DonutPie(this);
            donutPie.CentreX = drawParams.CenterX;
            donutPie.CentreY = drawParams.CenterY;
            // Ring 3 at the Small size (Radius 70, width 20) gives 70 + 20 * 3 = 130.
            donutPie.Radius = drawParams.Radius + (drawParams.DonutWidth * ringLevel);
            donutPie.RingLevel = ringLevel;
            donutPie.DonutWidth = drawParams.DonutWidth;
            donutPie.StartAngle = startAngle;
            donutPie.EndAngle = endAngle;
            donutPie.Fill = getBrush();
            donutPie.HighlightFill = getHighlightFill();
            donutPieList.Add(donutPie);
            return donutPieList;
        }
    }
}
