namespace Ralvavex.RenroZo.Audit.Model
{
	/// <summary>
	/// This class defines a test result of a user defined 
	/// stored procedure.
	/// </summary>
	public class ProcResult
	{
		public ProcResult()
		{
		}
        /// <summary>
        /// Mirrors the matching Detail members, without their visibility flags.
        /// </summary>
        public string Material { get; set; }
        public string LicensePlate { get; set; }
        public string OrderNumber { get; set; }
        public string HAWB { get; set; }
        public string Location { get; set; }
		public decimal ExpectedQty { get; set; }
        public decimal ActualQty { get; set; }
    }
}
