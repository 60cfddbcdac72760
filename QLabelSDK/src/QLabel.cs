using System.Data;

namespace QLabelSDK
{
    /// <summary>
    /// The label being printed.
    /// </summary>
    public class QLabel
    {
        /// <summary>
        /// Data row of the label being printed; an item whose Data names one of its columns
        /// prints that column's value.
        /// </summary>
        public static DataRow DataRow { get; set; }
    }
}
