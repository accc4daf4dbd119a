/*
 * Base repository contract: one asynchronous save of pending changes.
 */
using System.Threading.Tasks;

namespace PellaLia.IRepository
{
    public interface IRepository
    {
        Task SavedChangedAsync();
    }
}
