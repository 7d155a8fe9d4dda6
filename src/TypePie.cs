/*
 * Outermost, fourth-ring leaf segment for one class or method under a NamespacePie; it only counts
 * records, stores the span its parent assigns and emits one shape.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Sunburst
{
    class TypePie : IPie
    {
        private DrawingParams drawParams;

        public TypePie(string name, PieType pieType, DrawingParams drawParams, NamespacePie parent)
        {
            this.text = name;
            this.count = 0;
            this.ringLevel = 4;
            this.pieType = pieType;
            this.drawParams = drawParams;
            this.parentObj = parent;
        }

        /// <summary>
        /// A leaf has no children, so a record only raises the count its parent uses to size this
        /// segment.
        /// </summary>
        internal override void addSmell(SmellItemRecord item)
        {
            this.count++;
        }

        /// <summary>
        /// Angles arrive already computed by NamespacePie.prepare and are stored unchecked.
        /// </summary>
        internal void prepare(double subStartAngle, double subEndAngle)
        {
            this.startAngle = subStartAngle;
            this.endAngle = subEndAngle;
        }

        /// <summary>
        /// Radius adds four ring widths to the base, for example 70 + 20*4 = 150 on Small.
        /// </summary>
        internal List<DonutPie> getDonutPieList(List<DonutPie> donutPieList)
        {
            DonutPie pie = new DonutPie(this);
            pie.CentreX = this.drawParams.CenterX;
            pie.CentreY = this.drawParams.CenterY;
            pie.Radius = this.drawParams.Radius + this.drawParams.DonutWidth * this.ringLevel;
            pie.RingLevel = this.ringLevel;
            pie.DonutWidth = this.drawParams.DonutWidth;
            pie.StartAngle = this.startAngle;
            pie.EndAngle = this.endAngle;

            pie.Fill = this.getBrush();
            pie.HighlightFill = this.getHighlightFill();

            donutPieList.Add(pie);

            return donutPieList;
        }
    }
}
