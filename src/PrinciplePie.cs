/*
 * Builds a top-ring slice of the design or implementation sunburst, together with the smell slices
 * beneath it. Each added record raises this slice's count and is forwarded to a child chosen by
 * pie type. Design types group children by smell name and other types by namespace name, and a
 * child is created the first time its key appears. prepare spreads this slice's share of 360
 * degrees over the children in insertion order, and getDonutPieList then emits this segment
 * followed by each child's subtree. Every forwarded record also raises the child's count, so the
 * children's counts always sum to this slice's count.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace Sunburst
{
    class PrinciplePie : IPie
    {
        private List<SmellPie> smellsList;

        private DrawingParams drawParams;

        public PrinciplePie(string name, DrawingParams drawParams, UserControl control)
        {
            this.text = name;
            this.count = 0;
            this.smellsList = new List<SmellPie>();
            this.ringLevel = 1;
            this.pieType = getPieType();
            this.drawParams = drawParams;
            this.parentObj = null;
            this.control = control;
        }

        /// <summary>
        /// The cast follows the pie type fixed at construction, so every record given to one
        /// principle must be of the matching record kind.
        /// </summary>
        internal override void addSmell(SmellItemRecord item)
        {
            this.count++;
            SmellPie smellPie = null;
            if (isDesignSmellPieType(this.pieType))
            {
                smellPie = getPie((DesignSmellItemRecord)item);
            }
            else
            {
                smellPie = getPie((ImplSmellItemRecord)item);
            }
            if (smellPie == null)
            {
                if (isDesignSmellPieType(this.pieType))
                {
                    // The child's name must use the same key that getPie searches by; otherwise
                    // each record would open a new child.
                    smellPie = new SmellPie(item.smellName, this.pieType, drawParams, this);
                }
                else
                {
                    smellPie = new SmellPie(item.namespaceName, this.pieType, drawParams, this);
                }
                this.smellsList.Add(smellPie);
            }
            smellPie.addSmell(item);
        }

        /// <summary>
        /// Runs from the constructor after text is set. Principle names match by substring and are
        /// tested first, so "Abstraction Smells" yields ABS. Implementation smell names must match
        /// exactly, and anything unmatched becomes HIE.
        /// </summary>
        private PieType getPieType()
        {
            if (this.text.Contains("Abstraction"))
            {
                return PieType.ABS;
            }
            if (this.text.Contains("Encapsulation"))
            {
                return PieType.ENC;
            }
            if (this.text.Contains("Modularization"))
            {
                return PieType.MOD;
            }
            if (this.text.Contains("Hierarchy"))
            {
                return PieType.HIE;
            }
            if (this.text.Equals("Long Method"))
            {
                return PieType.LM;
            }
            if (this.text.Equals("Long Statement"))
            {
                return PieType.LS;
            }
            if (this.text.Equals("Magic Number"))
            {
                return PieType.MN;
            }
            if (this.text.Equals("Complex Method"))
            {
                return PieType.CM;
            }
            if (this.text.Equals("Complex Conditional"))
            {
                return PieType.CC;
            }
            if (this.text.Equals("Duplicate Code"))
            {
                return PieType.DC;
            }
            if (this.text.Equals("Long Parameter List"))
            {
                return PieType.LPL;
            }
            if (this.text.Equals("Virtual Method Call from Constructor"))
            {
                return PieType.VMC;
            }
            if (this.text.Equals("Missing Default"))
            {
                return PieType.MD;
            }
            if (this.text.Equals("Long Identifier"))
            {
                return PieType.LI;
            }
            if (this.text.Equals("Empty Catch Block"))
            {
                return PieType.ECB;
            }
            return PieType.HIE;
        }

        /// <summary>
        /// Searches by smell name for design types and by namespace name otherwise, mirroring the
        /// key that addSmell uses when it creates a child.
        /// </summary>
        private SmellPie getPie(DesignSmellItemRecord item)
        {
            if (isDesignSmellPieType(this.pieType))
            {
                foreach (SmellPie current in this.smellsList)
                {
                    if (current.text.Equals(item.smellName))
                    {
                        return current;
                    }
                }
            }
            else
            {
                foreach (SmellPie current in this.smellsList)
                {
                    if (current.text.Equals(item.namespaceName))
                    {
                        return current;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the end angle so the next principle can start there. Example: count 5 of
        /// totalCount 20 from 0 ends at 90, and children counting 2 and 3 (subCount 5) get 0–36 and
        /// 36–90. A zero total returns 0 and leaves the children unprepared.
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
            // Because every record reaching this slice also reaches exactly one child, subCount
            // equals count here, so the children fill the span exactly.
            int subCount = getSubCount();
            double subStartAngle = startAngle;
            double subEndAngle = subStartAngle;
            foreach (SmellPie current in this.smellsList)
            {
                subEndAngle = subStartAngle + current.count * (this.endAngle - startAngle) / subCount;
                current.prepare(subStartAngle, subEndAngle);
                subStartAngle = subEndAngle;
            }
            return this.endAngle;
        }

        private int getSubCount()
        {
            int subCount = 0;
            foreach (SmellPie current in this.smellsList)
            {
                subCount += current.count;
            }
            return subCount;
        }

        /// <summary>
        /// A principle with no records adds nothing to the list, so its zero-width segment is never
        /// drawn.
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
            // This segment is appended before its children, so each branch of the list runs from
            // ring 1 outward.
            donutPieList.Add(donutPie);
            foreach (SmellPie current in this.smellsList)
            {
                donutPieList = current.getDonutPieList(donutPieList);
            }
            return donutPieList;
        }

        public UserControl control { get; set; }
    }
}
