/*
 * A stored report with its number, period and dates; Repairs is virtual for lazy loading, and
 * DBModel maps it as many-to-many, so one act can stand in several reports.
 */
using System;
using System.Collections.Generic;

namespace Models.Collections
{
    public class Report
    {
        public int Id { get; set; }
        public string? Number { get; set; }
        public DateTime? FormationDate { get; set; }
        public DateTime? StartPeriod { get; set; }
        public DateTime? EndPeriod { get; set; }
        public DateTime? LastChange { get; set; }
        public DateTime? DocDate { get; set; }
        public string? DocName { get; set; }
        public virtual ICollection<Repair> Repairs { get; set; } = new List<Repair>();
    }
}
