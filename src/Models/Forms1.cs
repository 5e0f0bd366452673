/*
 * A form row tied to an act by RepairId; [Key] is needed because _id misses EF's key naming
 * convention.
 */
using System.ComponentModel.DataAnnotations;

namespace Models
{
    public class Forms1
    {
        [Key]
        public int _id { get; set; }
        public int? RepairId { get; set; }
        public string? FormNum { get; set; }
        public string? FormNum1 { get; set; }
        public string? FormType { get; set; }
    }
}
