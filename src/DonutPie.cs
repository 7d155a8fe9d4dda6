/*
 * Draws one ring segment of a sunburst chart and turns pointer events on it into actions on the
 * chart control that owns it. DefiningGeometry builds the outline from the centre, radius, ring
 * width and start and end angles each time WPF asks for it. OnMouseEnter saves the current fill,
 * swaps in HighlightFill and shows label rectangles for this segment and its ancestors;
 * OnMouseLeave restores the fill and hides them, so enter must precede leave. OnMouseUp turns
 * RingLevel and the pie kind into a Query and hands it to the owning control, found by walking
 * domainObj's parentObj chain to its root pie.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Controls;
using Sunburst.ArchSunburst;

namespace Sunburst
{
    public class DonutPie : Shape
    {
        /// <summary>
        /// Fill that was in force before the pointer entered; it is null until the first
        /// OnMouseEnter and is written back by OnMouseLeave.
        /// </summary>
        private Brush originalFill;
        /// <summary>
        /// Data node behind this segment; its text, pieType and parentObj chain supply every label,
        /// every query field and the owning control.
        /// </summary>
        private IPie domainObj;

        /// <summary>
        /// The geometry inputs are plain properties with no change notification, so set them before
        /// the shape is first laid out; changing them later does not by itself redraw the segment.
        /// </summary>
        public double CentreX { get; set; }
        public double CentreY { get; set; }
        public double Radius { get; set; }
        /// <summary>
        /// Angles are in degrees, measured clockwise from the top of the circle (see
        /// ComputeCartesianCoordinate).
        /// </summary>
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }

        /// <summary>
        /// Ring thickness; the inner radius is Radius minus DonutWidth, so a width above Radius
        /// makes a negative Size and DrawGeometry throws ArgumentException.
        /// </summary>
        public double DonutWidth  { get; set; }

        /// <summary>
        /// Alias for the inherited Stroke, letting callers set the segment outline under another
        /// name.
        /// </summary>
        public Brush BorderStroke
        {
            get
            {
                return Stroke;
            }
            set
            {
                Stroke = value;
            }
        }

        public DonutPie(IPie domainObj)
        {
            // Defaults to a fixed solid fill and a 1-pixel white outline that separates
            // neighbouring segments; callers may overwrite Fill afterwards.
            this.Fill = (SolidColorBrush)new BrushConverter().ConvertFrom("#4386D8");
            this.Stroke = System.Windows.Media.Brushes.White;
            this.StrokeThickness = 1.0;
            this.domainObj = domainObj;


        }

        /// <summary>
        /// Builds a Query describing the clicked segment and passes it to the owning control.
        /// RingLevel picks the depth and the pie kind picks the family: arch-smell pies go smell,
        /// project, namespace; design-smell pies go principle, smell, namespace, type; all others
        /// go smell, namespace, type, method. Ancestor text fills the outer query fields, so the
        /// parentObj chain must be at least RingLevel minus 1 deep.
        /// </summary>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            // A RingLevel outside 1 to 4 leaves the query with only pieType set and no queryType
            // chosen by this method.
            Query query = new Query();
            query.pieType = domainObj.pieType;
            // At ring 1, design-smell pies ask for the whole principle and set no smellName; the
            // other kinds query the smell named by this pie.
            if (this.RingLevel == 1)
            {
                if (domainObj.isArchSmellPieType(domainObj.pieType))
                {
                    query.queryType = QueryType.Smell;
                    query.smellName = domainObj.text;
                }
                else if (domainObj.isDesignSmellPieType(domainObj.pieType))
                {
                    query.queryType = QueryType.Principle;
                }
                else
                {
                    query.queryType = QueryType.Smell;
                    query.smellName = domainObj.text;
                }
            }
            


            // Ring 2 takes the smell name from the parent; e.g. an implementation pie with parent
            // text "S" and text "N" gives a Namespace query with smellName S and nsName N.
            if (this.RingLevel == 2)
            {
                if (domainObj.isArchSmellPieType(domainObj.pieType))
                {
                    query.queryType = QueryType.Project;
                    query.smellName = domainObj.parentObj.text;
                    query.projectName = domainObj.text;
                }
                else if (domainObj.isDesignSmellPieType(domainObj.pieType))
                {
                    query.queryType = QueryType.Smell;
                    query.smellName = domainObj.text;
                }
                else
                {
                    query.queryType = QueryType.Namespace;
                    query.smellName = domainObj.parentObj.text;
                    query.nsName = domainObj.text;
                }
            }

            // Ring 3 reads up to the grandparent: arch pies fill smell, project and namespace,
            // design pies stop at namespace, and others query a type.
            if (this.RingLevel == 3)
            {
                if (domainObj.isArchSmellPieType(domainObj.pieType))
                {
                    query.queryType = QueryType.Namespace;
                    query.smellName = domainObj.parentObj.parentObj.text;
                    query.projectName = domainObj.parentObj.text;
                    query.nsName = domainObj.text;
                }
                else if (domainObj.isDesignSmellPieType(domainObj.pieType))
                {
                    query.queryType = QueryType.Namespace;
                    query.smellName = domainObj.parentObj.text;
                    query.nsName = domainObj.text;
                }
                else
                {
                    query.queryType = QueryType.Type;
                    query.smellName = domainObj.parentObj.parentObj.text;
                    query.nsName = domainObj.parentObj.text;
                    query.typeName = domainObj.text;
                }
            }
            // Ring 4 reads three ancestors for a Method query, or two for a design-smell Type
            // query.
            if (this.RingLevel == 4)
            {
                if (domainObj.isDesignSmellPieType(domainObj.pieType))
                {
                    query.queryType = QueryType.Type;
                    query.smellName = domainObj.parentObj.parentObj.text;
                    query.nsName = domainObj.parentObj.text;
                    query.typeName = domainObj.text;
                }
                else
                {
                    query.queryType = QueryType.Method;
                    query.smellName = domainObj.parentObj.parentObj.parentObj.text;
                    query.nsName = domainObj.parentObj.parentObj.text;
                    query.typeName = domainObj.parentObj.text;
                    query.methodName = domainObj.text;
                }
            }
            // Only one of the three control types can match; a null control, which comes from an
            // unrecognised pie type, matches none and the click has no effect.
            UserControl control = getControl();
            if(control is SunburstControl)
                ((SunburstControl)control).callInvokeQuery(query);
            if (control is ImplSunburst)
                ((ImplSunburst)control).callInvokeQuery(query);
            if (control is ArchSunburst.ArchSunburst)
                ((ArchSunburst.ArchSunburst)control).callInvokeQuery(query);
        }

        /// <summary>
        /// Finds the owning chart control by climbing from this pie to its root principle pie, one
        /// parentObj per level. Principle pies are at depth 0, smell and assembly pies at depth 1,
        /// namespace pies at depth 2 and type pies at depth 3. The casts throw InvalidCastException
        /// if the ancestor at that depth is not the expected root type. A pie of any other type
        /// yields null.
        /// </summary>
        private UserControl getControl() {
            UserControl control = null;
            if (domainObj is ArchPrinciplePie)
            {
                control = ((ArchPrinciplePie)domainObj).control;
            }
            if (domainObj is AssemblyPie)
            {
                control = ((ArchPrinciplePie)domainObj.parentObj).control;
            }
            if (domainObj is ArchNamespacePie)
            {
                control = ((ArchPrinciplePie)domainObj.parentObj.parentObj).control;
            }
            if (domainObj is PrinciplePie)
            {
                control = ((PrinciplePie)domainObj).control;
            }
            if (domainObj is SmellPie)
            {
                control = ((PrinciplePie)domainObj.parentObj).control;
            }
            if (domainObj is NamespacePie)
            {
                control = ((PrinciplePie)domainObj.parentObj.parentObj).control;
            }
            if (domainObj is TypePie)
            {
                control = ((PrinciplePie)domainObj.parentObj.parentObj.parentObj).control;
            }
            return control;
        }
        /// <summary>
        /// Undoes OnMouseEnter: restores the saved fill and hides the same rectangles that entering
        /// this pie kind showed, with deeper pies hiding one more label per level.
        /// </summary>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            this.Fill = originalFill;
            if (domainObj is ArchPrinciplePie)
            {
                ((Sunburst.ArchSunburst.ArchSunburst)((ArchPrinciplePie)domainObj).control).hideSmellRectangle();
            }
            if (domainObj is PrinciplePie)
            {
                UserControl control = ((PrinciplePie)domainObj).control;
                if(control is SunburstControl) {
                    ((SunburstControl)control).hidePrincipleRectangle();
                }
                if (control is ImplSunburst)
                {
                    ((ImplSunburst)control).hidePrincipleRectangle();
                }
            }
            if (domainObj is SmellPie)
            {
                UserControl control = ((PrinciplePie)domainObj.parentObj).control;
                if (control is SunburstControl)
                {
                    SunburstControl ssbControl = ((SunburstControl)control);
                    ssbControl.hidePrincipleRectangle();
                    ssbControl.hideSmellRectangle();
                }
                if (control is ImplSunburst)
                {
                    ImplSunburst ssbControl = ((ImplSunburst)control);
                    ssbControl.hidePrincipleRectangle();
                    ssbControl.hideSmellRectangle();
                }
            }
            if(domainObj is AssemblyPie)
            {
                Sunburst.ArchSunburst.ArchSunburst control = ((Sunburst.ArchSunburst.ArchSunburst)((ArchPrinciplePie)domainObj.parentObj).control);
                control.hideSmellRectangle();
                control.hideProjectRectangle();
            }

            if (domainObj is NamespacePie)
            {
                UserControl control = ((PrinciplePie)domainObj.parentObj.parentObj).control;
                if (control is SunburstControl)
                {
                    SunburstControl ssbControl = ((SunburstControl)control);
                    ssbControl.hidePrincipleRectangle();
                    ssbControl.hideSmellRectangle();
                    ssbControl.hideNamespaceRectangle();
                }
                if (control is ImplSunburst)
                {
                    ImplSunburst ssbControl = ((ImplSunburst)control);
                    ssbControl.hidePrincipleRectangle();
                    ssbControl.hideSmellRectangle();
                    ssbControl.hideNamespaceRectangle();
                }
            }
            if (domainObj is ArchNamespacePie)
            {
                Sunburst.ArchSunburst.ArchSunburst control = ((Sunburst.ArchSunburst.ArchSunburst)((ArchPrinciplePie)domainObj.parentObj.parentObj).control);
                control.hideSmellRectangle();
                control.hideProjectRectangle();
                control.hideNamespaceRectangle();
            }

            if (domainObj is TypePie)
            {
                UserControl control = ((PrinciplePie)domainObj.parentObj.parentObj.parentObj).control;
                if (control is SunburstControl)
                {
                    SunburstControl ssbControl = ((SunburstControl)control);
                    ssbControl.hidePrincipleRectangle();
                    ssbControl.hideSmellRectangle();
                    ssbControl.hideNamespaceRectangle();
                    ssbControl.hideTypeRectangle();
                }
                if (control is ImplSunburst)
                {
                    ImplSunburst ssbControl = ((ImplSunburst)control);
                    ssbControl.hidePrincipleRectangle();
                    ssbControl.hideSmellRectangle();
                    ssbControl.hideNamespaceRectangle();
                    ssbControl.hideTypeRectangle();
                }
            }
        }

        /// <summary>
        /// Highlights the segment and shows one label rectangle per level, from the root principle
        /// down to this pie. Each rectangle carries its ancestor's text but this pie's pieType.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            // Saved before the swap so that OnMouseLeave restores the colour the chart assigned
            // rather than the constructor default.
            originalFill = this.Fill;
            this.Fill = HighlightFill;

            // Arch principle pies show only the smell rectangle, while principle pies of the other
            // controls show the principle rectangle instead.
            if (domainObj is ArchPrinciplePie)
            {
                ((Sunburst.ArchSunburst.ArchSunburst)((ArchPrinciplePie)domainObj).control).showSmellRectangle(domainObj.text, domainObj.pieType);
            }
            if (domainObj is PrinciplePie)
            {
                UserControl control = ((PrinciplePie)domainObj).control;
                if (control is SunburstControl)
                {
                    SunburstControl ssbControl = ((SunburstControl)control);
                    showHelpTextPrinciple(ssbControl, domainObj.text);
                }
                if (control is ImplSunburst)
                {
                    ImplSunburst ssbControl = ((ImplSunburst)control);
                    showHelpTextPrinciple(ssbControl, domainObj.text);
                }
            }
            if (domainObj is SmellPie)
            {
                UserControl control = ((PrinciplePie)domainObj.parentObj).control;
                if (control is SunburstControl)
                {
                    SunburstControl ssbControl = ((SunburstControl)control);
                    showHelpTextPrinciple(ssbControl, domainObj.parentObj.text);
                    showHelpTextSmell(ssbControl, domainObj.text);
                }
                if (control is ImplSunburst)
                {
                    ImplSunburst ssbControl = ((ImplSunburst)control);
                    showHelpTextPrinciple(ssbControl, domainObj.parentObj.text);
                    showHelpTextSmell(ssbControl, domainObj.text);
                }
            }
            if (domainObj is AssemblyPie)
            {
                Sunburst.ArchSunburst.ArchSunburst control = ((Sunburst.ArchSunburst.ArchSunburst)((ArchPrinciplePie)domainObj.parentObj).control);
                control.showSmellRectangle(domainObj.parentObj.text, domainObj.pieType);
                control.showProjectRectangle(domainObj.text, domainObj.pieType);
            }
            // For example, a namespace pie under smell "S" under principle "P" shows P, S and its
            // own text in the principle, smell and namespace rectangles.
            if (domainObj is NamespacePie)
            {
                UserControl control = ((PrinciplePie)domainObj.parentObj.parentObj).control;
                if (control is SunburstControl)
                {
                    SunburstControl ssbControl = ((SunburstControl)control);
                    showHelpTextPrinciple(ssbControl, domainObj.parentObj.parentObj.text);
                    showHelpTextSmell(ssbControl, domainObj.parentObj.text);
                    showHelpTextNamespace(ssbControl, domainObj.text);
                }
                if (control is ImplSunburst)
                {
                    ImplSunburst ssbControl = ((ImplSunburst)control);
                    showHelpTextPrinciple(ssbControl, domainObj.parentObj.parentObj.text);
                    showHelpTextSmell(ssbControl, domainObj.parentObj.text);
                    showHelpTextNamespace(ssbControl, domainObj.text);
                }
            }
            if (domainObj is ArchNamespacePie)
            {
                Sunburst.ArchSunburst.ArchSunburst control = ((Sunburst.ArchSunburst.ArchSunburst)((ArchPrinciplePie)domainObj.parentObj.parentObj).control);
                control.showSmellRectangle(domainObj.parentObj.parentObj.text, domainObj.pieType);
                control.showProjectRectangle(domainObj.parentObj.text, domainObj.pieType);
                control.showNamespaceRectangle(domainObj.text, domainObj.pieType);
            }

            if (domainObj is TypePie)
            {
                UserControl control = ((PrinciplePie)domainObj.parentObj.parentObj.parentObj).control;
                if (control is SunburstControl)
                {
                    SunburstControl ssbControl = ((SunburstControl)control);
                    showHelpTextPrinciple(ssbControl, domainObj.parentObj.parentObj.parentObj.text);
                    showHelpTextSmell(ssbControl, domainObj.parentObj.parentObj.text);
                    showHelpTextNamespace(ssbControl, domainObj.parentObj.text);
                    showHelpTextType(ssbControl, domainObj.text);
                }
                if (control is ImplSunburst)
                {
                    ImplSunburst ssbControl = ((ImplSunburst)control);
                    showHelpTextPrinciple(ssbControl, domainObj.parentObj.parentObj.parentObj.text);
                    showHelpTextSmell(ssbControl, domainObj.parentObj.parentObj.text);
                    showHelpTextNamespace(ssbControl, domainObj.parentObj.text);
                    showHelpTextType(ssbControl, domainObj.text);
                }
            }

        }

        /// <summary>
        /// The four showHelpText helpers forward to whichever of the two control types matches; any
        /// other control is ignored.
        /// </summary>
        private void showHelpTextType(UserControl control, string text)
        {
            if (control is SunburstControl)
            {
                SunburstControl ssbControl = ((SunburstControl)control);
                ssbControl.showTypeRectangle(text, domainObj.pieType);

            }
            if (control is ImplSunburst)
            {
                ImplSunburst ssbControl = ((ImplSunburst)control);
                ssbControl.showTypeRectangle(text, domainObj.pieType);
            }
        }

        private void showHelpTextNamespace(UserControl control, string text)
        {
            if (control is SunburstControl)
            {
                SunburstControl ssbControl = ((SunburstControl)control);
                ssbControl.showNamespaceRectangle(text, domainObj.pieType);

            }
            if (control is ImplSunburst)
            {
                ImplSunburst ssbControl = ((ImplSunburst)control);
                ssbControl.showNamespaceRectangle(text, domainObj.pieType);
            }
        }

        private void showHelpTextSmell(UserControl control, string text) {
            if (control is SunburstControl)
            {
                SunburstControl ssbControl = ((SunburstControl)control);
                ssbControl.showSmellRectangle(text, domainObj.pieType);

            }
            if (control is ImplSunburst)
            {
                ImplSunburst ssbControl = ((ImplSunburst)control);
                ssbControl.showSmellRectangle(text, domainObj.pieType);
            }
        }

        private void showHelpTextPrinciple(UserControl control, string text)
        {
            if (control is SunburstControl)
            {
                SunburstControl ssbControl = ((SunburstControl)control);
                ssbControl.showPrincipleRectangle(text, domainObj.pieType);
                
            }
            if (control is ImplSunburst)
            {
                ImplSunburst ssbControl = ((ImplSunburst)control);
                ssbControl.showPrincipleRectangle(text, domainObj.pieType);
            }
        }

        /// <summary>
        /// Converts a polar position to a point relative to the centre, shifting by minus 90
        /// degrees so that angle 0 is at the top and angles grow clockwise on WPF's downward y
        /// axis. For example, angle 0 with radius 10 gives (0, -10), and angle 90 gives (10, 0).
        /// </summary>
        public static Point ComputeCartesianCoordinate(double angle, double radius)
        {
            // convert to radians
            double angleRad = (Math.PI / 180.0) * (angle - 90);
            double x = radius * Math.Cos(angleRad);
            double y = radius * Math.Sin(angleRad);
            return new Point(x, y);
        }

        /// <summary>
        /// Rebuilds the geometry from the current properties on every read; freezing makes the
        /// result immutable and readable from any thread.
        /// </summary>
        protected override Geometry DefiningGeometry
        {
            get
            {

                StreamGeometry geometry = new StreamGeometry();
                geometry.FillRule = FillRule.EvenOdd;
                using (StreamGeometryContext context = geometry.Open())
                    DrawGeometry(context);
                geometry.Freeze();
                return geometry;
            }
        }


        /// <summary>
        /// Traces the segment outline: clockwise along the inner arc from the start angle to the
        /// end angle, straight out to the outer radius, then counterclockwise along the outer arc
        /// back. Closing the figure draws the radial edge back to the inner start.
        /// </summary>
        private void DrawGeometry(StreamGeometryContext context)
        {
            // internalStart is the internal starting point
            Point internalStart = DonutPie.ComputeCartesianCoordinate(StartAngle, Radius - this.DonutWidth);
            internalStart.Offset(CentreX, CentreY);

            //internalEnd is the internal ending point
            Point internalEnd = DonutPie.ComputeCartesianCoordinate(EndAngle, Radius - this.DonutWidth);
            internalEnd.Offset(CentreX, CentreY);

            //externalEnd is the external ending point
            Point externalEnd = DonutPie.ComputeCartesianCoordinate(EndAngle, Radius);
            externalEnd.Offset(CentreX, CentreY);

            //externalStart is the external starting point
            Point externalStart = DonutPie.ComputeCartesianCoordinate(StartAngle, Radius);
            externalStart.Offset(CentreX, CentreY);

            // ArcTo is given only the end points and the radius, so isLargeArc chooses between the
            // short and long arcs; a 270-degree span needs the long one, or a 90-degree arc is
            // drawn instead.
            bool largeArc = (EndAngle - StartAngle) > 180.0;

            Size donutSize = new Size(this.Radius, this.Radius);
            // Arc sizes are radii, not diameters: the outer radius is Radius and the inner radius
            // is Radius minus DonutWidth.
            Size internalSize = new Size((this.Radius - this.DonutWidth), (this.Radius - this.DonutWidth));

            // A full circle puts start and end at the same point, where a single arc draws
            // nothing, so each circle is split at an intermediate point. Only an exact 360 span
            // takes this path.
            if ((EndAngle - StartAngle) == 360)
            {
                // Both intermediate points sit at StartAngle plus 200; e.g. start 0 and end 360
                // puts them at 200 degrees, so each circle becomes a 200-degree large arc plus a
                // 160-degree small arc.
                Point internalPoint1 = DonutPie.ComputeCartesianCoordinate(StartAngle + 200, Radius - this.DonutWidth);
                internalPoint1.Offset(CentreX, CentreY);

                Point externalPoint1 = DonutPie.ComputeCartesianCoordinate(EndAngle - 160, Radius);
                externalPoint1.Offset(CentreX, CentreY);

                largeArc = true;
                context.BeginFigure(internalStart, isFilled: true, isClosed: true);

                context.ArcTo(internalPoint1, internalSize, 0, largeArc, SweepDirection.Clockwise, isStroked: true, isSmoothJoin: true);

                largeArc = false;
                context.ArcTo(internalEnd, internalSize, 0, largeArc, SweepDirection.Clockwise, isStroked: true, isSmoothJoin: true);

                // For a full circle, this line is the radial seam at the start angle that joins
                // the inner and outer circles.
                context.LineTo(externalEnd, isStroked: true, isSmoothJoin: true);

                largeArc = false;
                // The outer circle runs back from 360 to 200 degrees (160, small), then from 200
                // to 0 degrees (200, large).
                context.ArcTo(externalPoint1, donutSize, 0, largeArc, SweepDirection.Counterclockwise, isStroked: true, isSmoothJoin: true);

                largeArc = true;
                context.ArcTo(externalStart, donutSize, 0, largeArc, SweepDirection.Counterclockwise, isStroked: true, isSmoothJoin: true);
            }
            else
            {
                // For a partial segment, one arc on each radius is enough because the end points
                // differ.
                context.BeginFigure(internalStart, isFilled: true, isClosed: true);
                context.ArcTo(internalEnd, internalSize, 0, largeArc, SweepDirection.Clockwise, isStroked: true, isSmoothJoin: true);
                context.LineTo(externalEnd, isStroked: true, isSmoothJoin: true);
                context.ArcTo(externalStart, donutSize, 0, largeArc, SweepDirection.Counterclockwise, isStroked: true, isSmoothJoin: true);
            }
        }

        /// <summary>
        /// Selects the query kind in OnMouseUp; only 1 to 4 are recognised.
        /// </summary>
        public int RingLevel { get; set; }

        /// <summary>
        /// Fill shown while the pointer is over the segment; null leaves the segment unfilled
        /// during hover.
        /// </summary>
        public Brush HighlightFill { get; set; }
    }
}
