/*
 * Pairs a record Id with an Index value.
 */
namespace PellaLia.Models
{
    public class SortModel
    {
        public int Index { get; set; }
        public int Id { get; set; }
    }
}
