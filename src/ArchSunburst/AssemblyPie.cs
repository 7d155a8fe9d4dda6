/*
 * Holds one project's share of an architecture smell. It counts the records routed to it and sorts
 * them into namespace children by exact name. prepare splits its own angle range among those
 * children in proportion to their counts. getDonutPieList then emits this segment followed by the
 * children's, so prepare must run first or the segments carry unset angles.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace Sunburst.ArchSunburst
{
    /// <summary>
    /// Middle ring (level 2) of the architecture chart, one segment per project. Children
    /// ArchNamespacePie group records by namespace name.
    /// </summary>
    class AssemblyPie : IPie
    {
        /// <summary>
        /// Kept in insertion order, so the first record naming a namespace fixes where that
        /// namespace sits within the project's arc.
        /// </summary>
        private List<ArchNamespacePie> namespaceList;

        private DrawingParams drawParams;

        public AssemblyPie(string name, PieType pieType, DrawingParams drawParams, ArchPrinciplePie parent)
        {
            this.text = name;
            this.count = 0;
            this.namespaceList = new List<ArchNamespacePie>();
            this.ringLevel = 2;
            this.pieType = pieType;
            this.drawParams = drawParams;
            this.parentObj = parent;
        }

        internal override void addSmell(SmellItemRecord item)
        {
            // The project's count rises for every record, and the record then goes to the child
            // for its namespace, which is created the first time that name is seen.
            this.count++;
            ArchNamespacePie namespacePie = getPie(item);
            if (namespacePie == null)
            {
                namespacePie = new ArchNamespacePie(item.namespaceName, this.pieType, drawParams, this);
                this.namespaceList.Add(namespacePie);
            }
            namespacePie.addSmell(item);
        }

        private ArchNamespacePie getPie(SmellItemRecord item)
        {
            foreach (ArchNamespacePie current in this.namespaceList)
            {
                // string.Equals is an exact, case-sensitive comparison, so two spellings of one
                // namespace become two children.
                if (current.text.Equals(item.namespaceName))
                {
                    return current;
                }
            }
            return null;
        }

        internal void prepare(double startAngle, double endAngle)
        {
            this.startAngle = startAngle;
            this.endAngle = endAngle;
            int subCount = getSubCount();
            double subStartAngle = startAngle;
            double subEndAngle = subStartAngle;
            foreach (ArchNamespacePie current in this.namespaceList)
            {
                // Worked example: children with counts 2 and 1 over angles 30 to 120 give subCount
                // 3, so the first gets 30 to 90 and the second 90 to 120. With no children the
                // loop never runs, so a zero subCount is never divided by.
                subEndAngle = subStartAngle + current.count * (endAngle - startAngle) / subCount;
                current.prepare(subStartAngle, subEndAngle);
                subStartAngle = subEndAngle;
            }
        }

        private int getSubCount()
        {
            int subCount = 0;
            foreach (ArchNamespacePie current in this.namespaceList)
            {
                subCount += current.count;
            }
            return subCount;
        }

        internal List<DonutPie> getDonutPieList(List<DonutPie> donutPieList)
        {
            DonutPie donutPie = new DonutPie(this);
            donutPie.CentreX = this.drawParams.CenterX;
            donutPie.CentreY = this.drawParams.CenterY;
            // Ring level 2 places this segment one width beyond level 1; at Small, this gives 70 +
            // 20 × 2 = 110.
            donutPie.Radius = this.drawParams.Radius + this.drawParams.DonutWidth * this.ringLevel;
            donutPie.RingLevel = this.ringLevel;
            donutPie.DonutWidth = this.drawParams.DonutWidth;
            donutPie.StartAngle = this.startAngle;
            donutPie.EndAngle = this.endAngle;
            donutPie.Fill = getBrush();
            donutPie.HighlightFill = getHighlightFill();
            // The project segment goes in before its namespace segments, and the same list is
            // handed back to the caller.
            donutPieList.Add(donutPie);
            foreach (ArchNamespacePie current in this.namespaceList)
            {
                donutPieList = current.getDonutPieList(donutPieList);
            }
            return donutPieList;
        }
    }
}
