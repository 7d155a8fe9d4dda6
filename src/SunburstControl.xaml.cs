/*
 * Hosts the design smell sunburst. Four fixed principle slices receive records through addSmell.
 * prepare lays out the angles and builds the flat segment list, and show places the centre
 * caption, every segment and the per-principle counts in the grid. The size labels switch among
 * three geometries and redraw the existing segments without recomputing angles. The show and hide
 * methods drive legend rectangles and texts for rings 1 to 4, each coloured by pie type and ring
 * level.
 */
using Sunburst.Properties;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Sunburst
{
    /// <summary>
    /// Interaction logic for SunburstControl.xaml
    /// </summary>
    public partial class SunburstControl : UserControl
    {
        private string centerText;
        private PrinciplePie abstractionPie;
        private PrinciplePie encapsulationPie;
        private PrinciplePie modularizationPie;
        private PrinciplePie hierarchyPie;
        /// <summary>
        /// Null until prepare runs; redraw relies on that to do nothing before then.
        /// </summary>
        private List<DonutPie> donutPieList;
        private LableSize selectedSize;
        private DrawingParams drawParams;

        public delegate void InvokeQuery(Query q);
        /// <summary>
        /// Set by the host; when it is null, queries passed to callInvokeQuery are dropped.
        /// </summary>
        public InvokeQuery queryDelegate { get; set; }

        /// <summary>
        /// setInitialSizeState must run before setDrawingParams, which reads selectedSize. The
        /// drawing parameters are filled before the pies are built, and each pie is handed them.
        /// The legend swatches use level-1 brushes to match the top-ring colours.
        /// </summary>
        public SunburstControl()
        {
            InitializeComponent();
            drawParams = new DrawingParams();
            setInitialSizeState();
            setDrawingParams();

            centerText = "Design Smells";
            abstractionPie = new PrinciplePie("Abstraction Smells", drawParams, this);
            encapsulationPie = new PrinciplePie("Encapsulation Smells", drawParams, this);
            modularizationPie = new PrinciplePie("Modularization Smells", drawParams, this);
            hierarchyPie = new PrinciplePie("Hierarchy Smells", drawParams, this);
            abCountRectangle.Fill = Brushes.getAbstractionBrush(1);
            enCountRectangle.Fill = Brushes.getEncapsulationBrush(1);
            moCountRectangle.Fill = Brushes.getModularizationBrush(1);
            hiCountRectangle.Fill = Brushes.getHierarchyBrush(1);
        }

        private void setDrawingParams()
        {
            // The grid side is twice the centre, and the outermost ring (level 4) ends at Radius +
            // 4 * DonutWidth, on the grid's edge. Small gives 70 + 80 = 150, Medium 180 and Large
            // 210.
            if (selectedSize.Equals(LableSize.Small))
            {
                drawParams.CenterX = 150;
                drawParams.CenterY = 150;
                drawParams.Radius = 70;
                drawParams.DonutWidth = 20;

                sunburstGrid.Width = 300.0;
                sunburstGrid.Height = 300.0;
            }
            if (selectedSize.Equals(LableSize.Medium))
            {
                drawParams.CenterX = 180;
                drawParams.CenterY = 180;
                drawParams.Radius = 80;
                drawParams.DonutWidth = 25;

                sunburstGrid.Width = 360.0;
                sunburstGrid.Height = 360.0;
            }
            if (selectedSize.Equals(LableSize.Large))
            {
                drawParams.CenterX = 210;
                drawParams.CenterY = 210;
                drawParams.Radius = 90;
                drawParams.DonutWidth = 30;

                sunburstGrid.Width = 420.0;
                sunburstGrid.Height = 420.0;
            }
        }

        private void setInitialSizeState()
        {
            // Small is the starting size; setLabelColors then marks it black and greys the other
            // labels.
            selectedSize = LableSize.Small;
            setLabelColors();
        }

        /// <summary>
        /// The selected size label is black and the others grey. MouseLeave also calls this to undo
        /// the sky-blue hover colour.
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

        /// <summary>
        /// Routes each record by substring of its smell name. A name containing none of the four
        /// principle words is not counted anywhere, and a name containing two of them is counted in
        /// both.
        /// </summary>
        public void addSmell(DesignSmellItemRecord item)
        {
            if (item.smellName.Contains("Abstraction"))
            {
                abstractionPie.addSmell(item);
            }
            if (item.smellName.Contains("Encapsulation"))
            {
                encapsulationPie.addSmell(item);
            }
            if (item.smellName.Contains("Modularization"))
            {
                modularizationPie.addSmell(item);
            }
            if (item.smellName.Contains("Hierarchy"))
            {
                hierarchyPie.addSmell(item);
            }
        }

        /// <summary>
        /// Must be called after all records are added and before show, which walks donutPieList.
        /// </summary>
        public void prepare()
        {
            // Chains the four principles around the circle. Example: counts 2, 1, 1, 0 give
            // abstraction 0–180, encapsulation 180–270, modularization 270–360 and hierarchy
            // 360–360. Hierarchy is then skipped when segments are built. When all counts are
            // zero, every slice returns 0 and the list stays empty.
            int totalCount = getTotalCount();
            double abstractionEnd = abstractionPie.prepare(totalCount, 0.0);
            double encapsulationEnd = encapsulationPie.prepare(totalCount, abstractionEnd);
            double modularizationEnd = modularizationPie.prepare(totalCount, encapsulationEnd);
            hierarchyPie.prepare(totalCount, modularizationEnd);
            donutPieList = new List<DonutPie>();
            donutPieList = abstractionPie.getDonutPieList(donutPieList);
            donutPieList = encapsulationPie.getDonutPieList(donutPieList);
            donutPieList = modularizationPie.getDonutPieList(donutPieList);
            donutPieList = hierarchyPie.getDonutPieList(donutPieList);
        }

        private int getTotalCount()
        {
            return this.abstractionPie.count + this.encapsulationPie.count + this.modularizationPie.count + this.hierarchyPie.count;
        }

        /// <summary>
        /// Adds to the grid without clearing it first, so callers that show again clear the grid
        /// beforehand, as redraw does.
        /// </summary>
        public void show()
        {
            showCenterText();

            foreach (DonutPie current in donutPieList)
            {
                sunburstGrid.Children.Add(current);
            }
            abCountTextBlock.Text = abstractionPie.count.ToString();
            enCountTextBlock.Text = encapsulationPie.count.ToString();
            moCountTextBlock.Text = modularizationPie.count.ToString();
            hiCountTextBlock.Text = hierarchyPie.count.ToString();
        }

        private void showCenterText()
        {
            TextBlock textBlock = new TextBlock();
            textBlock.Text = centerText;
            // At the Small size (Radius 70), the caption gets font size 20 and a top-left margin
            // of 90, 140, near the centre at 150, 150. Larger radii grow the font and shift the
            // caption up and to the left.
            textBlock.FontSize = 20 + (drawParams.Radius - 70) / 5;
            textBlock.Margin = new Thickness(drawParams.CenterX - 60 - (drawParams.Radius - 70) / 3
                , drawParams.CenterY - 10 - (drawParams.Radius - 70) / 3, 0.0, 0.0);
            sunburstGrid.Children.Add(textBlock);
        }

        /// <summary>
        /// Colours and geometry are updated from the new selectedSize before redraw reads the new
        /// parameters.
        /// </summary>
        private void smallLabel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            selectedSize = LableSize.Small;
            setLabelColors();
            setDrawingParams();
            redraw();
        }

        /// <summary>
        /// Hover colour only; MouseLeave restores the proper colour through setLabelColors.
        /// </summary>
        private void smallLabel_MouseMove(object sender, MouseEventArgs e)
        {
            smallLabel.Foreground = new SolidColorBrush(Colors.SkyBlue);
        }
        private void MediumLabel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            selectedSize = LableSize.Medium;
            setLabelColors();
            setDrawingParams();
            redraw();
        }

        private void redraw()
        {
            // Only geometry depends on size. The angles stay valid, so prepare is not rerun. Each
            // radius is recomputed from the slice's ring level. Before prepare there is nothing to
            // redraw; prepare then builds the segments at the chosen size.
            if (donutPieList == null)
                return;
            foreach(DonutPie dp in donutPieList)
            {
                dp.CentreX = drawParams.CenterX;
                dp.CentreY = drawParams.CenterY;
                // Each slice keeps its own ring level, so rings stay nested after a size change.
                // For example, ring 2 at Large becomes 90 + 30 * 2 = 150.
                dp.Radius = drawParams.Radius + drawParams.DonutWidth * dp.RingLevel;
                dp.DonutWidth = drawParams.DonutWidth;
            }
            // The grid is cleared before show adds the caption and segments again, so nothing is
            // duplicated.
            sunburstGrid.Children.Clear();
            this.show();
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
        /// The level-1 brush matches the colour of the top-ring slice of that principle.
        /// </summary>
        internal void showPrincipleRectangle(string text, PieType pieType)
        {
            principleRectangle.Visibility = Visibility.Visible;
            principleRectangle.Fill = getBrush(pieType, 1);
            principleText.Visibility = Visibility.Visible;
            principleText.Text = text;
        }

        /// <summary>
        /// Any pie type other than ABS, ENC or MOD gets the hierarchy colours.
        /// </summary>
        private Brush getBrush(PieType pieType, int level)
        {
            if (pieType.Equals(PieType.ABS))
            {
                return Brushes.getAbstractionBrush(level);
            }
            else if (pieType.Equals(PieType.ENC))
            {
                return Brushes.getEncapsulationBrush(level);
            }
            else if (pieType.Equals(PieType.MOD))
            {
                return Brushes.getModularizationBrush(level);
            }
            return Brushes.getHierarchyBrush(level);
        }

        internal void hidePrincipleRectangle()
        {
            principleRectangle.Visibility = Visibility.Hidden;
            principleText.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The level-2 brush matches the second-ring colour of that principle.
        /// </summary>
        internal void showSmellRectangle(string text, PieType pieType)
        {
            smellRectangle.Visibility = Visibility.Visible;
            smellRectangle.Fill = getBrush(pieType, 2);
            smellText.Visibility = Visibility.Visible;
            smellText.Text = text;
        }

        internal void hideSmellRectangle()
        {
            smellRectangle.Visibility = Visibility.Hidden;
            smellText.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The level-3 brush matches the third-ring colour.
        /// </summary>
        internal void showNamespaceRectangle(string text, PieType pieType)
        {
            nsRectangle.Visibility = Visibility.Visible;
            nsRectangle.Fill = getBrush(pieType, 3);
            nsText.Visibility = Visibility.Visible;
            nsText.Text = text;
        }

        internal void hideNamespaceRectangle()
        {
            nsRectangle.Visibility = Visibility.Hidden;
            nsText.Visibility = Visibility.Hidden;
        }

        internal void hideTypeRectangle()
        {
            typeRectangle.Visibility = Visibility.Hidden;
            typeText.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The level-4 brush matches the outermost ring's colour.
        /// </summary>
        internal void showTypeRectangle(string text, PieType pieType)
        {
            typeRectangle.Visibility = Visibility.Visible;
            typeRectangle.Fill = getBrush(pieType, 4);
            typeText.Visibility = Visibility.Visible;
            typeText.Text = text;
        }

        /// <summary>
        /// Does nothing when the host has not assigned a handler.
        /// </summary>
        internal void callInvokeQuery(Query query)
        {
            if (this.queryDelegate != null)
                queryDelegate(query);
        }
    }
}
