/*
 * A value-and-label item used for facilities; ToString returns Description. FormattedFaclity
 * always appends a building label, so Value 'F1' with no building name gives 'F1,       Building
 * Name: N/A'.
 */
#region USING DIRECTIVES


using System.ComponentModel;

#endregion

namespace EvriRia.Core.Models
{
  public class ValueDescription
    {
        public string Description { get; set; }
        public string Value { get; set; }
        public string BuildingCode { get; set; }
        public string BuildingName { get; set; }
        public string Text { get; set; }
        public bool IsSelected { get; set; }

        public override string ToString()
        {
            return Description;
        }

        public string FormattedFaclity => Value + (string.IsNullOrEmpty(BuildingName)
                                              ? ",       Building Name: N/A"
                                              : ",       Building Name: " + BuildingName);
    }
}
