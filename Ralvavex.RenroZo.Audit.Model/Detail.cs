/*
 * Holds one audit line item: expected and actual carton type, weight and quantity, identifiers
 * such as SSCC, lot, wave, kit, material, license plate, order, HAWB and location, and message and
 * comment text. Most captured values come with an Is...Visible flag, so each field can be shown or
 * hidden per line; message, comment, user and expiry values have no such flag.
 */
using System;

namespace Ralvavex.RenroZo.Audit.Model
{
    public class Detail
    {
        public Detail()
        {
        }
        public String ExpectedCartonType { get; set; }
        public Boolean IsExpectedCartonTypeVisible { get; set; }

        public String ActualCartonType { get; set; }
        public Boolean IsActualCartonTypeVisible { get; set; }

        public Decimal ExpectedWeight { get; set; }
        public Boolean IsExpectedWeightVisible { get; set; }

        public Decimal ActualWeight { get; set; }
        public Boolean IsActualWeightVisible { get; set; }

        public Boolean IsMaterialDescVisible { get; set; }

        public string Message { get; set; }
        public string Comment { get; set; }

        public string SSCC { get; set; }
        public Boolean IsSSCCVisible { get; set; }

        public String LotNumber { get; set; }
        public Boolean IsLotNumberVisible { get; set; }


        /// <summary>
        /// These two are stored flags, not computed from the weight or quantity values here;
        /// nothing in this class updates them when an actual value changes.
        /// </summary>
        public Boolean IsActualAboveExpected { get; set; }
        public Boolean IsActualBelowExpected { get; set; }

        public string KitNumber { get; set; }

        public bool IsNewlyAdded { get; set; }
        public string MaterialDesc { get; set; }
        public Boolean IsWaveNumberVisible { get; set; }

        public string WaveNumber { get; set; }
        public int AuditLineItemId { get; set; }
        public string NameId { get; set; }
        public string UserName { get; set; }
        public string Material { get; set; }
        public bool IsMaterialVisible { get; set; }
        public string LicensePlate { get; set; }
        public bool IsLicensePlateVisible { get; set; }
        public string OrderNumber { get; set; }
        public bool IsOrderNumberVisible { get; set; }
        public string HAWB { get; set; }
        public bool IsHAWBVisible { get; set; }
        public string Location { get; set; }
        public bool IsLocationVisible { get; set; }
        public decimal ExpectedQty { get; set; }
        public bool IsExpectedQtyVisible { get; set; }
        public decimal ActualQty { get; set; }
        public bool IsActualQtyVisible { get; set; }
        public string UOM { get; set; }
        public bool IsUOMVisible { get; set; }
        public bool IsKitNumberVisible { get; set; }
        /// <summary>
        /// Nullable, so a line with no expiry keeps null rather than a default date.
        /// </summary>
        public DateTime? ExpirationDate { get; set; }
        public bool IsConfidential { get; set; }
    }
}
