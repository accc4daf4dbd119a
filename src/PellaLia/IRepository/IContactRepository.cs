/*
 * Contact data access: one page of contacts per call, plus saving.
 */
using System.Threading.Tasks;
using PellaLia.Models;

namespace PellaLia.IRepository
{
    public interface IContactRepository : IRepository
    {
        Task<PagedResult<Contact>> GetContacts(int page);
    }
}
