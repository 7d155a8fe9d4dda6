/*
 * Display names for each implementation and architecture smell, used as exact keys when incoming
 * records are routed to slices.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Sunburst
{
    /// <summary>
    /// Values must match the incoming record's smellName exactly, because ImplSunburst.addSmell
    /// and ArchSunburst.addSmell compare them with Equals. ImplSunburst routes the first eleven,
    /// ArchSunburst the last seven.
    /// </summary>
    class SmellConstants
    {
        /// <summary>
        /// The eleven implementation names are the same strings ImplSunburst passes as slice
        /// titles, so a slice's title and its routing key stay identical only while both are
        /// changed together.
        /// </summary>
        public const string LM = "Long Method";              
        public const string CM = "Complex Method";          
        public const string LPL = "Long Parameter List";
        public const string LI = "Long Identifier";         
        public const string LS = "Long Statement";            
        public const string CC = "Complex Conditional";
        public const string VMC = "Virtual Method Call from Constructor";
        public const string ECB = "Empty Catch Block";         
        public const string MN = "Magic Number";                
        public const string DC = "Duplicate Code"; 
        public const string MD = "Missing Default";            

        /// <summary>
        /// The architecture constants share their short names with the PieType members that
        /// IPie.isArchSmellPieType lists.
        /// </summary>
        public const string ACD = "Cyclic Dependency";
        public const string AUD = "Unstable Dependency";
        public const string AAI = "Ambiguous Interface";
        public const string AGC = "God Component";
        public const string AFC = "Feature Concentration";
        public const string ASF = "Scattered Functionality";
        public const string ADS = "Dense Structure";
    }
}
