/*
 * Records for incoming smells: every record has a smell, namespace and instances; design records
 * add class and file, implementation records add a method, architecture records add a project.
 */
namespace Sunburst
{
    public class SmellItemRecord
    {
        public string smellName { get; set; }
        public string namespaceName { get; set; }
        public string instances { get; set; }
    }

    public class DesignSmellItemRecord : SmellItemRecord
    {
        public string className { get; set; }
        public string fileName { get; set; }
    }

    public class ImplSmellItemRecord : DesignSmellItemRecord
    {
        public string methodName { get; set; }
    }

    public class ArchSmellItemRecord : SmellItemRecord
    {
        public string projectName { get; set; }
    }
}
