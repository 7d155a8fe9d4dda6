/*
 * Builds one WPF window that stacks three sunburst charts for design, implementation and
 * architecture smells. Each chart is filled through addSmell, given showQuery as its
 * queryDelegate, then prepared and shown, in that order. The three controls go into a StackPanel
 * inside a ScrollViewer, so charts below the window's edge can be scrolled to. Application.Run
 * then blocks until the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Sunburst;
using Sunburst.ArchSunburst;

namespace SunburstExample
{
    /// <summary>
    /// Opens one window holding the three charts, each fed a few records; clicking a segment
    /// shows the Query that the chart hands to its host.
    /// </summary>
    class Program
    {
        /// <summary>
        /// WPF requires the thread that creates and runs its windows and controls to be a
        /// single-threaded apartment; without this attribute, building the controls throws.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application application = new Application();

            SunburstControl designChart = new SunburstControl();
            designChart.addSmell(new DesignSmellItemRecord { smellName = "Unutilized Abstraction", namespaceName = "Shop.Orders", className = "OrderBase" });
            designChart.addSmell(new DesignSmellItemRecord { smellName = "Unutilized Abstraction", namespaceName = "Shop.Billing", className = "InvoiceBase" });
            designChart.addSmell(new DesignSmellItemRecord { smellName = "Imperative Abstraction", namespaceName = "Shop.Orders", className = "OrderPrinter" });
            designChart.addSmell(new DesignSmellItemRecord { smellName = "Imperative Abstraction", namespaceName = "Shop.Orders", className = "OrderMailer" });
            designChart.addSmell(new DesignSmellItemRecord { smellName = "Deficient Encapsulation", namespaceName = "Shop.Billing", className = "Invoice" });
            designChart.addSmell(new DesignSmellItemRecord { smellName = "Insufficient Modularization", namespaceName = "Shop.Orders", className = "OrderService" });
            designChart.addSmell(new DesignSmellItemRecord { smellName = "Broken Hierarchy", namespaceName = "Shop.Billing", className = "TaxInvoice" });
            // Each chart keeps this delegate and hands it a Query when one of its segments is
            // clicked, so the host's handling lives in showQuery.
            designChart.queryDelegate = showQuery;
            designChart.prepare();
            designChart.show();

            ImplSunburst implChart = new ImplSunburst();
            implChart.addSmell(new ImplSmellItemRecord { smellName = "Long Method", namespaceName = "Shop.Orders", className = "OrderService", methodName = "PlaceOrder" });
            implChart.addSmell(new ImplSmellItemRecord { smellName = "Long Method", namespaceName = "Shop.Orders", className = "OrderService", methodName = "CancelOrder" });
            implChart.addSmell(new ImplSmellItemRecord { smellName = "Long Method", namespaceName = "Shop.Orders", className = "OrderPrinter", methodName = "Print" });
            implChart.addSmell(new ImplSmellItemRecord { smellName = "Long Method", namespaceName = "Shop.Billing", className = "Invoice", methodName = "Total" });
            implChart.addSmell(new ImplSmellItemRecord { smellName = "Magic Number", namespaceName = "Shop.Billing", className = "Invoice", methodName = "Tax" });
            implChart.addSmell(new ImplSmellItemRecord { smellName = "Empty Catch Block", namespaceName = "Shop.Orders", className = "OrderMailer", methodName = "Send" });
            implChart.queryDelegate = showQuery;
            implChart.prepare();
            implChart.show();

            ArchSunburst archChart = new ArchSunburst();
            // ArchSunburst compares smellName exactly against its known names, so a record whose
            // name matches none of them is counted nowhere. The three Cyclic Dependency records
            // name two projects, and the two under Shop.Core have different namespaces.
            archChart.addSmell(new ArchSmellItemRecord { smellName = "Cyclic Dependency", projectName = "Shop.Core", namespaceName = "Shop.Orders" });
            archChart.addSmell(new ArchSmellItemRecord { smellName = "Cyclic Dependency", projectName = "Shop.Core", namespaceName = "Shop.Billing" });
            archChart.addSmell(new ArchSmellItemRecord { smellName = "Cyclic Dependency", projectName = "Shop.Web", namespaceName = "Shop.Web.Pages" });
            archChart.addSmell(new ArchSmellItemRecord { smellName = "God Component", projectName = "Shop.Core", namespaceName = "Shop.Orders" });
            archChart.addSmell(new ArchSmellItemRecord { smellName = "Dense Structure", projectName = "Shop.Web", namespaceName = "Shop.Web.Api" });
            archChart.queryDelegate = showQuery;
            // For ArchSunburst, prepare must follow the last addSmell and come before show: it
            // turns the counts gathered so far into segments, and show walks the list prepare
            // builds, which is null until then.
            archChart.prepare();
            archChart.show();

            // A StackPanel lets each chart take the height it needs, and the ScrollViewer supplies
            // scrolling when the stack is taller than the window.
            StackPanel panel = new StackPanel();
            panel.Children.Add(designChart);
            panel.Children.Add(implChart);
            panel.Children.Add(archChart);

            Window window = new Window();
            window.Title = "Sunburst example";
            window.Content = new ScrollViewer { Content = panel };
            // Run shows the window and pumps messages until it closes, so nothing after this line
            // runs while the charts are on screen.
            application.Run(window);
        }

        /// <summary>
        /// Puts every Query field in one message box, one per line, including fields that do not
        /// apply to the clicked segment's level.
        /// </summary>
        private static void showQuery(Query query)
        {
            MessageBox.Show("queryType: " + query.queryType
                + "\npieType: " + query.pieType
                + "\nsmellName: " + query.smellName
                + "\nprojectName: " + query.projectName
                + "\nnsName: " + query.nsName
                + "\ntypeName: " + query.typeName
                + "\nmethodName: " + query.methodName, "Query");
        }
    }
}
