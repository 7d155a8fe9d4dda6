/*
 * Builds the second ring: a slice under one principle that groups its records into third-ring
 * children. Design types group by namespace name and other types by class name. Records arrive one
 * at a time through addSmell. The parent then passes in a fixed angle span through prepare, which
 * splits that span among the children by count. getDonutPieList emits this segment ahead of the
 * children's segments.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace Sunburst
{
    class SmellPie : IPie
    {
        private List<NamespacePie> namespaceList;

        private DrawingParams drawParams;

        public SmellPie(string text, PieType pieType, DrawingParams drawParams, PrinciplePie parent)
        {
            this.text = text;
            this.count = 0;
            this.namespaceList = new List<NamespacePie>();
            this.ringLevel = 2;
            this.pieType = pieType;
            this.drawParams = drawParams;
            this.parentObj = parent;
        }

        /// <summary>
        /// Every record raises this count before being forwarded. The parent's proportional split
        /// relies on that, so its children's counts add up to its own.
        /// </summary>
        internal override void addSmell(SmellItemRecord item)
        {
            this.count++;
            NamespacePie namespacePie = null;
            if (isDesignSmellPieType(this.pieType))
            {
                namespacePie = getPie((DesignSmellItemRecord)item);
            }
            else
            {
                namespacePie = getPie((ImplSmellItemRecord)item);
            }
            if (namespacePie == null)
            {
                if (isDesignSmellPieType(this.pieType))
                {
                    // The name given to a new child must match the key that getPie compares
                    // against, namespace for design types and class otherwise, so later records
                    // find this child.
                    namespacePie = new NamespacePie(((DesignSmellItemRecord)item).namespaceName, this.pieType, drawParams, this);
                }
                else
                {
                    namespacePie = new NamespacePie(((ImplSmellItemRecord)item).className, this.pieType, drawParams, this);
                }
                this.namespaceList.Add(namespacePie);
            }
            namespacePie.addSmell(item);
        }

        /// <summary>
        /// Compares namespace names for design types and class names otherwise, using the same keys
        /// as addSmell.
        /// </summary>
        private NamespacePie getPie(DesignSmellItemRecord item)
        {
            if (isDesignSmellPieType(this.pieType))
            {
                foreach (NamespacePie current in this.namespaceList)
                {
                    if (current.text.Equals(item.namespaceName))
                    {
                        return current;
                    }
                }
            }
            else
            {
                foreach (NamespacePie current in this.namespaceList)
                {
                    if (current.text.Equals(item.className))
                    {
                        return current;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike the top ring, the span is given here, not computed. Example: a span of 0–36 with
        /// children counting 1 and 3 gives 0–9 and 9–36. The last child's end equals endAngle up to
        /// floating-point rounding.
        /// </summary>
        internal void prepare(double startAngle, double endAngle)
        {
            this.startAngle = startAngle;
            this.endAngle = endAngle;
            int subCount = getSubCount();
            double subStartAngle = startAngle;
            double subEndAngle = subStartAngle;
            foreach (NamespacePie current in this.namespaceList)
            {
                subEndAngle = subStartAngle + current.count * (endAngle - startAngle) / subCount;
                current.prepare(subStartAngle, subEndAngle);
                subStartAngle = subEndAngle;
            }
        }

        private int getSubCount()
        {
            int subCount = 0;
            foreach (NamespacePie current in this.namespaceList)
            {
                subCount += current.count;
            }
            return subCount;
        }

        /// <summary>
        /// No empty check is needed: a smell slice is created only by its parent's addSmell, which
        /// adds a record to it at once, so its count is at least one.
        /// </summary>
        internal List<DonutPie> getDonutPieList(List<DonutPie> donutPieList)
        {
            DonutPie donutPie = new DonutPie(this);
            donutPie.CentreX = this.drawParams.CenterX;
            donutPie.CentreY = this.drawParams.CenterY;
            donutPie.Radius = this.drawParams.Radius + this.drawParams.DonutWidth * this.ringLevel;
            donutPie.RingLevel = this.ringLevel;
            donutPie.DonutWidth = this.drawParams.DonutWidth;
            donutPie.StartAngle = this.startAngle;
            donutPie.EndAngle = this.endAngle;
            donutPie.Fill = getBrush();
            donutPie.HighlightFill = getHighlightFill();
            donutPieList.Add(donutPie);
            foreach (NamespacePie current in this.namespaceList)
            {
                donutPieList = current.getDonutPieList(donutPieList);
            }
            return donutPieList;
        }
    }
}
