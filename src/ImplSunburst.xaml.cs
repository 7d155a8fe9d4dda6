/*
 * WPF user control that counts implementation smell records into eleven fixed slices, one per
 * smell, and draws them as a sunburst with a legend count for each. Records go in through
 * addSmell. prepare then sums the counts, asks each slice in a fixed order for its angular span
 * and collects the DonutPie shapes of all rings, and show puts them into sunburstGrid. One
 * DrawingParams object is handed to every slice and reused by redraw, so the Small, Medium and
 * Large labels resize the chart by changing that object and moving the existing shapes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Sunburst
{
    public partial class ImplSunburst : UserControl
    {
        /// <summary>
        /// Callback type used to hand a click query out of the chart to the host.
        /// </summary>
        public delegate void InvokeQuery(Query q);

        /// <summary>
        /// Host callback; when it is null, callInvokeQuery drops the query without error.
        /// </summary>
        public InvokeQuery queryDelegate { get; set; }

        /// <summary>
        /// prepare walks these slices in a fixed order, lm first and md last, which decides where
        /// each sits around the ring.
        /// </summary>
        private PrinciplePie lmPie, cmPie, lplPie, liPie, lsPie, ccPie, vmcPie, ecbPie, mnPie, dcPie, mdPie;

        /// <summary>
        /// Currently chosen chart size; it drives both the label colours and the numbers written
        /// into drawParams.
        /// </summary>
        private LableSize selectedSize;

        /// <summary>
        /// Shared geometry: the same instance is passed to every slice constructor and is rewritten
        /// in place by setDrawingParams.
        /// </summary>
        private DrawingParams drawParams;

        /// <summary>
        /// All ring segments from the last prepare; null until then, which redraw checks for.
        /// </summary>
        private List<DonutPie> donutPieList;

        private string centerText;

        public ImplSunburst()
        {
            // The XAML controls must exist before setInitialSizeState and setDrawingParams touch
            // the labels and sunburstGrid.
            InitializeComponent();

            // Created before setDrawingParams fills it and before the slices receive it.
            drawParams = new DrawingParams();

            // Sets selectedSize to Small first, because setDrawingParams reads it.
            setInitialSizeState();

            setDrawingParams();

            centerText = "Impl. Smells";

            lmPie = new PrinciplePie("Long Method", drawParams, this);
            cmPie = new PrinciplePie("Complex Method", drawParams, this);
            lplPie = new PrinciplePie("Long Parameter List", drawParams, this);
            liPie = new PrinciplePie("Long Identifier", drawParams, this);
            lsPie = new PrinciplePie("Long Statement", drawParams, this);
            ccPie = new PrinciplePie("Complex Conditional", drawParams, this);
            vmcPie = new PrinciplePie("Virtual Method Call from Constructor", drawParams, this);
            ecbPie = new PrinciplePie("Empty Catch Block", drawParams, this);
            mnPie = new PrinciplePie("Magic Number", drawParams, this);
            dcPie = new PrinciplePie("Duplicate Code", drawParams, this);
            mdPie = new PrinciplePie("Missing Default", drawParams, this);


            // Legend swatches follow the same families as getBrush, all at shade 1: Long Method,
            // Long Statement and Magic Number use abstraction; Complex Method, Complex Conditional
            // and Duplicate Code use encapsulation; Long Parameter List, Virtual Method Call and
            // Missing Default use modularization; Long Identifier and Empty Catch Block use
            // hierarchy.
            lmCountRectangle.Fill = Brushes.getAbstractionBrush(1);
            cmCountRectangle.Fill = Brushes.getEncapsulationBrush(1);
            lplCountRectangle.Fill = Brushes.getModularizationBrush(1);
            liCountRectangle.Fill = Brushes.getHierarchyBrush(1);
            lsCountRectangle.Fill = Brushes.getAbstractionBrush(1);
            ccCountRectangle.Fill = Brushes.getEncapsulationBrush(1);
            vmcCountRectangle.Fill = Brushes.getModularizationBrush(1);
            ecbCountRectangle.Fill = Brushes.getHierarchyBrush(1);
            mnCountRectangle.Fill = Brushes.getAbstractionBrush(1);
            dcCountRectangle.Fill = Brushes.getEncapsulationBrush(1);
            mdCountRectangle.Fill = Brushes.getModularizationBrush(1);
        }

        private void setInitialSizeState()
        {
            selectedSize = LableSize.Small;
            setLabelColors();
        }

        /// <summary>
        /// Routes a record to its slice by exact, case-sensitive match of smellName against
        /// SmellConstants; the checks are independent, and a name matching none is ignored and
        /// counts toward no slice.
        /// </summary>
        public void addSmell(ImplSmellItemRecord item)
        {
            if (item.smellName.Equals(SmellConstants.CC))
            {
                ccPie.addSmell(item);
            }
            if (item.smellName.Equals(SmellConstants.CM))
            {
                cmPie.addSmell(item);
            }
            if (item.smellName.Equals(SmellConstants.DC))
            {
                dcPie.addSmell(item);
            }
            if (item.smellName.Equals(SmellConstants.ECB))
            {
                ecbPie.addSmell(item);
            }
            if (item.smellName.Equals(SmellConstants.LI))
            {
                liPie.addSmell(item);
            }
            if (item.smellName.Equals(SmellConstants.LM))
            {
                lmPie.addSmell(item);
            }
            if (item.smellName.Equals(SmellConstants.LPL))
            {
                lplPie.addSmell(item);
            }
            if (item.smellName.Equals(SmellConstants.LS))
            {
                lsPie.addSmell(item);
            }
            if (item.smellName.Equals(SmellConstants.MD))
            {
                mdPie.addSmell(item);
            }
            if (item.smellName.Equals(SmellConstants.MN))
            {
                mnPie.addSmell(item);
            }
            if (item.smellName.Equals(SmellConstants.VMC))
            {
                vmcPie.addSmell(item);
            }
        }

        /// <summary>
        /// Leaving a size label undoes the SkyBlue hover colour by repainting all three labels.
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
        /// Paints the label for selectedSize black and the other two gray.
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
        /// Selecting a size runs in this order: store it, recolour the labels, rewrite drawParams
        /// and the grid size, then move and redraw the existing segments.
        /// </summary>
        private void smallLabel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            selectedSize = LableSize.Small;
            setLabelColors();
            setDrawingParams();
            redraw();

        }

        /// <summary>
        /// Hover colour, replaced by setLabelColors on mouse leave or click.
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

        /// <summary>
        /// Before prepare, donutPieList is null and there is nothing to redraw; prepare then builds
        /// the segments at the chosen size. Radius grows by one ring width per level; for example,
        /// Medium with ring level 3 gives 80 + 25*3 = 155.
        /// </summary>
        private void redraw()
        {
            if (donutPieList == null)
                return;
            foreach (DonutPie pie in donutPieList)
            {
                // Segments keep their angles from the last prepare; only centre, radius and ring
                // width change here.
                pie.CentreX = drawParams.CenterX;
                pie.CentreY = drawParams.CenterY;
                pie.Radius = drawParams.Radius + drawParams.DonutWidth * pie.RingLevel;
                pie.DonutWidth = drawParams.DonutWidth;
            }

            // Cleared first because show only adds children and never removes the old center text
            // or segments.
            this.sunburstGrid.Children.Clear();
            this.show();
        }


        /// <summary>
        /// Must follow prepare, since it iterates donutPieList without a null check; the center
        /// label is added before the segments, so segments render above it where they overlap.
        /// </summary>
        public void show()
        {
            showCenterText();

            foreach (DonutPie pie in donutPieList)
            {
                this.sunburstGrid.Children.Add(pie);
            }

            // Legend numbers are the slice counts built up by addSmell; the empty string prefix
            // turns each int into text.
            lmCountTextBlock.Text = "" + this.lmPie.count;
            cmCountTextBlock.Text = "" + this.cmPie.count;
            lplCountTextBlock.Text = "" + this.lplPie.count;
            liCountTextBlock.Text = "" + this.liPie.count;
            lsCountTextBlock.Text = "" + this.lsPie.count;
            ccCountTextBlock.Text = "" + this.ccPie.count;
            vmcCountTextBlock.Text = "" + this.vmcPie.count;
            ecbCountTextBlock.Text = "" + this.ecbPie.count;
            mnCountTextBlock.Text = "" + this.mnPie.count;
            dcCountTextBlock.Text = "" + this.dcPie.count;
            mdCountTextBlock.Text = "" + this.mdPie.count;
        }

        private void showCenterText()
        {
            // Font size and offset grow with the radius above the Small value of 70: Small gives
            // font 20 and a margin of 90 left, 140 top; Medium gives font 22 and Large gives font
            // 24.
            TextBlock label = new TextBlock();
            label.Text = centerText;
            label.FontSize = 20 + (drawParams.Radius - 70) / 5;
            label.Margin = new Thickness(drawParams.CenterX - 60 - (drawParams.Radius - 70) / 3, drawParams.CenterY - 10 - (drawParams.Radius - 70) / 3, 0, 0);

            this.sunburstGrid.Children.Add(label);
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

        /// <summary>
        /// Each size puts the centre at half the square grid side so the chart sits in the middle
        /// (Small 150 in 300, Medium 180 in 360, Large 210 in 420), with base radius 70, 80, 90 and
        /// ring width 20, 25, 30.
        /// </summary>
        private void setDrawingParams()
        {
            if (selectedSize.Equals(LableSize.Small))
            {
                drawParams.CenterX = 150;
                drawParams.CenterY = 150;
                drawParams.Radius = 70;
                drawParams.DonutWidth = 20;

                sunburstGrid.Width = 300;
                sunburstGrid.Height = 300;
            }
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
        /// Call after all addSmell calls and before show. Each slice gets the grand total plus the
        /// angle the previous slice returned, so slices follow one another around the ring from 0;
        /// the segment list is then rebuilt from scratch in the same order, each slice appending
        /// its own shapes to the list passed in.
        /// </summary>
        public void prepare()
        {
            int totalCount = getTotalCount();

            double currentAngle = lmPie.prepare(totalCount, 0);
            currentAngle = cmPie.prepare(totalCount, currentAngle);
            currentAngle = lplPie.prepare(totalCount, currentAngle);
            currentAngle = liPie.prepare(totalCount, currentAngle);
            currentAngle = lsPie.prepare(totalCount, currentAngle);
            currentAngle = ccPie.prepare(totalCount, currentAngle);
            currentAngle = vmcPie.prepare(totalCount, currentAngle);
            currentAngle = ecbPie.prepare(totalCount, currentAngle);
            currentAngle = mnPie.prepare(totalCount, currentAngle);
            currentAngle = dcPie.prepare(totalCount, currentAngle);
            currentAngle = mdPie.prepare(totalCount, currentAngle);

            donutPieList = new List<DonutPie>();
            donutPieList = lmPie.getDonutPieList(donutPieList);
            donutPieList = cmPie.getDonutPieList(donutPieList);
            donutPieList = lplPie.getDonutPieList(donutPieList);
            donutPieList = liPie.getDonutPieList(donutPieList);
            donutPieList = lsPie.getDonutPieList(donutPieList);
            donutPieList = ccPie.getDonutPieList(donutPieList);
            donutPieList = vmcPie.getDonutPieList(donutPieList);
            donutPieList = ecbPie.getDonutPieList(donutPieList);
            donutPieList = mnPie.getDonutPieList(donutPieList);
            donutPieList = dcPie.getDonutPieList(donutPieList);
            donutPieList = mdPie.getDonutPieList(donutPieList);

        }

        /// <summary>
        /// Only records that matched a slice in addSmell are counted here.
        /// </summary>
        private int getTotalCount()
        {
            return this.lmPie.count + this.cmPie.count + this.lplPie.count + this.liPie.count + this.lsPie.count + this.ccPie.count + this.vmcPie.count + this.ecbPie.count + this.mnPie.count + this.dcPie.count + this.mdPie.count;
        }

        /// <summary>
        /// Fills the first caption rectangle with the level-1 shade of the type's colour family and
        /// shows the given text.
        /// </summary>
        internal void showPrincipleRectangle(string text, PieType pieType)
        {
            smellRectangle.Visibility = System.Windows.Visibility.Visible;
            smellRectangle.Fill = getBrush(pieType, 1);

            smellText.Visibility = System.Windows.Visibility.Visible;
            smellText.Text = text;
        }

        /// <summary>
        /// Groups design categories with implementation smells the same way as IPie.getBrush; any
        /// other type, including every architecture smell, gets the hierarchy family here.
        /// </summary>
        private Brush getBrush(PieType pieType, int level)
        {
            if (pieType.Equals(PieType.ABS) || pieType.Equals(PieType.LM) || pieType.Equals(PieType.LS) || pieType.Equals(PieType.MN))
            {
                return Brushes.getAbstractionBrush(level);
            }
            else if (pieType.Equals(PieType.ENC) || pieType.Equals(PieType.CM) || pieType.Equals(PieType.CC) || pieType.Equals(PieType.DC))
            {
                return Brushes.getEncapsulationBrush(level);
            }
            else if (pieType.Equals(PieType.MOD) || pieType.Equals(PieType.LPL) || pieType.Equals(PieType.VMC) || pieType.Equals(PieType.MD))
            {
                return Brushes.getModularizationBrush(level);
            }
            else
            {
                return Brushes.getHierarchyBrush(level);
            }
        }

        internal void hidePrincipleRectangle()
        {
            smellRectangle.Visibility = System.Windows.Visibility.Hidden;
            smellText.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Second caption, in nsRectangle with the level-2 shade.
        /// </summary>
        internal void showSmellRectangle(string text, PieType pieType)
        {
            nsRectangle.Visibility = System.Windows.Visibility.Visible;
            nsRectangle.Fill = getBrush(pieType, 2);

            nsText.Visibility = System.Windows.Visibility.Visible;
            nsText.Text = text;
        }

        internal void hideSmellRectangle()
        {
            nsRectangle.Visibility = System.Windows.Visibility.Hidden;
            nsText.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Third caption, in typeRectangle with the level-3 shade.
        /// </summary>
        internal void showNamespaceRectangle(string text, PieType pieType)
        {
            typeRectangle.Visibility = System.Windows.Visibility.Visible;
            typeRectangle.Fill = getBrush(pieType, 3);

            typeText.Visibility = System.Windows.Visibility.Visible;
            typeText.Text = text;
        }

        internal void hideNamespaceRectangle()
        {
            typeRectangle.Visibility = System.Windows.Visibility.Hidden;
            typeText.Visibility = System.Windows.Visibility.Hidden;
        }

        internal void hideTypeRectangle()
        {
            methodRectangle.Visibility = System.Windows.Visibility.Hidden;
            methodText.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Fourth caption, in methodRectangle with the level-4 shade; hideTypeRectangle hides the
        /// same pair.
        /// </summary>
        internal void showTypeRectangle(string text, PieType pieType)
        {
            methodRectangle.Visibility = System.Windows.Visibility.Visible;
            methodRectangle.Fill = getBrush(pieType, 4);

            methodText.Visibility = System.Windows.Visibility.Visible;
            methodText.Text = text;
        }

        /// <summary>
        /// Entry point for segments to pass a Query to the host; nothing happens when no callback
        /// is set.
        /// </summary>
        internal void callInvokeQuery(Query query)
        {
            if (queryDelegate != null)
                queryDelegate(query);
        }
    }
}
