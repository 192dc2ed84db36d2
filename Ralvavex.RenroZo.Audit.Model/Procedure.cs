/*
 * Procedure declares no members and carries no data; ProcedureParameter holds a parameter's id,
 * name and type name.
 */
using System;

namespace Ralvavex.RenroZo.Audit.Model
{
    public class Procedure
    {
        public Procedure()
        {
        }
    }

    public class ProcedureParameter
    {
        public ProcedureParameter()
        {
        }
        public int Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
    }
}
