/*
 * Plain data carrier for a click, handed to the host's InvokeQuery callback through
 * ImplSunburst.callInvokeQuery.
 */
using System.Windows;
using System.Windows.Controls;

namespace Sunburst
{
    public class Query
    {
        public QueryType queryType { get; set; }

        public PieType pieType { get; set; }

        public string smellName { get; set; }
        public string nsName { get; set; }
        public string typeName { get; set; }
        public string methodName { get; set; }
        public string projectName { get; set; }
    }
}
