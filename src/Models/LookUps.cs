/*
 * Each look-up has an int Id that EF takes as its key; the exports copy only its name or text
 * fields into an act's row.
 */
namespace Models
{
    // The looked-up rows of an act (Repair), with the members that the exports read.
    public class EKau
    {
        public int Id { get; set; }
        public string? Name { get; set; }
    }

    /// <summary>
    /// Reached through Repair.PsFiders; when that is null, the short form takes the PsReiki name
    /// instead.
    /// </summary>
    public class PsFider
    {
        public int Id { get; set; }
        public string? Name { get; set; }
    }

    public class PsReiki
    {
        public int Id { get; set; }
        public string? Name { get; set; }
    }

    public class Affiliation
    {
        public int Id { get; set; }
        public string? Name { get; set; }
    }

    public class DocType
    {
        public int Id { get; set; }
        public string? DocTypeComplexDoer { get; set; }
        public string? DocTypeComplexCustomer { get; set; }
    }

    public class Reason
    {
        public int Id { get; set; }
        public string? Reason1 { get; set; }
    }
}
