/*
 * Two dates of a form row, filling an act's missing start and end.
 */
using System;

namespace Models
{
    public class Forms1p
    {
        public int Id { get; set; }
        public int? Forms1Id { get; set; }
        public DateTime? Date { get; set; }
        public DateTime? Date2 { get; set; }
    }
}
