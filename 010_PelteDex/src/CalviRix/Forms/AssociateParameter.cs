/*
 * Row of nested-family parameter association data whose ID comes from a static counter.
 */
namespace CalviRix.Forms
{
    public class AssociateParameter
    {

        /// <summary>
        /// Shared across all instances, so IDs run 1, 2, 3 in creation order for the life of the
        /// process.
        /// </summary>
        private static int IDCounter= 1;
        public int ID { get; set; }
        public AssociateParameter()
        {
            this.ID = IDCounter++;
        }
        public int ParentID { get; set; }
        public string NestedFamily { get; set; } = string.Empty;
        public string NestedFamilyParameter { get; set; } = string.Empty;
        public string Parameter { get; set; } = string.Empty;
        public string IdentityParameter { get; set; } = string.Empty;
        public string IdentityParameterValue { get; set; } = string.Empty;
    }
}
