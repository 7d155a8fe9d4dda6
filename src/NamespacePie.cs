/*
 * Third-ring segment that groups one namespace's records under a smell segment and splits them
 * into fourth-ring TypePie children. addSmell counts each record and forwards it to a child keyed
 * by class name for design category types, or by method name otherwise, creating the child on
 * first sight. prepare divides this segment's span among the children by their counts.
 * getDonutPieList then emits this segment's shape followed by each child's.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Sunburst
{
    class NamespacePie : IPie
    {
        private List<TypePie> typeList;
        private DrawingParams drawParams;

        /// <summary>
        /// parent is the enclosing SmellPie; ring level 3 sits one ring inside the TypePie
        /// children.
        /// </summary>
        public NamespacePie(string name, PieType pieType, DrawingParams drawParams, SmellPie parent)
        {
            this.text = name;
            this.count = 0;
            this.typeList = new List<TypePie>();
            this.ringLevel = 3;
            this.pieType = pieType;
            this.drawParams = drawParams;
            this.parentObj = parent;
        }

        internal override void addSmell(SmellItemRecord item)
        {
            // Counted before the child lookup, so this count equals the sum of child counts.
            this.count++;

            TypePie pie = null;

            // Design category types are cast to DesignSmellItemRecord; every other type is cast to
            // ImplSmellItemRecord.
            if (isDesignSmellPieType(this.pieType))
            {
                DesignSmellItemRecord dsItem = (DesignSmellItemRecord)item;
                pie = this.getPie(dsItem);
            }
            else
            {
                ImplSmellItemRecord isItem = (ImplSmellItemRecord)item;
                pie = this.getPie(isItem);
            }
            

            // A key not yet seen starts a new child at the end of typeList, so children keep
            // first-appearance order around the ring.
            if (pie == null)
            {
                if (isDesignSmellPieType(this.pieType))
                {
                    pie = new TypePie(((DesignSmellItemRecord)item).className, this.pieType, drawParams, this);
                }
                else
                {
                    pie = new TypePie(((ImplSmellItemRecord)item).methodName, this.pieType, drawParams, this);
                }
                this.typeList.Add(pie);
            }
            pie.addSmell(item);
        }

        /// <summary>
        /// Linear search returning the first child whose text equals the record's key exactly, or
        /// null when there is none.
        /// </summary>
        private TypePie getPie(SmellItemRecord item)
        {
            if (isDesignSmellPieType(this.pieType))
            {
                foreach (TypePie pie in this.typeList)
                {
                    if (pie.text.Equals(((DesignSmellItemRecord)item).className))
                    {
                        return pie;
                    }
                }
            }
            else
            {
                foreach (TypePie pie in this.typeList)
                {
                    if (pie.text.Equals(((ImplSmellItemRecord)item).methodName))
                    {
                        return pie;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Children share the span in typeList order in proportion to their counts: with 0 to 90
        /// and counts 1 and 2, subCount is 3, giving 0 to 30 and 30 to 90. An empty list skips the
        /// loop, so a subCount of 0 is never divided by.
        /// </summary>
        internal void prepare(double startAngle, double endAngle)
        {
            this.startAngle = startAngle;
            this.endAngle = endAngle;

            int subCount = this.getSubCount();

            double current = startAngle;
            double localEndAngle = current;

            foreach (TypePie pie in this.typeList)
            {
                localEndAngle = current + pie.count * (endAngle - startAngle) / subCount;
                pie.prepare(current, localEndAngle);
                current = localEndAngle;
            }
        }

        private int getSubCount()
        {
            int count = 0;

            foreach (TypePie pie in this.typeList)
            {
                count += pie.count;
            }

            return count;
        }

        /// <summary>
        /// Appends this segment before its children and returns the same list it was given.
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

            foreach (TypePie typePie in this.typeList)
            {
                donutPieList = typePie.getDonutPieList(donutPieList);
            }

            return donutPieList;
        }
    }
}
