/*
 * Abstract base for every ring segment of the sunburst. It holds the label, smell count, angular
 * span, ring level and smell type that subclasses fill in, and it turns type and ring level into
 * fill and highlight brushes. Subclasses raise count through addSmell and set the angles in their
 * own prepare step. They then read getBrush and getHighlightFill when building their DonutPie
 * shapes, so colour depends only on pieType and ringLevel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace Sunburst
{
    public abstract class IPie
    {
        /// <summary>
        /// Owning segment one ring further in; NamespacePie points it at its SmellPie and TypePie
        /// at its NamespacePie.
        /// </summary>
        internal IPie parentObj;

        internal string text { get; set; }

        internal int count { get; set; }

        internal double startAngle { get; set; }

        internal double endAngle { get; set; }

        internal int ringLevel { get; set; }

        internal PieType pieType { get; set; }

        internal abstract void addSmell(SmellItemRecord item);

        /// <summary>
        /// Picks one of four colour families by grouping design category types together with
        /// implementation and architecture smell types; the ring level is passed on so each ring
        /// gets its own shade, and any type not listed falls back to the hierarchy family.
        /// </summary>
        protected LinearGradientBrush getBrush()
        {
            if (this.pieType.Equals(PieType.ABS) || this.pieType.Equals(PieType.LM) || this.pieType.Equals(PieType.LS) || this.pieType.Equals(PieType.MN) || this.pieType.Equals(PieType.ACD) || this.pieType.Equals(PieType.AFC))
            {
                return Brushes.getAbstractionBrush(this.ringLevel);
            }
            else if (this.pieType.Equals(PieType.ENC) || this.pieType.Equals(PieType.CM) || this.pieType.Equals(PieType.CC) || this.pieType.Equals(PieType.DC) || this.pieType.Equals(PieType.AUD) || this.pieType.Equals(PieType.ASF))
            {
                return Brushes.getEncapsulationBrush(this.ringLevel);
            }
            else if (this.pieType.Equals(PieType.MOD) || this.pieType.Equals(PieType.LPL) || this.pieType.Equals(PieType.VMC) || this.pieType.Equals(PieType.MD) || this.pieType.Equals(PieType.AAI) || this.pieType.Equals(PieType.ADS))
            {
                return Brushes.getModularizationBrush(this.ringLevel);
            }
            else if (this.pieType.Equals(PieType.HIE) || this.pieType.Equals(PieType.ECB) || this.pieType.Equals(PieType.LI) || this.pieType.Equals(PieType.AGC))
            {
                return Brushes.getHierarchyBrush(this.ringLevel);
            }

            return Brushes.getHierarchyBrush(this.ringLevel);
        }

        /// <summary>
        /// Only ABS, ENC and MOD get their own highlight family; every other type, including each
        /// smell type, gets the hierarchy highlight.
        /// </summary>
        protected LinearGradientBrush getHighlightFill()
        {
            if (this.pieType.Equals(PieType.ABS))
            {
                return Brushes.getAbstractionHighlightBrush(this.ringLevel);
            }

            if (this.pieType.Equals(PieType.ENC))
            {
                return Brushes.getEncapsulationHighlightBrush(this.ringLevel);
            }

            if (this.pieType.Equals(PieType.MOD))
            {
                return Brushes.getModularizationHighlightBrush(this.ringLevel);
            }

            return Brushes.getHierarchyHighlightBrush(this.ringLevel);
        }

        internal bool isDesignSmellPieType(PieType pieType)
        {
            if (pieType.Equals(PieType.HIE) || pieType.Equals(PieType.MOD) || pieType.Equals(PieType.ENC) || pieType.Equals(PieType.ABS))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Takes the type as an argument instead of reading the property, so callers in subclasses
        /// pass this.pieType.
        /// </summary>
        internal bool isArchSmellPieType(PieType pieType)
        {
            if (pieType.Equals(PieType.ACD) || pieType.Equals(PieType.AUD) || pieType.Equals(PieType.AAI) || pieType.Equals(PieType.AGC) || pieType.Equals(PieType.AFC) || pieType.Equals(PieType.ASF) || pieType.Equals(PieType.ADS))
            {
                return true;
            }

            return false;
        }
    }
}
