/*
 * Pages through active contacts with the shared data context, taking the page size from WebConfig,
 * and commits whatever that context has pending.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using PellaLia.Configurations;
using PellaLia.IRepository;
using PellaLia.Models;

namespace PellaLia.Repository
{
    public class ContactRepository : IContactRepository
    {
        private readonly NNDbContext _context;
        private readonly WebConfig _webConfig;

        public ContactRepository(NNDbContext context, IOptions<WebConfig> options)
        {
            _context = context;
            _webConfig = options.Value;
        }

        /// <summary>
        /// Active contacts, newest first, page_size to a page; page numbers start at 1.
        /// </summary>
        public async Task<PagedResult<Contact>> GetContacts(int page)
        {
            // The filter and the order are built once and reused for both the count and the page
            // query, so the total and the items agree on which rows count.
            var query = _context.Contacts.Where(x => x.Actived).OrderByDescending(x => x.CreatedDate);
            var pageSize = _webConfig.page_size;
            var total = await query.CountAsync();
            // With page_size 10 and 21 active contacts, page 2 gives skip 10, so the items are the
            // 11th to 20th newest, and PageCount is ceil(21 / 10.0) = 3.
            var skip = (page - 1) * pageSize;
            return new PagedResult<Contact>
            {
                PageIndex = page,
                PageSize = pageSize,
                RecordPerPage = pageSize,
                TotalRecords = total,
                PageCount = (int)Math.Ceiling(total / (double)pageSize),
                Skip = skip,
                Items = await query.Skip(skip).Take(pageSize).AsNoTracking().ToListAsync()
            };
        }

        /// <summary>
        /// The returned items are loaded without tracking, so editing them and then calling this
        /// saves nothing for them.
        /// </summary>
        public async Task SavedChangedAsync()
        {
            await _context.SaveChangesAsync();
        }
    }
}
