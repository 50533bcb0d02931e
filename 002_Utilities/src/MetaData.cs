namespace Utilities
{
    /// <summary>
    /// Meta data class to hold the key collected across the FDT app.
    /// </summary>
    public class MetaAttributes
    {
        public string ProjectName;
        public string FDTType;
        public string ToolVersion;
        public string SessionID;
    }
    /// <summary>
    /// Strict static class to read and write data.
    /// </summary>
    public static class QBFDTMetadata
    {
        /// <summary>
        /// Common class object for all FDT apps launched internally
        /// </summary>
        private static MetaAttributes metaAttr = new MetaAttributes();
        
        /// <summary>
        /// Static method to return the meta data.
        /// </summary>
        public static MetaAttributes GetMetaAtrributes()
        {
            return metaAttr;
        }
    }
}
