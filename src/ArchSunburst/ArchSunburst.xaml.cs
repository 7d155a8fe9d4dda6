/*
 * Draws architecture smells as a three-ring sunburst inside sunburstGrid. Records pass through
 * addSmell to one of seven ArchPrinciplePie roots. prepare turns their counts into consecutive
 * angle ranges and flattens every ring into donutPieList, and show puts that list and a centre
 * label into the grid. The Small, Medium and Large labels set selectedSize, which rewrites
 * drawParams and resizes the existing segments without rebuilding them. The internal legend
 * methods and callInvokeQuery are there for code holding this control, such as the roots that
 * receive it in their constructors.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Sunburst.ArchSunburst
{
    /// <summary>
    /// Architecture-smell chart: rings smell kind, project and namespace.
    /// </summary>
    public partial class ArchSunburst : UserControl
    {
        /// <summary>
        /// Signature of the callback a host supplies to receive the Query of a clicked segment.
        /// </summary>
        public delegate void InvokeQuery(Query q);

        /// <summary>
        /// When left null, clicks are ignored, because callInvokeQuery checks for null before
        /// calling it.
        /// </summary>
        public InvokeQuery queryDelegate { get; set; }

        /// <summary>
        /// One root per architecture smell, each built for a SmellConstants name; prepare visits
        /// them in this fixed order, which is also the order of the slices around the chart.
        /// </summary>
        private ArchPrinciplePie acdPie, audPie, aaiPie, agcPie, afcPie, asfPie, adsPie;

        /// <summary>
        /// Drives both the label colours and the drawParams values, and starts as Small.
        /// </summary>
        private LableSize selectedSize;

        private DrawingParams drawParams;

        /// <summary>
        /// Null until prepare runs; it then holds the segments of every ring, in the order the
        /// roots append them.
        /// </summary>
        private List<DonutPie> donutPieList;

        private string centerText;

        public ArchSunburst()
        {
            InitializeComponent();

            // drawParams must exist before setDrawingParams writes into it and before the roots
            // are constructed with it.
            drawParams = new DrawingParams();

            // Runs after InitializeComponent because it colours the size labels declared in the
            // XAML.
            setInitialSizeState();

            setDrawingParams();

            centerText = "Arch. Smells";

            // Each root also receives this control, which gives it access to the internal legend
            // and query methods below.
            acdPie = new ArchPrinciplePie(SmellConstants.ACD, drawParams, this);
            audPie = new ArchPrinciplePie(SmellConstants.AUD, drawParams, this);
            aaiPie = new ArchPrinciplePie(SmellConstants.AAI, drawParams, this);
            agcPie = new ArchPrinciplePie(SmellConstants.AGC, drawParams, this);
            afcPie = new ArchPrinciplePie(SmellConstants.AFC, drawParams, this);
            asfPie = new ArchPrinciplePie(SmellConstants.ASF, drawParams, this);
            adsPie = new ArchPrinciplePie(SmellConstants.ADS, drawParams, this);

            // The swatches follow the brush families that IPie.getBrush gives each type.
            acdCountRectangle.Fill = Brushes.getAbstractionBrush(1);
            audCountRectangle.Fill = Brushes.getEncapsulationBrush(1);
            aaiCountRectangle.Fill = Brushes.getModularizationBrush(1);
            agcCountRectangle.Fill = Brushes.getHierarchyBrush(1);
            afcCountRectangle.Fill = Brushes.getAbstractionBrush(1);
            asfCountRectangle.Fill = Brushes.getEncapsulationBrush(1);
            adsCountRectangle.Fill = Brushes.getModularizationBrush(1);
        }

        private void setInitialSizeState()
        {
            selectedSize = LableSize.Small;
            setLabelColors();
        }

        /// <summary>
        /// Routes a record by exact match on smellName; a name outside SmellConstants'
        /// architecture set is counted nowhere. Call prepare afterwards.
        /// </summary>
        public void addSmell(ArchSmellItemRecord item)
        {
            // These are separate ifs rather than else-if, so every test is evaluated; smellName
            // must not be null, or Equals throws.
            if (item.smellName.Equals(SmellConstants.ACD))
            {
                acdPie.addSmell(item);
            }
            if (item.smellName.Equals(SmellConstants.AUD))
            {
                audPie.addSmell(item);
            }
            if (item.smellName.Equals(SmellConstants.AAI))
            {
                aaiPie.addSmell(item);
            }
            if (item.smellName.Equals(SmellConstants.AGC))
            {
                agcPie.addSmell(item);
            }
            if (item.smellName.Equals(SmellConstants.AFC))
            {
                afcPie.addSmell(item);
            }
            if (item.smellName.Equals(SmellConstants.ASF))
            {
                asfPie.addSmell(item);
            }
            if (item.smellName.Equals(SmellConstants.ADS))
            {
                adsPie.addSmell(item);
            }
        }

        /// <summary>
        /// Leaving a label undoes the sky-blue hover colour set by its MouseMove handler, by
        /// recomputing all three colours from selectedSize.
        /// </summary>
        private void smallLabel_MouseLeave(object sender, MouseEventArgs e)
        {
            setLabelColors();
        }

        private void MediumLabel_MouseLeave(object sender, MouseEventArgs e)
        {
            setLabelColors();
        }

        private void LargeLabel_MouseLeave(object sender, MouseEventArgs e)
        {
            setLabelColors();
        }

        /// <summary>
        /// Exactly one label, the one for the selected size, is black; the other two are grey.
        /// </summary>
        private void setLabelColors()
        {
            if (selectedSize.Equals(LableSize.Small))
            {
                smallLabel.Foreground = new SolidColorBrush(Colors.Black);
            }
            else
            {
                smallLabel.Foreground = new SolidColorBrush(Colors.Gray);
            }

            if (selectedSize.Equals(LableSize.Medium))
            {
                MediumLabel.Foreground = new SolidColorBrush(Colors.Black);
            }
            else
            {
                MediumLabel.Foreground = new SolidColorBrush(Colors.Gray);
            }

            if (selectedSize.Equals(LableSize.Large))
            {
                LargeLabel.Foreground = new SolidColorBrush(Colors.Black);
            }
            else
            {
                LargeLabel.Foreground = new SolidColorBrush(Colors.Gray);
            }
        }

        private void smallLabel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            selectedSize = LableSize.Small;
            setLabelColors();
            // drawParams must hold the new size before redraw reads it to resize the segments, so
            // this call has to come first.
            setDrawingParams();
            redraw();
        }

        private void smallLabel_MouseMove(object sender, MouseEventArgs e)
        {
            // Runs on every mouse move over the label; the MouseLeave handler restores the proper
            // colour.
            smallLabel.Foreground = new SolidColorBrush(Colors.SkyBlue);
        }

        private void MediumLabel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            selectedSize = LableSize.Medium;
            setLabelColors();
            setDrawingParams();
            redraw();
        }

        private void MediumLabel_MouseMove(object sender, MouseEventArgs e)
        {
            MediumLabel.Foreground = new SolidColorBrush(Colors.SkyBlue);
        }

        private void LargeLabel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            selectedSize = LableSize.Large;
            setLabelColors();
            setDrawingParams();
            redraw();
        }

        private void LargeLabel_MouseMove(object sender, MouseEventArgs e)
        {
            LargeLabel.Foreground = new SolidColorBrush(Colors.SkyBlue);
        }

        private void redraw()
        {
            // Before prepare there is nothing to redraw; prepare then builds the segments at the
            // chosen size.
            if (donutPieList == null)
                return;
            // Segments are resized in place rather than rebuilt, so the angles and brushes from
            // prepare are kept. Radius is recomputed the same way getDonutPieList computes it:
            // level 2 at Medium gives 80 + 25 × 2 = 130.
            foreach (DonutPie pie in donutPieList)
            {
                pie.CentreX = drawParams.CenterX;
                pie.CentreY = drawParams.CenterY;
                pie.Radius = drawParams.Radius + drawParams.DonutWidth * pie.RingLevel;
                pie.DonutWidth = drawParams.DonutWidth;
            }

            // The clear is needed because show adds the centre label and every segment again;
            // without it, each size change would stack duplicates.
            this.sunburstGrid.Children.Clear();
            this.show();
        }

        /// <summary>
        /// Adds the centre text and every segment, then refreshes the per-kind counts.
        /// </summary>
        public void show()
        {
            // show relies on prepare having run, because donutPieList is null before then and the
            // loop below would throw.
            showCenterText();

            foreach (DonutPie pie in donutPieList)
            {
                this.sunburstGrid.Children.Add(pie);
            }

            // These are the root counts gathered by addSmell, so a kind with no records shows 0.
            acdCountTextBlock.Text = "" + this.acdPie.count;
            audCountTextBlock.Text = "" + this.audPie.count;
            aaiCountTextBlock.Text = "" + this.aaiPie.count;
            agcCountTextBlock.Text = "" + this.agcPie.count;
            afcCountTextBlock.Text = "" + this.afcPie.count;
            asfCountTextBlock.Text = "" + this.asfPie.count;
            adsCountTextBlock.Text = "" + this.adsPie.count;
        }

        private void showCenterText()
        {
            TextBlock label = new TextBlock();
            label.Text = centerText;
            // Font size and offsets grow with Radius from the Small baseline of 70. Small gives
            // font size 20 and a margin of 90 left and 140 top. Large gives font size 24 and moves
            // the label further up and left.
            label.FontSize = 20 + (drawParams.Radius - 70) / 5;
            label.Margin = new Thickness(drawParams.CenterX - 60 - (drawParams.Radius - 70) / 3, drawParams.CenterY - 10 - (drawParams.Radius - 70) / 3, 0, 0);

            this.sunburstGrid.Children.Add(label);
        }

        private void setDrawingParams()
        {
            // Each grid is twice its centre in both directions, so the centre sits in the middle.
            // A ring at level 3 stays within that centre offset at every size: Small 70 + 20 × 3 =
            // 130 < 150, Medium 155 < 180, Large 180 < 210.
            if (selectedSize.Equals(LableSize.Small))
            {
                drawParams.CenterX = 150;
                drawParams.CenterY = 150;
                drawParams.Radius = 70;
                drawParams.DonutWidth = 20;

                sunburstGrid.Width = 300;
                sunburstGrid.Height = 300;
            }
            // These are independent ifs, but only the branch matching selectedSize writes, because
            // the three sizes are distinct.
            if (selectedSize.Equals(LableSize.Medium))
            {
                drawParams.CenterX = 180;
                drawParams.CenterY = 180;
                drawParams.Radius = 80;
                drawParams.DonutWidth = 25;

                sunburstGrid.Width = 360;
                sunburstGrid.Height = 360;
            }
            if (selectedSize.Equals(LableSize.Large))
            {
                drawParams.CenterX = 210;
                drawParams.CenterY = 210;
                drawParams.Radius = 90;
                drawParams.DonutWidth = 30;

                sunburstGrid.Width = 420;
                sunburstGrid.Height = 420;
            }
        }

        /// <summary>
        /// Angles run on from one pie to the next in SmellConstants' order, starting at 0; the
        /// list is then built in the same order.
        /// </summary>
        public void prepare()
        {
            // Every root divides its span against this same total, so slices are proportional to
            // counts across the whole chart.
            int totalCount = getTotalCount();

            // Each prepare returns the angle where its slice ends, which becomes the next root's
            // start; reordering these calls reorders the slices.
            double currentAngle = acdPie.prepare(totalCount, 0);
            currentAngle = audPie.prepare(totalCount, currentAngle);
            currentAngle = aaiPie.prepare(totalCount, currentAngle);
            currentAngle = agcPie.prepare(totalCount, currentAngle);
            currentAngle = afcPie.prepare(totalCount, currentAngle);
            currentAngle = asfPie.prepare(totalCount, currentAngle);
            currentAngle = adsPie.prepare(totalCount, currentAngle);

            // A fresh list is made on each call, so calling prepare again replaces the segments
            // rather than extending them; each root appends to the list and returns it.
            donutPieList = new List<DonutPie>();
            donutPieList = acdPie.getDonutPieList(donutPieList);
            donutPieList = audPie.getDonutPieList(donutPieList);
            donutPieList = aaiPie.getDonutPieList(donutPieList);
            donutPieList = agcPie.getDonutPieList(donutPieList);
            donutPieList = afcPie.getDonutPieList(donutPieList);
            donutPieList = asfPie.getDonutPieList(donutPieList);
            donutPieList = adsPie.getDonutPieList(donutPieList);
        }

        private int getTotalCount()
        {
            // With no records at all, the total is 0, and that zero is what every root's prepare
            // receives.
            return this.acdPie.count + this.audPie.count + this.aaiPie.count + this.agcPie.count + this.afcPie.count + this.asfPie.count + this.adsPie.count;
        }

        /// <summary>
        /// The architecture groups of IPie.getBrush; anything else falls through to the hierarchy
        /// brush.
        /// </summary>
        private Brush getBrush(PieType pieType, int level)
        {
            // Two architecture kinds share each brush family; AGC, and any type outside the
            // architecture set, takes the hierarchy brush.
            if (pieType.Equals(PieType.ACD) || pieType.Equals(PieType.AFC))
            {
                return Brushes.getAbstractionBrush(level);
            }
            else if (pieType.Equals(PieType.AUD) || pieType.Equals(PieType.ASF))
            {
                return Brushes.getEncapsulationBrush(level);
            }
            else if (pieType.Equals(PieType.AAI) || pieType.Equals(PieType.ADS))
            {
                return Brushes.getModularizationBrush(level);
            }
            else
            {
                return Brushes.getHierarchyBrush(level);
            }
        }

        internal void showSmellRectangle(string text, PieType pieType)
        {
            // Level 1 is the shade of the smell-kind ring and matches the count swatches set in
            // the constructor.
            smellRectangle.Visibility = System.Windows.Visibility.Visible;
            smellRectangle.Fill = getBrush(pieType, 1);

            smellText.Visibility = System.Windows.Visibility.Visible;
            smellText.Text = text;
        }

        internal void hideSmellRectangle()
        {
            // Hidden rather than Collapsed keeps the legend's layout space, so the panel does not
            // shift when the legend appears.
            smellRectangle.Visibility = System.Windows.Visibility.Hidden;
            smellText.Visibility = System.Windows.Visibility.Hidden;
        }

        internal void showProjectRectangle(string text, PieType pieType)
        {
            projectRectangle.Visibility = System.Windows.Visibility.Visible;
            // Level 2 is the same level AssemblyPie gives its project segments.
            projectRectangle.Fill = getBrush(pieType, 2);

            projectText.Visibility = System.Windows.Visibility.Visible;
            projectText.Text = text;
        }

        internal void hideProjectRectangle()
        {
            projectRectangle.Visibility = System.Windows.Visibility.Hidden;
            projectText.Visibility = System.Windows.Visibility.Hidden;
        }

        internal void showNamespaceRectangle(string text, PieType pieType)
        {
            nsRectangle.Visibility = System.Windows.Visibility.Visible;
            // Level 3 is one ring further out than the project level.
            nsRectangle.Fill = getBrush(pieType, 3);

            nsText.Visibility = System.Windows.Visibility.Visible;
            nsText.Text = text;
        }

        internal void hideNamespaceRectangle()
        {
            nsRectangle.Visibility = System.Windows.Visibility.Hidden;
            nsText.Visibility = System.Windows.Visibility.Hidden;
        }

        internal void callInvokeQuery(Query query)
        {
            // With no host delegate, a click does nothing.
            if (queryDelegate != null)
                queryDelegate(query);
        }
    }
}
