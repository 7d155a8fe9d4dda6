/*
 * Builds the top ring of the architecture sunburst: one slice per architecture smell kind, split
 * into assembly slices keyed by project name. Records are added one at a time, and an assembly
 * child is created the first time a project name appears. prepare then turns counts into angles
 * from the top down, and getDonutPieList flattens the tree into segments, each parent before its
 * children. The smell kind read from the display name sets the pie type handed to every child.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Sunburst.ArchSunburst
{
    class ArchPrinciplePie : IPie
    {
        private List<AssemblyPie> assemblyList;

        private DrawingParams drawParams;

        public ArchPrinciplePie(string name, DrawingParams drawParams, UserControl control)
        {
            text = name;
            count = 0;
            assemblyList = new List<AssemblyPie>();
            ringLevel = 1;
            pieType = getPieType();
            this.drawParams = drawParams;
            parentObj = null;
            this.control = control;
        }

        /// <summary>
        /// Counts the record here, then forwards it to the assembly slice for its project, so one
        /// record feeds both levels. The cast requires every record given to this class to be an
        /// ArchSmellItemRecord; any other type throws InvalidCastException.
        /// </summary>
        internal override void addSmell(SmellItemRecord item)
        {
            this.count++;
            ArchSmellItemRecord archItem = (ArchSmellItemRecord)item;
            AssemblyPie pie = this.getPie(archItem);
            if (pie == null)
            {
                pie = new AssemblyPie(archItem.projectName, pieType, drawParams, this);
                assemblyList.Add(pie);
            }
            pie.addSmell(item);
        }

        /// <summary>
        /// Runs from the constructor, so text must be set first. Names must match exactly and
        /// case-sensitively; any other name falls back to ACD.
        /// </summary>
        private PieType getPieType()
        {
            if (text.Equals("Cyclic Dependency"))
            {
                return PieType.ACD;
            }
            if (text.Equals("Unstable Dependency"))
            {
                return PieType.AUD;
            }
            if (text.Equals("Ambiguous Interface"))
            {
                return PieType.AAI;
            }
            if (text.Equals("God Component"))
            {
                return PieType.AGC;
            }
            if (text.Equals("Feature Concentration"))
            {
                return PieType.AFC;
            }
            if (text.Equals("Scattered Functionality"))
            {
                return PieType.ASF;
            }
            if (text.Equals("Dense Structure"))
            {
                return PieType.ADS;
            }
            return PieType.ACD;
        }

        /// <summary>
        /// Linear search by exact project name; null means the project has no slice yet and
        /// addSmell must create one.
        /// </summary>
        private AssemblyPie getPie(ArchSmellItemRecord item)
        {
            foreach (AssemblyPie current in assemblyList)
            {
                if (current.text.Equals(item.projectName))
                {
                    return current;
                }
            }
            return null;
        }

        /// <summary>
        /// Takes this slice's share of the full circle and returns its end angle, which the caller
        /// uses as the next sibling's start. Example: count 3 of totalCount 12 starting at 90 ends
        /// at 180. Assembly children counting 1 and 2 (subCount 3) then get 90–120 and 120–180.
        /// With totalCount zero, the end angle is forced to 0 and the children are not prepared.
        /// </summary>
        internal double prepare(int totalCount, double startAngle)
        {
            this.startAngle = startAngle;
            if (totalCount == 0)
            {
                this.endAngle = 0.0;
                return 0.0;
            }
            this.endAngle = startAngle + this.count * 360.0 / totalCount;
            int subCount = getSubCount();
            double subStartAngle = startAngle;
            double subEndAngle = subStartAngle;
            foreach (AssemblyPie current in this.assemblyList)
            {
                // Each child gets its count's share of this slice's span, and the spans are
                // accumulated so that neighbouring children meet without gaps.
                subEndAngle = subStartAngle + current.count * (this.endAngle - startAngle) / subCount;
                current.prepare(subStartAngle, subEndAngle);
                subStartAngle = subEndAngle;
            }
            return this.endAngle;
        }

        private int getSubCount()
        {
            int subCount = 0;
            foreach (AssemblyPie current in this.assemblyList)
            {
                subCount += current.count;
            }
            return subCount;
        }

        /// <summary>
        /// An empty slice emits nothing, not even its children. Otherwise this segment goes in
        /// ahead of its assemblies' segments.
        /// </summary>
        internal List<DonutPie> getDonutPieList(List<DonutPie> donutPieList)
        {
            if (this.count == 0)
            {
                return donutPieList;
            }
            DonutPie donutPie = new DonutPie(this);
            donutPie.CentreX = this.drawParams.CenterX;
            donutPie.CentreY = this.drawParams.CenterY;
            donutPie.Radius = this.drawParams.Radius + this.drawParams.DonutWidth * this.ringLevel;
            donutPie.RingLevel = this.ringLevel;
            donutPie.DonutWidth = this.drawParams.DonutWidth;
            donutPie.StartAngle = this.startAngle;
            donutPie.EndAngle = this.endAngle;
            donutPie.HighlightFill = getHighlightFill();
            donutPie.Fill = getBrush();
            donutPieList.Add(donutPie);
            foreach (AssemblyPie current in this.assemblyList)
            {
                donutPieList = current.getDonutPieList(donutPieList);
            }
            return donutPieList;
        }

        public UserControl control { get; set; }
    }
}
